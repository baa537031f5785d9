using BlueprintGame.Business.GameController;
using BlueprintGame.Entities;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Business.CanvasServices
{
    /// <summary>
    /// Service class for managing map logic.
    /// </summary>
    public class MapService
    {
        private readonly IGameController _gameController;

        public MapService(IGameController gameController)
        {
            _gameController = gameController;
        }

        /// <summary>
        /// Gets the world data.
        /// </summary>
        /// <value>
        /// The world data.
        /// </value>
        public WorldData WorldData => _gameController.WorldData;

        /// <summary>
        /// Backs to office.
        /// </summary>
        public void BackToOffice()
        {
            _gameController.CurrentScreen = ScreenCanvas.Office;
            _gameController.ReinitializeCanvas();
        }

        /// <summary>
        /// Shows the building.
        /// </summary>
        /// <param name="building">The building.</param>
        public void ShowBuilding(Building building)
        {
            // A blueprint the character cannot afford is neither charged, recorded nor opened.
            if (building.BlueprintCost > WorldData.Character.Money) return;
            CalculateBlueprint(building);
            // Adding the same building twice leaves a duplicate entry if KnownBuildings is a list.
            WorldData.Character.KnownBuildings.Add(building);
            // Starting a new ActiveJob replaces any previous job and its crew for the chosen
            // building.
            WorldData.ActiveJob = new ActiveJob { CurrentBuilding = building };
            _gameController.ReinitializeCanvas();
        }

        /// <summary>
        /// Calculates the blueprint.
        /// </summary>
        /// <param name="store">The store.</param>
        private void CalculateBlueprint(Building store)
        {
            // Money is only taken when the full cost is available; it never goes negative here.
            if (store.BlueprintCost <= _gameController.WorldData.Character.Money)
                _gameController.WorldData.Character.Money -= store.BlueprintCost;
            _gameController.ReinitializeCanvas();
        }
    }
}
