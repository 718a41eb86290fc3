/*
 * Reads swim timing results from a serial port listener, writes each raw message to a daily CSV
 * log, converts it into an OnlineResultMessage and raises MessageReceived. Listener errors get the
 * input type and connection state attached, go to the service logger and are raised again as
 * ErrorOccured. The listener field is the shared state: Connect creates and starts it, Disconnect
 * detaches and disposes it, and IsConnected only reflects whether it exists. File writes from
 * overlapping handler calls are serialized through one lock.
 */
using DataModel;
using DataModel.Services;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Views.Wpf.Models;
using SwimMeetManager.Views.Wpf.Services;
using RalteVik.Omega;
using System.IO;
using KindOfTime = RalteVik.Omega.KindOfTime;
using MessageType = RalteVik.Omega.MessageType;
using TimeType = RalteVik.Omega.TimeType;

namespace SwimMeetManager.Services;

public class OnlineResultsService : IOnlineResultsService
{
    private readonly IServiceLogger serviceLogger;
    private readonly string logsPath;
    /// <summary>
    /// Serializes log appends so two messages arriving close together never open the same log file
    /// at once.
    /// </summary>
    private readonly object fileLock = new();
    private SerialPortListener? listener;

    public event EventHandler<EventArgs<OnlineResultMessage>>? MessageReceived;
    public event EventHandler<EventArgs<Exception>>? ErrorOccured;
    /// <summary>
    /// Defaults to true; when false, LogMessage returns before touching the file system.
    /// </summary>
    public bool LogMessages { get; set; } = true;

    public OnlineResultsService(IServiceLogger serviceLogger, AppDataPath appDataPath)
    {
        this.serviceLogger = serviceLogger;
        logsPath = Path.Combine(appDataPath.Path, "Ares logs");
    }

    /// <summary>
    /// True from Connect until Disconnect; it does not check whether the port is actually open.
    /// </summary>
    public bool IsConnected => listener != null;

    public void Connect(string portName, string protocol)
    {
        // A second Connect while connected does nothing, even with another port or protocol, so
        // callers must Disconnect first.
        if (!IsConnected)
        {
            // The parse is case-sensitive; a protocol string that matches no name leaves inputType
            // at the enum's default value.
            Enum.TryParse<InputType>(protocol, out var inputType);
            listener = new SerialPortListener(portName) { InputType = inputType };

            // Handlers are attached before Start so no event raised right after starting is lost.
            listener.ErrorOccured += OnErrorOccured;
            listener.InformationReceived += OnInformationReceived;

            listener.Start();
        }
    }

    public void Disconnect()
    {
        if (listener is not null)
        {
            // Handlers are detached before disposal so this service stops reacting to the old
            // listener.
            listener.ErrorOccured -= OnErrorOccured;
            listener.InformationReceived -= OnInformationReceived;

            listener.Dispose();
            listener = null;
        }
    }

    /// <summary>
    /// Data gets the key "InputType" from nameof; its value may be null once the listener is gone.
    /// ErrorOccured is raised only after the log call completes.
    /// </summary>
    private async void OnErrorOccured(object? sender, ExceptionEventArgs e)
    {
        e.Exception.Data.Add(nameof(listener.InputType), listener?.InputType);
        e.Exception.Data.Add("Connected", IsConnected);
        await serviceLogger.LogErrorAsync(e.Exception);

        ErrorOccured?.Invoke(sender ?? this, new EventArgs<Exception>(e.Exception));
    }

    /// <summary>
    /// The raw message is written to the file before mapping, so it is recorded even if mapping
    /// throws.
    /// </summary>
    private async void OnInformationReceived(object? sender, OVM6EventArgs e)
    {
        await LogMessage(e.Information);

        var message = MapInformationToMessage(e.Information);
        MessageReceived?.Invoke(sender ?? this, new EventArgs<OnlineResultMessage>(message));
    }

    /// <summary>
    /// Each enum field becomes its name in Text plus one flag per listed value, so at most one flag
    /// is true and a value not listed leaves all false. The time string picks one of two parsing
    /// paths by its length.
    /// </summary>
    private OnlineResultMessage MapInformationToMessage(OVM6Information information)
    {
        OnlineResultMessage result = new();

        // Message 1
        result.MessageType.Text = information.Message1.MessageType.ToString();
        result.MessageType.IsCurrentResults = information.Message1.MessageType == MessageType.CurrentResults;
        result.MessageType.IsCurrentResultsBackup = information.Message1.MessageType == MessageType.CurrentResultsBackup;
        result.MessageType.IsOfficialEnd = information.Message1.MessageType == MessageType.OfficialEnd;
        result.MessageType.IsOnline = information.Message1.MessageType == MessageType.Online;
        result.MessageType.IsPreviousResults = information.Message1.MessageType == MessageType.PreviousResults;
        result.MessageType.IsPreviousResultsBackup = information.Message1.MessageType == MessageType.PreviousResultsBackup;
        result.MessageType.IsReady = information.Message1.MessageType == MessageType.Ready;

        result.KindOfTime.Text = information.Message1.KindOfTime.ToString();
        result.KindOfTime.IsFinish = information.Message1.KindOfTime == KindOfTime.Finish;
        result.KindOfTime.IsReactionTime = information.Message1.KindOfTime == KindOfTime.ReactionTime;
        result.KindOfTime.IsSplitTime = information.Message1.KindOfTime == KindOfTime.SplitTime;
        result.KindOfTime.IsStart = information.Message1.KindOfTime == KindOfTime.Start;
        result.KindOfTime.IsTakeOverTime = information.Message1.KindOfTime == KindOfTime.TakeOverTime;

        result.TimeType.Text = information.Message1.TimeType.ToString();
        result.TimeType.IsCorrectedTime = information.Message1.TimeType == TimeType.CorrectedTime;
        result.TimeType.IsDeletedTime = information.Message1.TimeType == TimeType.DeletedTime;
        result.TimeType.IsFalseRelayStart = information.Message1.TimeType == TimeType.FalseRelayStart;
        result.TimeType.IsInsertedTime = information.Message1.TimeType == TimeType.InsertedTime;
        result.TimeType.IsManualTime = information.Message1.TimeType == TimeType.ManualTime;
        result.TimeType.IsMissingTime = information.Message1.TimeType == TimeType.MissingTime;
        result.TimeType.IsPlatformAfterTouchpadTimeMinus = information.Message1.TimeType == TimeType.PlatformAfterTouchpadTimeMinus;
        result.TimeType.IsPlatformArterTouchpadTimePlus = information.Message1.TimeType == TimeType.PlatformArterTouchpadTimePlus;
        result.TimeType.IsPushButtonTimeMissing = information.Message1.TimeType == TimeType.PushButtonTimeMissing;

        result.EventNumber = information.Message1.EventNumber;
        result.HeatNumber = information.Message1.HeatNumber;
        result.LapNumber = information.Message1.LapNumber;
        result.Rank = information.Message1.Rank;


        // Message 2
        result.CurrentLap = information.Message2.CurrentLap;
        result.Lane = information.Message2.Lane;
  

        // Trim keeps null as null, which later sends the else branch an empty string.
        string? time = information.Message2.Time?.Trim();

        // Remove trailing 'M' if present
        if (time?.EndsWith("M", StringComparison.OrdinalIgnoreCase) == true)
        {
            // TrimEnd strips every trailing M or m, so "1:02.34M" becomes "1:02.34".
            time = time.TrimEnd('M', 'm');
        }

        // An 11-character time is read as hh?mm?ss?ff with separators at positions 2, 5 and 8. For
        // "01:02:03.45" this gives 1 h, 2 min, 3 s, and "45" plus '0' gives 450 ms. A part that
        // fails to parse counts as 0.
        if (time?.Length == 11)
        {
            string hours = time.Substring(0, 2);
            string minutes = time.Substring(3, 2);
            string seconds = time.Substring(6, 2);
            string milliseconds = time.Substring(9, 2) + '0';

            Int32.TryParse(hours, out var h);
            Int32.TryParse(minutes, out var m);
            Int32.TryParse(seconds, out var s);
            Int32.TryParse(milliseconds, out var ms);

            result.TimeSpan = new TimeSpan(0, h, m, s, ms);
        }
        else
        {
            // Every other length, including empty, is handed to TimePeriod.
            TimePeriod timePeriod = new TimePeriod(time ?? string.Empty);
            // Shorter times carry only minutes, seconds and hundredths; hundredths times 10 give
            // milliseconds, so 7 tenths (70 hundredths) is 700 ms.
            result.TimeSpan = new TimeSpan(0, 0, timePeriod.Minutes, timePeriod.Seconds, timePeriod.Hundredths * 10);
        }       

        return result;
    }

    /// <summary>
    /// Write failures are sent to the service logger instead of being thrown. The await is kept
    /// outside the lock because C# does not allow await inside a lock.
    /// </summary>
    private async Task LogMessage(OVM6Information information)
    {
        if (!LogMessages)
            return;

        try
        {
            lock (fileLock)
            {
                // Disposing the writer at the end of the lock flushes the line before the next
                // message can write.
                using var stream = GetLogStream();
                string logItem = GetLogItem(information);
                stream.WriteLine(logItem);
            }
        }
        catch (Exception ex)
        {
            await serviceLogger.LogErrorAsync(ex);
        }
    }

    private StreamWriter GetLogStream()
    {
        Directory.CreateDirectory(logsPath);

        string inputType = listener?.InputType.ToString() ?? "NULL";
        // Each input type gets its own file per day, named with "NULL" when no listener exists and
        // today's date in yyyy-MM-dd format.
        string logFile = Path.Combine(logsPath, $"Logs_{inputType}_{DateTime.Today:yyyy-MM-dd}.csv");

        // The header row is written only when the file is new. Its final Environment.NewLine
        // element makes the first record start on its own line.
        if (!File.Exists(logFile))
        {
            string[] headers = ["Time", "MessageType", "KindOfTime", "TimeType", "LapNumber",
                    "EventNumber", "HeatNumber", "Lane", "Rank", "UsedLanes", "CurrentLap", "Time", Environment.NewLine];
            File.WriteAllText(logFile, string.Join(";", headers), System.Text.Encoding.UTF8);
        }

        return new StreamWriter(logFile, append: true, encoding: System.Text.Encoding.UTF8);
    }

    private string GetLogItem(OVM6Information information)
    {
        // Column order matches the header. Only active lanes are listed, joined by '|', so active
        // lanes 3 and 5 give "3|5". The first column is local time to hundredths of a second.
        string[] items = [
            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ff"),
            information.Message1.MessageType.ToString(),
            information.Message1.KindOfTime.ToString(),
            information.Message1.TimeType.ToString(),
            information.Message1.LapNumber.ToString(),
            information.Message1.EventNumber.ToString(),
            information.Message1.HeatNumber.ToString(),
            information.Message2.Lane.ToString(),
            information.Message1.Rank.ToString(),
            string.Join('|', information.Message1.UsedLanes.Where(l => l.IsActive).Select(l => l.LaneNumber)),
            information.Message2.CurrentLap.ToString(),
            information.Message2.Time];

        return string.Join(';', items);
    }
}
