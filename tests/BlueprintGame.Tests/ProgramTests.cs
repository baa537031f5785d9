/*
 * Plays the game end to end through a Game helper that clicks named elements, menu items, images
 * and keys, then checks the controller's current screen, its world data and the visible labels.
 * Most tests walk the same route: main menu, safe, character creation, background story, map and
 * office. NewGameInOffice shortens that route, and HeistOnTheCoinDealer builds on it by using
 * UsePortal to move the player through doors. The save test runs several Game instances in turn,
 * and each later one reads the files written by the one before it, so the order of its steps
 * matters.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using BlueprintGame.UI;
using Xunit;

namespace BlueprintGame.Tests
{
    /// <summary>
    /// The jobs of the game, played from the main menu through the program's own forms and services.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Walks from New game through the safe, character creation and story to the map, then sets
        /// money and level so the chosen building's blueprint can be bought. The blueprint is then
        /// bought with its price button, and the game moves on to the office. The price label is
        /// found by formatting the cost with "$#,##0", so a cost of 1500 is looked up as "$1,500".
        /// </summary>
        private static Game NewGameInOffice(string building = "Bonanza Coins")
        {
            var game = new Game();
            game.ClickMenu("New game");
            game.Click("Back");
            game.Click("GoToBackground");
            game.Click("EndBackgroundStory");
            // Single throws if no building has this name, or if more than one does.
            var target = game.Controller.WorldData.Buildings.Single(x => x.Name == building);
            game.Controller.WorldData.Character.Money = 100000;
            game.Controller.WorldData.Character.Level = target.Level;
            // Rebuilds the map's elements so that the new money and level are in place before its
            // buttons are searched.
            game.Controller.ReinitializeCanvas();
            game.Click(target.BlueprintCost.ToString("$#,##0"));
            game.Click("BackToOffice");
            return game;
        }

        [Fact]
        public void Start_WithTheIntroHidden_ShowsTheMainMenuAtOnce()
        {
            // Created without starting, so the intro form can be wired up by hand below.
            using (var game = new Game(start: false))
            {
                game.Controller.GameOptions.HideIntro = true;
                // The intro is given the controller's Start to call, and with HideIntro set it
                // hands over at once instead of staying on screen.
                var intro = new IntroForm { StartMainForm = game.Controller.Start };
                intro.ShowIntro(game.Controller.GameOptions.HideIntro);

                intro.Show();
                // Processes pending window messages so the hand-over from intro to menu has
                // happened before the asserts.
                Application.DoEvents();

                Assert.False(intro.Visible);
                Assert.True(game.Menu.Visible);
            }
        }

        [Fact]
        public void NewGame_ShowsTheSafe_WhoseBackLeadsToCharacterCreation()
        {
            using (var game = new Game())
            {
                game.ClickMenu("New game");
                // A new game opens on the safe before anything else.
                Assert.Equal(ScreenCanvas.Safe, game.Controller.CurrentScreen);

                // Back from the safe leads to character creation, where the background and skill
                // points are chosen.
                game.Click("Back");
                game.Click("Frank 'The Mad Axeman' Mitchell");
                // The Drive row's buttons: 0 takes a point back, 1 adds one.
                void DriveButton(int button) => game.Find("Drive").First().MapElements.Where(x => x.Action != null).ElementAt(button).Action();
                // Net effect of add, add, take back is one added point, which leaves the label
                // reading 19 points left; clicking the row's name in between must not change the
                // count.
                DriveButton(1);
                game.Click("Drive");
                DriveButton(1);
                DriveButton(0);

                var character = game.Controller.WorldData.Character;
                Assert.Equal(BackgroundType.Shady, character.Background);
                Assert.Equal(1, character.AddedSkillsPoint[Skill.Drive]);
                Assert.Contains("[ Skillpoints left: 19 ]", game.Labels());
            }
        }

        [Fact]
        public void TheStory_FollowsCharacterCreation_AndLeadsToTheMap()
        {
            using (var game = new Game())
            {
                game.ClickMenu("New game");
                game.Click("Back");

                game.Click("GoToBackground");
                // The background story screen follows, recognisable by its "Present day" label.
                Assert.Equal(ScreenCanvas.Background, game.Controller.CurrentScreen);
                Assert.Contains("Present day", game.Labels());

                game.Click("EndBackgroundStory");
                Assert.Equal(ScreenCanvas.Map, game.Controller.CurrentScreen);
            }
        }

        [Fact]
        public void ClickingTheMapsBuyButtonWhereItIsDrawn_BuysTheBlueprint_ThenTheJobButtonOpensTheOffice()
        {
            using (var game = new Game())
            {
                game.ClickMenu("New game");
                // Skips the safe and the story by setting the screen directly, so the canvas must
                // be rebuilt to show the map.
                game.Controller.CurrentScreen = ScreenCanvas.Map;
                game.Controller.ReinitializeCanvas();
                var money = game.Controller.WorldData.Character.Money;

                // ClickAt clicks at the button's drawn position rather than calling its action, so
                // the hit area is checked against where the button is painted.
                game.ClickAt(game.Find("$200").Single());
                game.Click("BackToOffice");

                // The blueprint costs 200 here, taken from the money read before the click.
                Assert.Equal(money - 200, game.Controller.WorldData.Character.Money);
                Assert.Equal("Bonanza Coins", game.Controller.WorldData.ActiveJob.CurrentBuilding.Name);
                Assert.Equal(ScreenCanvas.Office, game.Controller.CurrentScreen);
            }
        }

        [Fact]
        public void Office_BuysIntelOnTheChosenTab_AndSwitchesFloors()
        {
            // Uses the bank, which has a second floor for the floor switch below.
            using (var game = NewGameInOffice("American Bank"))
            {
                var building = game.Controller.WorldData.ActiveJob.CurrentBuilding;
                var money = game.Controller.WorldData.Character.Money;
                // The first purchase is expected to cost the cheapest security tier, the one with
                // the lowest InfoLevel.
                var cost = building.JobInfos.Where(x => x.JobInfoType == JobInfoType.Security).OrderBy(x => x.InfoLevel).First().InfoCost;

                // Picks the tab first; the magnifier image then buys the next tier of that tab
                // only.
                game.Click("Info on security");
                game.ClickImage(Resources.magnifyng_glass128x128);
                // This button switches the active floor, here from Floors[0] to Floors[1].
                game.Click("Which floor for");

                var known = building.JobInfos.Where(x => x.IsKnown).ToArray();
                Assert.Equal(money - cost, game.Controller.WorldData.Character.Money);
                Assert.NotEmpty(known);
                // Only security intel may be revealed by a purchase made on that tab.
                Assert.All(known, x => Assert.Equal(JobInfoType.Security, x.JobInfoType));
                Assert.Same(building.Floors[1], building.ActiveFloor);
                Assert.Equal(ScreenCanvas.Office, game.Controller.CurrentScreen);
            }
        }

        [Fact]
        public void HireCrew_HiresUpToThreeMembers()
        {
            using (var game = NewGameInOffice())
            {
                game.Controller.WorldData.Character.Level = Level.Lvl4;
                game.ClickImage(Resources.Hirecrew64);
                var money = game.Controller.WorldData.Character.Money;
                // Each pass searches the "$" buttons again, because hiring someone changes which
                // buttons are shown; the loop ends once no priced button is left, by which point
                // three members are hired.
                while (game.Find(x => x.StartsWith("$")).Any())
                    game.Find(x => x.StartsWith("$")).First().Action();

                var crew = game.Controller.WorldData.ActiveJob.Crew;
                Assert.Equal(3, crew.Count);
                // Each hire is charged by the member's level from NpcCost.
                Assert.Equal(money - crew.Sum(x => GameConstants.NpcCost[x.Level]), game.Controller.WorldData.Character.Money);
                Assert.Empty(game.Find(x => x.StartsWith("$")));
            }
        }
        [Fact]
        public void Equipment_CancelDropsThePurchase_PayBuysIt()
        {
            using (var game = NewGameInOffice())
            {
                var character = game.Controller.WorldData.Character;
                var item = game.Controller.WorldData.AllItems.First(x => x.Level == Level.Lvl1);
                var money = character.Money;

                // First pass: the item is chosen and then abandoned with BackToOffice, which must
                // drop it and refund nothing, since nothing was charged.
                game.ClickImage(Resources.BuyEquip64);
                game.Click(item.Name);
                game.Click("BackToOffice");
                Assert.DoesNotContain(item, character.OwnedItems);
                Assert.Equal(money, character.Money);

                game.ClickImage(Resources.BuyEquip64);
                game.Click(item.Name);
                // Second pass: PayAndExit settles the purchase, charges the item's Buy price and
                // returns to the office.
                game.Click("PayAndExit");

                Assert.Contains(item, character.OwnedItems);
                Assert.Equal(money - item.Buy, character.Money);
                Assert.Equal(ScreenCanvas.Office, game.Controller.CurrentScreen);
            }
        }

        [Fact]
        public void SaveInTheOffice_ThenContinueAndLoadGame_LandInTheOfficeWithTheSameMoney()
        {
            int money;
            using (var game = NewGameInOffice())
            {
                money = game.Controller.WorldData.Character.Money;
                // The save icon opens the slot screen, and the first slot button saves into slot
                // 0.
                game.ClickImage(Resources.navigation_save64);
                SaveSlots(game).First().Action();
                game.Click("ToMainMenu");
                // Going to the main menu leaves the controller's screen at Office, which is the
                // screen a later load returns to.
                Assert.Equal(ScreenCanvas.Office, game.Controller.CurrentScreen);
            }

            // keepFiles: true lets each new Game read the save written above rather than starting
            // from fresh files.
            foreach (var menu in new[] { "Continue", "Load game" })
                using (var game = new Game(keepFiles: true))
                {
                    game.ClickMenu(menu);
                    if (menu == "Load game")
                    {
                        // On Load game, the second slot loads nothing here and the saved-games
                        // screen stays up; the first slot then loads the office save.
                        SaveSlots(game).ElementAt(1).Action();
                        Assert.Equal(ScreenCanvas.SavedGames, game.Controller.CurrentScreen);
                        SaveSlots(game).First().Action();
                    }

                    Assert.Equal(ScreenCanvas.Office, game.Controller.CurrentScreen);
                    Assert.Equal(money, game.Controller.WorldData.Character.Money);
                    Assert.Equal("Bonanza Coins", game.Controller.WorldData.ActiveJob.CurrentBuilding.Name);
                }

            // With slot 0's file gone, Continue has nothing to load, so the menu stays up and no
            // canvas is created.
            File.Delete(SettingsConstants.SaveGames[0]);
            using (var game = new Game(keepFiles: true))
            {
                game.ClickMenu("Continue");
                Assert.True(game.Menu.Visible);
                Assert.Null(game.Canvas);
            }
        }

        /// <summary>
        /// A serializable Npc subtype declared in the test assembly rather than in the game's own
        /// types.
        /// </summary>
        [Serializable]
        private class Stranger : Npc { }

        [Fact]
        public void ASaveHoldingATypeOutsideTheGames_IsNotLoaded()
        {
            using (var game = new Game())
            {
                game.ClickMenu("New game");
                game.Controller.WorldData.Npcs.Add(new Stranger());
                // Saving such a world succeeds; the refusal happens only on loading.
                game.Controller.SaveGame(0);

                Assert.Throws<SerializationException>(() => game.Controller.LoadSaveGame(0));
                // The slot's name and screenshot lookup returns null for this save rather than
                // throwing.
                Assert.Null(game.Controller.LoadSaveSlotNameAndScreenShot(0));
            }
        }

        /// <summary>
        /// Save slot buttons are told apart from the other buttons by having an action and a 500 by
        /// 300 size; the first one found is the one that saves to slot 0.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Entities.MapElements.MapElement> SaveSlots(Game game) =>
            game.Elements().Where(x => x.Action != null && x.Size == new System.Drawing.Size(500, 300));

        [Fact]
        public void Options_TheIntroToggleIsSavedOnLeaving()
        {
            using (var game = new Game())
            {
                game.ClickMenu("Options");
                Assert.Equal(ScreenCanvas.Options, game.Controller.CurrentScreen);
                // Toggling from the default turns HideIntro on, and returning to the menu is what
                // writes the setting out.
                game.Click("ToggleIntro");
                game.Click("ReturnToMainMenu");
                game.ClickMenu("Options");
                // Leaves the second visit through ExitOptions(false), after which the menu is
                // shown and the canvas hidden.
                game.Controller.ExitOptions(false);

                Assert.True(game.Menu.Visible);
                Assert.False(game.Canvas.Visible);
                // A new controller reads the options from disk, which shows that the toggle was
                // stored and not just held in memory.
                var restarted = new GameController();
                restarted.LoadGameOptions();
                Assert.True(restarted.GameOptions.HideIntro);
            }
        }

        [Fact]
        public void Credits_BackAndEscapeReturnToTheMenu_ButEscapeInALaterGameDoesNot()
        {
            using (var game = new Game())
            {
                game.ClickMenu("Credits");
                Assert.Equal(ScreenCanvas.Credits, game.Controller.CurrentScreen);
                // On the credits screen, Escape returns to the menu just as the back button does.
                game.Key(Keys.Escape);
                Assert.True(game.Menu.Visible);
                Assert.False(game.Canvas.Visible);

                game.ClickMenu("Credits");
                game.Click("ReturnToMainMenu");
                Assert.True(game.Menu.Visible);

                game.ClickMenu("New game");
                // Inside a game, Escape does nothing here: the canvas stays visible and the safe
                // remains the current screen.
                game.Key(Keys.Escape);
                Assert.True(game.Canvas.Visible);
                Assert.Equal(ScreenCanvas.Safe, game.Controller.CurrentScreen);
            }
        }

        [Fact]
        public void Safe_OpensAfterThreeRightTurns()
        {
            using (var game = new Game())
            {
                game.ClickMenu("New game");
                var safe = game.Controller.WorldData.ActiveSafe;
                // Turning the dial down and then resetting it puts SafeSetting back to 0, the
                // starting point for the three turns.
                game.Click("Safe_Decrease");
                game.Click("ResetSafe");
                Assert.Equal(0, safe.SafeSetting);

                for (var i = 0; i < 3; i++)
                    game.Click("Safe_Increase");

                // Once the safe is open, the turn buttons are no longer drawn.
                Assert.True(safe.bOpen);
                Assert.Empty(game.Find("Safe_Increase"));
            }
        }

        [Fact]
        public void Quit_ClosesEveryForm()
        {
            using (var game = new Game())
            {
                // Quit closes the menu and every other open form, leaving none in
                // Application.OpenForms.
                game.ClickMenu("Quit");

                Assert.Empty(Application.OpenForms);
            }
        }
        /// <summary>
        /// Clicks the actions of the portal on that side of the room until the named one has run.
        /// </summary>
        private static void UsePortal(Game game, Direction side, string last)
        {
            // Up to ten passes, each re-reading the portal at that side's PortalOffset, because
            // every click changes which actions the portal offers. "Close door" actions are
            // skipped so that an opened door is not shut again. The named action is taken if it is
            // offered, and otherwise the first remaining one.
            for (var i = 0; i < 10; i++)
            {
                var actions = game.Elements().First(x => x.Offset == GfxConstants.PortalOffset[side] && x.MapElements.Any(a => a.Action != null))
                    .MapElements.Where(a => a.Action != null && !a.Tooltip.StartsWith("Close door")).ToArray();
                var action = actions.FirstOrDefault(a => a.Tooltip.StartsWith(last)) ?? actions.First();
                action.Action();
                if (action.Tooltip.StartsWith(last)) return;
            }
        }

        /// <summary>
        /// The coin dealer by clicks: through the main door, into a case, out again and into the car. Sure hands, so no roll fails.
        /// </summary>
        private static Game HeistOnTheCoinDealer()
        {
            var game = NewGameInOffice();
            var player = game.Controller.WorldData.Character;
            // The keys are copied with ToList because assigning into the dictionary while
            // enumerating its Keys would throw.
            foreach (var skill in player.Skills.Keys.ToList()) player.Skills[skill] = 100;
            // The do-job button starts the heist on the Job screen.
            game.ClickImage(Resources.buttonDoJob64);
            Assert.Equal(ScreenCanvas.Job, game.Controller.CurrentScreen);

            UsePortal(game, Direction.North, "Enter");
            // Keeps unlocking cases until the "Steal swag" action appears; unlock tooltips start
            // with either "Unlock case" or "Unlock (".
            while (!game.Find("Steal swag").Any())
                game.Elements().First(x => x.Tooltip != null && x.Action != null && (x.Tooltip.StartsWith("Unlock case") || x.Tooltip.StartsWith("Unlock ("))).Action();
            game.Click("Steal swag");
            // Back out through the south side, then into the car, which leaves the player ready to
            // drive away.
            UsePortal(game, Direction.South, "Enter");
            UsePortal(game, Direction.South, "Enter car");
            return game;
        }

        [Fact]
        public void TheJob_ActionsTakeTheirTimeAndAreLogged_TheMinimapOpensAndCloses()
        {
            using (var game = NewGameInOffice())
            {
                game.ClickImage(Resources.buttonDoJob64);
                var player = game.Controller.WorldData.Character;

                UsePortal(game, Direction.North, "Enter");

                // After entering, the player is no longer in the building's outside room.
                Assert.NotEqual(game.Controller.WorldData.ActiveJob.CurrentBuilding.Floors[0].Rooms.First(x => x.IsOutside), player.JobStatus.CurrentRoom);
                // Walking through takes game time, at least seven seconds, and the step is written
                // to the action log under the player's name.
                Assert.True(player.JobStatus.CurrentTime >= TimeSpan.FromSeconds(7));
                Assert.Contains(player.Name + ": Walks through to the North", game.Controller.WorldData.ActiveJob.ActionLog);
                // The minimap button opens a sketch, and the popup button closes it again.
                game.Click("MinimapPressed");
                Assert.NotNull(game.Controller.WorldData.ActiveJob.CurrentSketch);
                game.Click("PopupMapPressed");
                Assert.Null(game.Controller.WorldData.ActiveJob.CurrentSketch);
            }
        }

        [Fact]
        public void DriveAway_WithTheLoot_EndsTheJobDone_WithoutIt_NotEnough()
        {
            using (var game = HeistOnTheCoinDealer())
            {
                var loot = game.Controller.WorldData.Character.Valuables.Sum(x => x.Value);
                // Wrapped so that message boxes raised during the drive away are dismissed instead
                // of blocking the click.
                Game.DismissingMessageBoxes(() => game.Click("TryDriveAway"));

                Assert.Equal(ScreenCanvas.JobDone, game.Controller.CurrentScreen);
                // The job-done screen shows the loot total, formatted the same way as prices.
                Assert.Contains(game.Labels(), x => x.Contains(loot.ToString("$#,##0")));
            }

            using (var game = NewGameInOffice())
            {
                game.ClickImage(Resources.buttonDoJob64);
                // Going straight to the car without stealing anything ends on the not-enough
                // screen instead.
                UsePortal(game, Direction.South, "Enter car");
                game.Click("TryDriveAway");

                Assert.Equal(ScreenCanvas.JobDoneNotEnough, game.Controller.CurrentScreen);
            }
        }

        [Fact]
        public void LevelUp_AfterTheJob_PaysTheLootAndReturnsToTheMap_AtTheTopLevelTheGameIsWon()
        {
            using (var game = HeistOnTheCoinDealer())
            {
                var character = game.Controller.WorldData.Character;
                // Expected money is the current money plus the carried loot, which is paid out on
                // levelling.
                var money = character.Money + character.Valuables.Sum(x => x.Value);
                Game.DismissingMessageBoxes(() => game.Click("TryDriveAway"));

                // Levelling from Lvl1 opens the level screen at Lvl2, and its office button leads
                // to the map, with the building marked as robbed.
                game.Click("LevelPlayer");
                Assert.Equal(ScreenCanvas.LevelCharacter, game.Controller.CurrentScreen);
                Assert.Equal(Level.Lvl2, character.Level);
                game.Click("GoToOffice");

                Assert.Equal(money, character.Money);
                Assert.Equal(ScreenCanvas.Map, game.Controller.CurrentScreen);
                Assert.True(game.Controller.WorldData.Buildings.Single(x => x.Name == "Bonanza Coins").IsRobbed);
            }

            using (var game = HeistOnTheCoinDealer())
            {
                Game.DismissingMessageBoxes(() => game.Click("TryDriveAway"));
                // Set to the top level before levelling, so the next step is the won-game screen.
                game.Controller.WorldData.Character.Level = Level.Lvl4;
                game.Click("LevelPlayer");

                Assert.Equal(ScreenCanvas.WonGame, game.Controller.CurrentScreen);
            }
        }
    }
}
