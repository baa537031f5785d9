/*
 * Four wall kinds, valued from Blocking at 0 to Outside at 3.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum WallType {
        Blocking,
        Door,
        Opening,
        Outside
    }
}
