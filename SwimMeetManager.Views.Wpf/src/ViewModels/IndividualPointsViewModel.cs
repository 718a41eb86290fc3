/*
 * Holds the form state for defining an individual points table: name, gender, scoring options,
 * limits, and checkable lists of categories and events. Categories and events are stored in
 * observable collections and shown through collection views. The category view is filtered by the
 * chosen Gender, and the event view is grouped by session name. Changing Gender refreshes the
 * category filter, which also unchecks any category it hides. Two commands toggle the checked
 * state of the selected category or event.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using System.Windows.Interop;
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels {
  public class IndividualPointsViewModel : ViewModelBase {
    public ICommand CheckCategoryCommand { get; }

    public ICommand CheckEventCommand { get; }

    public IndividualPointsViewModel() {
      // The view wraps the same Categories instance, so categories added later appear through it
      // and are tested by FilterCategories.
      CategoriesSource = new System.Windows.Data.ListCollectionView(Categories);
      CategoriesSource.Filter = FilterCategories;

      EventsSource = new System.Windows.Data.ListCollectionView(Events);
      // Grouping by SessionName shows the events under one heading per session name.
      EventsSource.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription(nameof(EventItem.SessionName)));

      // Each command flips IsChecked on the current selection. The second lambda keeps the command
      // disabled while nothing is selected, which also keeps the toggle away from a null
      // selection.
      CheckCategoryCommand = new RelayCommand(o => { SelectedCategory.IsChecked = !SelectedCategory.IsChecked; }, o => SelectedCategory != null);
      CheckEventCommand = new RelayCommand(o => { SelectedEvent.IsChecked = !SelectedEvent.IsChecked; }, o => SelectedEvent != null);
    }

    public ObservableCollection<CategoryItem> Categories { get; } = new ObservableCollection<CategoryItem>();

    public ObservableCollection<EventItem> Events { get; } = new ObservableCollection<EventItem>();

    public System.Windows.Data.ListCollectionView EventsSource { get; }

    public System.Windows.Data.ListCollectionView CategoriesSource { get; }

    public EventItem SelectedEvent {
      get => GetValue(() => SelectedEvent);
      set => SetValue(() => SelectedEvent, value);
    }

    public CategoryItem SelectedCategory {
      get => GetValue(() => SelectedCategory);
      set => SetValue(() => SelectedCategory, value);
    }

    [Required(ErrorMessage = "Pole je povinné")]
    public string Name {
      get => GetValue(() => Name);
      set => SetValue(() => Name, value);
    }

    [Required(ErrorMessage = "Pole je povinné")]
    public Gender Gender {
      get => GetValue(() => Gender);
      set {
        SetValue(() => Gender, value);
        // Refresh runs after the new value is stored, so FilterCategories tests against the new
        // gender and unchecks categories that no longer fit.
        CategoriesSource.Refresh();
      }
    }

    public bool AllEvents {
      get => GetValue(() => AllEvents);
      set => SetValue(() => AllEvents, value);
    }

    public IndividualPointsType PointsType {
      get => GetValue(() => PointsType);
      set => SetValue(() => PointsType, value);
    }

    public PointsScoreType ScoreType {
      get => GetValue(() => ScoreType);
      set => SetValue(() => ScoreType, value);
    }

    /// <summary>
    /// Accepts 0 through Int32.MaxValue; only negative values fail this check.
    /// </summary>
    [Range(0, Int32.MaxValue, ErrorMessage = "Počet závodníků musí být větší než 0")]
    public int CompetitorsLimit {
      get => GetValue(() => CompetitorsLimit);
      set => SetValue(() => CompetitorsLimit, value);
    }

    public int EventsLimit {
      get => GetValue(() => EventsLimit);
      set => SetValue(() => EventsLimit, value);
    }

    public CompetitorsTypeEnum CompetitorsType {
      get => GetValue(() => CompetitorsType);
      set => SetValue(() => CompetitorsType, value);
    }

    /// <summary>
    /// Shows a category when either gender is Mix or the two genders match. With Gender Male, a
    /// Female category is hidden and unchecked, and a Mix category stays visible. With Gender Mix,
    /// every category is visible. Items that are not CategoryItem are hidden.
    /// </summary>
    private bool FilterCategories(object item) {
      if (item is CategoryItem c) {
        if (c.Gender == Gender.Mix || c.Gender == Gender || Gender == Gender.Mix) {
          return true;
        } else {
          c.IsChecked = false;
        }
      }

      return false;
    }

    /// <summary>
    /// One selectable event row: data fixed by the constructor, plus a checked flag that raises
    /// change notification.
    /// </summary>
    public class EventItem : ListItemBase<EventItem> {
      private bool _isChecked;

      public EventItem(long id, int eventNumber, string eventName, string sessionName, Gender gender) {
        Id = id;
        EventNumber = eventNumber;
        EventName = eventName;
        SessionName = sessionName;
        Gender = gender;
      }

      public long Id { get; }

      public int EventNumber { get; }

      public string EventName { get; }

      public string SessionName { get; }

      public Gender Gender { get; }

      public bool IsChecked {
        get => _isChecked;
        set {
          // Notifies only on a real change, so repeated unchecking by the category filter raises
          // no extra events.
          if (value != _isChecked) {
            _isChecked = value;
            NotifyPropertyChanged(nameof(IsChecked));
          }
        }
      }

      public override string ToString() {
        // Displays as number and name: event 3 named "100 free" shows as "3) 100 free".
        return $"{EventNumber}) {EventName}";
      }

      /// <summary>
      /// Hash and equality use only Id, so two items with the same Id but different text count as
      /// the same item.
      /// </summary>
      public override int GetHashCode() {
        return (int) Id;
      }

      protected override bool Equals(EventItem obj) {
        return Id == obj.Id;
      }
    }

    /// <summary>
    /// One selectable category row; its Gender decides whether it is visible in the filtered
    /// category view.
    /// </summary>
    public class CategoryItem : ListItemBase<CategoryItem> {
      private bool _isChecked;

      public CategoryItem(long id, string shortName, string name, Gender gender) {
        Id = id;
        ShortName = shortName;
        Name = name;
        Gender = gender;
      }

      public long Id { get; }

      public string ShortName { get; }

      public string Name { get; }

      public Gender Gender { get; }

      public bool IsChecked {
        get => _isChecked;
        set {
          if (value != _isChecked) {
            _isChecked = value;
            NotifyPropertyChanged(nameof(IsChecked));
          }
        }
      }

      public override int GetHashCode() {
        return (int) Id;
      }

      protected override bool Equals(CategoryItem obj) {
        return Id == obj.Id;
      }
    }

    public enum IndividualPointsType {
      Default = 0,
      AllCompetitorEvents = 10,
      SpecificEventCount = 20,
      AllFinishedEntries = 30,
      TimesSummary = 40
    }

    public enum PointsScoreType {
      Fina = 10,
      Masters = 30,
    }

    public enum CompetitorsTypeEnum {
      All = 10,
      Best = 20
    }
  }
}
