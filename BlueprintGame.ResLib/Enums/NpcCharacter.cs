/*
 * Eight characters, each with an implicit value from 0 for Baldrick through 7 for NickiRazor.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum NpcCharacter {
        //character options
        Baldrick,
        CrazySue,
        SnitchDiamond,
        TommyTools,
        HammerheadHarry,
        LuckyLewis,
        AceMalone,
        NickiRazor
    }
}
