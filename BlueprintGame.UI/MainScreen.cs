/*
 * Builds the main menu as six buttons on the first Initialize. On every Initialize it enables
 * Continue only while the options hold a last save slot. Each button only calls its GameController
 * method.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BlueprintGame.UI._base;
using BlueprintGame.UI.Properties;

namespace BlueprintGame.UI
{
    /// <summary>
    /// Main menu: one plain button per menu entry on the blueprint background.
    /// </summary>
    public class MainScreen : BaseScreen
    {
        private static readonly Size ButtonSize = new Size(300, 60);
        private Button _continueButton;

        public MainScreen()
        {
            // Keeps the full screen Bounds when shown (Mono moves default-placed forms).
            StartPosition = FormStartPosition.Manual;
            BackgroundImage = Resources.white_blueprint_background;
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        public override void Initialize()
        {
            // The buttons are added once, so running Initialize again does not add duplicates.
            if (_continueButton == null)
            {
                AddButton(0, Resources.btnNewgame, () => GameController.ShowNewCharacter());
                _continueButton = AddButton(1, "Continue", () => GameController.LoadLastGame());
                AddButton(2, "Load game", () => GameController.LoadCharacter());
                AddButton(3, "Options", () => GameController.ShowOptions());
                AddButton(4, "Credits", () => GameController.ShowCredits());
                AddButton(5, "Quit", () => GameController.Exit());
            }

            _continueButton.Enabled = GameController.GameOptions.LastSaveSlot != null;
        }

        private Button AddButton(int row, string text, Action action)
        {
            var button = new Button
            {
                Text = text,
                Size = ButtonSize,
                Location = new Point((ClientSize.Width - ButtonSize.Width) / 2, ClientSize.Height / 2 - 200 + row * 75),
                Anchor = AnchorStyles.None,
                Font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold),
                BackColor = Color.White
            };
            button.Click += (s, e) => action();
            Controls.Add(button);
            return button;
        }
    }
}
