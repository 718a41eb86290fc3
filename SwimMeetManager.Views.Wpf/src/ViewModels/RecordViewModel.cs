/*
 * Holds one record entry: who set it, for which club, where and when, the swim time, and the
 * stroke and distance it covers. Choosing a Distance sets IsRelay from that distance and sets
 * IsIndividual to the opposite value, so the view can switch between relay and individual fields.
 * Each instance gets a random Id that serves as its hash code and as the basis of its equality.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows.Interop;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.Models;

namespace SwimMeetManager.Views.Wpf.ViewModels {
  public class RecordViewModel : ViewModelBase {
    public ObservableCollection<DistanceItem> Distances { get; } = new ObservableCollection<DistanceItem>();

    public ObservableCollection<StrokeItem> Strokes { get; } = new ObservableCollection<StrokeItem>();

    /// <summary>
    /// Taken from a new Guid's hash once per instance, so it is fixed for this object but unrelated
    /// to any record data.
    /// </summary>
    public int Id { get; } = System.Guid.NewGuid().GetHashCode();

    /// <summary>
    /// Both flags start true and both stay true until Distance is first assigned.
    /// </summary>
    public RecordViewModel() {
      IsRelay = true;
      IsIndividual = true;
    }

    /// <summary>
    /// A plain property without change notification; RecordsViewModel compares it with its own
    /// Gender to decide which records it shows.
    /// </summary>
    public Gender Gender { get; set; }

    [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Pole je povinné")]
    public DistanceItem Distance {
      get => GetValue(() => Distance);
      set {
        SetValue(() => Distance, value);
        // A null distance counts as individual: IsRelay becomes false and IsIndividual becomes
        // true. A relay distance gives IsRelay true and IsIndividual false.
        IsRelay = value?.IsRelay ?? false;
        IsIndividual = !IsRelay;
      }
    }

    [Required(ErrorMessage = "Pole je povinné")]
    public StrokeItem Stroke {
      get => GetValue(() => Stroke);
      set => SetValue(() => Stroke, value);
    }

    [Required(ErrorMessage = "Pole je povinné")]
    public string FirstName {
      get => GetValue(() => FirstName);
      set => SetValue(() => FirstName, value);
    }

    [Required(ErrorMessage = "Pole je povinné")]
    public string LastName {
      get => GetValue(() => LastName);
      set => SetValue(() => LastName, value);
    }

    [Required(ErrorMessage = "Pole je povinné")]
    public string Club {
      get => GetValue(() => Club);
      set => SetValue(() => Club, value);
    }

    /// <summary>
    /// Both year fields accept 1800 through 2100 inclusive.
    /// </summary>
    [Range(1800, 2100, ErrorMessage = "Rok musí být v rozmezí 1800 - 2100")]
    public int BirthYear {
      get => GetValue(() => BirthYear);
      set => SetValue(() => BirthYear, value);
    }

    [Range(1800, 2100, ErrorMessage = "Rok musí být v rozmezí 1800 - 2100")]
    public int RecordYear {
      get => GetValue(() => RecordYear);
      set => SetValue(() => RecordYear, value);
    }

    [Required(ErrorMessage = "Pole je povinné")]
    public SwimTime SwimTime {
      get => GetValue(() => SwimTime);
      set => SetValue(() => SwimTime, value);
    }

    [Required(ErrorMessage = "Pole je povinné")]
    public string Place {
      get => GetValue(() => Place);
      set => SetValue(() => Place, value);
    }

    public bool IsRelay {
      get => GetValue(() => IsRelay);
      set => SetValue(() => IsRelay, value);
    }

    public bool IsIndividual {
      get => GetValue(() => IsIndividual);
      set => SetValue(() => IsIndividual, value);
    }

    /// <summary>
    /// A distance option. IsRelay decides whether picking it puts the record in relay mode, and
    /// RecordsViewModel uses Length to order records of the same stroke.
    /// </summary>
    public class DistanceItem : ListItemBase<DistanceItem> {
      public DistanceItem(long id, string name, int length, bool isRelay) {
        Id = id;
        Name = name;
        Length = length;
        IsRelay = isRelay;
      }

      public long Id { get; }

      public string Name { get; }

      public int Length { get; }

      public bool IsRelay { get; }

      protected override bool Equals(DistanceItem obj) {
        return Id == obj.Id;
      }

      public override int GetHashCode() {
        return (int) Id;
      }

      public override string ToString() {
        return Name;
      }
    }

    /// <summary>
    /// A stroke option. RecordsViewModel compares its Name when sorting, and equality uses Id only.
    /// </summary>
    public class StrokeItem : ListItemBase<StrokeItem> {
      public StrokeItem(long id, string name, string shortName) {
        Id = id;
        Name = name;
        ShortName = shortName;
      }

      public long Id { get; }

      public string Name { get; }

      public string ShortName { get; }

      protected override bool Equals(StrokeItem obj) {
        return Id == obj.Id;
      }

      public override int GetHashCode() {
        return (int) Id;
      }

      public override string ToString() {
        return Name;
      }
    }

    public override int GetHashCode() {
      return Id;
    }

    /// <summary>
    /// True when the other object's hash code equals this Id. For another RecordViewModel that is
    /// its own random Id, so two separate instances match only if their random Ids coincide. A null
    /// argument gives false.
    /// </summary>
    public override bool Equals(object obj) {
      return Id == obj?.GetHashCode();
    }
  }
}
