/*
 * The player's character: a Person that adds money, gender, background, known buildings and spare
 * skill points. After Person's constructor runs, this one sets skill points to the game's starting
 * constant, starts the known-building list empty and gives every skill a locked-points entry of
 * zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BlueprintGame.Entities.Buildings;

using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

using Core.Common;

namespace BlueprintGame.Entities.People
{
    [Serializable]
    public class Player : Person
    {
        public Player()
        {
            this.KnownBuildings = new List<Building>();
            this.SkillPoints = GameConstants.StartingSkillPoints;
            this.LockedSkillsPoint = StrongEnum.AllValues<Skill>().ToDictionary(x => x, x => 0);
        }

        public BackgroundType Background { get; set; }
        public Dictionary<Skill, int> BackgroundSkills { get; set; }
        public Gender Gender { get; set; }
        public List<Building> KnownBuildings { get; set; }
        public Dictionary<Skill, int> LockedSkillsPoint { get; set; }
        public int Money { get; set; }
        public int SkillPoints { get; set; }
    }
}
