/*
 * Describes one records table under the contract name Records: an Id, names, pool length, a Print
 * flag, separate record lists for men, women and mix, optional AgeFrom and AgeTo, and a
 * CheckRecordBroken flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [DataContract(Name = "Records")]
    public class RecordsTableItem
    {
        [DataMember(Order = 1)]
        public long Id { get; set; }
        [DataMember(Order = 2)]
        public String Name { get; set; }
        [DataMember(Order = 3)]
        public String ShortName { get; set; }
        [DataMember(Order = 4)]
        public int PoolLength { get; set; }
        [DataMember(Order = 5)]
        public bool Print { get; set; }
        /// <summary>
        /// These three lists may be null, for example when never set; RecordsList.Initialize
        /// replaces null ones with empty lists.
        /// </summary>
        [DataMember(Order = 6)]
        public List<RecordItem> MenRecords { get; set; }
        [DataMember(Order = 7)]
        public List<RecordItem> WomenRecords { get; set; }
        [DataMember(Order = 8)]
        public List<RecordItem> MixRecords { get; set; }
        /// <summary>
        /// Nullable, so an unset bound is null rather than 0.
        /// </summary>
        [DataMember(Order = 9, IsRequired = false)]
        public int? AgeFrom { get; set; }
        [DataMember(Order = 10, IsRequired = false)]
        public int? AgeTo { get; set; }
        [DataMember(Order = 11, IsRequired = false)]
        public bool CheckRecordBroken { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
