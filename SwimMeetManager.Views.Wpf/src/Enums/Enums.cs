namespace SwimMeetManager.Views.Wpf.Enums
{
    /// <summary>
    /// Where a DataModel enum has the same meaning, the members keep its numeric values, so a cast
    /// between the two keeps the meaning.
    /// </summary>
    public enum Gender
    {
        Male = 10,
        Female = 20,
        Mix = 30,
        /// <summary>
        /// The names the records tables use for the same genders.
        /// </summary>
        Men = Male,
        Women = Female
    }

    public enum EventType
    {
        Heat = 10,
        Semifinal = 20,
        Final = 30
    }

    /// <summary>
    /// Same values as DataModel.FinalPosition (0 to 3).
    /// </summary>
    public enum FinalPosition
    {
        No,
        Total,
        ByCategory,
        ByYear
    }

    /// <summary>
    /// The first four match DataModel.ResultsGroup. AllEvents and Default mean that each event
    /// keeps its own grouping; Section has no DataModel counterpart.
    /// </summary>
    public enum ResultsGrouping
    {
        ByCategory = 0,
        All = 10,
        ByYear = 20,
        ByHeat = 30,
        Section = 40,
        AllEvents = 50,
        Default = 60
    }

    /// <summary>
    /// Same values as DataModel.Seeding.
    /// </summary>
    public enum SeedingType
    {
        Normal = 10,
        Olympics = 20,
        Fina = 30,
        Blocks = 40
    }

    public enum ColumnsType
    {
        One,
        Two,
        OneColumn = One
    }

    public enum PrintSettingType
    {
        Custom,
        AllEvents,
        EditResults,
        History,
        Overwritable
    }

    public enum PrintSettingsType
    {
        Custom,
        GenericDocx
    }

    public enum OmegaType
    {
        OmegaCore,
        OmegaBackup
    }

    /// <summary>
    /// Same values as DataModel.TextAlignment.
    /// </summary>
    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }

    /// <summary>
    /// Same values as DataModel.ResultsSort.
    /// </summary>
    public enum ResultsSort
    {
        Time = 0,
        MastersPoints = 10
    }

    /// <summary>
    /// Same values as DataModel.RelayCategoryType.
    /// </summary>
    public enum RelayCategoryType
    {
        Default,
        ByOldestCompetitor,
        ByYoungestCompetitor
    }
}
