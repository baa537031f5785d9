/*
 * Assembles the equipment shop screen inside the BaseCanvas frame, with the character's level and
 * money in the top bars. The content is three stacked blocks: the buy panel at y 80, the skills
 * panel at y 560, and a bordered strip at y 820.
 */
using System.Drawing;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Enums;
using BlueprintGame.ResLib.Properties;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.Business.CanvasServices;
using Core.Common;

namespace BlueprintGame.Canvas
{
    public static partial class GameCanvas
    {
        public static partial class Equipment
        {
            public static MapRoot GetEquipmentShop(EquipmentService equipmentService)
            {
                // The amount owed to the store appears only while PendingItems is true. Otherwise
                // the strip below gets null as its only child.
                var pendingItemsLabel = equipmentService.PendingItems ?
                    new MapLabel(new Size(1210, 40), new Point(0, 20), "Money to pay: " + equipmentService.MoneyOwedToStore.ToCurrency(), FontStandard.Sketch20_Center, Color.White) :
                    null;

                var allElements = new[] {
                    BuyEquipment(equipmentService, new Point(45, 80)),
                    CharacterSkills(equipmentService, new Point(45, 560)),
                    new MapRectangle(new Size(1210, 70), new Point(45, 820), Color.White, RectangleStyle.Border)
                        .Subs(pendingItemsLabel)
                };

                // The navigation buttons come from GetNavigationBar, which is defined elsewhere in
                // this partial class.
                return BaseCanvas.BaseFrame(Resources.background_char, GetNavigationBar(equipmentService), "Buy Equipment", allElements, equipmentService.WorldData.Character.Level, equipmentService.WorldData.Character.Money);
            }
        }
    }
}
