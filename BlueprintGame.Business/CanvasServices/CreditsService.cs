/*
 * Gives the credits screen one action, returning to the main menu, and hands it straight to the
 * game controller.
 */
using BlueprintGame.Business.GameController;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Business.CanvasServices
{
    public class CreditsService
    {
        private readonly IGameController _gameController;

        public CreditsService(IGameController gameController)
        {
            _gameController = gameController;
        }

        public void ReturnToMainMenu()
        {
            _gameController.ReturnToMainMenu();
        }
    }
}
