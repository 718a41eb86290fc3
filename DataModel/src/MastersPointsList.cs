/*
 * Top-level collection of masters points tables, read from and written to an XML file with
 * DataContractSerializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;

namespace DataModel
{
    [CollectionDataContract]
    public class MastersPointsList : List<MastersPointsTable>
    {
        public static MastersPointsList Deserialize(string filePath)
        {
            DataContractSerializer dcs = new DataContractSerializer(typeof(MastersPointsList));

            // FileMode.Open throws if the file is missing; the using block closes the stream even
            // when reading fails.
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return (MastersPointsList)dcs.ReadObject(stream);
            }
        }

        public void Serialize(string filePath)
        {
            DataContractSerializer dcs = new DataContractSerializer(typeof(MastersPointsList));
            // FileMode.Create replaces any existing file at the path.
            using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                dcs.WriteObject(stream, this);
            }
        }
    }
}
