/*
 * Describes something that blocks access. It has a type, an optional quality and a list of ways to
 * remove it.
 */
using System;
using System.Collections.Generic;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using static BlueprintGame.ResLib.Dice;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Obstruction : Secretable
    {
        public Obstruction()
        {
            // The removal list starts empty so callers can add to it straight away.
            ObstructionRemovals = new List<ObstructionRemoval>();
        }

        public List<ObstructionRemoval> ObstructionRemovals { get; set; }
        public ObstructionType ObstructionType { get; set; }
        public Quality? Quality { get; set; }

        public override string GetSecretInfo()
        {
            return "Secret " + ObstructionType;
        }
    }
}
