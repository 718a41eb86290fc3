/*
 * Moves online-results display options between the stored application settings and an
 * OnlineResultsViewModel. MapConnectionSettings fills the view model's choice lists: serial ports,
 * the two protocols and the HTML templates found in the ResultTemplates folder. MapGuiSettings
 * carries an earlier view model's state into a new one or, with no earlier one, seeds it from
 * saved settings. MapToSettings writes the choices back and saves. Topmost is stored inverted, as
 * OnlineResultsCanDisappear.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using DataModel;
using DataModel.Data;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Extensions;
using SwimMeetManager.Views.Wpf.ViewModels.OnlineResults;
using RalteVik.Omega;

namespace SwimMeetManager.Mappers
{
    public class OnlineResultsMapper
    {
        private readonly Settings settings;
        private readonly ApplicationDirectory applicationDirectory;

        public OnlineResultsMapper()
        {
            settings = Repository.Resolve<Settings>();
            applicationDirectory = Repository.Resolve<ApplicationDirectory>();
        }

        public void MapConnectionSettings(OnlineResultsViewModel model)
        {
            SerialPort.GetPortNames().ForEach(model.Ports.Add);
            model.Protocols.Add(InputType.RALTEVIK.ToString());
            model.Protocols.Add(InputType.ALGE.ToString());
            // RALTEVIK is preselected whatever was chosen before; MapGuiSettings can later
            // overwrite it.
            model.SelectedProtocol = InputType.RALTEVIK.ToString();
            model.TemplateConfigurations = settings.App.OnlineResultsSettings.TemplateVariables;

            var directoryInfo = new DirectoryInfo(Path.Combine(applicationDirectory.ApplicationFolderPath, "ResultTemplates"));
            // A missing template folder leaves Templates empty rather than throwing.
            if (directoryInfo.Exists)
            {
                // Files starting with "Výchozí" get sort key "000", so they come before other
                // names; the rest sort by file name.
                var files = directoryInfo.GetFiles("*.html")
                    .OrderBy(f => f.Name.StartsWith("Výchozí") ? "000" : f.Name);
                foreach (var file in files)
                {
                    model.Templates.Add(Path.GetFileNameWithoutExtension(file.Name));
                }
            }
        }

        public void MapGuiSettings(OnlineResultsViewModel source, OnlineResultsViewModel target)
        {
            // With no earlier view model, SelectedPort and SelectedProtocol are left untouched and
            // only the display options come from settings.
            if (source == null)
            {
                SetDefaults(settings.App.OnlineResultsSettings, target);
                return;
            }

            target.SelectedPort = source.SelectedPort;
            target.SelectedProtocol = source.SelectedProtocol;
            target.ShowSettings = source.ShowSettings;
            target.LightTheme = source.LightTheme;
            target.Topmost = source.Topmost;
            target.Transparent = source.Transparent;
            target.SortByRank = source.SortByRank;
            // Template variables always come from settings, never from the source view model.
            target.TemplateConfigurations = settings.App.OnlineResultsSettings.TemplateVariables;
        }

        public void MapToSettings(OnlineResultsViewModel source, DataModel.Configuration.OnlineResultsSettings target)
        {
            target.LightTheme = source.LightTheme;
            target.Transparent = source.Transparent;
            target.SortByRank = source.SortByRank;
            // Settings keep the inverse of Topmost, so Topmost true is stored as false.
            settings.App.OnlineResultsCanDisappear = !source.Topmost;

            settings.Save();
        }

        private void SetDefaults(DataModel.Configuration.OnlineResultsSettings source, OnlineResultsViewModel target)
        {
            target.LightTheme = source.LightTheme;
            target.Transparent = source.Transparent;
            target.SortByRank = source.SortByRank;
            // Inverts the stored flag back, matching MapToSettings.
            target.Topmost = !settings.App.OnlineResultsCanDisappear;
            target.TemplateConfigurations = settings.App.OnlineResultsSettings.TemplateVariables;
        }
    }
}
