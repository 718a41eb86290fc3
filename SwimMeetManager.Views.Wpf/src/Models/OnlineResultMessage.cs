/*
 * Data objects for one timing result message. A message holds counters for event, heat, lane, lap
 * and rank, the measured time, and three groups of flags describing the message kind, the kind of
 * time and its status. Each flag group carries its own Text alongside its booleans.
 */
using SwimMeetManager.Views.Wpf.Enums;
using System;

namespace SwimMeetManager.Views.Wpf.Models
{
    public class OnlineResultMessage
    {
        public int LapNumber { get; set; }

        public int EventNumber { get; set; }

        public int HeatNumber { get; set; }

        public int Rank { get; set; }

        public int Lane { get; set; }

        public int CurrentLap { get; set; }

        /// <summary>
        /// Formats as minutes, seconds and hundredths; for example, a TimeSpan of 00:01:05.237
        /// gives 01:05,23. The separator before the hundredths is a comma, unlike the colon
        /// SwimTime uses, and hours are dropped.
        /// </summary>
        public string Time => string.Format("{0:D2}:{1:D2},{2:D2}", TimeSpan.Minutes, TimeSpan.Seconds, TimeSpan.Milliseconds / 10);
        public TimeSpan TimeSpan { get; set; }

        /// <summary>
        /// The three flag groups are get-only and created together with the message, so they are
        /// never null; callers set their members rather than replacing them.
        /// </summary>
        public MessageType MessageType { get; } = new MessageType();

        public KindOfTime KindOfTime { get; } = new KindOfTime();

        public TimeType TimeType { get; } = new TimeType();
    }
    
    public class MessageType
    {
        public string Text { get; set; }

        public bool IsOnline { get; set; }

        public bool IsReady { get; set; }

        public bool IsPreviousResults { get; set; }

        public bool IsPreviousResultsBackup { get; set; }

        public bool IsCurrentResults { get; set; }

        public bool IsCurrentResultsBackup { get; set; }

        public bool IsOfficialEnd { get; set; }
    }

    public class KindOfTime
    {
        public string Text { get; set; }

        public bool IsStart { get; set; }

        public bool IsSplitTime { get; set; }

        public bool IsFinish { get; set; }

        public bool IsTakeOverTime { get; set; }

        public bool IsReactionTime { get; set; }
    }

    public class TimeType
    {
        public string Text { get; set; }

        public bool IsCorrectedTime { get; set; }

        public bool IsDeletedTime {get; set;}

        public bool IsFalseRelayStart {get; set;}

        public bool IsInsertedTime {get; set;}

        public bool IsManualTime {get; set;}

        public bool IsMissingTime {get; set;}

        public bool IsPushButtonTimeMissing {get; set;}

        public bool IsPlatformArterTouchpadTimePlus {get; set;}

        public bool IsPlatformAfterTouchpadTimeMinus {get; set;}
    }
}
