/*
 * A named, versioned masters points table holding its base times for each event. The DataMember
 * Order values fix the element order in the serialised XML.
 */
using System;
using System.Runtime.Serialization;

namespace DataModel
{
    [DataContract]
    public class MastersPointsTable
    {
        /// <summary>
        /// Used for new instances so EventTimes starts non-null. DataContractSerializer does not
        /// run constructors, so deserialised tables get EventTimes from the data.
        /// </summary>
        public MastersPointsTable()
        {
            this.EventTimes = new MastersPointsEvents();
        }

        public MastersPointsTable(string pointName, int version)
        {
            this.EventTimes = new MastersPointsEvents();
            this.PointsName = pointName;
            this.Version = version;
        }

        [DataMember(Order = 1)]
        public string PointsName { get; private set; }

        [DataMember(Order = 2)]
        public int Version { get; private set; }

        [DataMember(Order = 3)]
        public MastersPointsEvents EventTimes { get; private set; }

        public override string ToString()
        {
            return $"{PointsName}";
        }
    }
}
