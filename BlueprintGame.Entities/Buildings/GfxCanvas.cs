/*
 * Groups an image with lists of containers and portals. The lists are get-only and created in the
 * constructor, so callers fill them rather than replace them.
 */
using System.Collections.Generic;

using System.Drawing;

namespace BlueprintGame.Entities.Buildings
{
    public class GfxCanvas
    {
        public GfxCanvas()
        {
            this.GfxContainers = new List<GfxContainer>();
            this.GfxPortals = new List<GfxPortal>();
        }

        public List<GfxContainer> GfxContainers { get; }
        public List<GfxPortal> GfxPortals { get; }
        public Image Image { get; set; }
    }
}
