/*
 * Builds the map elements for the office job folder: the info page for the active job's current
 * building and a row of floor tabs. GetInfoPage is an iterator, so the job is read only when the
 * caller enumerates it. It shows the building's name, image and text on the Building page. On the
 * clue pages it lists known clues and a priced button that buys the next clue through the service.
 * MissionMapSelectors lays out one tab per floor, and the selected floor's tab gets no click
 * action.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static partial class Office
        {
            public static IEnumerable<MapElement> GetInfoPage(OfficeService officeService)
            {
                var job = officeService.WorldData.ActiveJob;
                // This check runs on first enumeration. With no building selected the sequence is
                // empty.
                if (job.CurrentBuilding == null)
                    yield break;
                var infoPage = job.SelectedInfoPage;
                // Maps each folder page to the clue type it lists. Building has no clue type, so
                // it maps to null.
                var infoType = new Dictionary<FolderInfoPage, JobInfoType?>()
                {
                    { FolderInfoPage.Building, null},
                    { FolderInfoPage.Valuables, JobInfoType.Valuables},
                    { FolderInfoPage.Obstacles, JobInfoType.Obstacles},
                    { FolderInfoPage.Security, JobInfoType.Security}
                }[infoPage];
                switch (infoPage)
                {
                    case FolderInfoPage.Building:
                        yield return new MapRectangle(new Size(400, 50), new Point(125, 10), Color.Black, RectangleStyle.None)
                            .Subs(new MapLabel(new Size(400, 40), new Point(0, 10), job.CurrentBuilding.Name, FontStandard.Sketch20_Center));
                        yield return new MapImage(new Point(25, 100), job.CurrentBuilding.ItemImage.ResizeImage(.8f));
                        // DescriptiveText is keyed by page, and on this branch the key is always
                        // Building.
                        yield return new MapLabel(new Size(360, 325), new Point(260, 100), job.CurrentBuilding.DescriptiveText[infoPage],FontStandard.Buxton14);
                        break;
                    case FolderInfoPage.Valuables:
                    case FolderInfoPage.Obstacles:
                    case FolderInfoPage.Security:
                        // Known clues fill the 600×300 area at the top. The buy button from
                        // BuyInfoButtons sits at (480, 300), just below it.
                        yield return new MapMultiLabel(new Size(600, 300), new Point(30, 30), FontStandard.Buxton14,
                            BoughtInfoTexts());
                        // Each of these three pages maps to a clue type in the table above, so
                        // infoType.Value is set here.
                        foreach (var mapElement in BuyInfoButtons(infoType.Value))
                            yield return mapElement;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                (string, Color)[] BoughtInfoTexts()
                {
                    // Every known clue of the page's type, written in its secret's pencil colour.
                    return job.CurrentBuilding.JobInfos
                        .Where(info => info.JobInfoType == infoType && info.IsKnown)
                        .Select(x => (x.Info, PencilColor(x.PencilColor))).ToArray();
                }

                // As a local function it captures job and infoType from GetInfoPage.
                IEnumerable<MapElement> BuyInfoButtons(JobInfoType jobInfoType)
                {
                    // When GetNextInfoCost returns null, the method yields nothing and no buy
                    // button is drawn.
                    var nextCost = officeService.GetNextInfoCost(jobInfoType);
                    if (nextCost.HasValue)
                    {
                        var priceString = nextCost.Value.ToCurrency() ?? "";
                        // Prices above 999, such as 1500, switch to Buxton11 so the longer text
                        // fits the 50-wide price label. A price of 999 keeps Buxton14.
                        var priceFontStandard = nextCost.Value > 999 ? FontStandard.Buxton11 : FontStandard.Buxton14;

                        // Clicking the magnifying glass calls BuyInfo with this page's clue type.
                        // The price label is placed at (15, 30), relative to the glass.
                        yield return new MapImage(new Point(480, 300), Resources.magnifyng_glass128x128, () => officeService.BuyInfo(jobInfoType))
                            .Subs(new MapLabel(new Size(50, 40), new Point(15, 30), priceString, priceFontStandard));
                    }
                }
            }

            public static IEnumerable<MapElement> MissionMapSelectors(OfficeService officeService)
            {
                var job = officeService.WorldData.ActiveJob;
                var buildingData = job.CurrentBuilding;
                var currentFloor = buildingData.SelectedFloorNumber;

                // Tabs are 120 wide and start 150 apart from x = 10, so floor 2 starts at x = 310.
                // The selected floor gets a null action and does nothing when clicked. Every other
                // tab calls SelectFloor with its own index, which each lambda captures from its
                // parameter.
                return Enumerable.Range(0, buildingData.Floors.Count)
                    .SelectMany(floor => new MapElement[]
                    {
                        new MapRectangle(
                                new Size(120, 30), 
                                new Point(10 + floor * 150, 2), 
                                Color.Black, 
                                RectangleStyle.None, 
                                currentFloor == floor 
                                    ? (Action)null 
                                    : () => officeService.SelectFloor(floor))
                            .SetTooltip($"Which floor for {officeService.WorldData.ActiveJob.CurrentBuilding.Name}")
                            .Subs(new MapLabel(new Size(120, 30), new Point(10, 5),
                                buildingData.Floors[floor].FloorNumbering, FontStandard.Buxton14))

                    });
            }
        }
    }
}
