/*
 * Serializes record tables as a RecordsList element with one Records child each.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [CollectionDataContract(Name="RecordsList", ItemName="Records")]
    public class RecordsList : List<RecordsTableItem>, IConfiguration
    {

        /// <summary>
        /// Gives every table non-null men, women and mix record lists and keeps lists already
        /// present; an empty RecordsList does nothing.
        /// </summary>
        public void Initialize()
        {
            foreach (RecordsTableItem val in this)
            {
                val.MenRecords = val.MenRecords ?? new List<RecordItem>();
                val.WomenRecords = val.WomenRecords ?? new List<RecordItem>();
                val.MixRecords = val.MixRecords ?? new List<RecordItem>();
            }
        }

        public void OnBeforeSerialization()
        {
        }
    }
}
