/*
 * Pairs the seeding and results print options for an event; the constructor initialises both with
 * the same enable value.
 */
namespace DataModel
{
    public struct EventPrintSettings
    {
        public EventPrintSettings(bool enable)
        {
            this.PrintSeedingSettings = new EventPrintSeedingSettings(enable);
            this.PrintResultsSettings = new EventPrintResultsSettings(enable);
        }

        public EventPrintSeedingSettings PrintSeedingSettings { get; set; }

        public EventPrintResultsSettings PrintResultsSettings { get; set; }
    }
}
