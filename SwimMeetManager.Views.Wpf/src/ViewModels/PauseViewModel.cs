/*
 * Holds the editable fields of a pause entry: its name, its duration and the session it belongs
 * to, which is chosen from the Sessions list.
 */
using System.ComponentModel.DataAnnotations;
using System.Windows.Interop;
using SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Views.Wpf.ViewModels {
  public class PauseViewModel : ViewModelBase {
    [Required(ErrorMessage = "Pole je povinné")]
    public string Name {
      get => GetValue(() => Name);
      set => SetValue(() => Name, value);
    }

    public int Duration {
      get => GetValue(() => Duration);
      set => SetValue(() => Duration, value);
    }

    [Required(ErrorMessage = "Pole je povinné")]
    public SessionItem Session {
      get => GetValue(() => Session);
      set => SetValue(() => Session, value);
    }

    public System.Collections.ObjectModel.ObservableCollection<SessionItem> Sessions { get; } = new System.Collections.ObjectModel.ObservableCollection<SessionItem>();

    /// <summary>
    /// A session option for the picker. ToString supplies the displayed name, and equality and
    /// hashing compare Id only, so the name plays no part in matching.
    /// </summary>
    public class SessionItem : ListItemBase<SessionItem> {
      public SessionItem(long id, string name) {
        Id = id;
        Name = name;
      }

      public long Id { get; }

      public string Name { get; }

      public override int GetHashCode() {
        return (int) Id;
      }

      protected override bool Equals(SessionItem obj) {
        return obj.Id == Id;
      }

      public override string ToString() {
        return Name;
      }
    }
  }
}
