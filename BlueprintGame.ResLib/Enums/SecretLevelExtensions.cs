/*
 * NextLevel advances a nullable SecretLevel: null becomes First, Third becomes null, and any other
 * level moves up one integer value.
 */
namespace BlueprintGame.ResLib.Enums
{
    public static class SecretLevelExtensions
    {
        public static SecretLevel? NextLevel(this SecretLevel? secretLevel)
        {
            if (secretLevel is null) return SecretLevel.First;
            if (secretLevel == SecretLevel.Third) return null;

            return (SecretLevel)((int)secretLevel + 1);
        }
    }
}
