/*
 * Lays out a save-game screen that takes no service. It shows four slot frames in a two-by-two
 * grid, a title label and a back button, and each frame shows only its slot number. It builds its
 * own frame instead of calling BaseCanvas.BaseFrame, so there are no level or money bars and the
 * brown panel starts at y 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {

        public static class MockSaveGames
        {
            public static MapRoot GetSavedGames()
            {
                // The title is appended after the four frames in the content array. The navigation
                // bar sits beside the brown panel under the black box.
                var black_box = new MapRectangle(new Size(1310, 1060), new Point(0, 0), Color.Black, RectangleStyle.Fill)
                    .Subs(new MapRectangle(new Size(1310, 1010), new Point(0, 0), Color.SaddleBrown, RectangleStyle.FillBorder)
                        .Subs(new MapRectangle(new Size(1300, 1000), new Point(5, 5), Color.SkyBlue, RectangleStyle.Border)
                        .Subs(
                            Enumerable.Concat(GetSaveFrames(), new[] { 
                                GetTitle(),
                            }).ToArray())), 
                    GetNavigationBar()
                    );

                return new MapRoot(Resources.background_hq, black_box);
            }
            private static MapElement GetNavigationBar()
            {
                return new MapImage(new Point(155, 960), Resources.navigationbar_1000x106_v4)
                    .Subs(
                        new MapImage(new Point(70, 20), Resources.navigation_back64_white, () => { })
                        );
            }
            private static IEnumerable<MapElement> GetSaveFrames()
            {
                // x picks the column and y the row. The frames land at (100, 100), (100, 500),
                // (700, 100) and (700, 500).
                for (var x = 0; x < 2; x++)
                    for (var y = 0; y < 2; y++)
                    {
                        // The slot numbers come out as 0, 1, 10 and 11, and the label shows that
                        // number as text.
                        var saveSlot = x * 10 + y;

                        yield return new MapRectangle(new Size(500, 300), new Point(x * 600 + 100, y * 400 + 100), Color.AliceBlue, RectangleStyle.FillBorder, () => { })
                            .Subs(GetSaveSlotInfo(saveSlot));
                    }
            }
            private static MapElement GetSaveSlotInfo(int saveSlot)
            {
                return new MapLabel(new Size(500, 100), new Point(0, 0), saveSlot.ToString(), FontStandard.Sketch20_Center);
            }
            private static MapLabel GetTitle()
            {
                return new MapLabel(new Size(500, 50), new Point(50, 30), "Save Games", FontStandard.Sketch20_Center, Color.White);
            }
        }
    }
}
