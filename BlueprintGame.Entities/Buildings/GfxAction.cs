/*
 * Describes one clickable action by its location, click action, image and lazily built tooltip,
 * and turns it into a child map image that a container or portal tile adds over its own image.
 */
using System;
using System.Drawing;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using MapImage = BlueprintGame.Entities.MapElements.MapImage;

namespace BlueprintGame.Entities.Buildings
{
    public class GfxAction
    {
        public ActionLocation ActionLocation { get; set; }
        public AvailableAction ClickAction { get; set; }
        public Image Image { get; set; }
        public Func<string> TooltipInfo { get; set; }

        /// <summary>
        /// Only the image goes into the map image; its size and offset come from GfxConstants by
        /// ActionLocation, while Action and Tooltip are left null.
        /// </summary>
        internal MapElements.MapElement ToMapImage()
        {
            // Throws KeyNotFoundException if ActionLocation has no entry in
            // GfxConstants.ActionOffset.
            return new MapImage { Size = GfxConstants.ActionSize, Image = Image, Offset = GfxConstants.ActionOffset[ActionLocation], Action = null, Tooltip = null };
        }
    }
}
