/*
 * Describes one session with its number, position, name, date, time strings and note; SessionList
 * serializes as Sessions with one Session element per item.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    
    [DataContract(Name = "Session", Namespace = "")]
    public class SessionData
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public long Id { get; set; }

        [DataMember(Name = "SessionNumber", IsRequired = true, Order = 2)]
        public int SessionNumber { get; set; }

        [DataMember(Name = "Position", IsRequired = true, Order = 3)]
        public int Position { get; set; }

        [DataMember(Name = "Name", IsRequired = true, Order = 4)]
        public string Name { get; set; }

        /// <summary>
        /// Date is a DateTime, while WarmUpBegin, WarmUpEnd and SessionBegin are strings, so the
        /// serializer does not tie those times to Date.
        /// </summary>
        [DataMember(Name = "Date", IsRequired = true, Order = 5)]
        public DateTime Date { get; set; }

        [DataMember(Name = "WarmUpBegin", IsRequired = true, Order = 6)]
        public string WarmUpBegin { get; set; }

        [DataMember(Name = "WarmUpEnd", IsRequired = true, Order = 7)]
        public string WarmUpEnd { get; set; }

        [DataMember(Name = "SessionBegin", IsRequired = true, Order = 8)]
        public string SessionBegin { get; set; }

        [DataMember(Name = "Note", IsRequired = true, Order = 9)]
        public string Note { get; set; }
        
        /// <summary>
        /// BlockName is optional and reads as null when absent; a new instance also leaves it null.
        /// </summary>
        [DataMember(Name = "BlockName", IsRequired = false, Order = 10)]
        public string BlockName { get; set; }    
    }
 
    [CollectionDataContract(Name = "Sessions", Namespace = "", ItemName = "Session")]
    public class SessionList : List<SessionData>
    {
    }

}
