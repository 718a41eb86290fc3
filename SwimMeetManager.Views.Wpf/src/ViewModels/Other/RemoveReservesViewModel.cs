/*
 * Collects an entries limit and two flags, then passes them in that order (limit, competitors,
 * entries) to the caller's RemoveReservesAction and closes the dialog. The command runs only while
 * IsValid holds, and each IsValidChanged re-queries it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// Removes the reserves beyond EntriesLimit through RemoveReservesAction, set by the caller,
    /// which takes the limit and whether to remove competitors and entries.
    /// </summary>
    public class RemoveReservesViewModel : ViewModelBase
    {
        public RemoveReservesViewModel()
        {
            RemoveCommand = new RelayCommand(_ =>
            {
                RemoveReservesAction(EntriesLimit, RemoveCompetitors, RemoveEntries);
                // Close follows the action without checking any result. If the action throws,
                // Close is not reached and the dialog stays open.
                Close();
            }, _ => IsValid);
            IsValidChanged += (s, e) => RemoveCommand.RaiseCanExecuteChanged(this, e);
        }

        public Action<int, bool, bool> RemoveReservesAction { get; set; }

        public RelayCommand RemoveCommand { get; }

        /// <summary>
        /// Accepts 1 up to int.MaxValue; a limit of 0 or any negative number fails this check.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Hodnota musí být větší než 0.")]
        public int EntriesLimit
        {
            get => GetValue(() => EntriesLimit);
            set => SetValue(() => EntriesLimit, value);
        }

        public bool RemoveCompetitors
        {
            get => GetValue(() => RemoveCompetitors);
            set => SetValue(() => RemoveCompetitors, value);
        }

        public bool RemoveEntries
        {
            get => GetValue(() => RemoveEntries);
            set => SetValue(() => RemoveEntries, value);
        }
    }
}
