/*
 * Backs the limits tab of an event editor: reserve and print-reserve limits with their enable
 * flags, a limit type that decides which value editor is shown, and an ordered, editable list of
 * category limits. Adding and editing are delegated to the AddCategoryLimitFunc and
 * EditCategoryLimitFunc callbacks, which must be assigned before those commands run. The edit,
 * remove and move commands all act on SelectedCategoryLimit, and changing the selection makes them
 * re-query whether they can run. Values are stored and notified through GetValue and SetValue,
 * keyed by the property named in each lambda.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class LimitsTabViewModel : PropertyChangedNotification
    {
        /// <summary>
        /// Choices offered for EventLimitType; the setter compares the chosen item's Id to decide
        /// which editor is visible.
        /// </summary>
        public ObservableCollection<ListItem<int>> EventLimits { get; } =
            new ObservableCollection<ListItem<int>>();
        /// <summary>
        /// The order of this collection is what the move-up and move-down commands rearrange.
        /// </summary>
        public ObservableCollection<CategoryLimitViewModel> CategoryLimits { get; } =
            new ObservableCollection<CategoryLimitViewModel>();
        public LimitsTabViewModel()
        {
            // Add has no can-execute predicate, so it is always enabled; the other four need a
            // selection.
            AddCategoryLimitCommand = new RelayCommand(_ => AddCategoryLimit());
            EditCategoryLimitCommand =
                new RelayCommand(_ => EditCategoryLimit(SelectedCategoryLimit), _ => SelectedCategoryLimit != null);
            RemoveCategoryLimitCommand =
                new RelayCommand(_ => RemoveCategoryLimit(SelectedCategoryLimit), _ => SelectedCategoryLimit != null);
            MoveUpCategoryLimitCommand =
                new RelayCommand(_ => MoveItemUp(SelectedCategoryLimit), _ => SelectedCategoryLimit != null);
            MoveDownCategoryLimitCommand =
                new RelayCommand(_ => MoveItemDown(SelectedCategoryLimit), _ => SelectedCategoryLimit != null);
        }
        public RelayCommand AddCategoryLimitCommand { get; }
        public RelayCommand EditCategoryLimitCommand { get; }
        public RelayCommand RemoveCategoryLimitCommand { get; }
        public RelayCommand MoveUpCategoryLimitCommand { get; }
        public RelayCommand MoveDownCategoryLimitCommand { get; }
        public Func<CategoryLimitViewModel> AddCategoryLimitFunc { get; set; }
        public Func<CategoryLimitViewModel, bool> EditCategoryLimitFunc { get; set; }
        public int ReservesLimit
        {
            get => GetValue<int>(() => ReservesLimit);
            set => SetValue(() => ReservesLimit, value);
        }
        public bool ReservesLimitEnabled
        {
            get => GetValue<bool>(() => ReservesLimitEnabled);
            set => SetValue(() => ReservesLimitEnabled, value);
        }
        public int ReservesPrintLimit
        {
            get => GetValue<int>(() => ReservesPrintLimit);
            set => SetValue(() => ReservesPrintLimit, value);
        }
        public bool ReservesPrintLimitEnabled
        {
            get => GetValue<bool>(() => ReservesPrintLimitEnabled);
            set => SetValue(() => ReservesPrintLimitEnabled, value);
        }
        public ListItem<int> EventLimitType
        {
            get => GetValue<ListItem<int>>(() => EventLimitType);
            set
            {
                SetValue(() => EventLimitType, value);
                // Exactly one flag becomes true for ids 20, 30 or 40, and any other id hides all
                // three; value must not be null, since its Id is read directly.
                TimeLimitVisible = value.Id == 20;
                HeatsLimitVisible = value.Id == 30;
                CompetitorsLimitVisible = value.Id == 40;
            }
        }
        public int NumericLimitValue
        {
            get => GetValue<int>(() => NumericLimitValue);
            set => SetValue(() => NumericLimitValue, value);
        }
        public string TimeLimitValue
        {
            get => GetValue<string>(() => TimeLimitValue);
            set => SetValue(() => TimeLimitValue, value);
        }
        public bool TimeLimitVisible
        {
            get => GetValue<bool>(() => TimeLimitVisible);
            set => SetValue(() => TimeLimitVisible, value);
        }
        public bool HeatsLimitVisible
        {
            get => GetValue<bool>(() => HeatsLimitVisible);
            set => SetValue(() => HeatsLimitVisible, value);
        }
        public bool CompetitorsLimitVisible
        {
            get => GetValue<bool>(() => CompetitorsLimitVisible);
            set => SetValue(() => CompetitorsLimitVisible, value);
        }
        public CategoryLimitViewModel SelectedCategoryLimit
        {
            get => GetValue<CategoryLimitViewModel>(() => SelectedCategoryLimit);
            set
            {
                // The new value is stored first so the can-execute predicates, which read
                // SelectedCategoryLimit, see it when the commands re-query below.
                SetValue(() => SelectedCategoryLimit, value);
                EditCategoryLimitCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
                RemoveCategoryLimitCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
                MoveUpCategoryLimitCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
                MoveDownCategoryLimitCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Reports valid unconditionally; no property on this tab is checked.
        /// </summary>
        public override bool IsValid => true;
        private void RemoveCategoryLimit(CategoryLimitViewModel model)
        {
            // Removing an item that is not in the list does nothing, and this method does not
            // change SelectedCategoryLimit itself.
            CategoryLimits.Remove(model);
        }
        private void AddCategoryLimit()
        {
            CategoryLimitViewModel model = AddCategoryLimitFunc();
            // A null result from the callback leaves both the list and the selection unchanged.
            if (model == null)
            {
                return;
            }
            CategoryLimits.Add(model);
            // Selecting the new item also refreshes the selection-based commands through the
            // SelectedCategoryLimit setter.
            SelectedCategoryLimit = model;
        }
        private void EditCategoryLimit(CategoryLimitViewModel model)
        {
            // The bool result is discarded and the list is not touched, so any change has to be
            // made on model itself.
            EditCategoryLimitFunc(model);
        }
        private bool MoveItemUp(CategoryLimitViewModel item)
        {
            int oldIndex = CategoryLimits.IndexOf(item);
            // IndexOf gives -1 for a missing item and 0 for the first one, and neither moves; for
            // example, index 3 moves to 2.
            if (oldIndex <= 0)
            {
                return false;
            }
            CategoryLimits.Move(oldIndex, oldIndex - 1);
            return true;
        }
        private bool MoveItemDown(CategoryLimitViewModel item)
        {
            int oldIndex = CategoryLimits.IndexOf(item);
            // Stops for a missing item and for the last one; with 4 items only indexes 0 to 2
            // move, for example 2 goes to 3.
            if (oldIndex <= -1 || oldIndex >= CategoryLimits.Count - 1)
            {
                return false;
            }
            CategoryLimits.Move(oldIndex, oldIndex + 1);
            return true;
        }
    }
}
