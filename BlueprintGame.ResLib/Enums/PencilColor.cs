/*
 * Four pencil colors, numbered implicitly 0 for Pink through 3 for Orange.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum PencilColor {
        Pink,
        Blue,
        Green,
        Orange,
    }
}
