using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    /// <summary>
    /// Automatic export of the competition to an XML file after results change.
    /// </summary>
    [DataContract]
    public class AutoXmlExportSettings
    {
        [DataMember(Order = 1)]
        public bool Enabled { get; set; }

        [DataMember(Order = 2)]
        public string FilePath { get; set; }
    }
}
