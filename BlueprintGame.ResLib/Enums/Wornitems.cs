/*
 * Seven worn-item slots: Head, Hands and Feet valued 0 to 2, then four backpack slots valued 3 to
 * 6.
 */
#region Using Statements


#endregion

namespace BlueprintGame.ResLib.Enums {
    public enum Wornitems {
        Head,
        Hands,
        Feet,
        Backpack1,
        Backpack2,
        Backpack3,
        Backpack4
    }
}
