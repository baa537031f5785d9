/*
 * Checks the game's static data and small helpers: the item, crew and building tables from
 * PopulateTables, the difficulty formula in GameConstants, randomised police limits, secrets
 * shared by job infos, and what each FontStandard value decodes to. Each test builds what it needs
 * and shares no state with the others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.Data;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.Buildings.MetaData;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using Xunit;

namespace BlueprintGame.Tests
{
    public class DataTests
    {
        [Fact]
        public void GetAllItems_GivesOneItemPerSkillAndLevelPricedFromItemCosts()
        {
            var items = new PopulateTables().GetAllItems();

            // Twenty-eight items, and 28 distinct skill and level pairs, mean no pair repeats. The
            // bonus is 5 plus 5 per level step, so a level whose value is 1 gives 10.
            Assert.Equal(28, items.Length);
            Assert.Equal(28, items.Select(x => (x.Skill, x.Level)).Distinct().Count());
            Assert.All(items, x =>
            {
                Assert.Equal(GameConstants.ItemCosts[x.Level].Buy, x.Buy);
                Assert.Equal(GameConstants.ItemCosts[x.Level].Sell, x.Sell);
                Assert.Equal(5 + 5 * (int)x.Level, x.SkillBonus);
                Assert.False(string.IsNullOrEmpty(x.Name));
            });
        }

        /// <summary>
        /// A row gives the crew member, their level, the raised skill and value, and the second
        /// skill and value. In these rows the second skill is always 20 below the first, and every
        /// other skill stays at 10.
        /// </summary>
        [Theory]
        [InlineData(NpcCharacter.Baldrick, Level.Lvl1, Skill.Locksmith, 40, Skill.Lookout, 20)]
        [InlineData(NpcCharacter.SnitchDiamond, Level.Lvl2, Skill.Lookout, 60, Skill.Locksmith, 40)]
        [InlineData(NpcCharacter.HammerheadHarry, Level.Lvl3, Skill.Safecracker, 75, Skill.Thug, 55)]
        [InlineData(NpcCharacter.AceMalone, Level.Lvl4, Skill.Drive, 90, Skill.Luck, 70)]
        public void GetAllNpc_RaisesTheTwoSkillsOfEachCrewMemberByLevel(NpcCharacter who, Level level, Skill primary, int primaryValue, Skill secondary, int secondaryValue)
        {
            var crew = new PopulateTables().GetAllNpc();
            var npc = crew.Single(x => x.NpcCharacter == who);

            Assert.Equal(8, crew.Select(x => x.NpcCharacter).Distinct().Count());
            Assert.Equal(level, npc.Level);
            Assert.Equal(primaryValue, npc.Skills[primary]);
            Assert.Equal(secondaryValue, npc.Skills[secondary]);
            Assert.All(npc.Skills.Where(x => x.Key != primary && x.Key != secondary), x => Assert.Equal(10, x.Value));
            // Each crew member owns exactly one item, priced at the buy cost of that item's level.
            var item = Assert.Single(npc.OwnedItems);
            Assert.Equal(GameConstants.ItemCosts[item.Level].Buy, item.Buy);
        }

        [Fact]
        public void GetBuildings_PassesTheFourPreBuildingsWithFloorsStartRoomsAndDoors()
        {
            var passed = new List<PreBuilding>();

            // GetBuildings hands each PreBuilding to the given factory. The test records it and
            // returns a bare building of the same name, so the order of names shows the order of
            // calls.
            var buildings = new PopulateTables().GetBuildings(x =>
            {
                passed.Add(x);
                return new Building { Name = x.Name };
            });

            Assert.Equal(new[] { "Bonanza Coins", "Bruni Gallery", "American Bank", "Pandora" }, buildings.Select(x => x.Name));
            Assert.Equal(new[] { BuildingType.CoinDealer, BuildingType.Gallery, BuildingType.Bank, BuildingType.Diamond }, passed.Select(x => x.BuildingType).ToArray());
            // Levels come in table order rather than sorted: the bank is Lvl4 and is listed before
            // the Lvl3 diamond building.
            Assert.Equal(new[] { Level.Lvl1, Level.Lvl2, Level.Lvl4, Level.Lvl3 }, passed.Select(x => x.Level).ToArray());
            Assert.All(passed, b =>
            {
                Assert.NotNull(b.PoliceTimeLimit);
                Assert.NotEmpty(b.Floors);
                Assert.All(b.Floors, f =>
                {
                    // Every floor has exactly one start room, and it lies outside. Null cells in
                    // the room grid are skipped.
                    var start = Assert.Single(f.PreRooms.SelectMany(x => x), x => x != null && x.IsStartRoom);
                    Assert.True(start.IsOutside);
                    // There is one fewer vertical door line than room lines and as many horizontal
                    // door lines as room lines.
                    Assert.Equal(f.PreRooms.Length - 1, f.VerticalDoors.Length);
                    Assert.Equal(f.PreRooms.Length, f.HorizontalDoors.Length);
                });
                var ground = b.Floors.First();
                Assert.Contains(ground.VerticalDoors.Concat(ground.HorizontalDoors).SelectMany(x => x), d => d?.DoorType == DoorType.MainDoor);
            });
            // Only the bank's count is pinned, at two floors.
            Assert.Equal(2, passed.Single(x => x.BuildingType == BuildingType.Bank).Floors.Length);
        }

        [Theory]
        [InlineData(Quality.TwoStars, Level.Lvl1, Skill.Electronics, 10)]
        [InlineData(Quality.TwoStars, Level.Lvl4, Skill.Locksmith, 20)]
        [InlineData(Quality.FourStars, Level.Lvl1, Skill.Safecracker, 20)]
        [InlineData(Quality.NoStars, Level.Lvl1, Skill.Thug, -10)]
        public void DifficultyBySkill_IsQualityPlusLevelTimesTenLessTheSkillPenalty(Quality quality, Level level, Skill skill, int expected)
        {
            // The rows pin results of quality, level and skill penalty together, and -10 shows
            // that a result may fall below zero.
            Assert.Equal(expected, GameConstants.DifficultyBySkill(quality, level, skill));
        }

        [Fact]
        public void DifficultyBySkill_RejectsASkillWithoutPenalty()
        {
            // Drive has no penalty entry, so the lookup throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => GameConstants.DifficultyBySkill(Quality.OneStar, Level.Lvl1, Skill.Drive));
        }

        [Fact]
        public void PoliceTimeLimit_StacksWarningCriticalAndArrivalWithinHalfTheirLength()
        {
            // The limits are drawn at random, so 200 draws are checked. Warning falls within 100 ±
            // 50, critical adds 60 ± 30 and arrival adds 40 ± 20.
            for (var i = 0; i < 200; i++)
            {
                var limit = new PoliceTimeLimit(100, 60, 40);

                Assert.InRange(limit.WarningLimit, 50, 150);
                Assert.InRange(limit.CriticalLimit - limit.WarningLimit, 30, 90);
                Assert.InRange(limit.ArrivalLimit - limit.CriticalLimit, 20, 60);
            }
        }

        [Fact]
        public void JobInfosOfOneSecret_ShareWhetherItIsKnown()
        {
            var secret = new Secret { Category = JobInfoType.Security, Level = SecretLevel.Second };
            var bought = new JobInfo { OriginalSecret = secret };
            var other = new JobInfo { OriginalSecret = secret };

            // Being known is read and written through the shared OriginalSecret, so marking one
            // info marks the secret and every other info of it. Type and level also come from the
            // secret.
            bought.IsKnown = true;

            Assert.True(secret.IsKnown);
            Assert.True(other.IsKnown);
            Assert.Equal(JobInfoType.Security, other.JobInfoType);
            Assert.Equal(SecretLevel.Second, other.InfoLevel);
        }

        [Theory]
        [InlineData(null, SecretLevel.First)]
        [InlineData(SecretLevel.First, SecretLevel.Second)]
        [InlineData(SecretLevel.Second, SecretLevel.Third)]
        [InlineData(SecretLevel.Third, null)]
        public void NextLevel_StepsUpAndEndsAfterThird(SecretLevel? level, SecretLevel? expected)
        {
            // A null level steps to First, and Third has no next level, so it gives null.
            Assert.Equal(expected, level.NextLevel());
        }

        [Theory]
        [InlineData(FontStandard.Buxton11, 11, FontStyle.Regular, StringAlignment.Near)]
        [InlineData(FontStandard.Buxton14_Far, 14, FontStyle.Regular, StringAlignment.Far)]
        [InlineData(FontStandard.Buxton17_BoldCenter, 17, FontStyle.Bold, StringAlignment.Center)]
        [InlineData(FontStandard.Buxton20_Italic, 20, FontStyle.Italic, StringAlignment.Near)]
        [InlineData(FontStandard.Buxton23_ItalicBoldCenter, 23, FontStyle.Bold | FontStyle.Italic, StringAlignment.Center)]
        [InlineData(FontStandard.Sketch29_Center, 29, FontStyle.Regular, StringAlignment.Center)]
        public void FontStandard_GivesSizeStyleAlignmentAndBlack(FontStandard font, int size, FontStyle style, StringAlignment alignment)
        {
            // The enum name carries size, style and alignment, and every value draws in black.
            Assert.Equal(size, font.GetFontSize());
            Assert.Equal(style, font.GetFontStyle());
            Assert.Equal(alignment, font.GetFontAlignment());
            Assert.Equal(Color.Black, font.GetFontColor());
        }

        [Theory]
        [InlineData(FontStandard.Buxton14_Center, "Buxton")]
        [InlineData(FontStandard.Sketch23_BoldCenter, "Sketch")]
        [InlineData(FontStandard.PencilPete20, "PencilPete")]
        [InlineData(FontStandard.Hamillton20, "Hamillton")]
        public void FontStandard_GivesTheFamilyOfItsFamilyBit(FontStandard font, string family)
        {
            var expected = new Dictionary<string, FontFamily>
            {
                { "Buxton", Fonts.BuxtonFont }, { "Sketch", Fonts.SketchFont },
                { "PencilPete", Fonts.PencilPeteFont }, { "Hamillton", Fonts.HamilltonFont }
            }[family];

            // Same requires the very FontFamily instance held by Fonts, not an equal one.
            Assert.Same(expected, font.GetFontFamily());
        }
    }
}
