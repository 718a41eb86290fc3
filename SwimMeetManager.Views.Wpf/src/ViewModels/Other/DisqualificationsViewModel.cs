/*
 * Edits the list of disqualification rules and reasons, where each row is a
 * DisqualificationItemViewModel whose Rule and Reason notify on change. CanEdit gates both
 * commands, and SelectedDisqualification drives RemoveCommand and fills SelectedRule and
 * SelectedReason.
 */
using System;
using System.Collections.ObjectModel;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The list of disqualification rules and reasons. Choosing a row sets SelectedRule and
    /// SelectedReason; the list can be changed only when CanEdit is set.
    /// </summary>
    public class DisqualificationsViewModel : ViewModelBase
    {
        public DisqualificationsViewModel()
        {
            // The new row starts with a null Rule and Reason and becomes the selection, which also
            // sets SelectedRule and SelectedReason to null.
            AddCommand = new RelayCommand(_ =>
            {
                var disqualification = new DisqualificationItemViewModel();
                Disqualifications.Add(disqualification);
                SelectedDisqualification = disqualification;
            }, _ => CanEdit);
            // Needs both CanEdit and a selection; both the CanEdit setter and the
            // SelectedDisqualification setter re-raise this check.
            RemoveCommand = new RelayCommand(_ => Disqualifications.Remove(SelectedDisqualification), _ => CanEdit && SelectedDisqualification != null);
        }

        public ObservableCollection<DisqualificationItemViewModel> Disqualifications { get; } = new ObservableCollection<DisqualificationItemViewModel>();

        public RelayCommand AddCommand { get; }

        public RelayCommand RemoveCommand { get; }

        public bool CanEdit
        {
            get => GetValue(() => CanEdit);
            set
            {
                SetValue(() => CanEdit, value);
                // Both commands depend on CanEdit, so both are told to re-check.
                AddCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
                RemoveCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public DisqualificationItemViewModel SelectedDisqualification
        {
            get => GetValue(() => SelectedDisqualification);
            set
            {
                SetValue(() => SelectedDisqualification, value);
                // These are copies taken at selection time: later edits to the row's Rule or
                // Reason do not update them, and setting them does not change the row. A null
                // selection clears both.
                SelectedRule = value?.Rule;
                SelectedReason = value?.Reason;
                RemoveCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public string SelectedRule
        {
            get => GetValue(() => SelectedRule);
            set => SetValue(() => SelectedRule, value);
        }

        public string SelectedReason
        {
            get => GetValue(() => SelectedReason);
            set => SetValue(() => SelectedReason, value);
        }
    }

    public class DisqualificationItemViewModel : PropertyChangedNotification
    {
        public string Rule
        {
            get => GetValue(() => Rule);
            set => SetValue(() => Rule, value);
        }

        public string Reason
        {
            get => GetValue(() => Reason);
            set => SetValue(() => Reason, value);
        }
    }
}
