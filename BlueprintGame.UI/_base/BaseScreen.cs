/*
 * Base form for game screens: the first screen closed calls the game controller's Exit, and no
 * close is ever cancelled. FullScreen switches between a borderless window covering the primary
 * screen and a maximized sizable one.
 */
using BlueprintGame.Business.GameController;
using System.Windows.Forms;
namespace BlueprintGame.UI._base
{
    public class BaseScreen : Form
    {
        public BaseScreen()
        {
            // CloseForm always returns false, so the close goes ahead.
            FormClosing += (s, a) => a.Cancel = CloseForm();
        }
        public BlueprintGame.Business.GameController.IGameController GameController { get; set; }
        public bool FullScreen
        {
            get { return FormBorderStyle == FormBorderStyle.None; }
            set
            {
                if (value)
                {
                    WindowState = FormWindowState.Normal;
                    FormBorderStyle = FormBorderStyle.None;
                    Bounds = Screen.PrimaryScreen.Bounds;
                }
                else
                {
                    WindowState = FormWindowState.Maximized;
                    FormBorderStyle = FormBorderStyle.Sizable;
                }
            }
        }
        /// <summary>
        /// Static, so the flag is shared by every screen, not kept per form.
        /// </summary>
        private static bool _isClosing;
        private bool CloseForm()
        {
            // Exit closes every form again, so only the first close calls it.
            if (_isClosing) return false;
            _isClosing = true;
            // GameController must be set before the first screen closes.
            GameController.Exit();
            return false;
        }
        public virtual void Initialize()
        {
        }
    }
}
