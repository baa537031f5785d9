/*
 * Backs the options screen. It toggles the option that hides the intro, supplies the label for
 * that button, and saves the options before returning to the main menu.
 */
using BlueprintGame.Business.GameController;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Business.CanvasServices
{
    public class OptionsService
    {
        private readonly IGameController _gameController;

        public OptionsService(IGameController gameController)
        {
            _gameController = gameController;
        }

        public void ReturnToMainMenu()
        {
            _gameController.SaveGameOptions();
            _gameController.ReturnToMainMenu();
        }

        public void ToggleIntro()
        {
            _gameController.GameOptions.HideIntro = !_gameController.GameOptions.HideIntro;
            _gameController.ReinitializeCanvas();
        }

        public string IntroButtonText()
        {
            // The label says whether the intro is shown, so a hidden intro reads "No".
            return _gameController.GameOptions.HideIntro ? "No" : "Yes";
        }
    }
}
