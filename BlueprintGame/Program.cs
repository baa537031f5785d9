/*
 * Starts the application. It fixes the culture to en-US, enables visual styles, loads game
 * options, and runs the intro form as the message loop's main form. The intro form receives
 * GameController.Start to open the main menu, and whether the intro is skipped follows the stored
 * HideIntro option.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using BlueprintGame.Business;
using BlueprintGame.UI;

namespace BlueprintGame
{
    internal static class Program
    {
        #region Methods

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.CurrentCulture = new CultureInfo("en-US");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);



            var gameController = new GameController();
            gameController.LoadGameOptions();
            var introForm = new IntroForm
            {
                StartMainForm = gameController.Start
            };

            introForm.ShowIntro(gameController.GameOptions.HideIntro);
            Application.Run(introForm);
        }

        #endregion Methods
    }
}
