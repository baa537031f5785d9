/*
 * Builds the map card for one building, choosing among four layouts by comparing the player
 * character's level with the building's level and by checking whether the building is already in
 * the character's KnownBuildings. Every layout is a 260x900 black rectangle whose children come
 * from small helpers. The local functions capture `building` and `mapService`, so each card's
 * labels, stars and button are bound to that one building. The shared static helpers return plain
 * images and panels that need no building data.
 */
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.Buildings;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using Core.Common;
using System;

using System.Drawing; 
using BlueprintGame.Entities.People;
using System.Linq;
using BlueprintGame.Entities;
using static BlueprintGame.Canvas.GameCanvas;
using ResLibrary = BlueprintGame.ResLib.Properties.Resources;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static partial class Map
        {
            #region Map

            private static MapElement SingleMapFrame(MapService mapService, Point offset, Building building)
            {
                // The known-building check only decides the layout after both level comparisons
                // fail, so a known building of a different level still gets a level-based layout;
                // for example, a level 3 character and a known level 2 building get the too-high
                // layout with the broken-glass image.
                bool characterTooLow = mapService.WorldData.Character.Level < building.Level;
                bool characterIsAlreadyHere = mapService.WorldData.Character.KnownBuildings.Contains(building);
                bool characterTooHigh = mapService.WorldData.Character.Level > building.Level;

                if (characterTooLow)
                {
                    // A building above the character's level shows the polaroid card with the
                    // not-available image laid over it, and no buy button.
                    return new MapRectangle(new Size(260, 900), offset, Color.Black, RectangleStyle.None)
                        .Subs(OpenBuilding(new Point(0, 340)), PolaroidWithStars(new Point(26, 0)), LabelSingleLine(new Point(60, 250)), MultiLineSticker(new Point(10, 350)), HideImage(new Point(25, 55)));
                }
                else if (characterTooHigh)
                {
                    return new MapRectangle(new Size(260, 900), offset, Color.Black, RectangleStyle.None)
                        .Subs(BackgroundImageWithStars(new Point(0, 30)), ImageWithStars(new Point(10, 70)), LabelSingleLineBackground(new Point(10, 30)), BreakdownImage(new Point(66, 120)), MultiLineLabel(new Point(10, 310)));
                }
                else if (characterIsAlreadyHere)
                {
                    return new MapRectangle(new Size(260, 900), offset, Color.Black, RectangleStyle.None)
                        .Subs(BackgroundImageWithStars(new Point(0, 30)), ImageWithStars(new Point(10, 70)), LabelSingleLineBackground(new Point(10, 30)), MultiLineLabel(new Point(10, 310)));
                }
                else
                    return new MapRectangle(new Size(260, 900), offset, Color.Black, RectangleStyle.None)
                    .Subs(OpenBuilding(new Point(0, 340)), PolaroidWithStars(new Point(26, 0)), LabelSingleLine(new Point(60, 250)), MultiLineSticker(new Point(10, 350)), BreakDown(new Point(80, 490)));

                // Emits one star per building level, each 25 pixels below the last; for example,
                // level 3 at (15,50) gives stars at y 50, 75 and 100, and level 0 gives none.
                MapElement[] StarsValues(Point point)
                {
                    return Enumerable.Range(0, (int)building.Level).Select(i => new MapImage(new Point(point.X, point.Y + (i * 25)), ResLibrary.small_star26x26___))
                        .Cast<MapElement>().ToArray();
                }

                MapLabel LabelSingleLine(Point point) => new MapLabel(new Size(220, 50), point, building.Name, FontStandard.PencilPete20, Color.Black);

                MapLabel LabelSingleLineBackground(Point point) => new MapLabel(new Size(220, 50), point, building.Name, FontStandard.Buxton20_BoldCenter, Color.Black);

                MapLabel MultiLineLabel(Point point) => new MapLabel(new Size(240, 400), point, building.MapDescription, FontStandard.PencilPete14);

                MapLabel MultiLineSticker(Point point) => new MapLabel(new Size(240, 200), point, building.MapDescription, FontStandard.Buxton14);

                MapElement PolaroidWithStars(Point point) => new MapImage(point, building.PolaroidImage)
                    .Subs(StarsValues(new Point(15, 50)));

                MapElement ImageWithStars(Point point) => new MapImage(point, building.ItemImage)
                    .Subs(StarsValues(new Point(15, 15)));

                // The button's caption is the blueprint cost formatted by ToCurrency, and clicking
                // it passes the captured building to mapService.ShowBuilding.
                MapRectangle BreakDown(Point point) => MapRectangle.GfxButton(new Size(100, 27), point,
                    building.BlueprintCost.ToCurrency(), () => mapService.ShowBuilding(building), false);
            }

            private static MapImage CentralBar(Point point) => new MapImage(point, ResLibrary.stickers);

            private static MapImage HideImage(Point point) => new MapImage(point, ResLibrary.not_available210x191);

            private static MapImage BackgroundImageWithStars(Point point) => new MapImage(point, ResLibrary.Background_263x506);

            /// <summary>
            /// The broken-glass resource is resized by a factor of 2 each time this helper is
            /// called.
            /// </summary>
            private static MapImage BreakdownImage(Point point) => new MapImage(point, ResLibrary.brokenglass64.ResizeImage(2f));

            /// <summary>
            /// A light filled and bordered panel placed behind the lower, descriptive part of the
            /// card.
            /// </summary>
            private static MapRectangle OpenBuilding(Point point) => new MapRectangle(new Size(260, 200), point, Color.AliceBlue, RectangleStyle.FillBorder);
            #endregion
        }

    }
}
