/*
 * Declares a localization source: print localizations keyed by string, one current localization,
 * and text lookups for events, strokes and heats.
 */
using DataModel.Services;

namespace DataModel.Localizations
{
    public interface ILocalizationManager
    {
        Dictionary<string, PrintLocalization> Localizations { get; }
        PrintLocalization Localization { get; }

        string GetEventShortNameLocalized(Event evt);
        string GetStrokeShortName(Stroke stroke);
        string GetHeatName(EventType eventType, string heatNumberText);
        /// <summary>
        /// Heat number text comes from the event type and an integer heat number.
        /// </summary>
        string GetHeatNumberText(EventType eventType, int heatNumber);
        string GetStrokeName(Stroke stroke);
    }
}
