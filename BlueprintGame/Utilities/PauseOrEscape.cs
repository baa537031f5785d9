using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using BlueprintGame.UI._base;

namespace BlueprintGame.Utilities
{
    public class PauseOrEscape
    {
        private readonly Action _whenDone;
        private readonly BaseScreen _screen;
        private bool _isFinished;

        public PauseOrEscape(BaseScreen screen, Action whenDone)
        {
            _whenDone = whenDone;
            _screen = screen;
            _screen.KeyUp += _screen_KeyUp;

            Task.Run(() => Task.Delay(30000)).ContinueWith(_ =>
            {
                if (!_isFinished) OnTimedEvent();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void _screen_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) OnTimedEvent();
        }

        private void OnTimedEvent()
        {
            _isFinished = true;
            _screen.KeyUp -= _screen_KeyUp;
            _whenDone();
        }
    }


}
