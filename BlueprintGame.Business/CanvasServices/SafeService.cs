/*
 * Drives the safe-dial puzzle. Safe_Increase and Safe_Decrease each shift the active safe's
 * SafeSetting by one and its _iSettings angle by 10, then store a rotated copy of _Image in
 * _TmpImage, notify the controller and rebuild the canvas. All safe state lives on
 * WorldData.ActiveSafe, read through the controller on each access, except turnedSafe, which is
 * kept per service instance.
 */
using BlueprintGame.Business.GameController;
using BlueprintGame.Entities;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using System.Threading;

namespace BlueprintGame.Business.CanvasServices
{
    public class SafeService
    {
        private readonly IGameController _gameController;
        /// <summary>
        /// Set by the first turn in either direction and never cleared, not even by ResetSafe.
        /// </summary>
        private bool turnedSafe;

        #region Definition

        public SafeService(IGameController gameController)
        {
            this._gameController = gameController;
        }

        #endregion
        
        #region Propertys

        public WorldData WorldData
        {
            get
            {
                return _gameController.WorldData;
            }
        }

        #endregion

        #region Methods

        
        /// <summary>
        /// Start new the game
        /// </summary>
        public void NewCharacter()
        {
            _gameController.CurrentScreen = ScreenCanvas.NewCharacter;
            _gameController.ReinitializeCanvas();
        }
        

        /// <summary>
        /// Restores the unrotated image and zeroes both counters so the dial starts again at 0.
        /// </summary>
        public void ResetSafe()
        {
            WorldData.ActiveSafe._TmpImage = WorldData.ActiveSafe._Image;
            WorldData.ActiveSafe.SafeSetting = 0;
            WorldData.ActiveSafe._iSettings = 0;

            //Neu aufbau canvas
            _gameController.ReinitializeCanvas();
        }

        /// <summary>
        /// Safe Funktion
        /// Dreht den Safe nach links 
        /// </summary>
        public void Safe_Decrease()
        {
            var safeAction = new SafeAction();
            WorldData.ActiveSafe.SafeSetting -= 1;

            // The cast throws InvalidCastException if _Image is not a Bitmap.
            var imgTmp = (System.Drawing.Bitmap)WorldData.ActiveSafe._Image;
            WorldData.ActiveSafe._TmpImage = null;

            // From 0 both branches give -10, so the angle always moves by exactly 10.
            if (WorldData.ActiveSafe._iSettings == 0 && !turnedSafe)
                WorldData.ActiveSafe._iSettings = -10;
            else
                WorldData.ActiveSafe._iSettings -= 10;

            // Rotation starts from the original _Image using the cumulative angle, so after three
            // decreases the image is turned by -30 from its original.
            WorldData.ActiveSafe._TmpImage = safeAction.RotateImageDec(imgTmp, this.WorldData.ActiveSafe._iSettings);
            turnedSafe = true;

            _gameController.SafeClick();

            //Neu aufbau canvas
            _gameController.ReinitializeCanvas();

            return;
        }


        /// <summary>
        /// Erhöht den Wert im Safe um einen Wert
        /// </summary>
        public void Safe_Increase()
        {
            var safeAction = new SafeAction();
            WorldData.ActiveSafe.SafeSetting += 1;


            var imgTmp = (System.Drawing.Bitmap)WorldData.ActiveSafe._Image;
            WorldData.ActiveSafe._TmpImage = null;

            if (WorldData.ActiveSafe._iSettings == 0 && !turnedSafe)
                WorldData.ActiveSafe._iSettings = 10;
            else
                WorldData.ActiveSafe._iSettings += 10;

            WorldData.ActiveSafe._TmpImage = safeAction.RotateImageAdd(imgTmp, this.WorldData.ActiveSafe._iSettings);

            // The door opens only when the angle is exactly 30: three increases from 0, or for
            // example one decrease then four increases.
            if (WorldData.ActiveSafe._iSettings == 30)
            {
                WorldData.ActiveSafe._CloseHandler = Resources.Safe_doorVert;
                _gameController.SafeCorrect();
                _gameController.ReinitializeCanvas();
                // Blocks the calling thread for three seconds while the vertical handle is shown,
                // before the open background replaces it.
                Thread.Sleep(3000);
                WorldData.ActiveSafe._bkgImage = Resources.Safe_Franz_Orginal_OpenCash;
                WorldData.ActiveSafe.bOpen = true;
                WorldData.ActiveSafe._CloseHandler = null;
                WorldData.ActiveSafe._TmpImage = null;

                //Neu aufbau canvas
                _gameController.ReinitializeCanvas();
            }
            else
            {
                // On the opening path turnedSafe is left unchanged and SafeClick is not called.
                turnedSafe = true;
                _gameController.SafeClick();

                //Neu aufbau canvas
                _gameController.ReinitializeCanvas();
            }

            return;
        }

        #endregion
    }
}
