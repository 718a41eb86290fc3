/*
 * Holds the diploma's page content, read from the element named Main, as lists of image placements
 * and text blocks.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Diploma.Old
{
    [DataContract(Name = "Main", Namespace = "")]
    public class DiplomaContent
    {
        [DataMember(Name = "PrintImages", Order = 1)]
        public List<PrintImageReference> PrintImages { get; set; }
        [DataMember(Name = "PrintTexts", Order = 2)]
        public List<PrintText> PrintTexts { get; set; }
    }
}
