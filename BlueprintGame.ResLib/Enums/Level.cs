/*
 * Names four level steps, numbered implicitly from 0 for Lvl1 to 3 for Lvl4.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum Level{
        Lvl1,
        Lvl2,
        Lvl3,
        Lvl4
    }
}
