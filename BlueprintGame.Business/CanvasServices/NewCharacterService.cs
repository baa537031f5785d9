using BlueprintGame.Entities;
using BlueprintGame.Business.GameController;
using BlueprintGame.ResLib.Enums;
using System.Linq;

namespace BlueprintGame.Business.CanvasServices
{
    /// <summary>
    /// Service class for managing character skill logic.
    /// </summary>
    public class NewCharacterService
    {
        private readonly CharacterService _characterService;
        private readonly IGameController _gameController;

        public NewCharacterService(IGameController gameController)
        {
            _gameController = gameController;
            _characterService = new CharacterService();
        }

        /// <summary>
        /// Gets the selected skill.
        /// </summary>
        /// <value>
        /// The selected skill.
        /// </value>
        public Skill SelectedSkill { get; private set; }

        /// <summary>
        /// Gets the world data.
        /// </summary>
        /// <value>
        /// The world data.
        /// </value>
        public WorldData WorldData => _gameController.WorldData;

        /// <summary>
        /// Aborts to main menu.
        /// </summary>
        public void AbortToMainMenu()
        {
            _gameController.CancelGameCanvas();
        }

        /// <summary>
        /// Decreases the selected skill.
        /// </summary>
        /// <param name="skill">The skill.</param>
        public void DecreaseSkill(Skill skill)
        {
            SelectedSkill = skill;
            // Zero added points means nothing to refund; only the selection and redraw happen.
            if (WorldData.Character.AddedSkillsPoint[skill] == 0)
            {
                _gameController.ReinitializeCanvas();
                return;
            }

            //Calculate cost to decrease
            var addedSkillValue = WorldData.Character.AddedSkillsPoint[skill];
            // Refund equals the price of the last point added: at value 21 it is (20 / 20) + 1 =
            // 2.
            var cost = (addedSkillValue - 1) / 20 + 1;

            WorldData.Character.AddedSkillsPoint[skill] -= 1;
            WorldData.Character.SkillPoints += cost;

            _characterService.SumSkillLevels(WorldData.Character);

            _gameController.ReinitializeCanvas();
        }

        /// <summary>
        /// Gets the background row number.
        /// </summary>
        /// <param name="selectedRow">The selected row.</param>
        /// <returns></returns>
        public int GetBackgroundRowNumber((BackgroundType background, Gender gender) selectedRow)
        {
            // Two rows per background, one per gender: background 3 with gender 1 gives row 7.
            // Relies on gender values being 0 and 1.
            return (int)selectedRow.background * 2 + (int)selectedRow.gender;
        }

        /// <summary>
        /// Goes to background.
        /// </summary>
        public void GoToBackground()
        {
            // Points added so far become locked before the background screen; skills with none
            // keep their old locked value.
            var skillPair = WorldData.Character.AddedSkillsPoint.Where(x => x.Value > 0);
            foreach (var skill in skillPair)
            {
                WorldData.Character.LockedSkillsPoint[skill.Key] = skill.Value;
            }
            _gameController.CurrentScreen = ScreenCanvas.Background;
            _gameController.ReinitializeCanvas();
        }

        /// <summary>
        /// Increases the selected skill.
        /// </summary>
        /// <param name="skill">The skill.</param>
        public void IncreaseSkill(Skill skill)
        {
            SelectedSkill = skill;
            //Calculate cost to increase
            var addedSkillValue = WorldData.Character.AddedSkillsPoint[skill];
            // Price rises by one per 20 already added: at 0 to 19 it is 1, at 20 it becomes 2.
            var cost = addedSkillValue / 20 + 1;

            //Test if has skill points
            if (WorldData.Character.SkillPoints < cost)
            {
                _gameController.ReinitializeCanvas();
                return;
            }

            WorldData.Character.AddedSkillsPoint[skill] += 1;
            WorldData.Character.SkillPoints -= cost;

            _characterService.SumSkillLevels(WorldData.Character);

            _gameController.ReinitializeCanvas();
        }

        /// <summary>
        /// Selects the background.
        /// </summary>
        /// <param name="selectedRow">The selected row.</param>
        public void SelectBackground((BackgroundType background, Gender gender) selectedRow)
        {
            // Background and gender are passed together so the character is updated for both in
            // one step.
            _characterService.UpdateBasedOnBackground(WorldData.Character, selectedRow.background, selectedRow.gender);

            _gameController.ReinitializeCanvas();
        }

        /// <summary>
        /// Selects the skill.
        /// </summary>
        /// <param name="skill">The skill.</param>
        public void SelectSkill(Skill skill)
        {
            SelectedSkill = skill;
            _gameController.ReinitializeCanvas();
        }
    }
}
