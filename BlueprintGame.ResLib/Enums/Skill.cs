/*
 * Seven skills, implicitly valued 0 for Drive through 6 for Thug.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum Skill {
        Drive,
        Electronics,
        Locksmith,
        Lookout,
        Luck,
        Safecracker,
        Thug
    }
}
