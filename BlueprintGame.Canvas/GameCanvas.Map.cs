/*
 * Builds the map screen, which lists every building as a possible heist inside the shared base
 * frame. A button back to the office appears only while a job is active.
 */
using System.Linq;
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static partial class Map
        {
            public static MapRoot GetMapScreen(MapService mapService)
            {
                return BaseCanvas.BaseFrame(Resources.background_hq, GetNavigationBar(mapService), "Next heist",
                    GetMainContent(mapService),
                    mapService.WorldData.Character.Level, mapService.WorldData.Character.Money);
            }

            private static MapElement[] GetMainContent(MapService mapService)
            {
                // Buildings are sorted by ascending level, and each frame moves 270 to the right:
                // x 120, 390, 660, all at y 100.
                return mapService.WorldData.Buildings.OrderBy(x => x.Level)
                    .Select((b, i) => SingleMapFrame(mapService, new System.Drawing.Point(120 + i * 270, 100), b))
                    .ToArray();
            }

            private static MapElement[] GetNavigationBar(MapService mapService)
            {
                // With no active job, the bar holds one null entry instead of a button, and it is
                // passed on as it is.
                var doJob = mapService.WorldData.ActiveJob is null
                    ? null
                    : new MapImage(new System.Drawing.Point(850, 20), Resources.buttonDoJob64,
                        mapService.BackToOffice);

                return new[]
                {
                    doJob
                };
            }
        }
    }
}
