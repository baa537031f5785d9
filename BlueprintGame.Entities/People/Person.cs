using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using BlueprintGame.Entities.Buildings;

using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

using Core.Common;

namespace BlueprintGame.Entities.People
{
    /// <summary>
    /// Base for Player and Npc; every Skill gets a start value of 10 and 0 added points.
    /// </summary>
    [Serializable]
    public class Person
    {
        public Person()
        {
            this.OwnedItems = new List<Item>();
            // Having every enum value as a key lets Skills[skill] be indexed without a missing-key
            // exception.
            this.Skills = StrongEnum.AllValues<Skill>().ToDictionary(x => x, x => 10);
            this.AddedSkillsPoint = StrongEnum.AllValues<Skill>().ToDictionary(x => x, x => 0);
            this.Valuables = new List<Valuable>();
            this.ItemsToBuy = new List<Item>();
            this.ItemsToSell = new List<Item>();
        }

        public Dictionary<Skill, int> AddedSkillsPoint { get; set; }
        /// <summary>
        /// Owned items plus items still on the buy list, rebuilt as a new array on every read.
        /// </summary>
        public Item[] CurrentItems => this.OwnedItems.Concat(this.ItemsToBuy).ToArray(); 
        public string History { get; set; }
        /// <summary>
        /// Get-only lists, filled in the constructor: callers change their contents but cannot
        /// replace them.
        /// </summary>
        public List<Item> ItemsToBuy { get; }
        public List<Item> ItemsToSell { get; }
        public JobStatus JobStatus { get; set; }
        public Level Level { get; set; }
        public string Name { get; set; }
        public List<Item> OwnedItems { get; set; }
        public Image PortraitReal { get; set; }
        public Image PortraitSnapshot { get; set; }
        public Dictionary<Skill, int> Skills { get; set; }
        public List<Valuable> Valuables { get; set; }

        /// <summary>
        /// Returns the skill text for the given flags; Value gives the percentage with the bonus.
        /// </summary>
        public string SkillText(Skill skill, ShowSkillFlag flags = ShowSkillFlag.Value)
        {
            if (flags == ShowSkillFlag.Value)
            {
                // Only the highest-Level matching item's bonus is shown, e.g. "40% (+15%)"; with
                // no matching item it is just "40%".
                return $"{this.Skills[skill]}%{this.CurrentItems.Where(i => i.Skill == skill).OrderBy(i=> i.Level).Select(i => $" (+{i.SkillBonus}%)").LastOrDefault()}";
            }

            // The dictionary is written in the order Abbreviation, Label, Value, and in practice
            // the joined parts come out in that order too.
            var flagMap = new Dictionary<ShowSkillFlag, Func<string>>
            {
                {ShowSkillFlag.Abbreviation, () => StringConstants.Skillabr[skill]},
                {ShowSkillFlag.Label, skill.ToString},
                {ShowSkillFlag.Value, ()=> this.SkillText(skill)}
            };

            // Joins each set flag's text with ": ", e.g. Label|Value gives "Locksmith: 40%"
            // style output.
            return String.Join(": ", flagMap.Where(x => flags.HasFlag(x.Key)).Select(x => x.Value()));
        }
    }
}
