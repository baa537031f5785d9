/*
 * Gives the background story screen the controller's world data and, when the story ends, moves
 * the game on to the map.
 */
using BlueprintGame.Business.GameController;
using BlueprintGame.Entities;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Business.CanvasServices
{
    public class BackgroundService
    {
        private readonly IGameController _gameController;

        public BackgroundService(IGameController gameController)
        {
            _gameController = gameController;
        }

        public WorldData WorldData => _gameController.WorldData;

        public void EndBackgroundStory()
        {
            // The screen is set before reinitializing so the rebuilt canvas is the map.
            _gameController.CurrentScreen = ScreenCanvas.Map;
            _gameController.ReinitializeCanvas();
        }
    }
}
