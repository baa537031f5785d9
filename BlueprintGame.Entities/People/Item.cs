/*
 * An item with buy and sell prices, weight, quantity, level and a skill bonus. Tooltip shows the
 * bonus; for example, a bonus of 15 gives the skill name followed by " +15%".
 */
using System;


using System.Drawing;

using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.People
{
    [Serializable]
    public class Item
    {
        public int Buy { get; set; }
        public Image ItemImage { get; set; }
        public Level Level { get; set; }
        public string Name { get; set; }
        public int Quantity { get; set; }
        public int Sell { get; set; }
        public Skill Skill { get; set; }
        public int SkillBonus { get; set; }
        public string Tooltip => $"{this.Skill} +{this.SkillBonus}%";
        public float Weight { get; set; }
    }
}
