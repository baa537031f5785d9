/*
 * Rectangle styles as bit flags; composite styles are ORs of Fill, Border and Gradient.
 */
namespace BlueprintGame.ResLib.Enums {
    using System;

    /// Use flags to get value combinations
    /// Fill   01 = 1
    /// Border 10 = 2
    /// -----------------+
    /// Result 11 = 3

    [Flags]
    public enum RectangleStyle {
        Fill = 1, //00000001
        Border = 2, //00000010
        Gradient = 4, //00000100
        FilledGradient = 7, //00000111
        FillBorder = 3, //00000011
        /// <summary>
        /// Fill 1 | Gradient 4 = 5, leaving the Border bit clear.
        /// </summary>
        Borderless = 5, //00000101
        None = 0, //00000000
        none = 8 //00001000
    }
}
