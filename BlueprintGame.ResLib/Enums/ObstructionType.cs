/*
 * Three obstruction kinds with implicit values 0 for Lock to 2 for SurveillanceCenter.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum ObstructionType {
        Lock,
        AlarmCentral,
        SurveillanceCenter
    }
}
