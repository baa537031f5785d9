namespace BlueprintGame.ResLib.Enums {
    public enum VerticalLocation {
        S2 = -2, //skip (value of 1 cell)
        S1 = -1,
        Center = 0,
        N1 = 1,
        N2 = 2,
        /// <summary>
        /// N3 and N4 take 3 and 4, counting on from N2.
        /// </summary>
        N3, //no value need
        N4
    }
}
