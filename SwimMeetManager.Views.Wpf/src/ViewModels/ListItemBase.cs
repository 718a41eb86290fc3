/*
 * Base for list-item view models that raises PropertyChanged and compares items by hash code:
 * Equals(object) hands any T to Equals(T), so a derived GetHashCode decides which items count as
 * equal.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class ListItemBase<T> : INotifyPropertyChanged
    {
        #region Event handlers

        /// <summary>
        ///     <see cref="PropertyChanged"/> event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Overriden methods

        public override bool Equals(object obj)
        {
            if (obj is T item)
                return Equals(item);
            else
                return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Methods

        protected virtual bool Equals(T obj)
        {
            return GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// Through CallerMemberName, a call from a property setter with no argument reports that
        /// property's name; nothing happens when no handler is attached.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
