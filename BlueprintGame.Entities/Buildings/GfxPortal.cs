/*
 * Turns a portal box, which carries a direction, into a map image that holds one child element per
 * action.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BlueprintGame.Entities.MapElements;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using MapImage = BlueprintGame.Entities.MapElements.MapImage;

namespace BlueprintGame.Entities.Buildings
{
    public class GfxPortal : GfxBox
    {
        public Direction Direction { get; set; }

        public MapImage ToMapImage()
        {
            // Builds the same root as a container box: standard box size, zero offset, no action
            // or tooltip. One child is added per action, kept in the order of Actions.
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
