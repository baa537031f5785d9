/*
 * Builds the element tree for the equipment screen from the state in `EquipmentService.WorldData`.
 * The shop side lists the items of the selected level page and shows one folder tab per level the
 * character has reached. The crew side shows each crew member with six item slots, and clicking an
 * item in a slot sells it. A separate skills panel lines portraits up against a column of skill
 * names. Each click handler calls back into the service (buy, sell, select person, select page,
 * back, pay), and that service state decides what the next build shows.
 */
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using Core.Common;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static partial class Equipment
        {
            /// <summary>
            /// Places the shop column on the left and the crew item panel to its right, inside one
            /// 1210x460 bordered frame.
            /// </summary>
            private static MapElement BuyEquipment(EquipmentService equipmentService, Point offset)
            {
                return new MapRectangle(new Size(1210, 460), offset, Color.White, RectangleStyle.Border)
                    .Subs(
                        GetBuyEquipment(equipmentService, new Point(10, 10)),
                        CurrentItems(equipmentService, new Point(390, 10))
                    );
            }

            /// <summary>
            /// Skill names come first in the child array and portraits after them; both step 24 px
            /// per skill in `AllValues&lt;Skill&gt;` order, starting at y 60, so each portrait's
            /// skill values sit on the row of the matching skill name.
            /// </summary>
            private static MapElement CharacterSkills(EquipmentService equipmentService, Point offset)
            {
                IEnumerable<MapElement> portraits = Portraits(equipmentService, new Point(240, 0));
                MapElement[] skillLabels = SkillLabels(equipmentService, new Point(30, 60));

                return new MapRectangle(new Size(1210, 240), offset, Color.White, RectangleStyle.Border)
                    .Subs(
                        skillLabels.Concat(portraits).ToArray()
                    );
            }

            private static MapElement CrewItems(EquipmentService equipmentService, Person person, int personNumber)
            {
                // Always six slots in a 3x2 grid (column `i % 3`, row `i / 3`), so items past the
                // sixth are not shown and missing ones get a null item; e.g. i = 4 gives x 150 +
                // 75 = 225, y 5 + 85 = 90.
                IEnumerable<MapElement> itemFrames = Enumerable.Range(0, 6)
                    .SelectMany(i =>
                        SingleCrewItem(
                            equipmentService,
                            person,
                            person.CurrentItems.Length > i ? person.CurrentItems[i] : null,
                            new Point(150 + i % 3 * 75, 5 + i / 3 * 85)));

                // The selected crew member is drawn on a black background and the others on white.
                bool isSelected = equipmentService.WorldData.CurrentPerson == person;

                Color backgroundColor = isSelected == false
                    ? Color.White
                    : Color.Black;

                // Both the scaled portrait and the name label select this person when clicked.
                MapImage personImage = new MapImage(
                    new Point(10, 0),
                    person.PortraitReal.ResizeImage(0.6f),
                    () => equipmentService.SelectPerson(person));

                MapLabel personLabel = new MapLabel(new Size(390, 30), new Point(0, 180),
                        person.Name, FontStandard.Buxton17_BoldCenter, null)
                    { Action = () => equipmentService.SelectPerson(person) };

                RectangleStyle style = isSelected == false
                    ? RectangleStyle.Border
                    : RectangleStyle.Border;

                // Two crew frames per row: column `personNumber % 2` times 400, row `personNumber
                // / 2` times 225, so the fourth member (index 3) lands at (400, 225).
                return new MapRectangle(new Size(390, 210), new Point(400 * (personNumber % 2), 225 * (personNumber / 2)), backgroundColor, style)
                            .Subs(
                                itemFrames
                                    .Concat(new MapElement[] { personImage, personLabel })
                                    .ToArray()
                            );
            }

            /// <summary>
            /// Yields two elements per slot: the 70x70 frame and a price label just below it. With
            /// a null item the frame gets no image and the price text is null.
            /// </summary>
            static IEnumerable<MapElement> SingleCrewItem(EquipmentService equipmentService, Person person, Item item, Point offset)
            {
                // Clicking the item image sells that item from this person, and the tooltip shows
                // the name followed by the item tooltip in parentheses.
                yield return new MapRectangle(new Size(70, 70), offset, Color.DarkSlateGray, RectangleStyle.Border)
                    .Subs(item == null ? null : new MapImage(new Point(3, 3), item.ItemImage, () => equipmentService.SellItem(item, person))
                    {Tooltip = item.Name + " (" + item.Tooltip  + ")" }
                    );
                yield return new MapLabel(new Size(70, 17), offset.Add(new Point(0, 68)), item?.Sell.ToCurrency(), FontStandard.Buxton11, null);
            }

            static MapElement CurrentItems(EquipmentService equipmentService, Point offset)
            {
                // The crew index becomes `personNumber`, which fixes each member's grid cell.
                MapElement[] crewItems = equipmentService.CurrentCrew.Select((x, i) => CrewItems(equipmentService, x, i)).ToArray();

                return new MapRectangle(new Size(800, 440), offset, Color.Black, RectangleStyle.FilledGradient)
                    .Subs(crewItems);
            }

            static IEnumerable<MapElement> GetAvailableItems(EquipmentService equipmentService, Point offset)
            {
                // Only items whose `Level` equals the selected page are kept. `rowNumber` counts
                // within this filtered sequence, so rows stack 40 px apart with no gaps: the third
                // match gets a y offset of 80. The query is deferred and runs when the caller
                // enumerates it.
                return equipmentService.WorldData.AllItems
                       .Where(item => item.Level == equipmentService.WorldData.SelectedEquipmentPage)
                       .Select((item, rowNumber) => CreateItemFrame(item, rowNumber));

                // The whole 250x40 row buys the item when clicked, and a null item name is shown
                // as empty text.
                MapElement CreateItemFrame(Item item, int rowNumber)
                {
                    MapLabel itemLabel = new MapLabel(new Size(250, 40), new Point(0, 0), item.Name ?? "",
                        FontStandard.Buxton14, null);

                    return new MapRectangle(new Size(250, 40), offset.Add(new Point(0, rowNumber * 40)), Color.Black, RectangleStyle.FilledGradient,
                            () => equipmentService.BuyItem(item))
                            .SetTooltip(item.Tooltip)
                            .Subs(itemLabel);
                }
            }

            /// <summary>
            /// The panel background is looked up by the pair (character level, selected page), and
            /// the heading shows the first value of that page's cost entry. The child order is
            /// folder tabs, background picture, store menu box, then the item rows.
            /// </summary>
            static MapElement GetBuyEquipment(EquipmentService equipmentService, Point offset)
            {
                Level characterLevel = equipmentService.WorldData.Character.Level;
                Level selectedEquipmentPage = equipmentService.WorldData.SelectedEquipmentPage;
                Image menuImage = ImageBank.EquipmentSelectors[(characterLevel, selectedEquipmentPage)];
                MapLabel menuLabel = new MapLabel(new Size(250, 40), new Point(0, 10), $"Buy items ({GameConstants.ItemCosts[selectedEquipmentPage].Item1.ToCurrency()})",
                    FontStandard.Buxton20_Italic, null);

                MapElement[] foldersAndItems = GetEquipmentFolders(equipmentService, new Point(342, 22))
                    .Concat(new MapImage[]
                    {
                        new MapImage(new Point(46, 28), Resources.background_280x383),
                    })
                    .Concat(new MapElement[]
                    {
                        // store menu
                        new MapRectangle(new Size(250, 50), new Point(60, 40), Color.White, RectangleStyle.Border)
                            .Subs(new MapElement[]
                                {
                                    menuLabel
                                }),
                    })
                    .Concat(GetAvailableItems(equipmentService, new Point(50, 100)))
                    .ToArray();

                return new MapImage(offset, menuImage)
                    .Subs(foldersAndItems);
            }

            /// <summary>
            /// The bronze tab is always yielded. Silver, gold and platinum each need the character
            /// level to be strictly above the previous level, and they carry one, two and three
            /// stars at tab offsets 63, 132 and 200.
            /// </summary>
            static IEnumerable<MapElement> GetEquipmentFolders(EquipmentService equipmentService, Point offset)
            {
                Image star = Resources.small_star26x26___.ResizeImage(0.8f);

                // bronze
                yield return new MapRectangle(new Size(21, 55), offset, Color.Black, RectangleStyle.FilledGradient,
                        () => equipmentService.SelectEquipmentPage(Level.Lvl1));

                // Because this is an iterator, the level is read only when enumeration moves past
                // the first tab.
                Level characterLevel = equipmentService.WorldData.Character.Level;

                // silver
                if (characterLevel > Level.Lvl1)
                    yield return new MapRectangle(new Size(21, 55), offset.Add(new Point(0, 63)), Color.Black, RectangleStyle.FilledGradient,
                            () => equipmentService.SelectEquipmentPage(Level.Lvl2))
                            .Subs(
                                new MapImage(new Point(0, 20), star)
                                );

                // gold
                if (characterLevel > Level.Lvl2)
                    yield return new MapRectangle(new Size(21, 55), offset.Add(new Point(0, 132)), Color.Black, RectangleStyle.FilledGradient,
                            () => equipmentService.SelectEquipmentPage(Level.Lvl3))
                            .Subs(
                                new MapImage(new Point(0, 10), star),
                                new MapImage(new Point(0, 26), star)
                                );

                // platinum
                if (characterLevel > Level.Lvl3)
                    yield return new MapRectangle(new Size(21, 55), offset.Add(new Point(0, 200)), Color.Black, RectangleStyle.FilledGradient,
                            () => equipmentService.SelectEquipmentPage(Level.Lvl4))
                            .Subs(
                                new MapImage(new Point(0, 5), star),
                                new MapImage(new Point(0, 21), star),
                                new MapImage(new Point(0, 37), star)
                                );
            }

            /// <summary>
            /// Always returns two entries; the second is null unless `PendingItems` is true, in
            /// which case it is a button that pays and leaves.
            /// </summary>
            static MapElement[] GetNavigationBar(EquipmentService equipmentService)
            {
                MapImage navigationBack = new MapImage(new Point(60, 20), Resources.navigation_back64_white, equipmentService.BackToOffice);

                MapImage navigationDone = equipmentService.PendingItems
                    ? new MapImage(new Point(850, 20), Resources.buttonDoJob64, equipmentService.PayAndExit)
                    : null;

                return new MapElement[] { navigationBack, navigationDone };
            }

            /// <summary>
            /// Columns sit 180 px apart, starting 100 px right of `offset`, and each skill value is
            /// placed 24 px below the previous one, starting at y 60.
            /// </summary>
            static MapElement GetSinglePortrait(Point offset, int personNumber, Person person, EquipmentService equipmentService)
            {
                MapLabel nameLabel = new MapLabel(new Size(150, 28), new Point(0, 10), person.Name,
                    FontStandard.Buxton11, null);

                IEnumerable<MapElement> skills = StrongEnum.AllValues<Skill>().Select((x, i) =>
                    new MapLabel(new Size(150, 28), new Point(40, i * 24 + 60), person.SkillText(x),
                        FontStandard.Buxton11, null)).Cast<MapElement>()
                    ;

                return new MapRectangle(new Size(160, 300), offset.Add(new Point(personNumber * 180 + 100, 0)), Color.Black, RectangleStyle.FilledGradient)
                    .Subs(
                            new[] {nameLabel}.Concat(skills).ToArray()
                        );
            }

            /// <summary>
            /// The crew index is passed as `personNumber` to set each portrait's column.
            /// </summary>
            static IEnumerable<MapElement> Portraits(EquipmentService equipmentService, Point offset)
            {
                return equipmentService.CurrentCrew.Select((x, i) => GetSinglePortrait(offset, i, x, equipmentService));
            }

            static MapElement[] SkillLabels(EquipmentService equipmentService, Point offset)
            {
                // Each label shows the skill's `ToString()` text, one row per skill, 24 px apart.
                return StrongEnum.AllValues<Skill>().Select((x, i) =>
                        new MapLabel(new Size(150, 28), offset.Add(new Point(0, i * 24)),
                            x.ToString(), FontStandard.Buxton11, null)
                    ).Cast<MapElement>()
                    .ToArray();
            }
        }
    }
}
