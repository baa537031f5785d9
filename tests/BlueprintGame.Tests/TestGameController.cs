/*
 * Test double for the game controller: it holds a world and options, counts redraws and siren
 * plays, and records which slot was last saved or loaded. Loading installs whatever world was
 * placed in WorldInSlot beforehand, so a test sets that property before triggering a load.
 * NewWorld assembles a populated world from the data tables, and WithNewWorld hands back a
 * controller already holding one.
 */
using System.Drawing;
using System.Linq;
using BlueprintGame.Business;
using BlueprintGame.Business.GameController;
using BlueprintGame.Data;
using BlueprintGame.Entities;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Tests
{
    /// <summary>
    /// Minimal IGameController for the services: holds the world, records the screen and counts the calls the tests look at.
    /// </summary>
    public class TestGameController : IGameController
    {
        public WorldData WorldData { get; set; }
        public GameOptions GameOptions { get; set; } = new GameOptions();
        public ScreenCanvas CurrentScreen { get; set; }
        public int Redraws { get; private set; }
        public int Sirens { get; private set; }
        /// <summary>
        /// Null until SaveGame is called; only the most recent slot is kept.
        /// </summary>
        public int? SavedSlot { get; private set; }
        public int? LoadedSlot { get; private set; }
        public WorldData WorldInSlot { get; set; }

        public void ReinitializeCanvas() => Redraws++;
        public void PlaySiren() => Sirens++;
        public void SaveGame(int saveSlot) => SavedSlot = saveSlot;

        public void LoadSaveGame(int saveSlot)
        {
            LoadedSlot = saveSlot;
            // If WorldInSlot was never set, this leaves WorldData null.
            WorldData = WorldInSlot;
        }

        /// <summary>
        /// These members do nothing, so calls to them leave no trace a test can check.
        /// </summary>
        public void SaveGameOptions() { }
        public void CancelGameCanvas() { }
        public void Exit() { }
        public void ExitOptions(bool saveOnExit) { }
        public void ShowOptions() { }
        public void ShowCredits() { }
        public void SafeClick() { }
        public void SafeCorrect() { }
        public void StopSiren() { }
        /// <summary>
        /// Reports every slot as empty.
        /// </summary>
        public (string, Image)? LoadSaveSlotNameAndScreenShot(int saveSlot) => null;
        public void LoadLastGame() { }
        public void LoadCharacter() { }
        public void ReturnToMainMenu() { }
        public void TakeScreenShot() { }
        public void ShowNewCharacter() { }

        /// <summary>
        /// A new game's world, built the way GameController.ShowNewCharacter builds it.
        /// </summary>
        public static WorldData NewWorld()
        {
            var tables = new PopulateTables();
            var roomService = new RoomService();
            var world = new WorldData { Character = new Player(), ActiveSafe = new ActiveSafe() };
            // The character always gets the same fixed background and gender, not a player's
            // choice.
            new CharacterService().UpdateBasedOnBackground(world.Character, BackgroundType.Craftsman, Gender.Male);
            // ToList makes one list, so the buildings wired up below are the same objects stored
            // in the world.
            var buildings = tables.GetBuildings(roomService.CreateBuilding).ToList();
            buildings.ForEach(roomService.ConnectDoorsAndRooms);
            buildings.ForEach(roomService.ArrangeSecrets);
            world.Buildings = buildings;
            world.Npcs = tables.GetAllNpc().ToList();
            world.AllItems = tables.GetAllItems().ToList();
            return world;
        }

        public static TestGameController WithNewWorld() => new TestGameController { WorldData = NewWorld() };
    }
}
