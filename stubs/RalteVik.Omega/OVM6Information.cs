// Device stand-in for the RalteVik.Omega library (see SerialPortListener.cs): the messages read
// from the timing console, their event arguments and enums.
namespace RalteVik.Omega;

/// <summary>
/// The protocol the caller chose for the console; the stand-in reads one line format for both.
/// </summary>
public enum InputType
{
    RALTEVIK,
    ALGE
}

public enum MessageType
{
    Online,
    Ready,
    PreviousResults,
    PreviousResultsBackup,
    CurrentResults,
    CurrentResultsBackup,
    OfficialEnd
}

public enum KindOfTime
{
    Start,
    SplitTime,
    Finish,
    TakeOverTime,
    ReactionTime
}

public enum TimeType
{
    /// <summary>
    /// A time with none of the marks below.
    /// </summary>
    Normal,
    CorrectedTime,
    DeletedTime,
    FalseRelayStart,
    InsertedTime,
    ManualTime,
    MissingTime,
    PushButtonTimeMissing,
    PlatformArterTouchpadTimePlus,
    PlatformAfterTouchpadTimeMinus
}

/// <summary>
/// One message of the console: what happened in which event, heat and lap, and the lane's time.
/// </summary>
public class OVM6Information
{
    public OVM6Information(OVM6Message1 message1, OVM6Message2 message2)
    {
        Message1 = message1;
        Message2 = message2;
    }

    public OVM6Message1 Message1 { get; }

    public OVM6Message2 Message2 { get; }
}

public class OVM6Message1
{
    public MessageType MessageType { get; set; }

    public KindOfTime KindOfTime { get; set; }

    public TimeType TimeType { get; set; }

    public int LapNumber { get; set; }

    public int EventNumber { get; set; }

    public int HeatNumber { get; set; }

    public int Rank { get; set; }

    public UsedLane[] UsedLanes { get; set; } = Array.Empty<UsedLane>();
}

public class OVM6Message2
{
    public int CurrentLap { get; set; }

    public int Lane { get; set; }

    public string Time { get; set; } = string.Empty;
}

public class UsedLane
{
    public UsedLane(int laneNumber, bool isActive)
    {
        LaneNumber = laneNumber;
        IsActive = isActive;
    }

    public int LaneNumber { get; }

    public bool IsActive { get; }
}

public class OVM6EventArgs : EventArgs
{
    public OVM6EventArgs(OVM6Information information)
    {
        Information = information;
    }

    public OVM6Information Information { get; }
}

public class ExceptionEventArgs : EventArgs
{
    public ExceptionEventArgs(Exception exception)
    {
        Exception = exception;
    }

    public Exception Exception { get; }
}
