/*
 * Reads a FontStandard flags value that packs family, size, style, alignment and colour into one
 * value. Each getter masks out its own bit group and looks the result up in the matching
 * GfxConstants table. Style is the exception: it is built from single bits, so bold and italic can
 * combine.
 */
using System.Drawing;
using BlueprintGame.ResLib.Constants;

namespace BlueprintGame.ResLib.Enums
{
    public static class FontStandardExtensions
    {
        /// <summary>
        /// Masking keeps only the family bits, so a value that also carries size or colour bits
        /// still finds its family. A masked value that is not in the table throws
        /// KeyNotFoundException.
        /// </summary>
        public static FontFamily GetFontFamily(this FontStandard font) => GfxConstants.LocalFontFamily[font & FontStandard.AllFamilies];

        public static int GetFontSize(this FontStandard font) => GfxConstants.LocalFontSize[font & FontStandard.AllSizes];

        /// <summary>
        /// A font with no style bit is Regular; Bold and Italic may both be set.
        /// </summary>
        public static FontStyle GetFontStyle(this FontStandard font)
        {
            var style = FontStyle.Regular;
            // Each style bit is tested on its own, and the styles found in the table are ORed
            // together.
            if ((font & FontStandard.Bold) != 0) style |= GfxConstants.LocalFontStyle[FontStandard.Bold];
            if ((font & FontStandard.Italic) != 0) style |= GfxConstants.LocalFontStyle[FontStandard.Italic];
            return style;
        }

        public static StringAlignment GetFontAlignment(this FontStandard font) => GfxConstants.LocalFontAlignment[font & FontStandard.AllAlignments];

        public static Color GetFontColor(this FontStandard font) => GfxConstants.LocalFontColor[font & FontStandard.AllColors];
    }
}
