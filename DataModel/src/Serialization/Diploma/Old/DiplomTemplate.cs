/*
 * Describes a diploma template in the older XML layout: the images it uses, the content placed on
 * the page, and the paper size.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Diploma.Old
{
    [DataContract(Name = "DiplomTemplate", Namespace = "")]
    public class DiplomTemplate
    {
        [DataMember(Name = "PrintImages", Order = 1)]
        public List<PrintImage> PrintImages { get; set; }
        [DataMember(Name = "Main", Order = 2)]
        public DiplomaContent Content { get; set; }
        [DataMember(Name = "PaperSize", Order = 3)]
        public PaperSizeType PaperSize { get; set; }

        /// <summary>
        /// Name is excluded from the XML, so the serializer neither reads nor writes it.
        /// </summary>
        [IgnoreDataMember]
        public string Name { get; set; }

        /// <summary>
        /// This hook runs before the members are read. A4 remains when the XML has no PaperSize
        /// element, and a present element overwrites it.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext c)
        {
            PaperSize = PaperSizeType.A4;
        }
    }
}
