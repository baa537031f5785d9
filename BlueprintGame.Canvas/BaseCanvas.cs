/*
 * Builds the common frame the game's screens are drawn in. It has a black backdrop holding a brown
 * panel, and the panel holds a sky-blue bordered content area. The backdrop also carries a bottom
 * navigation bar, optional level and money bars, and a title bar. Callers supply the background
 * image, the navigation buttons, the title text and the content elements. The result is a MapRoot
 * that pairs the background image with this tree.
 */
using System.Drawing;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static class BaseCanvas
        {
            public static MapRoot BaseFrame(Image backgroundImage, MapElement[] navigationButtons, string screenTitle, MapElement[] mainContent, Level? characterLevel = null, int? money = null)
            {
                // The brown panel starts 37 pixels down, below the top bars. The content goes
                // inside the sky-blue border, which is inset 5 pixels within the panel. The
                // navigation bar, the two optional bars and the title bar are siblings of the
                // panel under the black box.
                var black_box = new MapRectangle(new Size(1310, 1060), new Point(0, 0), Color.Black, ResLib.Enums.RectangleStyle.Fill)
                .Subs(new MapRectangle(new Size(1310, 1010), new Point(0, 37), Color.SaddleBrown, ResLib.Enums.RectangleStyle.FillBorder)
                .Subs(new MapRectangle(new Size(1300, 1000), new Point(5, 5), Color.SkyBlue, ResLib.Enums.RectangleStyle.Border)
                    .Subs(mainContent)), new MapImage(new Point(155, 960), Resources.navigationbar_1000x106_v4)
                    .Subs(navigationButtons),
                    characterLevel.HasValue ?
                        new MapImage(new Point(120, 10), Resources.navigationbar_top_490x50)
                            .Subs(new MapLabel(new Size(185, 30), new Point(0, 10), "Level: " + ((int)characterLevel.Value + 1), FontStandard.Sketch20_Center, Color.White)) :
                        null,
                    money.HasValue ?
                        new MapImage(new Point(700, 10), Resources.navigationbar_top_490x50)
                            .Subs(new MapLabel(new Size(185, 30), new Point(300, 10), money.Value.ToCurrency(), FontStandard.Sketch20_Center, Color.White)) :
                        null,
                    new MapImage(new Point(305, 0), Resources.navigationbar_top_700x71)
                        .Subs(new MapLabel(new Size(700, 60), new Point(0, 10), screenTitle, FontStandard.Sketch29_Center, Color.White)));

                return new MapRoot(backgroundImage, black_box);
            }
        }
    }
}
