/*
 * A rectangle map element, plus three factory methods that build buttons. Each button is a
 * rectangle with a label child, and a click action attached only when the button is enabled.
 * Disabled buttons get the border style and no action; enabled ones use the fill style. The
 * Border, Fill, Gradient and BorderColor members are separate values that the constructors leave
 * at their defaults.
 */
using System;
using System.Drawing;

using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.MapElements
{
    public class MapRectangle : MapElement
    {
        public MapRectangle(Size size, Point offset, Color color, RectangleStyle style)
            : base(size, offset)
        {
            this.Color = color;
            this.Style = style;
        }

        /// <summary>
        /// Matches the first constructor but also assigns the click action directly.
        /// </summary>
        public MapRectangle(Size size, Point offset, Color color, RectangleStyle style, Action action)
            : base(size, offset)
        {
            this.Color = color;
            this.Style = style;
            this.Action = action;
        }

        public bool Border { get; set; }
        public Color? BorderColor { get; set; }
        public Color Color { get; set; }

        public bool Fill { get; set; }

        public bool Gradient { get; set; }

        public RectangleStyle? Style { get; set; }

        public static MapRectangle GfxButton(Size size, Point offset, string label, Action action, bool disabled = false)
        {
            // Enabled buttons get a light grey fill; disabled ones get white with the border
            // style.
            var color = disabled ? Color.White : Color.LightGray;
            var style = disabled ? RectangleStyle.Border : RectangleStyle.Fill;
            var mapRectangle = new MapRectangle(size, offset, color, style);

            if (!disabled)
                mapRectangle.SetAction(action);

            // The label has the button's size and sits at its top-left corner, so it covers the
            // whole button.
            mapRectangle.Subs(new MapLabel(size, new Point(0, 0), label, FontStandard.Sketch23_BoldCenter));
            return mapRectangle;
        }

                public static MapRectangle GfxButtonSafe(Size size, Point offset, string label, Action action, bool disabled = false)
        {
			// The alpha component is 0, so this colour is fully transparent; only the style
			// depends on disabled.
			var color = Color.FromArgb(0, 25, 60, 54);
            
			var style = disabled ? RectangleStyle.Border : RectangleStyle.Fill;
            var mapRectangle = new MapRectangle(size, offset, color, style);

            if (!disabled)
                mapRectangle.SetAction(action);

            mapRectangle.Subs(new MapLabel(size, new Point(0, 0), label, FontStandard.Sketch23_BoldCenter));
            return mapRectangle;
        }


        public static MapRectangle MenuButton(Point offset, string label, Action action, bool disabled = false)
        {
            var color = disabled ? Color.White : Color.LightGray;
            var style = disabled ? RectangleStyle.Border : RectangleStyle.Fill;
            // Builds a fixed 200x50 button. The label sits at (10,10) with size 180x30, which
            // leaves a 10-pixel margin on every side.
            var mapRectangle = new MapRectangle(new Size(200, 50), offset, color, style);

            if (!disabled)
                mapRectangle.SetAction(action);

            mapRectangle.Subs(new MapLabel(new Size(180, 30), new Point(10, 10), label, FontStandard.Sketch23_BoldCenter));
            return mapRectangle;
        }
    }
}
