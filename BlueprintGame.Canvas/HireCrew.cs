/*
 * Builds the parts of one candidate's card on the hiring screen: an image of their top-level item,
 * a portrait with their name, and a text list of their stronger skills. Each helper returns a
 * standalone element or string for the caller to place, and none of them share state.
 */
using BlueprintGame.Business.CanvasServices;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.Entities.People;
using BlueprintGame.ResLib.Enums;
using System;
using System.Drawing;
using System.Linq;
using ArrayExtensions = Core.Common.ArrayExtensions;
using ImageExtensions = Core.Common.ImageExtensions;
using IntegerExtensions = Core.Common.IntegerExtensions;

namespace BlueprintGame.Canvas
{
	public static partial class GameCanvas
	{
		public static partial class HireCrew
		{
			private static MapElement GetNpcItem(Person npc, Point offset)
			{
				var tooltip = string.Join(Environment.NewLine, npc.OwnedItems.Select(x => x.Tooltip));
				// OrderBy is stable, so when several items tie at the highest level, the one
				// latest in OwnedItems wins. With no items the method returns null rather than an
				// empty image.
				var item = npc.OwnedItems.OrderBy(i => i.Level).LastOrDefault();
				return item != null ? new MapImage(offset, ImageExtensions.ResizeImage(item.ItemImage, new Size(40, 40))) { Tooltip = tooltip } : null;
			}

			private static MapElement GetNpcPortraitAndName(Person npc, bool isHired)
			{
				// A hired person gets the real portrait and a bordered white name plate. Others
				// get the snapshot with a bare label.
				return isHired
					? new MapImage(new Point(40, 0), npc.PortraitReal).Subs(new MapElement[] {
					new MapRectangle(new Size(200, 30), new Point(0, 270), Color.White, RectangleStyle.FillBorder).Subs(new MapElement[] {
					new MapLabel(new Size(200, 30), new Point(0, 5), npc.Name, FontStandard.Buxton14) }) })
					: new MapImage(new Point(36, 0), npc.PortraitSnapshot).Subs(new MapElement[] { new MapLabel(new Size(200, 30), new Point(10, 260), npc.Name, FontStandard.Buxton14) });
			}

			private static string GetSkillsString(Person npc)
			{
				// Only skills strictly above 10 are listed, so a skill of exactly 10 is left out.
				var strings = npc.Skills.Where(x => x.Value > 10).Select(x => npc.SkillText(x.Key, (ShowSkillFlag.Label | ShowSkillFlag.Value)));
				return string.Join(Environment.NewLine, strings);
			}
		}
	}
}
