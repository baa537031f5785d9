/*
 * Builds the headquarters screen as a tree of map elements (rectangles, images and labels) nested
 * through Subs, reading all its data from the OfficeService's WorldData. GetOfficeScreen chooses
 * between two layouts depending on whether the active job has a current building. Each helper
 * takes a position and returns one subtree: player panel, crew panel, mission notes, mission map
 * or navigation buttons. Clickable elements get lambdas that call back into the same
 * OfficeService, so a click acts on the service's state at click time.
 */
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.Entities.People;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using Core.Common;
using BlueprintGame.ResLib.Properties;
using BlueprintGame.Entities.Buildings;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static partial class Office
        {
            /// <summary>
            /// The full layout hands four panels, the navigation buttons, the "Headquarters" title
            /// and the character's level and money to BaseCanvas.BaseFrame; the fallback draws its
            /// own frame with only the title, player and crew.
            /// </summary>
            public static MapRoot GetOfficeScreen(OfficeService officeService)
            {
                var job = officeService.WorldData.ActiveJob;

                // This branch guards the mission panels, because MissionMap and MissionNotes both
                // dereference ActiveJob.CurrentBuilding and would throw if it were null.
                if (job.CurrentBuilding != null)
                {
                    var elements = new[]
                    {
                        GetPlayerCharacter(officeService, new Point(50, 43)),
                        GetNpcFrame(officeService, new Point(500, 43)),
                        MissionNotes(officeService, new Point(45, 423)),
                        MissionMap(officeService, new Point(763, 423))
                    };

                    return BaseCanvas.BaseFrame(
                        Resources.background_hq,
                        GetNavigationBar(officeService),
                        "Headquarters",
                        elements,
                        officeService.WorldData.Character.Level,
                        officeService.WorldData.Character.Money
                    );
                }
                else
                {
                    // Fallback nesting: a black 1310x1060 base holds a brown frame with a sky-blue
                    // border inset by 5 pixels around the title, player and crew. It also holds
                    // the lower bar image at y 960, which carries the buttons, and a top bar image
                    // at y 0 with no buttons.
                    return new MapRoot(Resources.background_hq,  
                        new MapRectangle(new Size(1310, 1060), new Point(0, 0), Color.Black, RectangleStyle.Fill)
                            .Subs(new MapElement[]
                            {
                                new MapRectangle(new Size(1310, 1010), new Point(0, 0), Color.SaddleBrown, RectangleStyle.FillBorder)
                                    .Subs(new MapElement[]
                                    {
                                        new MapRectangle(new Size(1300, 1000), new Point(5, 5), Color.SkyBlue, RectangleStyle.Border)
                                            .Subs(new MapElement[]
                                            {
                                                GetTitle(new Point(150, 20)),
                                                GetPlayerCharacter(officeService, new Point(50, 80)),
                                                GetNpcFrame(officeService, new Point(500, 80))
                                            })
                                    }),
                                new MapImage(new Point(155, 960), Resources.navigationbar_1000x106_v4)
                                    .Subs(GetNavigationBar(officeService)),
                                new MapImage(new Point(155, 0), Resources.navigationbar_1000x106_v5)
                            }));
                }
            }

            /// <summary>
            /// The buttons sit 140 pixels apart from x 60 to 480, with Do Job set apart at x 850.
            /// The lambdas capture officeService, not the character, so WorldData.Character is read
            /// when a button is clicked rather than when the bar is built.
            /// </summary>
            private static MapElement[] GetNavigationBar(OfficeService officeService)
            {
                var buttonSettings = new MapImage(new Point(60, 20), Resources.buttonsetting64, () => officeService.ExitToMenu());
                var buttonSave = new MapImage(new Point(200, 20), Resources.navigation_save64, () => officeService.SaveGame());
                var buttonEquipment = new MapImage(new Point(340, 20), Resources.BuyEquip64, () => officeService.OpenCharacterSheet(officeService.WorldData.Character));
                var buttonHireCrew = new MapImage(new Point(480, 20), Resources.Hirecrew64, () => officeService.Hirecrew(officeService.WorldData.Character));
                var buttonDoJob = new MapImage(new Point(850, 20), Resources.buttonDoJob64, () => officeService.DoJob());

                return new MapElement[] { buttonSettings, buttonSave, buttonEquipment, buttonHireCrew, buttonDoJob };
            }

            /// <summary>
            /// 750x350 white frame whose children come from GetNpcs: a header label followed by
            /// three crew slots.
            /// </summary>
            private static MapElement GetNpcFrame(OfficeService officeService, Point offset)
            {
                return new MapRectangle(new Size(750, 350), offset, Color.White, RectangleStyle.FillBorder)
                    .Subs(GetNpcs(officeService).ToArray());
            }

            /// <summary>
            /// The tooltip lists every owned item's tooltip, one per line, while the icon shows
            /// only the highest-level item, scaled to 30x30. OrderBy is stable, so on a level tie
            /// LastOrDefault picks the tied item that comes last in OwnedItems. With no items this
            /// returns null, and GetSingleNpc puts that null into its child array as is.
            /// </summary>
            private static MapElement GetNpcItem(Person npc, Point offset)
            {
                var text = string.Join(Environment.NewLine, npc.OwnedItems.Select(x => x.Tooltip));

                var item = npc.OwnedItems
                           .OrderBy(i => i.Level)
                           .LastOrDefault();
                return
                    item != null
                        ?  new MapImage(offset, item.ItemImage.ResizeImage(new Size(30, 30))) { Tooltip = text }
                        : null;
            }

            /// <summary>
            /// Always yields four elements: the header and exactly three slots. Only crew members
            /// of type Npc are counted, and any beyond the third are not shown. Example: two Npcs
            /// fill slots 0 and 1 at x 25 and 260, and slot 2 at x 495 gets a null person, which
            /// draws as a silhouette.
            /// </summary>
            private static IEnumerable<MapElement> GetNpcs(OfficeService officeService)
            {
                yield return new MapLabel(new Size(250, 30), new Point(250, 10), "Your Crew", FontStandard.Buxton20_BoldCenter);
                var jobCrew = officeService.WorldData.ActiveJob.Crew.OfType<Npc>().ToArray();

                for (int i = 0; i < 3; i++)
                {
                    yield return GetSingleNpc(i >= jobCrew.Length ? null : jobCrew[i], new Point(25 + i * 235, 15));
                }
            }

            /// <summary>
            /// The two skill labels are columns 60 pixels apart, abbreviations at x 220 and values
            /// at x 280. Both come from GetSkillsString with the same filter and order, so line n
            /// of one matches line n of the other.
            /// </summary>
            private static MapElement GetPlayerCharacter(OfficeService officeService, Point offset)
            {
                var portrait = new MapImage(new Point(10, 10), officeService.WorldData.Character.PortraitReal);
                var skillText1 =
                    new MapLabel(new Size(160, 300),
                        new Point(220, 20),
                        GetSkillsString(officeService.WorldData.Character, ShowSkillFlag.Abbreviation), FontStandard.Buxton17);
                var skillText2 = 
                    new MapLabel(new Size(160, 300),
                        new Point(280, 20),
                        GetSkillsString(officeService.WorldData.Character, ShowSkillFlag.Value),
                        FontStandard.Buxton17);
                var nameText = 
                    new MapLabel(new Size(390, 35), 
                        new Point(5, 300),
                        officeService.WorldData.Character.Name, 
                        FontStandard.Sketch20_Center);

                return new MapRectangle(new Size(400, 350), offset, Color.White, RectangleStyle.FillBorder)
                    .Subs(new MapElement[] { nameText, portrait, skillText1, skillText2 });
            }

            /// <summary>
            /// A null person gives an empty 220x370 slot showing only the silhouette image, so the
            /// crew panel keeps three equal slots whatever the crew size.
            /// </summary>
            private static MapElement GetSingleNpc(Person npc, Point offset)
            {
                if (npc == null)
                {
                    return new MapRectangle(new Size(220, 370), offset, Color.White, RectangleStyle.None)
                        .Subs(new MapElement[] { new MapImage(new Point(6, 6), Resources.silhuett_man) });
                }
                else
                {
                    // One star per level, with the level truncated by the int cast, stacked 23
                    // pixels apart from y 45; level 3 puts stars at y 45, 68 and 91 over the
                    // portrait.
                    var stars = Enumerable.Range(0, (int) npc.Level)
                        .Select(i => new MapImage(new Point(13, 45 + i * 23), Resources.small_star26x26___.ResizeImage(0.8f)))
                        .Cast<MapElement>()
                        .ToArray();

                    var portrait = new MapImage(new Point(10, 0), npc.PortraitReal.ResizeImage(180, 270))
                        .Subs(stars);

                    var nameText = new MapRectangle(new Size(200, 30), new Point(0, 246), Color.White, RectangleStyle.None)
                        .Subs(new MapElement[] { new MapLabel(new Size(200, 30), new Point(0, 5), npc.Name, FontStandard.Buxton14_Center) });

                    // May be null when the person owns no items; see GetNpcItem.
                    var item = GetNpcItem(npc, new Point(160, 280));

                    var skillText1 =
                        new MapLabel(new Size(200, 50), new Point(0, 280),
                            GetSkillsString(npc, ShowSkillFlag.Abbreviation),
                            FontStandard.Buxton11);

                    var skillText2 =
                        new MapLabel(new Size(200, 50), new Point(40, 280),
                            GetSkillsString(npc, ShowSkillFlag.Value),
                            FontStandard.Buxton11);

                    return
                        new MapRectangle(new Size(220, 370), offset, Color.White, RectangleStyle.None)
                            .Subs(new MapElement[] { portrait, nameText, skillText1, skillText2, item });
                }
            }

            /// <summary>
            /// A Player lists every skill; anyone else lists only skills whose value is strictly
            /// above 10, so a skill at 10 is hidden and one at 11 is shown. Each kept skill becomes
            /// one line formatted by SkillText with the given flag.
            /// </summary>
            private static string GetSkillsString(Person npc, ShowSkillFlag flags)
            {
                var skillStrings = npc
                    .Skills.Where(x => npc is Player || x.Value > 10)
                    .Select(x => npc.SkillText(x.Key, flags));

                return string.Join(Environment.NewLine, skillStrings);
            }

            private static MapElement GetTitle(Point offset)
            {
                return new MapLabel(new Size(700, 60), offset, "Headquarters",
                    FontStandard.Sketch29_Center);
            }

            /// <summary>
            /// The selected floor number picks a key from FolderFloorColors, which then picks the
            /// sheet colour from FolderColors. The selector image is looked up by the pair
            /// (selected floor, floor count), so a building with a different number of floors gets
            /// a different tab strip. The current sketch is drawn on the coloured sheet, and
            /// MissionMapSelectors supplies the children of the selector strip.
            /// </summary>
            private static MapElement MissionMap(OfficeService officeService, Point offset)
            {
                var currentBuilding = officeService.WorldData.ActiveJob.CurrentBuilding;
                var selectedFloorNumber = currentBuilding.SelectedFloorNumber;
                var floorsCount = currentBuilding.Floors.Count;

                var floorColor = GfxConstants.FolderColors[GfxConstants.FolderFloorColors[selectedFloorNumber]];
                var floorSelector = ImageBank.FolderFloorSelectors[(selectedFloorNumber, floorsCount)];

                // Legend for the single-letter markers, shown as a label near the bottom of the
                // sheet.
                const string floorSelectorsHelp = "S=Safe,A=Alarm,C=Coins,P=Painting,D=Desk.";

                return 
                    new MapRectangle(new Size(494, 480), offset, Color.Black, RectangleStyle.None)
                        .Subs(new MapElement[]
                        {
                            new MapRectangle(new Size(494, 445), new Point(0, 30), floorColor, RectangleStyle.FillBorder)
                                .Subs(new MapElement[]{new MapImage(new Point(10, 10), officeService.GetCurrentSketch())}),
                            new MapImage(new Point(15, 0), floorSelector)
                                .Subs(MissionMapSelectors(officeService).ToArray()),
                            new MapLabel(new Size(450, 30), new Point(10, 400), floorSelectorsHelp, 
                                FontStandard.Buxton14)
                        });
            }

            /// <summary>
            /// With no pencil colour, black is used. With a colour, the ImageBank.PencilColors
            /// entry for it is used, and default(Color), which is Color.Empty, is passed as the
            /// fallback.
            /// </summary>
            internal static Color PencilColor(PencilColor? pencilColor) 
                => pencilColor != null
                    ? ImageBank.PencilColors.ValueIfExists(pencilColor.Value, default(Color))
                    : Color.Black;

            /// <summary>
            /// The selected info page chooses the sheet colour (FolderInfoColors into FolderColors)
            /// and the tab-strip image, and GetInfoPage fills the 650x425 background. Four
            /// clickable tabs over the strip at x 15, 140, 285 and 430 select Building, Valuables,
            /// Obstacles and Security. Each tab's tooltip names the current building.
            /// </summary>
            private static MapElement MissionNotes(OfficeService officeService, Point offset)
            {
                var infoPage = officeService.WorldData.ActiveJob.SelectedInfoPage;
                var infoPageColor = GfxConstants.FolderColors[GfxConstants.FolderInfoColors[infoPage]];
                var infoPageSelector = ImageBank.FolderInfoSelectors[infoPage];
                // Each call returns a new Action that captures its own page argument, so every tab
                // selects its own page when clicked.
                Action SelectPage(FolderInfoPage page) => () => officeService.SelectInfoPage(page);

                return 
                    new MapRectangle(new Size(670, 480), offset, Color.Black, RectangleStyle.None)
                        .Subs(new MapElement[]
                        {
                            new MapRectangle(new Size(670, 445), new Point(0, 30), infoPageColor, RectangleStyle.FillBorder)
                                .Subs(new MapElement[] { new MapImage(new Point(10, 10), Resources.Background_650x425).Subs(GetInfoPage(officeService).ToArray()) }),
                            new MapImage(new Point(30, 0), infoPageSelector)
                                .Subs(new MapElement[]
                                {
                                    new MapRectangle(new Size(120, 30), new Point(15, 2), Color.Black, RectangleStyle.None, SelectPage(FolderInfoPage.Building))
                                        .SetTooltip("Info about the building for " + officeService.WorldData.ActiveJob.CurrentBuilding.Name)
                                        .Subs(new MapElement[] { new MapLabel(new Size(120, 30), new Point(20, 5), "Building", FontStandard.Buxton14) }),
                                    new MapRectangle(new Size(140, 30), new Point(140, 2), Color.Black, RectangleStyle.None, SelectPage(FolderInfoPage.Valuables))
                                        .SetTooltip("Info on valuables for " + officeService.WorldData.ActiveJob.CurrentBuilding.Name)
                                        .Subs(new MapElement[] {new MapLabel(new Size(120, 30), new Point(20, 5), "Valuables", FontStandard.Buxton14) }),
                                    new MapRectangle(new Size(140, 30), new Point(285, 2), Color.Black, RectangleStyle.None, SelectPage(FolderInfoPage.Obstacles))
                                        .SetTooltip("Info on obstacles for " + officeService.WorldData.ActiveJob.CurrentBuilding.Name)
                                        .Subs(new MapElement[] {new MapLabel(new Size(120, 30), new Point(20, 5), "Obstacles", FontStandard.Buxton14) }),
                                    new MapRectangle(new Size(150, 30), new Point(430, 2), Color.Black, RectangleStyle.None, SelectPage(FolderInfoPage.Security))
                                        .SetTooltip("Info on security for " + officeService.WorldData.ActiveJob.CurrentBuilding.Name)
                                        .Subs(new MapElement[] {new MapLabel(new Size(120, 30), new Point(20, 5), "Security", FontStandard.Buxton14) }),
                                })
                        });
            }
        }
    }
}
