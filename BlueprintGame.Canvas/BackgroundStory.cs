/*
 * Builds the intro story screen inside the shared frame from BaseCanvas.BaseFrame. The screen
 * holds four framed pictures and four framed text blocks, laid out in a zigzag down the page.
 * GetBackgroundScreen collects both lazy sequences into one array for the content area and adds a
 * single navigation button. It also passes the character's level and money, so the frame shows
 * both top bars. The only thing the player can click is that button, which hands control to the
 * service's EndBackgroundStory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.Business.CanvasServices;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static class BackgroundStory
        {
            public static MapRoot GetBackgroundScreen(BackgroundService backgroundService)
            {
                // The pictures come before the text frames in the combined array. ToArray runs
                // both iterators here, so every element is built once per call.
                return BaseCanvas.BaseFrame(
                    Resources.streets1230x818,
                    GetNavigationBar(backgroundService),
                    "Present day",
                    Enumerable.Concat(GetPictures(), GetTextFrames()).ToArray(),
                    backgroundService.WorldData.Character.Level,
                    backgroundService.WorldData.Character.Money);           
            }
            private static MapElement[] GetNavigationBar(BackgroundService backgroundService)
            {
                // There is one button, placed inside the frame's bottom navigation bar image.
                // Clicking it calls EndBackgroundStory on the service passed in.
                return new [] { 
                    new MapImage(new Point(850, 20), Resources.buttonDoJob64, backgroundService.EndBackgroundStory)
                };
            }
            private static IEnumerable<MapElement> GetPictures()
            {
                // Pictures alternate between a left column at x 100 and a right column at x 964 as
                // they move down the page. Each white bordered frame holds its image inset by 10
                // pixels, so a 146-wide frame leaves room for an image up to 126 wide.
                yield return new MapRectangle(new Size(146, 314), new Point(100, 80), Color.White, RectangleStyle.FillBorder)
                    .Subs(new MapImage(new Point(10, 10), Resources.father1));
                yield return new MapRectangle(new Size(240, 213), new Point(964, 260), Color.White, RectangleStyle.FillBorder)
                    .Subs(new MapImage(new Point(10, 10), Resources.donatello220x201));
                yield return new MapRectangle(new Size(146, 314), new Point(100, 510), Color.White, RectangleStyle.FillBorder)
                    .Subs(new MapImage(new Point(10, 10), Resources.father3));
                yield return new MapRectangle(new Size(229, 214), new Point(964, 660), Color.White, RectangleStyle.FillBorder)
                    .Subs(new MapImage(new Point(10, 10), Resources.somefriends));
            }
            private static IEnumerable<MapElement> GetTextFrames()
            {
                // Text frames alternate between x 240 and x 360, so they interleave with the
                // pictures. Each label is 10 smaller than its frame in both directions and sits at
                // (5, 5), which leaves a 5-pixel margin on every side.
                yield return new MapRectangle(new Size(610, 150), new Point(240, 130), Color.White, RectangleStyle.FillBorder)
                    .Subs(new MapLabel(new Size(600, 140), new Point(5, 5), StringConstants.BackgroundStory1, FontStandard.Buxton17));            
                // This frame and its label are 30 taller than the other three. The label is still
                // kept 10 smaller than its frame.
                yield return new MapRectangle(new Size(610, 180), new Point(360, 330), Color.White, RectangleStyle.FillBorder)
                    .Subs(new MapLabel(new Size(600, 170), new Point(5, 5), StringConstants.BackgroundStory2, FontStandard.Buxton17));
                yield return new MapRectangle(new Size(610, 150), new Point(240, 560), Color.White, RectangleStyle.FillBorder)
                    .Subs(new MapLabel(new Size(600, 140), new Point(5, 5), StringConstants.BackgroundStory3, FontStandard.Buxton17));
                yield return new MapRectangle(new Size(610, 150), new Point(360, 760), Color.White, RectangleStyle.FillBorder)
                    .Subs(new MapLabel(new Size(600, 140), new Point(5, 5), StringConstants.BackgroundStory4, FontStandard.Buxton17));
            }
            private static MapLabel GetTitle(Point offset)
            {
                return new MapLabel(new Size(700, 60), offset, "Present day", FontStandard.Sketch29_Center, Color.White);
            }
        }
    }
}
