/*
 * Holds an Id and an image string (element "Image") under the contract name "PrintImage". Both are
 * required when reading.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "PrintImage", Namespace = "")]
    public class MemoryImageData
    {
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long Id { get; set; }

        [DataMember(Name = "Image", Order = 2, IsRequired = true)]
        public string Base64Image { get; set; }
    }
}
