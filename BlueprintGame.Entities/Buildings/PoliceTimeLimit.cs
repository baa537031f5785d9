/*
 * Computes three police time limits that add up in sequence, each step varied by AddVariance.
 */
using System;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using static BlueprintGame.ResLib.Dice;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class PoliceTimeLimit
    {
        public PoliceTimeLimit(int warning, int critical, int arrival)
        {
            WarningLimit = AddVariance(warning, 50);
            // Each limit is the previous one plus a varied amount. If the amounts come out as 100,
            // 60 and 40, the limits are 100, 160 and 200.
            CriticalLimit = WarningLimit + AddVariance(critical, 50);
            ArrivalLimit = CriticalLimit + AddVariance(arrival, 50);
        }

        public int ArrivalLimit { get; set; }
        public int CriticalLimit { get; set; }
        public int WarningLimit { get; set; }
    }
}
