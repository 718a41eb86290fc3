using System;
using System.Collections.ObjectModel;

namespace SwimMeetManager.Views.Wpf.ViewModels.Other
{
    /// <summary>
    /// News items from the web; the window calls UpdateLastDateAction when it closes.
    /// </summary>
    public class WebNewsViewModel : ViewModelBase
    {
        public ObservableCollection<WebNewsItem> Items { get; } = new ObservableCollection<WebNewsItem>();

        public Action UpdateLastDateAction { get; set; }

        public WebNewsItem SelectedItem
        {
            get => GetValue(() => SelectedItem);
            set => SetValue(() => SelectedItem, value);
        }

        public class WebNewsItem
        {
            public long Id { get; set; }

            public DateTime CreationTime { get; set; }

            public string Title { get; set; }

            /// <summary>
            /// HTML of the item.
            /// </summary>
            public string Text { get; set; }

            public override string ToString()
            {
                return Title;
            }
        }
    }
}
