/*
 * Bundles seeding and results print options for an event. Each option set is wrapped in an
 * envelope type holding one settings object. Every level has an OnDeserialized hook that replaces
 * a missing child with a new default. The result is that
 * EventPrintSettingsData.PrintSeedingSettings.PrintSeedingSettings and the results counterpart are
 * never null after reading.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "PrintSettings", Namespace = "")]
    public class EventPrintSettingsData
    {
        [DataMember(Name = "PrintSeedingSettings", Order = 1)]
        public PrintSeedingSettingsEnvelopeData PrintSeedingSettings { get; set; } = new PrintSeedingSettingsEnvelopeData();

        [DataMember(Name = "PrintResultsSettings", Order = 2)]
        public PrintResultsSettingsEnvelopeData PrintResultsSettings { get; set; } = new PrintResultsSettingsEnvelopeData();

        [OnDeserialized()]
        public void OnDeserialized(StreamingContext context)
        {
            // The envelope is built with new, so its own initializer already fills the inner
            // settings. The explicit assignment yields the same non-null chain. Settings made this
            // way carry their initializer defaults.
            if (this.PrintSeedingSettings is null) this.PrintSeedingSettings = new PrintSeedingSettingsEnvelopeData() { PrintSeedingSettings = new PrintSeedingSettingsData() };
            if (this.PrintResultsSettings is null) this.PrintResultsSettings = new PrintResultsSettingsEnvelopeData() { PrintResultsSettings = new PrintResultsSettingsData() };
        }
    }

    [DataContract(Name = "PrintSeedingSettings", Namespace = "")]
    public class PrintSeedingSettingsEnvelopeData
    {
        /// <summary>
        /// The element name is "PrintResultsSettings" even though the member holds seeding
        /// settings. Files are read by this name, so changing it stops existing data from loading.
        /// </summary>
        [DataMember(Name = "PrintResultsSettings", Order = 1)]
        public PrintSeedingSettingsData PrintSeedingSettings { get; set; } = new PrintSeedingSettingsData();

        [OnDeserialized()]
        public void OnDeserialized(StreamingContext context)
        {
            // Runs when the envelope itself is deserialized. It covers an envelope element that is
            // present but whose inner settings element is missing.
            if (this.PrintSeedingSettings is null) this.PrintSeedingSettings = new PrintSeedingSettingsData();
        }
    }

    [DataContract(Name = "PrintResultsSettings", Namespace = "")]
    public class PrintResultsSettingsEnvelopeData
    {
        [DataMember(Name = "PrintResultsSettings", Order = 1)]
        public PrintResultsSettingsData PrintResultsSettings { get; set; } = new PrintResultsSettingsData();

        [OnDeserialized()]
        public void OnDeserialized(StreamingContext context)
        {
            if (this.PrintResultsSettings is null) this.PrintResultsSettings = new PrintResultsSettingsData();
        }
    }
}
