/*
 * Five valuable kinds, numbered 0 for Coins through 4 for Jewelery.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum ValuableType {
        Coins,
        Cash,
        Painting,
        Antique,
        Jewelery
    };
}
