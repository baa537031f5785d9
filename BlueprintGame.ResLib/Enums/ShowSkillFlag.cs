/*
 * Bit flags for which skill parts to show; Label | Value gives 3.
 */
namespace BlueprintGame.ResLib.Enums {
    using System;

    [Flags]
    public enum ShowSkillFlag {
        Label = 1, // 0...001
        Value = 2, // 0...010
        Abbreviation = 4, // 0...100
    }
}
