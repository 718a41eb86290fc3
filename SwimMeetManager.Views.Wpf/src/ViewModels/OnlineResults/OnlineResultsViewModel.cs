/*
 * Drives the live results window. Connect subscribes to the online results service and opens the
 * selected port with the selected protocol. Each message is passed to the window's dispatcher,
 * where ShowMessage swaps in the right heat, stores the result through the heat service and
 * updates the matching lane row. IsConnected is the state both commands test, and Disconnect is
 * the one way back, used by the command, a failed connect, a service error and OnCloseRequested.
 * Dispatcher must be set before connecting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.Services;

namespace SwimMeetManager.Views.Wpf.ViewModels.OnlineResults
{
    /// <summary>
    /// Live results from a timing console: connects to the chosen port and protocol, shows the
    /// heat each message belongs to, and writes the times into the competition through the heat
    /// service. Theme, transparency and staying on top are applied by the caller's actions.
    /// </summary>
    public class OnlineResultsViewModel : ViewModelBase
    {
        private readonly Core.Data.Lazy<IOnlineResultsService> onlineResultsService = new Core.Data.Lazy<IOnlineResultsService>();
        private readonly Core.Data.Lazy<IHeatService> heatService = new Core.Data.Lazy<IHeatService>();
        private readonly Core.Data.Lazy<IDialogService> dialogService = new Core.Data.Lazy<IDialogService>();

        public OnlineResultsViewModel()
        {
            // The two commands are mutually exclusive on IsConnected, whose setter re-raises their
            // CanExecuteChanged.
            ConnectCommand = new RelayCommand(_ => Connect(), _ => !IsConnected);
            DisconnectCommand = new RelayCommand(_ => Disconnect(), _ => IsConnected);
        }

        public event EventHandler Connected;

        public event EventHandler Disconnected;

        /// <summary>
        /// The window's dispatcher; the console's messages arrive on another thread.
        /// </summary>
        public Dispatcher Dispatcher { get; set; }

        public Action<bool> OnTopChanged { get; set; }

        public Action LightThemeAction { get; set; }

        public Action<bool> OnTransparentChanged { get; set; }

        public ObservableCollection<string> Ports { get; } = new ObservableCollection<string>();

        public ObservableCollection<string> Protocols { get; } = new ObservableCollection<string>();

        public ObservableCollection<string> Templates { get; } = new ObservableCollection<string>();

        public Dictionary<string, string> TemplateConfigurations { get; set; }

        public RelayCommand ConnectCommand { get; }

        public RelayCommand DisconnectCommand { get; }

        public string SelectedPort
        {
            get => GetValue(() => SelectedPort);
            set => SetValue(() => SelectedPort, value);
        }

        public string SelectedProtocol
        {
            get => GetValue(() => SelectedProtocol);
            set => SetValue(() => SelectedProtocol, value);
        }

        public bool ShowSettings
        {
            get => GetValue(() => ShowSettings);
            set => SetValue(() => ShowSettings, value);
        }

        public bool LightTheme
        {
            get => GetValue(() => LightTheme);
            set
            {
                SetValue(() => LightTheme, value);
                // Unlike the transparency and top-most actions, this one is invoked without the
                // new value.
                LightThemeAction?.Invoke();
            }
        }

        public bool Transparent
        {
            get => GetValue(() => Transparent);
            set
            {
                SetValue(() => Transparent, value);
                OnTransparentChanged?.Invoke(value);
            }
        }

        public bool Topmost
        {
            get => GetValue(() => Topmost);
            set
            {
                SetValue(() => Topmost, value);
                OnTopChanged?.Invoke(value);
            }
        }

        public bool SortByRank
        {
            get => GetValue(() => SortByRank);
            set
            {
                SetValue(() => SortByRank, value);
                SortResults();
            }
        }

        public bool IsConnected
        {
            get => GetValue(() => IsConnected);
            set
            {
                SetValue(() => IsConnected, value);
                ConnectCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
                DisconnectCommand.RaiseCanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public Heat Heat
        {
            get => GetValue(() => Heat);
            set => SetValue(() => Heat, value);
        }

        /// <summary>
        /// The window is closing: the connection to the console is closed.
        /// </summary>
        public void OnCloseRequested()
        {
            if (IsConnected)
                Disconnect();
        }

        private void Connect()
        {
            var service = onlineResultsService.Value;
            // Disconnect removes both handlers again, so each connect and disconnect round leaves
            // exactly one subscription of each.
            service.MessageReceived += OnMessageReceived;
            service.ErrorOccured += OnErrorOccured;
            try
            {
                service.Connect(SelectedPort, SelectedProtocol);
            }
            catch (Exception ex)
            {
                // A failed connect goes through Disconnect to drop the handlers and the service's
                // connection, then returns before IsConnected is set, so the state stays
                // disconnected and Connected is not raised.
                Disconnect();
                dialogService.Value.ShowError(ex);
                return;
            }

            IsConnected = true;
            Connected?.Invoke(this, EventArgs.Empty);
        }

        private void Disconnect()
        {
            var service = onlineResultsService.Value;
            service.MessageReceived -= OnMessageReceived;
            service.ErrorOccured -= OnErrorOccured;
            service.Disconnect();
            IsConnected = false;
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        private void OnMessageReceived(object sender, EventArgs<OnlineResultMessage> e)
        {
            // Invoke is synchronous, so the thread that raised the message waits until ShowMessage
            // has finished.
            Dispatcher.Invoke(() => ShowMessage(e.Item));
        }

        private void OnErrorOccured(object sender, EventArgs<Exception> e)
        {
            // Both the disconnect and the error dialog run on the window's thread, and the
            // connection is closed before the error is shown.
            Dispatcher.Invoke(() =>
            {
                Disconnect();
                dialogService.Value.ShowError(e.Item);
            });
        }

        /// <summary>
        /// A message of another event or heat switches the shown heat first. The distance of the
        /// message is its lap times the pool length.
        /// </summary>
        private void ShowMessage(OnlineResultMessage message)
        {
            var service = heatService.Value;
            // The heat is fetched again only when the event number or heat number differs. A new
            // heat keeps the row order the service gives until a message matches one of its lanes
            // and triggers a sort.
            if (Heat == null || Heat.EventNumber != message.EventNumber || Heat.HeatNumber != message.HeatNumber)
            {
                Heat = service.GetHeat(message.EventNumber, message.HeatNumber);
            }

            // For example, lap 3 with a pool length of 25 gives 75, which is written both to the
            // stored entry and to the row.
            var distance = message.CurrentLap * service.PoolLength;
            // The entry is stored before the row lookup, so a message whose lane has no row in the
            // shown heat still reaches the heat service.
            service.UpdateEntry(message, distance);

            var result = Heat.Results.FirstOrDefault(x => x.Lane == message.Lane);
            if (result != null)
            {
                result.Time = message.Time;
                result.Rank = message.Rank;
                result.Distance = distance;
                SortResults();
            }
        }

        /// <summary>
        /// By rank, ranked rows first, or else by lane.
        /// </summary>
        private void SortResults()
        {
            if (Heat == null)
                return;

            // The key is the rank only when SortByRank is on and the rank is above 0; otherwise it
            // is int.MaxValue, and the lane breaks ties. For example, lane 4 with rank 1, lane 2
            // with rank 2 and lane 5 with rank 0 sort as 4, 2, 5. With SortByRank off, all keys
            // are equal and rows fall into lane order.
            var sorted = Heat.Results.OrderBy(x => SortByRank && x.Rank > 0 ? x.Rank : int.MaxValue).ThenBy(x => x.Lane).ToList();
            for (var i = 0; i < sorted.Count; i++)
            {
                // Moving in place keeps the same row objects and raises move notifications instead
                // of rebuilding the collection; after step i the first i+1 positions already match
                // the sorted list.
                Heat.Results.Move(Heat.Results.IndexOf(sorted[i]), i);
            }
        }
    }
}
