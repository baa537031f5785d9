/*
 * Runs a callback once, either when Escape is released on the screen or after 30 seconds,
 * whichever happens first. The timer's continuation is scheduled on the creating thread's
 * synchronization context, so the callback runs on the UI thread. _isFinished stops the timer from
 * firing it again after an Escape.
 */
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
                if (!_isFinished) Finish();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void _screen_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Finish();
        }

        private void Finish()
        {
            _isFinished = true;
            // Unsubscribing here means a second Escape cannot call the callback again.
            _screen.KeyUp -= _screen_KeyUp;
            _whenDone();
        }
    }


}
