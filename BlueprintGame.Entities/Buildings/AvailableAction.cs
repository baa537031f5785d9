/*
 * Describes one selectable action: an optional skill rating, optional base seconds, display texts
 * and a Result delegate that yields an int when invoked.
 */
using System;

using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class AvailableAction
    {
        public ActionChoice ActionChoice { get; set; }
        public int? ActiveSkillRating { get; set; }
        public int? BaseSeconds { get; set; }
        public Func<int> Result { get; set; }
        public string Name { get; set; }
        public string ResultText { get; set; }
    }
}
