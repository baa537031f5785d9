/*
 * Builds the options screen inside the BaseCanvas frame. It has one setting, an intro toggle, and
 * a back button. No level or money is passed, so the frame leaves those top bars out.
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
        public static class Options
        {
            public static MapRoot GetOptionsScreen(OptionsService optionsService)
            {
                return BaseCanvas.BaseFrame(
                    Resources.background_hq, 
                    GetNavigationBar(optionsService),
                    "Options",
                    new MapElement[]{IntroButton(optionsService)});
            }
            private static MapElement IntroButton(OptionsService optionsService)
            {
                // The label and the button share a 300 by 40 black strip at (200, 200). The button
                // starts at x 230, to the right of the 200-wide label.
                var label = new MapLabel(new Size(200, 40), new Point(0, 0), "Show intro:", FontStandard.Sketch20_Center, Color.White);

                // The button's text is read from IntroButtonText once, when this element is built.
                // Clicking the button calls ToggleIntro.
                var button = MapRectangle.GfxButton(new Size(70, 30), new Point(230,0), optionsService.IntroButtonText(), optionsService.ToggleIntro, false);

                return new MapRectangle(new Size(300, 40), new Point(200, 200), Color.Black, RectangleStyle.Fill)
                    .Subs(label, button);
            }
            private static MapElement[] GetNavigationBar(OptionsService optionsService)
            {
                // The back button sits in the bottom navigation bar, and clicking it calls
                // ReturnToMainMenu.
                var backButton = new MapImage(new Point(60, 20), Resources.navigation_back64_white, optionsService.ReturnToMainMenu);

                return new[] { backButton };
            }
        }
    }
}
