using BlueprintGame.Business.GameController;
using BlueprintGame.Entities;
using BlueprintGame.ResLib.Enums;
using System.Linq;

namespace BlueprintGame.Business.CanvasServices
{
    /// <summary>
    /// Service class for managing skill - level character logic.
    /// </summary>
    public class LevelCharacterService
    {
        private readonly CharacterService _characterService;
        private readonly IGameController _gameController;

        /// <summary>
        /// Each service builds its own CharacterService and reads all state through the shared game
        /// controller.
        /// </summary>
        public LevelCharacterService(IGameController gameController)
        {
            _characterService = new CharacterService();
            _gameController = gameController;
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
        /// Decreases the selected skill.
        /// </summary>
        /// <param name="skill">The skill.</param>
        public void DecreaseSkill(Skill skill)
        {
            SelectedSkill = skill;
            // Nothing added to remove; the canvas is still redrawn so the new selection shows.
            if (WorldData.Character.AddedSkillsPoint[skill] == 0)
            {
                _gameController.ReinitializeCanvas();
                return;
            }

            //Calculate cost to decrease
            var addedSkillValue = WorldData.Character.AddedSkillsPoint[skill];
            // Refund mirrors the price paid for the point being removed: price is (value / 20) +
            // 1, so removing the 21st point (value 21) refunds (20 / 20) + 1 = 2, and the 20th
            // refunds 1.
            var cost = (addedSkillValue - 1) / 20 + 1;

            WorldData.Character.AddedSkillsPoint[skill] -= 1;
            WorldData.Character.SkillPoints += cost;

            // Totals are recomputed after every change so displayed levels match the added points.
            _characterService.SumSkillLevels(WorldData.Character);

            _gameController.ReinitializeCanvas();
        }

        /// <summary>
        /// Locks the added skill points and opens the map.
        /// </summary>
        public void GoToOffice()
        {
            // Only skills with added points are copied; skills at zero keep whatever locked value
            // they already had.
            var skillPair = WorldData.Character.AddedSkillsPoint.Where(x => x.Value > 0);
            foreach (var skill in skillPair)
            {
                WorldData.Character.LockedSkillsPoint[skill.Key] = skill.Value;
            }
            // Clears any job left over so the map starts without a selected building.
            WorldData.ActiveJob = null;
            _gameController.CurrentScreen = ScreenCanvas.Map;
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
            // Each block of 20 added points raises the price by one: values 0 to 19 cost 1, 20 to
            // 39 cost 2, so going from 20 to 21 costs 2.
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
