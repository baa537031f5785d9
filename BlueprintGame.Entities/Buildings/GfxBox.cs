/*
 * Holds a drawable box: an image, an optional status and a list of actions that subclasses render
 * into map images.
 */
using System.Collections.Generic;
using System.Drawing;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.Buildings
{
    public class GfxBox
    {
        public GfxBox()
        {
            // Actions has no setter, so this list can be filled but never replaced.
            Actions = new List<GfxAction>();
        }

        public List<GfxAction> Actions { get; }
        public Image Image { get; set; }
        public BoxStatus? Status { get; set; }
    }
}
