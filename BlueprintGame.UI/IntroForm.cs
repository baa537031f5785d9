using System;
using System.Drawing;
using System.Windows.Forms;

namespace BlueprintGame.UI
{
    /// <summary>
    /// First form of the program (the Application.Run form): shows the intro picture until a
    /// click, a key or 5 seconds, then starts the main menu and hides.
    /// </summary>
    public class IntroForm : Form
    {
        private readonly Timer _timer = new Timer { Interval = 5000 };
        private bool _hideIntro;
        private bool _finished;

        public IntroForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.Black;

            // Drawn as the form's background: under Mono a PictureBox left this resource blank.
            BackgroundImage = BlueprintGame.ResLib.Properties.Resources.Intro_animation;
            BackgroundImageLayout = ImageLayout.Zoom;
            ClientSize = BackgroundImage.Size;

            Click += (s, e) => Finish();
            // On KeyUp, so the key does not go on to press the main menu's focused button.
            KeyUp += (s, e) => Finish();
            _timer.Tick += (s, e) => Finish();
            Shown += (s, e) =>
            {
                if (_hideIntro) Finish();
                else _timer.Start();
            };
        }

        public Action StartMainForm { get; set; }

        public void ShowIntro(bool hideIntro)
        {
            _hideIntro = hideIntro;
            if (hideIntro) Opacity = 0;
        }

        private void Finish()
        {
            if (_finished) return;

            _finished = true;
            _timer.Stop();
            StartMainForm?.Invoke();
            Hide();
        }
    }
}
