/*
 * Base for bindable view models: it raises PropertyChanged with the caller's property name
 * whenever a stored value actually changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SwimMeetManager.ViewModels;

public abstract class BindableBase : INotifyPropertyChanged
{

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Returns false and raises no event when the default equality comparer finds the values equal;
    /// otherwise it stores the value, notifies, and returns true.
    /// </summary>
    protected virtual bool SetProperty<T>(ref T property, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(property, value))
        {
            return false;
        }

        property = value;
        NotifyPropertyChanged(propertyName);

        return true;
    }

    protected virtual void NotifyPropertyChanged([CallerMemberName] string? propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    #endregion
}
