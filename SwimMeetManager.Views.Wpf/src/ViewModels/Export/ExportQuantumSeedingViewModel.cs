/*
 * Holds three export option flags and an ExportCommand that passes this whole view model to
 * ExportAction. ExportAction is read when the command runs, so the owner may assign it after
 * construction. If ExportAction is still null when the command runs, invoking it throws
 * NullReferenceException.
 */
using System;

namespace SwimMeetManager.Views.Wpf.ViewModels.Export
{
    public class ExportQuantumSeedingViewModel : ViewModelBase
    {
        public ExportQuantumSeedingViewModel()
        {
            ExportCommand = new RelayCommand(_ => ExportAction(this));
        }

        public Action<ExportQuantumSeedingViewModel> ExportAction { get; set; }

        public RelayCommand ExportCommand { get; }

        public bool ExportCompetitorClub
        {
            get => GetValue(() => ExportCompetitorClub);
            set => SetValue(() => ExportCompetitorClub, value);
        }

        public bool ReplaceCountry
        {
            get => GetValue(() => ReplaceCountry);
            set => SetValue(() => ReplaceCountry, value);
        }

        public bool ExportRelayClubs
        {
            get => GetValue(() => ExportRelayClubs);
            set => SetValue(() => ExportRelayClubs, value);
        }
    }
}
