/*
 * Builds, at construction, a dictionary of print localizations keyed by code: the built-in default
 * first, then every XML file of the folder beside the program, read as PrintLocalization. A file
 * with the same code as an earlier entry replaces it, the default included. The active
 * localization is looked up again on every read of Localization, so a change of the app setting
 * takes effect without rebuilding the manager. Stroke, heat and event names are then taken from
 * that localization.
 */
using System.IO;
using System.Xml.Serialization;
using DataModel.Data;

namespace DataModel.Localizations
{
    /// <summary>
    /// Holds the built-in Czech localization and the translation files (XML) of the Localizations
    /// folder beside the program; the active one is chosen by the Localization code of the
    /// application settings, falling back to Czech.
    /// </summary>
    public class LocalizationManager : ILocalizationManager
    {
        private const string LocalizationsFolderName = "Localizations";

        private readonly Settings settings;
        private readonly PrintLocalization defaultLocalization = new PrintLocalization();

        public LocalizationManager(Settings settings, ApplicationDirectory applicationDirectory)
        {
            this.settings = settings;
            // The default goes in under its own code, so with no folder or no files there is still
            // one localization.
            this.Localizations = new Dictionary<string, PrintLocalization> { [this.defaultLocalization.Code] = this.defaultLocalization };

            var folder = applicationDirectory.GetFilePath(LocalizationsFolderName);
            if (Directory.Exists(folder))
            {
                var serializer = new XmlSerializer(typeof(PrintLocalization));
                // When two files share a code, whichever file is read last wins.
                foreach (var file in Directory.GetFiles(folder, "*.xml"))
                {
                    using (var stream = File.OpenRead(file))
                    {
                        // Nothing here catches a failed deserialization, so an unreadable file
                        // makes the constructor throw.
                        var localization = (PrintLocalization)serializer.Deserialize(stream);
                        this.Localizations[localization.Code] = localization;
                    }
                }
            }
        }

        public Dictionary<string, PrintLocalization> Localizations { get; }

        public PrintLocalization Localization =>
            this.Localizations.TryGetValue(this.settings.App.Localization ?? string.Empty, out var localization) ? localization : this.defaultLocalization;

        /// <summary>
        /// Distance and stroke short name, e.g. "100 VZ".
        /// </summary>
        public string GetEventShortNameLocalized(Event evt) => $"{evt.Distance.Name} {this.GetStrokeShortName(evt.Stroke)}";

        /// <summary>
        /// Built-in strokes take the localized names; user strokes keep their own.
        /// </summary>
        public string GetStrokeShortName(Stroke stroke)
        {
            if (!stroke.IsSystemObject)
            {
                return stroke.ShortName;
            }

            // Built-in strokes are matched by CstvShortName; a system stroke with any other code
            // keeps its own short name.
            return stroke.CstvShortName switch
            {
                "K" => this.Localization.FreestyleShortName,
                "Z" => this.Localization.BackstrokeShortName,
                "P" => this.Localization.BreaststrokeShortName,
                "M" => this.Localization.ButterflyShortName,
                "O" => this.Localization.MedleyShortName,
                _ => stroke.ShortName
            };
        }

        public string GetStrokeName(Stroke stroke)
        {
            if (!stroke.IsSystemObject)
            {
                return stroke.Name;
            }

            // The same mapping as GetStrokeShortName, giving full names.
            return stroke.CstvShortName switch
            {
                "K" => this.Localization.FreestyleName,
                "Z" => this.Localization.BackstrokeName,
                "P" => this.Localization.BreaststrokeName,
                "M" => this.Localization.ButterflyName,
                "O" => this.Localization.MedleyName,
                _ => stroke.Name
            };
        }

        public string GetHeatName(EventType eventType, string heatNumberText)
        {
            var pattern = eventType switch
            {
                EventType.Final => this.Localization.DefaultFinalName,
                EventType.Semifinal => this.Localization.DefaultSemifinalName,
                _ => this.Localization.DefaultHeatName
            };
            // The pattern takes the heat number text as {0}, e.g. "{0}. heat" with "3" gives "3.
            // heat".
            return string.Format(pattern, heatNumberText);
        }

        /// <summary>
        /// Finals are lettered, 1 giving A; other heats keep their number.
        /// </summary>
        public string GetHeatNumberText(EventType eventType, int heatNumber)
        {
            // 1 gives A, 3 gives 'A' + 2 = C and 26 gives Z; a final numbered 0 or 27 and up stays
            // a number.
            return eventType == EventType.Final && heatNumber is > 0 and <= 26
                ? ((char)('A' + heatNumber - 1)).ToString()
                : heatNumber.ToString();
        }
    }
}
