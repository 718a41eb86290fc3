/*
 * Base for observable models: subclasses call OnPropertyChanged with a property name, which
 * notifies any subscribers and does nothing when there are none.
 */
using System.ComponentModel;

namespace DataModel
{
    public abstract class Bindable : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
