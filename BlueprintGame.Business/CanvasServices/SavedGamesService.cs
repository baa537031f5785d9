/*
 * Serves the saved-games screen for both saving and loading. Whether the world data has a
 * LastScreen decides the mode. With one, choosing a slot saves into it and leaving returns to that
 * screen. Without one, choosing a slot loads it and leaving cancels the canvas.
 */
using BlueprintGame.Business.GameController;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using System.Drawing;

namespace BlueprintGame.Business.CanvasServices
{
    public class SavedGamesService
    {
        private readonly IGameController _gameController;

        public SavedGamesService(IGameController gameController)
        {
            _gameController = gameController;
        }

        public void LoadSave(int saveSlot)
        {
            // A non-null LastScreen marks a game in progress, so choosing a slot saves over it
            // instead of loading.
            if (_gameController.WorldData?.LastScreen != null)
            {
                _gameController.SaveGame(saveSlot);
            }
            else
            {
                _gameController.LoadSaveGame(saveSlot);

                // A loaded game without LastScreen, or a failed load that leaves WorldData null,
                // keeps the current screen.
                _gameController.CurrentScreen = _gameController.WorldData?.LastScreen ?? _gameController.CurrentScreen;
            }
            
            if (_gameController.WorldData != null)
            {
                _gameController.ReinitializeCanvas();
            }
        }

        public void ToMainMenu()
        {
            if (_gameController.WorldData?.LastScreen != null)
            {
                _gameController.CurrentScreen = _gameController.WorldData.LastScreen.Value;
                _gameController.ReinitializeCanvas();
            }
            else
            {
                // With no game in progress there is no screen to go back to, so the canvas is
                // cancelled instead.
                _gameController.CancelGameCanvas();
            }
        }

        public (string, Image)? SaveSlotName(int saveSlot)
        {
            return _gameController.LoadSaveSlotNameAndScreenShot(saveSlot);
        }
    }
}
