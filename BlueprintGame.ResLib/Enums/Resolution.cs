/*
 * Three resolution settings, implicitly 0 for Low, 1 for Medium, 2 for High.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum Resolution {
        Low,
        Medium,
        High,
    }
}
