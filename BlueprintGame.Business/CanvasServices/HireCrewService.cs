/*
 * Backs the crew-hiring screen: hiring adds an NPC to the active job's crew and charges the player
 * by the NPC's level, and leaving returns to the office. Each action rebuilds the canvas
 * afterwards.
 */
using BlueprintGame.Business.GameController;
using BlueprintGame.Entities;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Business.CanvasServices
{
    public class HireCrewService
    {
        private readonly IGameController _gameController;

        public HireCrewService(IGameController gameController)
        {
            _gameController = gameController;
        }

        public WorldData WorldData => _gameController.WorldData;

        public void BackToOffice()
        {
            // Leaves WorldData.CurrentPerson as it is, unlike the equipment screen's exit.
            _gameController.CurrentScreen = ScreenCanvas.Office;
            _gameController.ReinitializeCanvas();
        }

        public void HireNpc(Npc npc)
        {
            WorldData.ActiveJob.Crew.Add(npc);
            // Cost is looked up by the NPC's level; money is not checked first, so it may go
            // negative.
            WorldData.Character.Money -= GameConstants.NpcCost[npc.Level];

            // Redrawn after both changes so the screen shows the new crew and balance.
            _gameController.ReinitializeCanvas();
        }
    }
}
