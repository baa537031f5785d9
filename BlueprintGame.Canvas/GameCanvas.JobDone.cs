/*
 * Builds the panel of loot and the navigation buttons shown after a job ends. GetLootFrame gathers
 * every valuable held by the active job's crew and splits cash from everything else. Non-cash
 * items go into a grid through GetLootItem, and all cash is summed into one total drawn over a
 * cash image. GetNavigationBar chooses what the forward button does from the job's end result.
 */
using System.Drawing;
using System.Linq;
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static partial class JobDone
        {
            private static MapElement GetLootFrame(PostJobService postJobService, Point offset)
            {
                // Valuables are flattened across every crew member in crew order, so the grid
                // mixes items from all members and keeps that order.
                var valuables = postJobService.WorldData.ActiveJob.Crew.SelectMany(x => x.Valuables)
                            .Where(x => x.ValuableType != ValuableType.Cash).ToArray();
                var cash = postJobService.WorldData.ActiveJob.Crew.SelectMany(x => x.Valuables)
                    .Where(x => x.ValuableType == ValuableType.Cash).ToArray();

                // The index i is what places each item in the grid; valuables[i] is the same
                // element as the ignored lambda argument.
                var valueframes = valuables
                    .Select((_, i) => GetLootItem(valuables[i], i)).ToArray();

                var background = new MapRectangle(new Size(650, 680), new Point(0, 0), Color.Black,
                    RectangleStyle.None).Subs(valueframes);

                var valueTitle = new MapLabel(new Size(70, 25), new Point(0, 3), "Cash",
                    FontStandard.Buxton14_Center);

                // Every cash valuable is added into a single figure, so two bundles of 500 and 300
                // show as one label of 800 formatted by ToCurrency.
                var valueLabel = new MapLabel(new Size(90, 25), new Point(0, 3), cash.Sum(x => x.Value).ToCurrency(),
                    FontStandard.Buxton14_Center);

                var cashFrame = new MapRectangle(new Size(70, 25), new Point(30, 30), Color.AntiqueWhite,
                        RectangleStyle.Border)
                    .Subs(valueTitle);

                var valueFrame = new MapRectangle(new Size(90, 25), new Point(20, 60), Color.AntiqueWhite,
                        RectangleStyle.Border)
                    .Subs(valueLabel);

                // With no cash in the crew's haul, valueImage is null and the cash image, its
                // "Cash" title and its total are all left out of the panel.
                var valueImage = cash.Any() ? new MapImage(new Point(520, 680), ImageBank.ValuableImages[ValuableType.Cash])
                    .Subs(cashFrame, valueFrame) : null;

                return new MapRectangle(new Size(650, 800), offset, Color.AntiqueWhite, RectangleStyle.FillBorder)
                    .Subs(background, valueImage);
            }

            private static MapElement GetLootItem(Valuable valuable, int number)
            {
                // Five items fit in each row on a 130 by 170 pitch. For example, number 7 gives
                // column 2 and row 1, so the item sits at (260, 170). The 650 by 680 background
                // holds five columns and four rows, so only the first 20 items fall inside it.
                var position = new Point(number % 5 * 130, number / 5 * 170);

                var image = new MapImage(new Point(0, 0),
                        ImageBank.ValuableImages[valuable.ValuableType]);

                var title = new MapLabel(new Size(128, 40), new Point(0, 125), valuable.ValuableType.ToString(),
                    FontStandard.Buxton14_Center);

                var value = new MapLabel(new Size(128, 40), new Point(0, 145), valuable.Value.ToCurrency(),
                    FontStandard.Buxton14_Center);

                return new MapRectangle(new Size(128, 168), position, Color.Black,
                    RectangleStyle.None).Subs(
                    image, title, value);
            }

            private static MapElement[] GetNavigationBar(PostJobService postJobService, EndJobResult endJobResult)
            {
                // A successful job makes the forward button level the player. Any other result
                // sends it back to the main menu with the same button image.
                var doNext = endJobResult == EndJobResult.Success
                    ? new MapImage(new Point(850, 20), Resources.buttonDoJob64, postJobService.LevelPlayer)
                    : new MapImage(new Point(850, 20), Resources.buttonDoJob64, postJobService.ToMainMenu);

                var save = new MapImage(new Point(200, 20), Resources.navigation_save64, postJobService.SaveGame);

                return new MapElement[]
                {
                    save, doNext, 
                };
            }
        }
    }
}
