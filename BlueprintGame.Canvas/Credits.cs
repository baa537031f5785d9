/*
 * Builds the credits screen by handing two stacked, centred labels and one back button to
 * BaseCanvas.BaseFrame. No level or money is passed, so both banner slots stay null and only the
 * title banner shows.
 */
using System.Drawing;
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        /// <summary>
        /// Credits screen with a header and a names label, centred across the full 1300 width.
        /// </summary>
        public static class Credits
        {
            public static MapRoot GetCreditsScreen(CreditsService creditsService) 
            {
                return BaseCanvas.BaseFrame(
                    Resources.background_hq, 
                    GetNavigationBar(creditsService),
                    "Credits",
                    new MapElement[]{HeaderText(), NameText()}
                    );            }
            private static MapElement HeaderText()
            {
                // The header spans the full 1300 width from x 0, so the Center font does the
                // centring; at y 300 with height 100 it ends just where the names label begins.
                return new MapLabel(new Size(1300, 100), new Point(0, 300), "Blueprint was made by", FontStandard.Sketch29_Center, Color.White);    
            }
            private static MapElement NameText()
            {
                // The CRLF breaks split the names label over three lines within its 100-pixel
                // height.
                return new MapLabel(new Size(1300, 100), new Point(0, 400), "Jane Example\r\nand\r\nJohn Sample", FontStandard.Sketch20_Center);
            }
            private static MapElement[] GetNavigationBar(CreditsService creditsService)
            {
                // Clicking the back button calls the service's ReturnToMainMenu.
                var backButton = new MapImage(new Point(60, 20), Resources.navigation_back64_white, creditsService.ReturnToMainMenu);

                return new[] { backButton };
            }
        }
    }
}
