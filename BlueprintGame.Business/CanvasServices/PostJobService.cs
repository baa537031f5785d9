/*
 * Closes a finished job, and both exit paths stop the police siren first. LevelPlayer pays out the
 * loot, then goes to the won-game screen or to character levelling. SaveGame remembers the current
 * screen before it opens the saved-games screen.
 */
using BlueprintGame.Business.GameController;
using BlueprintGame.Entities;
using BlueprintGame.ResLib.Enums;
using System.Linq;

namespace BlueprintGame.Business.CanvasServices
{
    /// <summary>
    /// Service class for managing PostJob logic.
    /// </summary>
    public class PostJobService
    {
        private readonly CharacterService _characterService;
        private readonly IGameController _gameController;

        public PostJobService(IGameController gameController)
        {
            _gameController = gameController;
            _characterService = new CharacterService();
        }

        /// <summary>
        /// Gets the world data.
        /// </summary>
        /// <value>
        /// The world data.
        /// </value>
        public WorldData WorldData => _gameController.WorldData;
        public void ToMainMenu()
        {
            EndPoliceSiren();
            _gameController.ReturnToMainMenu(); 
        }
        /// <summary>
        /// The money gained is the sum of Value over every valuable carried by each crew member.
        /// For example, one member holding 100 and 50 and another holding 30 adds 180. A character
        /// already at Lvl4 goes to the won-game screen, and the crew is neither cleaned nor
        /// levelled.
        /// </summary>
        public void LevelPlayer()
        {
            EndPoliceSiren();

            //Add value to character
            WorldData.Character.Money += WorldData.ActiveJob.Crew.Sum(x => x.Valuables.Sum(y => y.Value));
            WorldData.ActiveJob.CurrentBuilding.IsRobbed = true;
            
            //Check if character won the game
            if (WorldData.Character.Level == Level.Lvl4)
            {
                _gameController.CurrentScreen = ScreenCanvas.WonGame;
            }
            else
            {
                // The two passes run one after the other, so every crew member is cleaned before
                // any member is levelled.
                WorldData.ActiveJob.Crew.ForEach(x=>_characterService.CleanPerson(x));
                WorldData.ActiveJob.Crew.ForEach(x => _characterService.LevelPerson(x));
                _gameController.CurrentScreen = ScreenCanvas.LevelCharacter;
            }
            _gameController.ReinitializeCanvas();
        }
        public void SaveGame()
        {
            // Unlike the office save, this records whichever screen is current and takes no
            // screenshot.
            _gameController.WorldData.LastScreen = _gameController.CurrentScreen;
            _gameController.CurrentScreen = ScreenCanvas.SavedGames;
            _gameController.ReinitializeCanvas();
        }
        private void EndPoliceSiren()
        {
            _gameController.StopSiren();
        }
    }
}
