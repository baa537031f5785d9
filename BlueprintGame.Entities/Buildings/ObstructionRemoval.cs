/*
 * Describes one way to remove an obstruction: the skill it needs, a difficulty, a time in seconds
 * and an optional bonus granted by a secret.
 */
using System;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using static BlueprintGame.ResLib.Dice;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class ObstructionRemoval : Secretable
    {
        public int? BonusThroughSecret { get; set; }
        public int Difficulty { get; set; }
        public int Seconds { get; set; }
        public Skill Skill { get; set; }

        public override string GetSecretInfo()
        {
            // A bonus of 15 gives "(+15%)". A null bonus adds nothing, which gives "(+%)".
            return "Found secret trick to open (+" + BonusThroughSecret + "%)";
        }
    }
}
