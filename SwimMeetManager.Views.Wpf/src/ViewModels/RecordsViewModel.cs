/*
 * Manages a list of records shown through a view that keeps only the selected Gender and sorts
 * individual records before relays, then by stroke and distance. The add, edit, delete, open and
 * save commands do no work themselves; each one calls an Action property that the owner must
 * assign before the command runs. Edit and delete need a selected record, and setting
 * SelectedRecord makes both recheck whether they can run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels {
  public class RecordsViewModel : ViewModelBase {
    public ObservableCollection<RecordViewModel> Records { get; } = new ObservableCollection<RecordViewModel>();

    public RecordsViewModel() {
      AddCommand = new RelayCommand(o => {
        AddRecordAction();
      });
      EditCommand = new RelayCommand(o => {
        EditRecordAction(SelectedRecord);
      }, o => SelectedRecord != null);
      DeleteCommand = new RelayCommand(o => {
        DeleteRecordAction(SelectedRecord);
      }, o => SelectedRecord != null);
      // Open and save pass this view model itself, so the handler works on Records and the list
      // settings held here.
      OpenRecordsCommand = new RelayCommand(o => {
        OpenRecordsAction(this);
      });
      SaveRecordsCommand = new RelayCommand(o => {
        SaveRecordsAction(this);
      });

      // Filter and CustomSort apply only to the view; Records keeps its own insertion order.
      RecordsView = new ListCollectionView(Records);
      RecordsView.Filter = Filter;
      RecordsView.CustomSort = Comparer<RecordViewModel>.Create(CompareRecords);
    }

    public ListCollectionView RecordsView { get; }

    /// <summary>
    /// Assigned by the owner; a command whose action is still null throws when it runs.
    /// </summary>
    public System.Action AddRecordAction { get; set; }

    public System.Action<RecordViewModel> EditRecordAction { get; set; }

    public System.Action<RecordsViewModel> OpenRecordsAction { get; set; }

    public System.Action<RecordsViewModel> SaveRecordsAction { get; set; }

    public System.Action<RecordViewModel> DeleteRecordAction { get; set; }

    [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Pole je povinné")]
    public string ShortName {
      get => GetValue(() => ShortName);
      set => SetValue(() => ShortName, value);
    }

    [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Pole je povinné")]
    public string Name {
      get => GetValue(() => Name);
      set => SetValue(() => Name, value);
    }

    public Gender Gender {
      get => GetValue(() => Gender);
      set {
        SetValue(() => Gender, value);
        RecordsView.Refresh();
      }
    }

    public bool Print {
      get => GetValue(() => Print);
      set => SetValue(() => Print, value);
    }

    public int? AgeFrom {
      get => GetValue(() => AgeFrom);
      set => SetValue(() => AgeFrom, value);
    }

    public int? AgeTo {
      get => GetValue(() => AgeTo);
      set => SetValue(() => AgeTo, value);
    }

    public bool CheckRecordBroken {
      get => GetValue(() => CheckRecordBroken);
      set => SetValue(() => CheckRecordBroken, value);
    }

    public int PoolLength {
      get => GetValue(() => PoolLength);
      set => SetValue(() => PoolLength, value);
    }

    public RecordViewModel SelectedRecord {
      get => GetValue(() => SelectedRecord);
      set {
        SetValue(() => SelectedRecord, value);
        // Edit and Delete recheck their can-execute condition, so bound buttons enable or disable
        // as soon as the selection changes.
        EditCommand.RaiseCanExecuteChanged(this, System.EventArgs.Empty);
        DeleteCommand.RaiseCanExecuteChanged(this, System.EventArgs.Empty);
      }
    }

    public RelayCommand OpenRecordsCommand { get; }

    public RelayCommand SaveRecordsCommand { get; }

    public RelayCommand AddCommand { get; }

    public RelayCommand EditCommand { get; }

    public RelayCommand DeleteCommand { get; }

    /// <summary>
    /// Keeps only records whose Gender equals this list's Gender; the Gender setter refreshes the
    /// view so the filter runs again.
    /// </summary>
    private bool Filter(object item) {
      return ((RecordViewModel) item).Gender == Gender;
    }

    /// <summary>
    /// Sorts individual records before relays, then by stroke name, then by distance length within
    /// one stroke. For two individual records of the same stroke at 100 and 50, the comparison
    /// gives 50 first. A relay always sorts after any individual record. If x has no Distance, a
    /// same-stroke pair compares as equal.
    /// </summary>
    private int CompareRecords(RecordViewModel x, RecordViewModel y) {
      if (x.IsRelay != y.IsRelay) {  // ititvidual < relay
        if (x.IsRelay == false) {
          return -1;
        } else {
          return 1;
        }
      }

      if (string.Equals(x.Stroke.Name, y.Stroke.Name))  // 50 vs 100
        return x.Distance?.Length.CompareTo(y.Distance?.Length) ?? 0;

      return x.Stroke?.Name.CompareTo(y.Stroke?.Name)??0; // LZ vs PO
    }
  }
}
