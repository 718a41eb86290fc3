using System;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    /// <summary>
    /// Base of the dialog view models. Save tells the caller that the dialog was confirmed, Next
    /// that another item should be added after this one; RequestClose asks the window to close.
    /// </summary>
    public class ViewModelBase : PropertyChangedNotification
    {
        public ViewModelBase()
        {
            SaveCommand = new RelayCommand(_ =>
            {
                Save = true;
                Close();
            }, _ => IsValid);
            NextCommand = new RelayCommand(_ =>
            {
                Save = true;
                Next = true;
                Close();
            }, _ => IsValid);
            CloseCommand = new RelayCommand(_ => Close());
            IsValidChanged += (s, e) =>
            {
                SaveCommand.RaiseCanExecuteChanged(this, e);
                NextCommand.RaiseCanExecuteChanged(this, e);
            };
        }

        public event Action RequestClose;

        public RelayCommand SaveCommand { get; }

        public RelayCommand NextCommand { get; }

        public RelayCommand CloseCommand { get; }

        public bool Save
        {
            get => GetValue(() => Save);
            set => SetValue(() => Save, value);
        }

        public bool Next
        {
            get => GetValue(() => Next);
            set => SetValue(() => Next, value);
        }

        /// <summary>
        /// Set when an existing item is edited, so the dialog offers no "save and next" button.
        /// </summary>
        public bool HideNext
        {
            get => GetValue(() => HideNext);
            set => SetValue(() => HideNext, value);
        }

        protected void Close()
        {
            RequestClose?.Invoke();
        }
    }
}
