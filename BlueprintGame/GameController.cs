/*
 * Runs the game's full-screen windows and keeps its saved state on disk. Each screen kind maps to
 * a reflective accessor over one of the private screen properties. ShowForm creates a screen the
 * first time it is needed and reuses it after that, and SwitchForms moves between two screens. The
 * public actions set WorldData and CurrentScreen before switching to the game canvas. Game state
 * and options are written with BinaryFormatter to files named in SettingsConstants and read back
 * through a SaveGameBinder. All three sound effects share one SoundPlayer, so each new sound
 * replaces the player's stream.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using BlueprintGame.Business;
using BlueprintGame.Business.GameController;
using BlueprintGame.Data;
using BlueprintGame.Entities;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using BlueprintGame.UI;
using BlueprintGame.UI._base;
using BlueprintGame.Utilities;

namespace BlueprintGame
{
    public class GameController : IGameController
    {
        #region Fields

        private readonly CharacterService _characterService = new CharacterService();
        /// <summary>
        /// Each value reads or writes one of the screen properties below, and Get returns null
        /// until ShowForm or Start first assigns that property.
        /// </summary>
        private readonly Dictionary<ScreenType, PropertyInfo<BaseScreen>> _screens;
        private readonly PopulateTables _populateTables = new PopulateTables();
        private readonly RoomService _roomService = new RoomService();
        private readonly SoundPlayer _soundPlayer = new SoundPlayer();

        #endregion

        #region Properties

        private CreditsScreen CreditsScreen { get; set; }
        private EndDialog EndForm { get; set; }
        private BlueprintGameCanvas GameCanvas { get; set; }
        private IntroForm IntroForm { get; set; }
        private MainScreen MainForm { get; set; }
        private OptionsScreen OptionsScreen { get; set; }

        #endregion

        #region Constructor

        public GameController()
        {
            // This is filled in the constructor rather than by a field initializer because each
            // accessor needs `this`, which field initializers cannot reference.
            _screens = new Dictionary<ScreenType, PropertyInfo<BaseScreen>>
            {
                {ScreenType.Intro, new PropertyInfo<BaseScreen>(this, nameof(IntroForm))},
                {ScreenType.Main, new PropertyInfo<BaseScreen>(this, nameof(MainForm))},
                {ScreenType.End, new PropertyInfo<BaseScreen>(this, nameof(EndForm))},
                {ScreenType.GameCanvas, new PropertyInfo<BaseScreen>(this, nameof(GameCanvas))},
                {ScreenType.Options, new PropertyInfo<BaseScreen>(this, nameof(OptionsScreen))},
                {ScreenType.Credits, new PropertyInfo<BaseScreen>(this, nameof(CreditsScreen))}
            };
        }

        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Selects which view the shared game canvas presents, and it is set before each switch to
        /// GameCanvas.
        /// </summary>
        public ScreenCanvas CurrentScreen { get; set; }

        public GameOptions GameOptions { get; set; }

        public WorldData WorldData { get; set; }
        /// <summary>
        /// Unlike ReturnToMainMenu, this leaves WorldData in place.
        /// </summary>
        public void CancelGameCanvas() { SwitchForms(ScreenType.GameCanvas, ScreenType.Main); }

        public void Exit() { Application.Exit(); }

        /// <summary>
        /// Options are shown on the game canvas (see ShowOptions), so leaving them switches the
        /// canvas back to the main menu, and when saveOnExit is false nothing is written to disk.
        /// </summary>
        public void ExitOptions(bool saveOnExit)
        {
            if (saveOnExit) SaveGameOptions();

            SwitchForms(ScreenType.GameCanvas, ScreenType.Main);
        }

        /// <summary>
        /// Gives the canvas an empty WorldData with no Character and opens the SavedGames view.
        /// </summary>
        public void LoadCharacter()
        {
            WorldData = new WorldData();
            CurrentScreen = ScreenCanvas.SavedGames;
            SwitchForms(ScreenType.Main, ScreenType.GameCanvas);
        }

        public void LoadLastGame()
        {
            // No slot is recorded until SaveGame has run once, and in that case the menu stays
            // where it is.
            int? saveSlot = GameOptions.LastSaveSlot;
            if (saveSlot == null) return;

            LoadSaveGame(saveSlot.Value);
            // A missing save file leaves WorldData unchanged and possibly null, so the
            // null-conditional check covers that case as well as a save with no LastScreen.
            if (WorldData?.LastScreen == null) return;
            CurrentScreen = WorldData.LastScreen.GetValueOrDefault();
            SwitchForms(ScreenType.Main, ScreenType.GameCanvas);
        }

        /// <summary>
        /// The slot is an index into SettingsConstants.SaveGames, so an index outside that
        /// collection throws before any file is touched.
        /// </summary>
        public void LoadSaveGame(int saveSlot)
        {
            string fileName = SettingsConstants.SaveGames[saveSlot];
            // With no file, the method returns quietly and keeps whatever WorldData already held.
            if (!File.Exists(fileName)) return;


            using FileStream readerStream = File.OpenRead(fileName);
            var binaryDeserializer = new BinaryFormatter { Binder = new SaveGameBinder() };
            WorldData = (WorldData)binaryDeserializer.Deserialize(readerStream);
            readerStream.Close();
        }

        /// <summary>
        /// Reads a whole save only to label a slot, and returns null when the slot has no file.
        /// </summary>
        public (string, Image)? LoadSaveSlotNameAndScreenShot(int saveSlot)
        {
            string fileName = SettingsConstants.SaveGames[saveSlot];
            if (!File.Exists(fileName)) return null;

            try
            {
                using FileStream readerStream = File.OpenRead(fileName);
                var binaryDeserializer = new BinaryFormatter { Binder = new SaveGameBinder() };
                var worldData = (WorldData)binaryDeserializer.Deserialize(readerStream);
                readerStream.Close();

                // For example, a character named "Rook" at level 3 gives the text "Rook 3"
                // alongside the stored screenshot, which may be null if TakeScreenShot never ran.
                return ($"{worldData.Character.Name} {worldData.Character.Level}", worldData.LastScreenshot);
            }
            catch
            {
                // Any read, cast or null-Character failure collapses to null, the same result as a
                // missing file.
                return null;
            }
        }

        /// <summary>
        /// SoundPlayer.Play plays on a separate thread, so the UI thread is not blocked.
        /// </summary>
        public void PlaySiren()
        {
            _soundPlayer.Stream = Resources.Police_Siren;
            _soundPlayer.Play();
            
        }
        public void ReinitializeCanvas() { GameCanvas.ReInitializeImageMap(); }
        public void ReturnToMainMenu()
        {
            SwitchForms(ScreenType.GameCanvas, ScreenType.Main);
            // WorldData is dropped only after the switch, so a later ShowNewCharacter or
            // LoadSaveGame starts from fresh state.
            WorldData = null;
        }

        public void SafeClick() {
            _soundPlayer.Stream = Resources.safe_click;
            _soundPlayer.Play();
        }
        public void SafeCorrect() {
            _soundPlayer.Stream = Resources.OpenSafe_Click;
            _soundPlayer.Play();
        }

        /// <summary>
        /// File.Create overwrites any existing file for the slot, and writing uses no binder
        /// because the binder only affects reading.
        /// </summary>
        public void SaveGame(int saveSlot)
        {
            string fileName = SettingsConstants.SaveGames[saveSlot];
            FileStream writerStream = File.Create(fileName);

            var binarySerializer = new BinaryFormatter();
            binarySerializer.Serialize(writerStream, WorldData);
            writerStream.Close();

            // Options are saved immediately so that LoadLastGame on the next launch finds this
            // slot.
            GameOptions.LastSaveSlot = saveSlot;
            SaveGameOptions();
        }

        public void SaveGameOptions()
        {
            FileStream writerStream = File.Create(SettingsConstants.OptionsFileName);

            var binarySerializer = new BinaryFormatter();
            binarySerializer.Serialize(writerStream, GameOptions);
            writerStream.Close();
        }

        /// <summary>
        /// Credits play on the game canvas and return to the main menu after Escape or 30 seconds,
        /// whichever comes first.
        /// </summary>
        public void ShowCredits()
        {
            CurrentScreen = ScreenCanvas.Credits;
            SwitchForms(ScreenType.Main, ScreenType.GameCanvas);

            _ = new PauseOrEscape(GameCanvas, () =>
            {
                // The timeout may fire after the player has already left the credits or moved to
                // another canvas view, and this check stops it from switching screens in that
                // case.
                if (CurrentScreen == ScreenCanvas.Credits && GameCanvas.Visible) SwitchForms(ScreenType.GameCanvas, ScreenType.Main);
            });
        }

        /// <summary>
        /// Builds a new world with a player given the Craftsman, Male background, then opens the
        /// Safe view.
        /// </summary>
        public void ShowNewCharacter()
        {
            WorldData = new WorldData() { Character = new Player(), ActiveSafe = new ActiveSafe() };
            _characterService.UpdateBasedOnBackground(WorldData.Character, BackgroundType.Craftsman, Gender.Male);

            // ToList enumerates the buildings once, so both passes below and WorldData.Buildings
            // work on the same objects.
            var buildings = _populateTables.GetBuildings(_roomService.CreateBuilding).ToList();
            buildings.ForEach(_roomService.ConnectDoorsAndRooms);
            // Doors and rooms are connected in every building before secrets are arranged in any
            // of them.
            buildings.ForEach(x => _roomService.ArrangeSecrets(x));

            WorldData.Buildings = buildings;
            WorldData.Npcs = _populateTables.GetAllNpc().ToList();
            WorldData.AllItems = _populateTables.GetAllItems().ToList();

            CurrentScreen = ScreenCanvas.Safe;
            SwitchForms(ScreenType.Main, ScreenType.GameCanvas);
        }

        public void ShowOptions()
        {
            CurrentScreen = ScreenCanvas.Options;
            SwitchForms(ScreenType.Main, ScreenType.GameCanvas);
        }

        /// <summary>
        /// This stops whichever sound was last loaded, not only the siren, and it does nothing
        /// until some sound has been assigned.
        /// </summary>
        public void StopSiren()
        {
            if (_soundPlayer.Stream != null)
                _soundPlayer.Stop();
        }

        /// <summary>
        /// The image stays in WorldData so the next SaveGame writes it and
        /// LoadSaveSlotNameAndScreenShot can show it.
        /// </summary>
        public void TakeScreenShot()
        {
            WorldData.LastScreenshot = GameCanvas.GetScreenshot();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The form is hidden, not disposed, so ShowForm can reuse it with its state intact.
        /// </summary>
        private void HideForm(ScreenType screenType)
        {
            BaseScreen form = _screens[screenType].Get();
            form.Hide();
            form.Visible = false;
        }

        /// <summary>
        /// Start calls this again, so options are reread from the file when the main menu opens.
        /// </summary>
        internal void LoadGameOptions()
        {
            if (!File.Exists(SettingsConstants.OptionsFileName))
            {
                // With no options file yet, defaults to High resolution and no LastSaveSlot.
                GameOptions = new GameOptions { Resolution = Resolution.High };
            }
            else
            {
                using FileStream readerStream = File.OpenRead(SettingsConstants.OptionsFileName);
                var binaryDeserializer = new BinaryFormatter { Binder = new SaveGameBinder() };
                GameOptions = (GameOptions)binaryDeserializer.Deserialize(readerStream);
                readerStream.Close();
            }
        }

        internal void Start()
        {
            LoadGameOptions();

            // The main menu is built here rather than through ShowForm, but it is stored in
            // MainForm, so later switches find it through _screens.
            MainForm = new MainScreen {GameController = this, FullScreen = true};
            MainForm.Initialize();
            MainForm.Show();
        }

        private void ShowForm(ScreenType screenType)
        {
            PropertyInfo<BaseScreen> screenPropertyInfo = _screens[screenType];
            // On first use, CreateNew instantiates the property's declared screen type, for
            // example IntroForm, and this controller wires it up before storing it.
            if (screenPropertyInfo.Get() == null)
            {
                BaseScreen screen = screenPropertyInfo.CreateNew();
                screen.GameController = this;
                screen.FullScreen = true;
                screenPropertyInfo.Set(screen);
            }
            else
                screenPropertyInfo.Get().Visible = true;

            // Initialize runs on every show, not just on creation, so a reused screen is set up
            // again for each visit.
            screenPropertyInfo.Get().Initialize();
            screenPropertyInfo.Get().Show();
        }

        private void SwitchForms(ScreenType fromScreen, ScreenType toScreen)
        {
            // The target is shown before the source is hidden, so a full-screen window stays up
            // throughout the switch.
            ShowForm(toScreen);
            HideForm(fromScreen);
        }
        
        #endregion Private Methods

        private enum ScreenType
        {
            Intro,
            Main,
            Office,
            End,
            Credits,
            Options,
            GameCanvas

        }

        #endregion Methods
    }
}
