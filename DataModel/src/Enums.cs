namespace DataModel
{
    /// <summary>
    /// Seeding type.
    /// </summary>
    public enum Seeding
    {
        /// <summary>
        /// Explicit values are spaced by ten so new modes can slot in between without renumbering
        /// stored values.
        /// </summary>
        Default = 0,
        Normal = 10,
        Olympics = 20,
        Fina = 30,
        Blocks = 40
    }

    #region MDI
    /// <summary>
    /// Type of the competition.
    /// </summary>
    public enum CompetitionType
    {
        /// <summary>
        /// Values are powers of two like the DistanceType and StrokeType flags, but this enum is
        /// not marked Flags, so combinations print as numbers.
        /// </summary>
        None = 0,
        Fina = 1,
        Masters = 2,
        Finswimming = 4
    }
    
    /// <summary>
    /// Distance types.
    /// </summary>
    [System.Flags]
    public enum DistanceType
    {
        /// <summary>
        /// Flags enum: a distance may belong to several competition types at once, e.g. Fina |
        /// Masters = 3.
        /// </summary>
        None = 0,
        Fina = 1,
        Masters = 2,
        Finswimming = 4
    }

    /// <summary>
    /// Stroke types.
    /// </summary>
    [System.Flags]
    public enum StrokeType
    {
        /// <summary>
        /// Flags enum: Fina | Finswimming = 5 marks a stroke valid in both.
        /// </summary>
        None = 0,
        Fina = 1,
        Masters = 2,
        Finswimming = 4
    }

    /// <summary>
    /// Event status.
    /// </summary>
    public enum EventStatus
    {
        /// <summary>
        /// Values rise with progress, so status comparisons such as "at least Seeded" depend on
        /// this order.
        /// </summary>
        Default = 0,
        Created = 10,
        Seeded = 20,
        Finished = 30
    }

    /// <summary>
    /// Points type.
    /// </summary>
    public enum PointsType
    {
        Default = 0,
        Fina = 10,
        Position = 20,
        Masters = 30
    }

    /// <summary>
    /// Timing method type.
    /// </summary>
    public enum Timing
    {
        /// <summary>
        /// No explicit values, so inserting a member here renumbers everything after it in stored
        /// data.
        /// </summary>
        Manual,
        Automatic,
        Semiautomatic
    }

    /// <summary>
    /// Event and heat types.
    /// </summary>
    public enum EventType
    {
        Default = 0,
        Heat = 10,
        Semifinal = 20,
        Final = 30
    }

    /// <summary>
    /// Gender distribution.
    /// </summary>
    public enum Gender
    {
        Default = 0,
        Male = 10,
        Female = 20,
        Mix = 30
    }

    /// <summary>
    /// Entry, presence and submission status.
    /// </summary>
    public enum EntryStatus
    {
        /// <summary>
        /// Presence and result state; EntryStatus2 carries the separate reason for rejection or
        /// withdrawal.
        /// </summary>
        Default = 0,
        Notaccepted = 10,
        Accepted = 20,
        Finished = 30,
        Disqualified = 40,
        Unregistered = 50
    }

    /// <summary>
    /// Entry status.
    /// </summary>
    public enum EntryStatus2
    {
        Default = 0,
        Rejected = 10,
        Withdrawn = 20,
        Sick = 30,
        Exhibition = 40
    }

    /// <summary>
    /// Enum of categories for individual points.
    /// </summary>
    public enum IndividualPoints
    {
        Default = 0,
        AllCompetitorEvents = 10,
        SpecificEventCount = 20,
        AllFinishedEntries = 30,
        TimesSummary = 40
    }

    /// <summary>
    /// Final position enum.
    /// </summary>
    public enum FinalPosition
    {
        /// <summary>
        /// Implicit values 0 to 3; keep new members at the end.
        /// </summary>
        No,
        Total,
        ByCategory,
        ByYear
    }

    /// <summary>
    /// Update options enum.
    /// </summary>
    public enum UpdateOption
    {
        AlwaysAsk,
        AutoUpdate,
        Never
    }

    /// <summary>
    /// Result load type.
    /// </summary>
    public enum ResultLoadType
    {
        InfoTab = 0,
        Quantum = 10
    }
    #endregion
    #region DataPrint
    /// <summary>
    /// The alignment of the text in the print document.
    /// </summary>
    public enum TextAlignment
    {
        /// <summary>
        /// Description holds the Czech label shown to users, so the member names can stay English.
        /// </summary>
        [System.ComponentModel.Description("Do leva")]
        Left,
        [System.ComponentModel.Description("Na střed")]
        Center,
        [System.ComponentModel.Description("Do prava")]
        Right
    }

    /// <summary>
    /// Alignment.
    /// </summary>
    public enum Align
    {
        Left,
        Right,
        Center
    }

    /// <summary>
    /// Enum for print times limit types.
    /// </summary>
    public enum LimitType
    {
        /// <summary>
        /// NoLimit is implicitly 0 while the rest are spaced by ten.
        /// </summary>
        [System.ComponentModel.Description("Žádný limit")]
        NoLimit,
        [System.ComponentModel.Description("Časový limit")]
        TimeLimit = 20,
        [System.ComponentModel.Description("Počet rozplaveb")]
        HeatsLimit = 30,
        [System.ComponentModel.Description("Počet závodníků")]
        CompetitorsLimit = 40,
        [System.ComponentModel.Description("Výchozí limit")]
        DefaultLimit = 50
    }
    #endregion
    #region Services
    /// <summary>
    /// Pool enum.
    /// </summary>
    public enum Pool
    {
        /// <summary>
        /// Values equal the pool length in metres, so a cast to int yields the length directly.
        /// </summary>
        Length25M = 25,
        Length50M = 50
    }
    #endregion

    #region ResultList
    /// <summary>
    /// Results list grouping type.
    /// </summary>
    public enum ResultsGroup
    {
        ByCategory = 0,
        All = 10,
        ByYear = 20,
        ByHeat = 30
    }

    /// <summary>
    /// Results list sorting type.
    /// </summary>
    public enum ResultsSort
    {
        Time = 0,
        MastersPoints = 10
    }
    #endregion

    #region Documents
    /// <summary>
    /// File types.
    /// </summary>
    public enum FileType
    {
        Unknown,
        Text,
        Compressed
    }

    /// <summary>
    /// Print category.
    /// </summary>
    public enum PrintCategory
    {
        /// <summary>
        /// Starts at 1, so a zero value matches no category; the following members count on from
        /// there.
        /// </summary>
        StaticText = 1,
        DateTime,
        CompetitorName,
        Club,
        Event,
        Position,
        Category,
        FinalTime,
        FinaPoints,
        PageNumber,
        /// <summary>
        /// Texts of the page-layout designer that no report fills with values: they print as
        /// written.
        /// </summary>
        SwimmerNotes,
        SwimmerStroke,
        LogoMeetName
    }

    /// <summary>
    /// Print document assigned category (used for coloring pdf docuemnt).
    /// </summary>
    public enum EventPrintType
    {
        Default,
        All,
        ByCategory = 10,
        ByCompetitorYear = 20,
        ByHeat = 30,
        ByFinaPoints = 40
    }

    public enum RelayCategoryType
    {
        Default,
        ByOldestCompetitor,
        ByYoungestCompetitor
    }
        
    public enum PaperSizeType
    {
        /// <summary>
        /// No size stored, as in older files.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Portrait values match the A-series number.
        /// </summary>
        A2 = 2,
        A3 = 3,
        A4 = 4,
        A5 = 5,
        A6 = 6,
        /// <summary>
        /// Landscape adds 10 to the portrait value, e.g. A4Landscape = 14, so subtracting 10
        /// recovers the base size.
        /// </summary>
        A2Landscape = A2 + 10,
        A3Landscape = A3 + 10,
        A4Landscape = A4 + 10,
        A5Landscape = A5 + 10,
        A6Landscape = A6 + 10,
    }

    public enum PaperOrientation
    { 
        Height, 
        Width 
    }
    #endregion
}
