/*
 * A map element showing several text runs, each with its own colour, sharing one font and
 * alignment built from a FontStandard. No fallback colour is taken, so each tuple carries its own.
 */
using System.Drawing;

using BlueprintGame.ResLib;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Entities.MapElements
{
    public class MapMultiLabel : MapElement
    {
        public MapMultiLabel(Size size, Point offset, FontStandard font, (string,Color)[] texts)
            : base(size, offset)
        {
            this.Texts = texts;
            this.Font = new Font(font.GetFontFamily(), font.GetFontSize(), font.GetFontStyle());
            this.Alignment = font.GetFontAlignment();
        }

        public StringAlignment Alignment { get; set; }

        public Font Font { get; set; }

        public (string, Color)[] Texts { get; set; }
    }
}
