/*
 * Names seventeen screen canvases, numbered implicitly from 0 for Office to 16 for Credits, with
 * the four job-outcome screens at 8 through 11.
 */
namespace BlueprintGame.ResLib.Enums {
    public enum ScreenCanvas {
        Office,
        Background,
        NewCharacter,
        Safe,
        Hiredcrew,
        CharacterSheet,
        Job,
        Map,
        JobCaught,
        JobCaughtByCamera,
        JobDone,
        JobDoneNotEnough,
        LevelCharacter,
        SavedGames,
        WonGame,
        Options,
        Credits
    }
}
