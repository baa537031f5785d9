/*
 * Declares the enums shared across the game: directions and map positions, folder and page
 * choices, building, container and door kinds, action choices and states, job outcomes, and a
 * bit-packed font specification. Apart from FontStandard and HorizontalLocation, each enum numbers
 * its members from 0 in declaration order. Reordering them therefore changes stored or cast
 * values, and the default of each is its first member.
 */
using System;

namespace BlueprintGame.ResLib.Enums
{
    public enum Direction
    {
        North,
        South,
        East,
        West
    }
    public enum ContainerLocation
    {
        NorthWest,
        SouthWest,
        NorthEast,
        SouthEast,
        WestWest,
        EastEast
    }

    public enum FolderColor
    {
        Yellow,
        Purple,
        Green,
        Blue
    }
    /// <summary>
    /// Packs a font choice into one int by bit group: families in bits 0 to 3, styles in bits 4 to
    /// 5, sizes in bits 8 to 14, alignments in bits 16 to 18 and color in bit 20. Masking with an
    /// All value isolates one group; for example, Buxton14_Far &amp; AllAlignments gives Far.
    /// </summary>
    [Flags]
    public enum FontStandard
    {
        // ReSharper disable InconsistentNaming
        Buxton = 1,
        Sketch = 2,
        PencilPete = 4,
        Hamillton = 8,
        AllFamilies = Buxton | Sketch | PencilPete | Hamillton,

        Bold = 1 << 4,
        Italic = 1 << 5,
        AllStyles = Bold | Italic,
        
        XtraSmall = 1 << 8,
        Small = 1 << 9,
        Medium = 1 << 10,
        Large = 1 << 11,
        XtraLarge = 1 << 12,
        XXLarge = 1 << 13,
        XXXLarge = 1 << 14,
        AllSizes = XtraSmall | Small | Medium | Large | XtraLarge | XXLarge | XXXLarge,

        Near = 0x010000,
        Center = 0x020000,
        Far = 0x040000,
        AllAlignments = Near | Center | Far,

        Black = 1 << 20,
        AllColors = Black,

        /// <summary>
        /// Each preset takes one family, one size, one alignment and the color, plus any styles.
        /// Buxton14 is 1 + 512 + 65536 + 1048576 = 1114625.
        /// </summary>
        Buxton11 = Buxton | XtraSmall | Near | Black,
        Buxton14 = Buxton | Small | Near | Black,
        Buxton14_Far = Buxton | Small | Far | Black,
        Buxton14_Center = Buxton | Small | Center | Black,
        Buxton17 = Buxton | Medium | Near | Black,
        Buxton17_BoldCenter = Buxton | Medium | Bold | Center | Black,
        Buxton20_BoldCenter = Buxton | Large | Bold | Center | Black,
        Buxton20_Italic = Buxton | Large | Italic | Near | Black,
        Buxton23_ItalicBoldCenter = Buxton | XtraLarge | Bold | Italic | Center | Black,
        Sketch11 = Sketch | XtraSmall | Near | Black,
        Sketch14 = Sketch | Small | Near | Black,
        Sketch14_Center = Sketch | Small | Center | Black,
        Sketch20_Center = Sketch | Large | Center | Black,
        Sketch23_BoldCenter = Sketch | XtraLarge | Bold | Center | Black,
        Sketch29_Center = Sketch | XXXLarge | Center | Black,
        PencilPete14 = PencilPete | Small | Near | Black,
        PencilPete20 = PencilPete | Large | Near | Black,
        Hamillton20 = Hamillton | Large | Near | Black
        // ReSharper restore InconsistentNaming
    }

    public enum Gender
    {
        Male,
        Female
    }

    /// <summary>
    /// Values run from -2 to 2 with Center at 0, W members negative and E members positive, so the
    /// number works as a signed offset.
    /// </summary>
    public enum HorizontalLocation
    {
        W2=-2,
        W1=-1,
        Center=0,
        E1=1,
        E2=2,
    }

    public enum BackColors
    {
        TextInput,
        FirstRow,
        SecondRow,
        Transparent,
        RichTextBox,
        ListBox
    }

    public enum BackgroundType
    {
        Craftsman,
        Engineer,
        Gambler,
        Shady,
        Truckdriver
    }

    public enum BuildingType
    {
        CoinDealer,
        Gallery,
        Bank,
        Diamond,
    }

    public enum ActionLocation
    {
        Top,
        Bottom,
        Left,
        Right,
        Center,
        TopLeft,
        TopRight,
    }

    public enum FolderInfoPage
    {
        Building,
        Valuables,
        Obstacles,
        Security
    }

    public enum EndJobResult
    {
        CaughtByPolice,
        Success,
        NotEnoughLoot,
        CaughtByCamera
    }

    public enum JobInfoType
    {
        Valuables,
        Obstacles,
        Security
    }

    public enum AlarmGroup
    {
        Alpha,
        Beta,
        Gamma
    }

    public enum ContainerType
    {
        Case,
        Till,
        Desk,
        Safe,
        Painting,
        AlarmCabinet,
        VideoCamera,

        Elevator,
        VideoBox
    }

    public enum DoorType
    {
        MainDoor,
        Door,
        Opening,
        Car,
        VaultDoor,
    }

    public enum ActionChoice
    {
        OpenDoor,
        CloseDoor,
        Grab,
        Locksmith,
        Safecrack,
        Electronics,
        Thug,
        Elevator,
        Drive,
        Enter
    }
    
    /// <summary>
    /// Has no locked member; StringConstants.AsString treats a null ActionStatus? as locked.
    /// </summary>
    public enum ActionStatus
    {
        Broken,
        Unlocked,
        Disarmed,
    }

    /// <summary>
    /// Same names as FolderInfoPage, but Security and Obstacles swap order, so their numbers
    /// differ: Security is 2 here and 3 there.
    /// </summary>
    public enum InfoPage
    {
        Building,
        Valuables,
        Security,
        Obstacles,
    }
}
