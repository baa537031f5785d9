using System.Linq;
using BlueprintGame.ResLib.Enums;
using Xunit;

namespace BlueprintGame.Tests
{
    /// <summary>
    /// The screen routes the program joins, played from the main menu.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void NewGame_ShowsTheSafe_WhoseBackLeadsToCharacterCreation()
        {
            using (var game = new Game())
            {
                game.ClickMenu("New game");
                Assert.Equal(ScreenCanvas.Safe, game.Controller.CurrentScreen);
                Assert.True(game.Canvas.Visible);

                game.Click("Back");

                Assert.Equal(ScreenCanvas.NewCharacter, game.Controller.CurrentScreen);
                Assert.Contains("Select your character", game.Labels());
            }
        }

        [Fact]
        public void ClickingTheMapsBuyButtonWhereItIsDrawn_BuysTheBlueprint()
        {
            using (var game = new Game())
            {
                game.ClickMenu("New game");
                game.Controller.CurrentScreen = ScreenCanvas.Map;
                game.Controller.ReinitializeCanvas();
                var money = game.Controller.WorldData.Character.Money;

                game.ClickAt(game.Find("$200").Single());

                Assert.Equal(money - 200, game.Controller.WorldData.Character.Money);
                Assert.Equal("Bonanza Coins", game.Controller.WorldData.ActiveJob.CurrentBuilding.Name);
            }
        }
    }
}
