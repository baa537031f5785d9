/*
 * Builds the save-game screen inside the BaseCanvas frame, with four clickable slot frames in a
 * two-by-two grid and a back button. Each frame asks the service for its slot's name and image.
 * Clicking a frame calls LoadSave with that slot's number, and the back button calls ToMainMenu.
 * No level or money is passed, so the top bars are omitted.
 */
using System.Drawing;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using System.Collections.Generic;
using System.Linq;
using BlueprintGame.Business.CanvasServices;
using Core.Common;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static class SaveGames
        {
            public static MapRoot GetSavedGames(SavedGamesService savedGamesService)
            {
                return BaseCanvas.BaseFrame(
                    Resources.background_hq, 
                    GetNavigationBar(savedGamesService),
                    "Save Games", 
                    GetSaveFrames(savedGamesService).ToArray()
                    );
            }
            private static MapElement[] GetNavigationBar(SavedGamesService savedGamesService)
            {
                var backButton = new MapImage(new Point(70, 20), Resources.navigation_back64_white, savedGamesService.ToMainMenu);

                return new [] { 
                    backButton
                };
            }
            private static IEnumerable<MapElement> GetSaveFrames(SavedGamesService savedGamesService)
            {
                // Columns are at x 100 and 700 and rows at y 100 and 500. The slot number is x *
                // 10 + y, which gives 0, 1, 10 and 11.
                for (var x = 0; x < 2; x++)
                    for (var y = 0; y < 2; y++)
                    {
                        // This is declared inside the loop body so each click lambda captures its
                        // own copy. Capturing x or y directly would make the lambdas see those
                        // variables after the loops have moved them on.
                        var saveSlot = x * 10 + y;

                        yield return new MapRectangle(new Size(500, 300), new Point(x * 600 + 100, y * 400 + 100), Color.White, RectangleStyle.FillBorder, () => savedGamesService.LoadSave(saveSlot))
                            .Subs(GetSaveSlotInfo(savedGamesService, saveSlot));
                    }
            }
            private static MapElement GetSaveSlotInfo(SavedGamesService savedGamesService, int saveSlot)
            {
                // SaveSlotName returns an optional pair of a name and an image. The whole pair can
                // be null, and so can either part.
                var saveInfo = savedGamesService.SaveSlotName(saveSlot);

                var saveSlotInfo = saveInfo?.Item1 is null ? null : new MapLabel(new Size(500, 100), new Point(0, 0), saveInfo?.Item1, FontStandard.Sketch20_Center);
                // With no pair, or with neither part, the result is null. A name alone gives a
                // bare label. An image is resized to the 500 by 300 frame, with the name label on
                // top when there is a name and a null child otherwise.
                return saveInfo?.Item2 is null ?
                    saveSlotInfo :
                    new MapImage(new Point(0, 0), saveInfo.Value.Item2.ResizeImage(500, 300))
                        .Subs(saveSlotInfo);
            }
            private static MapLabel GetTitle()
            {
                return new MapLabel(new Size(500, 50), new Point(50, 30), "Save Games", FontStandard.Sketch20_Center, Color.White);
            }
        }
    }
}
