using BlueprintGame.Entities;
using BlueprintGame.ResLib.Enums;
using System.Drawing;

namespace BlueprintGame.Business.GameController
{
    /// <summary>
    /// Central game controller used by the canvas services to switch screens, rebuild the canvas,
    /// play sounds and manage save slots.
    /// </summary>
    public interface IGameController
    {
        // Verwaltet die aktuelle Welt
        WorldData WorldData { get; set; }

        // Verwaltet die Spieloptionen
        GameOptions GameOptions { get; set; }

        // Gibt den aktuellen Canvas zuruek 
        ScreenCanvas CurrentScreen { get; set; }

        // Speichert die Spieloptionem cim Windows-Dateisystem 
        void SaveGameOptions();

        // Bricht die Canvas-operation ab
        void CancelGameCanvas();

        // Schliest das Spiel
        void Exit();

        // Schliest Optionsvariable
        void ExitOptions(bool saveOnExit);

        // Neu aufbau des canvas
        void ReinitializeCanvas();

        // Zeigt das Optionsmenu an
        void ShowOptions();

        // Zeigt die Credits an
        void ShowCredits();

        #region Safe

        // Safe wird gedreht
        void SafeClick();
        /// <summary>
        /// Called once when the dial reaches the correct setting, before the canvas shows the door.
        /// </summary>
        void SafeCorrect();

        #endregion

        #region Sound

        // Starte die Sirene
        void PlaySiren();

        // Stopt die Sirene
        void StopSiren();

        #endregion

        #region SaveLoad

        // Gibt die Slotinformationen zurue
        (string, Image)? LoadSaveSlotNameAndScreenShot(int saveSlot);

        // Lädt den letzhten Spielstand
        void LoadLastGame();

        // Lädt den Spielstand
        void LoadCharacter();
        /// <summary>
        /// saveSlot picks the slot to load. LoadSaveSlotNameAndScreenShot may return null for a
        /// slot.
        /// </summary>
        void LoadSaveGame(int saveSlot);

        // Speichert einen Spielstand
        void SaveGame(int saveSlot);

        // Beendet das Spiel und geht zum Mainmenu
        void ReturnToMainMenu();

        // Erstellt einen Screenshot
        void TakeScreenShot();
        /// <summary>
        /// Shows the screen for creating a new character.
        /// </summary>
        void ShowNewCharacter();
        #endregion
    }
}
