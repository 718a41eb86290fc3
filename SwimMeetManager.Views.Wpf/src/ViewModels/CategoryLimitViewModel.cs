/*
 * Holds the values of one category limit for an editing dialog. Choosing a limit type sets three
 * visibility flags that decide which input shows. The number for the heats and competitors limits
 * is kept in NumericLimitValue, and the time limit in TimeLimitValue as text. Categories and
 * CategoryLimits are filled by the caller and stay the same instances.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Event;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    /// <summary>
    /// Editing form for the limit of one category within an event. As on the limits tab, the
    /// chosen limit type shows only its input: Id 20 the time, 30 the heats and 40 the competitors.
    /// </summary>
    public class CategoryLimitViewModel : ViewModelBase
    {
        public ObservableCollection<CategoryItemViewModel> Categories { get; } = new ObservableCollection<CategoryItemViewModel>();

        public ObservableCollection<ListItem<int>> CategoryLimits { get; } = new ObservableCollection<ListItem<int>>();

        /// <summary>
        /// Validation fails until a category is chosen.
        /// </summary>
        [Required(ErrorMessage = "Pole je povinné")]
        public CategoryItemViewModel Category
        {
            get => GetValue(() => Category);
            set => SetValue(() => Category, value);
        }

        public ListItem<int> CategoryLimitType
        {
            get => GetValue(() => CategoryLimitType);
            set
            {
                SetValue(() => CategoryLimitType, value);
                // The flags are recomputed on every set. For example, Id 30 shows only the heats
                // input, while null or any Id other than 20, 30 or 40 hides all three.
                TimeLimitVisible = value?.Id == 20;
                HeatsLimitVisible = value?.Id == 30;
                CompetitorsLimitVisible = value?.Id == 40;
            }
        }

        /// <summary>
        /// Shared by the heats and competitors limits, so switching between those two types keeps
        /// the number entered.
        /// </summary>
        public int NumericLimitValue
        {
            get => GetValue(() => NumericLimitValue);
            set => SetValue(() => NumericLimitValue, value);
        }

        /// <summary>
        /// Kept as text; nothing in this class checks its format.
        /// </summary>
        public string TimeLimitValue
        {
            get => GetValue(() => TimeLimitValue);
            set => SetValue(() => TimeLimitValue, value);
        }

        public bool TimeLimitVisible
        {
            get => GetValue(() => TimeLimitVisible);
            set => SetValue(() => TimeLimitVisible, value);
        }

        public bool HeatsLimitVisible
        {
            get => GetValue(() => HeatsLimitVisible);
            set => SetValue(() => HeatsLimitVisible, value);
        }

        public bool CompetitorsLimitVisible
        {
            get => GetValue(() => CompetitorsLimitVisible);
            set => SetValue(() => CompetitorsLimitVisible, value);
        }

        public bool KeepTogether
        {
            get => GetValue(() => KeepTogether);
            set => SetValue(() => KeepTogether, value);
        }

        public bool HeatLast
        {
            get => GetValue(() => HeatLast);
            set => SetValue(() => HeatLast, value);
        }
    }
}
