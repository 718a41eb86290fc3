/*
 * Holds one stored record as a data contract: the event, the holder, the time and when and where
 * it was set. The Order values fix the order of the serialized elements, so a new member should
 * take the next free order rather than renumber the ones before it.
 */
using System;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    /// <summary>
    /// One stored record; stored as "Record". Time keeps the text of TimePeriod, e.g. "01:05,47".
    /// </summary>
    [DataContract(Name = "Record")]
    public class RecordItem
    {
        [DataMember(Order = 1)]
        public long Id { get; set; }
        [DataMember(Order = 2)]
        public String Distance { get; set; }
        [DataMember(Order = 3)]
        public String Stroke { get; set; }
        [DataMember(Order = 4)]
        public String FirstName { get; set; }
        [DataMember(Order = 5)]
        public String LastName { get; set; }
        [DataMember(Order = 6)]
        public int BirthYear { get; set; }
        [DataMember(Order = 7)]
        public String Club { get; set; }
        /// <summary>
        /// Plain text, so any string is stored and read back unchanged, without being parsed as a
        /// time.
        /// </summary>
        [DataMember(Order = 8)]
        public String Time { get; set; }
        [DataMember(Order = 9)]
        public int Year { get; set; }
        [DataMember(Order = 10)]
        public String Place { get; set; }
    }
}
