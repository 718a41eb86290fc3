/*
 * Drives the export of results for a chosen set of clubs. Several setters check clubs in bulk: all
 * at once, by country or by region. The commands collect the Ids of checked clubs and pass them to
 * ExportService, either for a text file or for a remote export identified by a competition id and
 * token, using the selected encoding. When ExportService is null, the commands do nothing. The
 * remote and connection-test commands first require both id and token and report any missing value
 * through the dialog service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Data;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Views.Wpf.Services.Export;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels.Export
{
    public class ExportResultsViewModel : ViewModelBase
    {
        /// <summary>
        /// The dialog service is read only in CheckIdAndToken, when an error needs showing.
        /// </summary>
        private Core.Data.Lazy<IDialogService> DialogService = new Core.Data.Lazy<IDialogService>();

        public ExportResultsViewModel()
        {
            ClubsSource = new ListCollectionView(Clubs);
            // Sorting happens only in the view and orders clubs by ShortName with
            // culture-sensitive string.Compare. A null item or null name sorts before any non-null
            // name.
            ClubsSource.CustomSort = Comparer<ClubItemViewModel>.Create((x, y) => string.Compare(x?.ShortName, y?.ShortName));
            SaveAsCommand = new RelayCommand(x => SaveAsClubs());
            ExportCommand = new RelayCommand(x => ExportClubs());
            TestConnectionCommand = new RelayCommand(x => TestConnection());

            Encodings.Add("ANSI");
            Encodings.Add("UTF-8");
            // "ANSI" is the default, and GetEncoding maps it to the default branch.
            SelectedEncoding = "ANSI";
        }

        public RelayCommand SaveAsCommand { get; }

        public RelayCommand ExportCommand { get; }

        public RelayCommand TestConnectionCommand { get; }

        public ObservableCollection<string> Nations { get; } = new ObservableCollection<string>();

        public ObservableCollection<string> Regions { get; } = new ObservableCollection<string>();

        public ObservableCollection<string> Encodings { get; } = new ObservableCollection<string>();

        public ObservableCollection<ClubItemViewModel> Clubs { get; } = new ObservableCollection<ClubItemViewModel>();

        public ListCollectionView ClubsSource { get; }

        public ITextResultsExportService ExportService { get; set; }

        public bool SelectAll
        {
            get => GetValue(() => SelectAll);
            set
            {
                SetValue(() => SelectAll, value);
                // Applies to every club, so clearing this box also unchecks clubs that were
                // checked individually or by nation.
                CheckAllClubs(SelectAll);
            }
        }

        public bool SelectCzech
        {
            get => GetValue(() => SelectCzech);
            set
            {
                SetValue(() => SelectCzech, value);
                // Clearing the box unchecks only clubs whose Country is exactly "CZE" and leaves
                // all others as they are.
                CheckClubs(SelectCzech, "CZE");
            }
        }

        public string SelectedNation
        {
            get => GetValue(() => SelectedNation);
            set
            {
                SetValue(() => SelectedNation, value);
                // Picking a nation only adds checks, and clubs checked for a previously picked
                // nation stay checked.
                CheckClubs(true, SelectedNation);
            }
        }

        public string SelectedRegion
        {
            get => GetValue(() => SelectedRegion);
            set
            {
                SetValue(() => SelectedRegion, value);
                CheckRegion(true, SelectedRegion);
            }
        }

        public string CompetitionId
        {
            get => GetValue(() => CompetitionId);
            set
            {
                SetValue(() => CompetitionId, value);
                CheckRegion(true, CompetitionId);
            }
        }
        public string CompetitionToken
        {
            get => GetValue(() => CompetitionToken);
            set
            {
                SetValue(() => CompetitionToken, value);
                CheckRegion(true, CompetitionToken);
            }
        }

        public string SelectedEncoding
        {
            get => GetValue(() => SelectedEncoding);
            set
            {
                SetValue(() => SelectedEncoding, value);
                CheckRegion(true, SelectedEncoding);
            }
        }

        private void CheckAllClubs(bool isChecked)
        {
            foreach (var club in Clubs)
            {
                club.IsChecked = isChecked;
            }
        }

        private void CheckClubs(bool isChecked, string country)
        {
            // A null or empty value returns early, so clubs with no country are never matched by
            // an empty selection.
            if (string.IsNullOrEmpty(country))
                return;

            // string.Equals here is ordinal and case-sensitive, so "cze" does not match "CZE".
            foreach (var club in Clubs.Where(x => string.Equals(x.Country, country)))
            {
                club.IsChecked = isChecked;
            }
        }

        private void CheckRegion(bool isChecked, string region)
        {
            if (string.IsNullOrEmpty(region))
                return;

            foreach (var club in Clubs.Where(x => string.Equals(x.Region, region)))
            {
                club.IsChecked = isChecked;
            }
        }

        private void SaveAsClubs()
        {
            // The Ids follow the order of the Clubs collection, not the sorted view order.
            var clubIds = Clubs.Where(x => x.IsChecked).Select(x => x.Id).ToList();
            ExportService?.ExportToTextFile(clubIds, GetEncoding());
        }

        private void ExportClubs()
        {
            // Nothing is exported when the id or the token is missing, because the check has
            // already shown an error.
            if (CheckIdAndToken())
            {
                var clubIds = Clubs.Where(x => x.IsChecked).Select(x => x.Id).ToList();
                ExportService?.ExportToIS(clubIds, CompetitionId, CompetitionToken, GetEncoding());
            }
        }

        private Encoding GetEncoding()
        {
            switch (SelectedEncoding)
            {
                case "UTF-8":
                    // UTF8Encoding(false) writes no byte order mark. "ANSI", and any unmatched
                    // value, falls back to Encoding.Default, the process default encoding.
                    return new UTF8Encoding(false);
                default:
                    return Encoding.Default;
            }
        }

        private void TestConnection()
        {
            if (CheckIdAndToken())
            {
                ExportService?.TestConnection(CompetitionId, CompetitionToken);
            }
        }

        private bool CheckIdAndToken()
        {
            // The id is checked before the token, so at most one error is shown per call.
            if (string.IsNullOrEmpty(CompetitionId))
            {
                DialogService.Value.ShowError($"Není vyplněno ID závodu");
                return false;
            }
            if (string.IsNullOrEmpty(CompetitionToken))
            {
                DialogService.Value.ShowError($"Není vyplněn token závodu");
                return false;
            }
            return true;
        }
    }
}
