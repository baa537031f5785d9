/*
 * A coloured ellipse map element whose click action is optional and may be null.
 */
using System;
using System.Drawing;

namespace BlueprintGame.Entities.MapElements
{
    public class MapEllipse : MapElement
    {
        public MapEllipse(Size size, Point offset, Color color, Action action = null)
            : base(size, offset)
        {
            this.Color = color;
            this.Action = action;
        }

        public Color Color { get; set; }
    }
}
