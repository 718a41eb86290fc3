/*
 * Holds one category in the older competition XML layout, read by DataContractSerializer as a
 * Category element with no namespace. The first six members are required, so a document missing
 * any of them fails to load. The last three are optional.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "Category", Namespace = "")]
    public class CategoryData
    {
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long Id { get; set; }
        [DataMember(Name = "ShortName", Order = 2, IsRequired = true)]
        public string ShortName { get; set; }
        [DataMember(Name = "Name", Order = 3, IsRequired = true)]
        public string Name { get; set; }
        [DataMember(Name = "Gender", Order = 4, IsRequired = true)]
        public Gender Gender { get; set; }
        [DataMember(Name = "BornSince", Order = 5, IsRequired = true)]
        public int BornSince { get; set; }
        [DataMember(Name = "BornTo", Order = 6, IsRequired = true)]
        public int BornTo { get; set; }
        [DataMember(Name = "PrintByYears", Order = 7)]
        public bool PrintByYears { get; set; }
        /// <summary>
        /// DataContractSerializer does not run property initializers, so this empty default applies
        /// only to objects made in code. A loaded category without a Region element has null here.
        /// </summary>
        [DataMember(Name = "Region", Order = 8)]
        public string Region { get; set; } = string.Empty;
        [DataMember(Name = "ResultsSortType", Order = 9)]
        public ResultsSort ResultsSortType { get; set; }
    }
}
