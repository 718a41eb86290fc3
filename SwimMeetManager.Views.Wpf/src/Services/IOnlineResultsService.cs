using System;
using SwimMeetManager.Core;
using SwimMeetManager.Views.Wpf.Models;

namespace SwimMeetManager.Views.Wpf.Services
{
    /// <summary>
    /// Connection to a timing console; every message it sends is raised as MessageReceived.
    /// </summary>
    public interface IOnlineResultsService
    {
        event EventHandler<EventArgs<OnlineResultMessage>> MessageReceived;

        event EventHandler<EventArgs<Exception>> ErrorOccured;

        void Connect(string portName, string protocol);

        void Disconnect();
    }
}
