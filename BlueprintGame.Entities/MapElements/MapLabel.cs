/*
 * A text map element whose font, alignment and default colour come from a FontStandard.
 */
using System.Drawing;

using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.MapElements
{
    public class MapLabel : MapElement
    {
        public MapLabel(Size size, Point offset, string text, FontStandard font, Color? color = null)
            : base(size, offset)
        {
            this.Text = text;
            this.Font = new Font(font.GetFontFamily(), font.GetFontSize(), font.GetFontStyle());
            this.Alignment = font.GetFontAlignment();
            // An explicit colour overrides the standard's colour; passing null keeps the
            // standard's colour.
            this.Color = color ?? font.GetFontColor();
        }

        /// <summary>
        /// Leaves Font and Text null.
        /// </summary>
        public MapLabel()
        {
        }

        public StringAlignment Alignment { get; set; }

        public Color Color { get; set; }

        public Font Font { get; set; }

        public string Text { get; set; }
    }
}
