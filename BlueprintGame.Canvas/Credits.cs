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
                var text = "Blueprint was made by";

                return new MapLabel(new Size(1300, 100), new Point(0, 300), text, FontStandard.Sketch29_Center, Color.White);    
            }
            private static MapElement NameText()
            {
                // The CRLF breaks split the names label over three lines within its 100-pixel
                // height.
                var text = "Jane Example\r\nand\r\nJohn Sample";

                return new MapLabel(new Size(1300, 100), new Point(0, 400), text, FontStandard.Sketch20_Center);
            }
            private static MapElement[] GetNavigationBar(CreditsService creditsService)
            {
                var backButton = new MapImage(new Point(60, 20), Resources.navigation_back64_white, creditsService.ReturnToMainMenu);

                return new[] { backButton };
            }
        }
    }
}
