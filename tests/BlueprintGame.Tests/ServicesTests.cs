/*
 * Tests the game's services one at a time against a TestGameController that holds a fresh world.
 * Each service is built around the controller and changes its WorldData, its screen and, for saved
 * games, its slot fields; each test then reads these back. Job makes a building the active job for
 * the services that need one. Character levelling, background changes, intel purchases, equipment
 * trades, hiring, skill-point costs, saving and loading, post-job payout and blueprint buying are
 * each checked with concrete numbers.
 */
using System;
using System.Linq;
using BlueprintGame.Business;
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Enums;
using Xunit;

namespace BlueprintGame.Tests
{
    public class ServicesTests
    {
        private readonly TestGameController _game = TestGameController.WithNewWorld();

        private WorldData World => _game.WorldData;

        /// <summary>
        /// Makes the only building of this type the active job, with no crew and a fresh ActiveJob.
        /// </summary>
        private Building Job(BuildingType type)
        {
            var building = World.Buildings.Single(x => x.BuildingType == type);
            World.ActiveJob = new ActiveJob { CurrentBuilding = building };
            return building;
        }

        [Fact]
        public void LevelPerson_GivesAPlayerTwentyPointsAndALevel()
        {
            World.Character.Level = Level.Lvl2;
            var points = World.Character.SkillPoints;

            // A player at Lvl2 goes to Lvl3 and gains 20 skill points.
            new CharacterService().LevelPerson(World.Character);

            Assert.Equal(points + 20, World.Character.SkillPoints);
            Assert.Equal(Level.Lvl3, World.Character.Level);
        }

        /// <summary>
        /// Each row gives a crew member, the raise their trained skills should get, and the level
        /// they should reach; the last row is already at the top, so its raise is 0 and its level
        /// stays at Lvl4.
        /// </summary>
        [Theory]
        [InlineData(NpcCharacter.Baldrick, 20, Level.Lvl2)]
        [InlineData(NpcCharacter.SnitchDiamond, 15, Level.Lvl3)]
        [InlineData(NpcCharacter.HammerheadHarry, 15, Level.Lvl4)]
        [InlineData(NpcCharacter.AceMalone, 0, Level.Lvl4)]
        public void LevelPerson_RaisesACrewMembersTrainedSkillsByLevel(NpcCharacter who, int raise, Level next)
        {
            var npc = World.Npcs.Single(x => x.NpcCharacter == who);
            var before = npc.Skills.ToDictionary(x => x.Key, x => x.Value);

            new CharacterService().LevelPerson(npc);

            Assert.Equal(next, npc.Level);
            // Skills above 10 rise by the raise, for example 35 becomes 55 with a raise of 20;
            // skills at 10 or below end at 10.
            Assert.All(before, x => Assert.Equal(x.Value > 10 ? x.Value + raise : 10, npc.Skills[x.Key]));
        }

        [Fact]
        public void LevelPerson_RejectsACrewMemberOfAnUnknownLevel()
        {
            // Level 7 is not one of the handled levels, so levelling throws instead of guessing.
            Assert.Throws<ArgumentOutOfRangeException>(() => new CharacterService().LevelPerson(new Npc { Level = (Level)7 }));
        }

        [Fact]
        public void UpdateBasedOnBackground_ReplacesMoneyNameAndBonusesKeepingSpentPoints()
        {
            var player = World.Character;
            // The 3 points spent before the switch must survive the change of background and are
            // counted in Electronics reaching 28.
            player.AddedSkillsPoint[Skill.Electronics] = 3;

            new CharacterService().UpdateBasedOnBackground(player, BackgroundType.Engineer, Gender.Female);

            Assert.Equal(1200, player.Money);
            Assert.Equal("'Wiz'", player.Name);
            Assert.Equal(Gender.Female, player.Gender);
            Assert.Equal(28, player.Skills[Skill.Electronics]);
            Assert.Equal(20, player.Skills[Skill.Locksmith]);
            Assert.Equal(10, player.Skills[Skill.Safecracker]);
        }

        [Fact]
        public void BuyInfo_RevealsOneTierAtATimeAndChargesItsCost()
        {
            var building = Job(BuildingType.Diamond);
            var office = new OfficeService(_game);
            World.Character.Money = 100000;
            var infos = building.JobInfos.Where(x => x.JobInfoType == JobInfoType.Valuables).ToArray();
            // Needs at least two tiers, that is distinct pairs of level and pencil colour, so that
            // buying one tier at a time can be observed.
            Assert.True(infos.Select(x => (x.InfoLevel, x.PencilColor)).Distinct().Count() > 1);

            // GetNextInfoCost returns null once every tier is known, which ends the loop.
            while (office.GetNextInfoCost(JobInfoType.Valuables) is int cost)
            {
                var money = World.Character.Money;
                var unknown = infos.Where(x => !x.IsKnown).ToArray();

                office.BuyInfo(JobInfoType.Valuables);

                var bought = unknown.Where(x => x.IsKnown).ToArray();
                Assert.Equal(money - cost, World.Character.Money);
                // Each purchase reveals exactly one tier, priced at the quoted cost, and no
                // cheaper tier is left behind, so tiers are sold from the lowest level up.
                Assert.Single(bought.Select(x => (x.InfoLevel, x.PencilColor)).Distinct());
                Assert.All(bought, x => Assert.Equal(cost, x.InfoCost));
                Assert.All(unknown.Except(bought), x => Assert.True(x.InfoLevel >= bought[0].InfoLevel));
            }
            var spent = World.Character.Money;
            // Buying with nothing left to reveal changes no money, and intel of other types stays
            // hidden throughout.
            office.BuyInfo(JobInfoType.Valuables);

            Assert.Equal(spent, World.Character.Money);
            Assert.All(building.JobInfos.Where(x => x.JobInfoType != JobInfoType.Valuables), x => Assert.False(x.IsKnown));
        }

        [Fact]
        public void Equipment_PayingSettlesBuysAndSales()
        {
            Job(BuildingType.CoinDealer);
            var shop = new EquipmentService(_game);
            var player = World.Character;
            World.CurrentPerson = player;
            player.Money = 1000;
            var old = World.AllItems.First(x => x.Level == Level.Lvl1);
            var wanted = World.AllItems.First(x => x.Level == Level.Lvl2);
            player.OwnedItems.Add(old);

            shop.BuyItem(wanted);
            shop.SellItem(old, player);

            // The amount owed is the price of the new item less the sale of the old one, and
            // paying takes it from 1000 to 550.
            Assert.Equal(450, shop.MoneyOwedToStore);
            shop.PayAndExit();
            Assert.Equal(550, player.Money);
            Assert.Equal(new[] { wanted }, player.OwnedItems);
            Assert.Empty(player.ItemsToBuy);
            Assert.Empty(player.ItemsToSell);
            Assert.Equal(ScreenCanvas.Office, _game.CurrentScreen);
        }

        [Fact]
        public void Equipment_CancellingReturnsSoldItemsAndDropsPurchases()
        {
            Job(BuildingType.CoinDealer);
            var shop = new EquipmentService(_game);
            var player = World.Character;
            World.CurrentPerson = player;
            player.Money = 1000;
            var old = World.AllItems.First(x => x.Level == Level.Lvl1);
            var wanted = World.AllItems.Where(x => x.Level == Level.Lvl2).Take(2).ToArray();
            player.OwnedItems.Add(old);
            shop.BuyItem(wanted[0]);
            shop.BuyItem(wanted[1]);

            // Selling an item that was only queued for purchase removes it from the purchase list
            // instead of queuing a sale.
            shop.SellItem(wanted[1], player);
            shop.SellItem(old, player);
            Assert.Equal(new[] { wanted[0] }, player.ItemsToBuy);
            // Cancelling drops the queued purchases, gives back the sold item and charges nothing.
            shop.BackToOffice();

            Assert.Equal(1000, player.Money);
            Assert.Equal(new[] { old }, player.OwnedItems);
            Assert.Empty(player.ItemsToBuy);
        }

        [Theory]
        [InlineData(499, 0)]
        [InlineData(10000, 4)]
        public void Equipment_RefusesAnItemBeyondMoneyOrFourItems(int money, int owned)
        {
            Job(BuildingType.CoinDealer);
            World.CurrentPerson = World.Character;
            World.Character.Money = money;
            World.Character.OwnedItems.AddRange(World.AllItems.Take(owned));

            new EquipmentService(_game).BuyItem(World.AllItems.First(x => x.Level == Level.Lvl2));

            Assert.Empty(World.Character.ItemsToBuy);
        }

        [Fact]
        public void HireNpc_AddsTheCrewMemberAndPaysByLevel()
        {
            Job(BuildingType.CoinDealer);
            var harry = World.Npcs.Single(x => x.NpcCharacter == NpcCharacter.HammerheadHarry);
            World.Character.Money = 5000;

            new HireCrewService(_game).HireNpc(harry);

            Assert.Equal(new Person[] { harry }, World.ActiveJob.Crew);
            // 5000 down to 3000 means this member's hire cost 2000.
            Assert.Equal(3000, World.Character.Money);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SkillPoints_CostOneMoreForEveryTwentyAdded_AndAreRefundedAlike(bool levelScreen)
        {
            Action<Skill> increase, decrease;
            if (levelScreen)
            {
                var service = new LevelCharacterService(_game);
                (increase, decrease) = (service.IncreaseSkill, service.DecreaseSkill);
            }
            else
            {
                var service = new NewCharacterService(_game);
                (increase, decrease) = (service.IncreaseSkill, service.DecreaseSkill);
            }
            var player = World.Character;
            player.AddedSkillsPoint[Skill.Locksmith] = 19;
            player.SkillPoints = 3;

            increase(Skill.Locksmith);
            // With 19 points added the next point costs 1, bringing the added points to 20 and
            // leaving 2 points, with the skill at 45. At 20 added a point costs 2, so the second
            // increase spends both, and the third is refused with no points left.
            Assert.Equal((20, 2, 45), (player.AddedSkillsPoint[Skill.Locksmith], player.SkillPoints, player.Skills[Skill.Locksmith]));
            increase(Skill.Locksmith);
            Assert.Equal((21, 0), (player.AddedSkillsPoint[Skill.Locksmith], player.SkillPoints));
            increase(Skill.Locksmith);
            Assert.Equal((21, 0), (player.AddedSkillsPoint[Skill.Locksmith], player.SkillPoints));
            // Refunds mirror the costs: removing the 21st point returns 2, and removing the 20th
            // returns 1, which restores 3 points and a skill of 44.
            decrease(Skill.Locksmith);
            Assert.Equal((20, 2), (player.AddedSkillsPoint[Skill.Locksmith], player.SkillPoints));
            decrease(Skill.Locksmith);
            Assert.Equal((19, 3, 44), (player.AddedSkillsPoint[Skill.Locksmith], player.SkillPoints, player.Skills[Skill.Locksmith]));
            // Taking back a point from a skill with none added changes nothing.
            decrease(Skill.Drive);
            Assert.Equal((0, 3), (player.AddedSkillsPoint[Skill.Drive], player.SkillPoints));
        }

        [Theory]
        [InlineData(ScreenCanvas.Office)]
        [InlineData(null)]
        public void LoadSave_SavesAGameInProgressElseLoadsTheSlot(ScreenCanvas? lastScreen)
        {
            // A LastScreen means a game is in progress, so the slot is saved into; with null, the
            // slot's world is loaded and play resumes on that world's LastScreen.
            World.LastScreen = lastScreen;
            _game.CurrentScreen = ScreenCanvas.SavedGames;
            _game.WorldInSlot = new WorldData { LastScreen = ScreenCanvas.Map };

            new SavedGamesService(_game).LoadSave(2);

            Assert.Equal(lastScreen == null ? (int?)null : 2, _game.SavedSlot);
            Assert.Equal(lastScreen == null ? 2 : (int?)null, _game.LoadedSlot);
            Assert.Equal(lastScreen == null ? ScreenCanvas.Map : ScreenCanvas.SavedGames, _game.CurrentScreen);
        }

        [Fact]
        public void LoadSave_OfASlotThatLoadsNothing_StaysOnTheSavedGames()
        {
            World.LastScreen = null;
            _game.CurrentScreen = ScreenCanvas.SavedGames;

            // WorldInSlot is left unset, so the load finds nothing, and the screen is neither
            // changed nor redrawn.
            new SavedGamesService(_game).LoadSave(2);

            Assert.Equal(ScreenCanvas.SavedGames, _game.CurrentScreen);
            Assert.Equal(0, _game.Redraws);
        }

        [Theory]
        [InlineData(Level.Lvl1, ScreenCanvas.LevelCharacter)]
        [InlineData(Level.Lvl4, ScreenCanvas.WonGame)]
        public void LevelPlayer_PaysTheLootAndLevelsTheCrewOrWinsAtTheTop(Level level, ScreenCanvas next)
        {
            var building = Job(BuildingType.CoinDealer);
            var player = World.Character;
            var sue = World.Npcs.Single(x => x.NpcCharacter == NpcCharacter.CrazySue);
            player.Level = level;
            player.Money = 100;
            World.ActiveJob.Crew.AddRange(new Person[] { player, sue });
            player.Valuables.Add(new Valuable { Value = 300 });
            sue.Valuables.Add(new Valuable { Value = 50 });

            new PostJobService(_game).LevelPlayer();

            // The valuables of the whole crew, 300 and 50, are added to the player's 100, giving
            // 450.
            Assert.Equal(450, player.Money);
            Assert.True(building.IsRobbed);
            Assert.Equal(next, _game.CurrentScreen);
            // The crew member goes from Lvl1 to Lvl2, except when the player is already at Lvl4:
            // then the game is won and the crew is left unlevelled.
            Assert.Equal(level == Level.Lvl4 ? Level.Lvl1 : Level.Lvl2, sue.Level);
        }

        [Theory]
        [InlineData(200, 0)]
        [InlineData(199, 199)]
        public void ShowBuilding_SellsTheBlueprintOnlyWhenAffordable(int money, int left)
        {
            var bonanza = World.Buildings.Single(x => x.BuildingType == BuildingType.CoinDealer);
            World.Character.Money = money;

            new MapService(_game).ShowBuilding(bonanza);

            Assert.Equal(left, World.Character.Money);
            // A successful purchase makes the building the active job and adds it to the known
            // buildings.
            Assert.Equal(left == 0, World.ActiveJob?.CurrentBuilding == bonanza);
            Assert.Equal(left == 0, World.Character.KnownBuildings.Contains(bonanza));
        }
    }
}
