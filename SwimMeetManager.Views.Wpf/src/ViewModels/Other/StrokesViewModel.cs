/*
 * Edits the list of strokes: AddCommand appends a blank StrokeItemViewModel and selects it, and
 * RemoveCommand deletes the selected one unless it is a system stroke. Setting SelectedStroke
 * re-queries RemoveCommand, which is how selecting, deselecting or picking a system stroke
 * switches removal on and off. Each item's Name and ShortName carry the Required attribute; Id and
 * IsSystem are plain properties for the caller.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// The strokes events can use. System strokes are listed but cannot be removed.
    /// </summary>
    public class StrokesViewModel : ViewModelBase
    {
        public StrokesViewModel()
        {
            AddCommand = new RelayCommand(_ =>
            {
                var stroke = new StrokeItemViewModel();
                Strokes.Add(stroke);
                // Assigning the new item runs the SelectedStroke setter, so RemoveCommand is
                // re-queried and enabled, since a new item has IsSystem false.
                SelectedStroke = stroke;
            });
            RemoveCommand = new RelayCommand(_ => Strokes.Remove(SelectedStroke), _ => SelectedStroke != null && !SelectedStroke.IsSystem);
        }

        public ObservableCollection<StrokeItemViewModel> Strokes { get; } = new ObservableCollection<StrokeItemViewModel>();

        public RelayCommand AddCommand { get; }

        public RelayCommand RemoveCommand { get; }

        public StrokeItemViewModel SelectedStroke
        {
            get => GetValue(() => SelectedStroke);
            set
            {
                SetValue(() => SelectedStroke, value);
                RemoveCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }

    public class StrokeItemViewModel : PropertyChangedNotification
    {
        /// <summary>
        /// A stroke made by AddCommand keeps the default Id of 0 until something outside assigns
        /// one.
        /// </summary>
        public long Id { get; set; }

        public bool IsSystem { get; set; }

        [Required(ErrorMessage = "Pole je povinné")]
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string ShortName
        {
            get => GetValue(() => ShortName);
            set => SetValue(() => ShortName, value);
        }

        public string CstvShortName
        {
            get => GetValue(() => CstvShortName);
            set => SetValue(() => CstvShortName, value);
        }
    }
}
