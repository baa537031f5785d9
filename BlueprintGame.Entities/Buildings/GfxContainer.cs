/*
 * Turns a container box into a map image that holds one child element per action.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    public class GfxContainer : GfxBox
    {
        public ContainerLocation ContainerLocation { get; set; }

        public MapImage ToMapImage()
        {
            // The root image has the standard box size, a zero offset and no action or tooltip.
            // Each action then adds its own map image as a child, in list order.
            var mapImage = new MapImage
            {
                Size = GfxConstants.BoxSize,
                Image = Image,
                Offset = new Point(0, 0),
                Action = null,
                Tooltip = null
            };
            mapImage.MapElements.AddRange(Actions.Select(a => a.ToMapImage()));
            return mapImage;
        }
    }
}
