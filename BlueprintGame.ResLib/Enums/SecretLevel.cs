/*
 * Three secret level steps, First through Third, valued 0 to 2.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum SecretLevel {
        First,
        Second,
        Third
    }
}
