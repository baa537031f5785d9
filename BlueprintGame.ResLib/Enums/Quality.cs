/*
 * Star ratings whose implicit value equals the star count, from NoStars at 0 to FourStars at 4.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum Quality {
        NoStars,
        OneStar,
        TwoStars,
        ThreeStars,
        FourStars
    }
}
