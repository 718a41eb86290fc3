/*
 * Builds a heat's printed heading. For events whose type is Heat, it joins the heat name, a
 * localized conjunction and the total number of heats. For other event types it returns the heat
 * name unchanged. The localization is taken from the Repository when the title is created.
 */
using DataModel.Localizations;
using SwimMeetManager.Core;

namespace DataModel.Pdf.Data
{
    public class HeatTitle
    {
        private readonly PrintLocalization localization;

        public Heat Heat { get; }

        public int HeatsCount { get; }

        public HeatTitle(Heat heat, int heatsCount)
        {
            Heat = heat;
            HeatsCount = heatsCount;

            var localizationManager = Repository.Resolve<ILocalizationManager>();
            localization = localizationManager.Localization;
        }

        public override string ToString()
        {
            if (Heat.Event.EventType != EventType.Heat)
            {
                return Heat.Name;
            }

            return GetHeatName(Heat.Name, true, HeatsCount);
        }

        private string GetHeatName(string heatName, bool printHeatsNumber, int heatsCount)
        {
            var heatPrefix = GetHeatHeaderPrefix(heatsCount, printHeatsNumber);
            // With name "1", 3 heats and conjunction C, the result is "1 C 3". Trim drops the
            // trailing space when the prefix and count are empty.
            return $"{heatName} {heatPrefix} {(printHeatsNumber ? heatsCount.ToString() : string.Empty)}".Trim();
        }

        private string GetHeatHeaderPrefix(int heatsCount, bool printHeatsNumber)
        {
            string heatPrefix;
            // Counts 2, 3, 4 and 7 take the single form; every other count takes the multi form.
            // Both give an empty prefix when printHeatsNumber is false.
            switch (heatsCount)
            {
                case 2:
                case 3:
                case 4:
                case 7:
                    heatPrefix = printHeatsNumber ? localization.StartListHeatsConjuctionSingle : string.Empty;
                    break;
                default:
                    heatPrefix = printHeatsNumber ? localization.StartListHeatsConjuctionMulti : string.Empty;
                    break;
            }

            return heatPrefix;
        }
    }
}
