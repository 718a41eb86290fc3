/*
 * Value-type bundle of options for printing event results: page breaks, which details to show, and
 * the split interval. The constructor turns the flags on or off together, as a starting point the
 * caller then adjusts one property at a time.
 */
namespace DataModel
{
    /// <summary>
    /// As a struct, each copy is independent; default(EventPrintResultsSettings) has every flag
    /// false and SplitsDistance 0.
    /// </summary>
    public struct EventPrintResultsSettings
    {
        public EventPrintResultsSettings(bool enable)
        {
            this.SeparatePages = enable;
            this.PrintBirthYear = enable;
            this.PrintFinaPoints = enable;
            this.PrintPositionPoints = enable;
            this.PrintMastersPoints = enable;
            this.PrintDelay = enable;
            this.PrintHeat = enable;
            this.PrintDisqualification = enable;
            this.PrintSplits = enable;
            this.PrintCategories = enable;
            // Result class printing stays off even when enable is true.
            this.PrintResultClass = false;
            this.PrintRecords = enable;
            this.PrintSplitPosition = enable;
            // SplitsDistance 0 means no fixed interval; Result.GetSplits returns the recorded
            // splits unchanged for 0 or less.
            this.SplitsDistance = 0;
        }

        public bool SeparatePages { get; set; }

        public bool PrintBirthYear { get; set; }

        public bool PrintFinaPoints { get; set; }

        public bool PrintMastersPoints { get; set; }

        public bool PrintPositionPoints { get; set; }

        public bool PrintDelay { get; set; }

        public bool PrintHeat { get; set; }

        public bool PrintDisqualification { get; set; }

        public bool PrintSplits { get; set; }

        public bool PrintCategories { get; set; }

        public bool PrintResultClass { get; set; }

        public bool PrintRecords { get; set; }

        public bool PrintSplitPosition { get; set; }

        public int SplitsDistance { get; set; }
    }
}
