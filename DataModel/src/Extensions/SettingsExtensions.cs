/*
 * Builds an Omega file name for a heat from the app's format pattern, filling in the event number,
 * the lowest category birth year (0 without categories) and the heat number. The heat number is
 * two-digit padded except in finals, which use its text form.
 */
using System.Linq;
using DataModel.Localizations;

namespace DataModel.Extensions
{
    public static class SettingsExtensions
    {
        public static string GetOmegaFileName(this Settings settings, Heat heat)
        {
            var bornFrom = heat.Event.Categories.Length > 0 ? heat.Event.Categories.Min(c=> c.BornSince) : 0;
            var heatNumber = heat.Event.EventType == EventType.Final ? heat.HeatNumberText : heat.HeatNumber.ToString("D2");

            return string.Format(settings.App.OmegaFileNamePattern, heat.Event.EventNumber, bornFrom, heatNumber);
        }
    }
}
