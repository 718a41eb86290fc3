/*
 * Stores one session of the older competition file as ordered XML elements. The date and the
 * warm-up and start times are text, with DateValue and the Time properties parsing them on read
 * and formatting them on write. The session's events are nested as a list that OnDeserialized
 * ensures is present after loading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    /// <summary>
    /// One session with its events nested inside. The date and times are stored as text and
    /// parsed on each read.
    /// </summary>
    [DataContract(Name = "Session", Namespace = "")]
    public class SessionData
    {
        /// <summary>
        /// Both DateValue accessors use this pattern with the invariant culture, so the stored text
        /// does not depend on the machine's regional settings.
        /// </summary>
        private const string DateFormat = "dd.MM.yyyy";

        /// <summary>
        /// Loading fails when a session has no Id element.
        /// </summary>
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long Id { get; set; }

        [DataMember(Name = "SessionNumber", Order = 2)]
        public int SessionNumber { get; set; }

        [DataMember(Name = "Position", Order = 3)]
        public int Position { get; set; }

        [DataMember(Name = "Name", Order = 4)]
        public string Name { get; set; } = string.Empty;

        [DataMember(Name = "Date", Order = 5)]
        public string Date { get; set; } = string.Empty;

        [DataMember(Name = "WarmUpBegin", Order = 6)]
        public string WarmUpBegin { get; set; } = string.Empty;

        [DataMember(Name = "WarmUpEnd", Order = 7)]
        public string WarmUpEnd { get; set; } = string.Empty;

        [DataMember(Name = "SessionBegin", Order = 8)]
        public string SessionBegin { get; set; } = string.Empty;

        [DataMember(Name = "Note", Order = 9)]
        public string Note { get; set; } = string.Empty;

        [DataMember(Name = "Events", Order = 10)]
        public List<EventData> Events { get; set; } = new List<EventData>();

        [IgnoreDataMember]
        public DateTime DateValue
        {
            // Text that does not match the pattern exactly, including the empty default, makes
            // ParseExact throw a FormatException.
            get { return DateTime.ParseExact(this.Date, DateFormat, CultureInfo.InvariantCulture); }
            set { this.Date = value.ToString(DateFormat, CultureInfo.InvariantCulture); }
        }

        [IgnoreDataMember]
        public Time WarmUpBeginValue
        {
            // A new Time is built from the text on each read; to change the stored time, assign
            // the property.
            get { return new Time(this.WarmUpBegin); }
            set { this.WarmUpBegin = value.ToString(); }
        }

        [IgnoreDataMember]
        public Time WarmUpEndValue
        {
            get { return new Time(this.WarmUpEnd); }
            set { this.WarmUpEnd = value.ToString(); }
        }

        [IgnoreDataMember]
        public Time SessionBeginValue
        {
            get { return new Time(this.SessionBegin); }
            set { this.SessionBegin = value.ToString(); }
        }

        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            // Only the list is restored; text fields missing from the file stay null.
            if (this.Events is null) this.Events = new List<EventData>();
        }
    }
}
