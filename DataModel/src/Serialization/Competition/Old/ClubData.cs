/*
 * Holds one club in the older competition layout: its contact details, web identifier, region,
 * entry fee and the competitors nested inside the club element. No member is required, so any of
 * them may be absent from the XML.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "Club", Namespace = "")]
    public class ClubData
    {
        [DataMember(Name = "Id", Order = 1)]
        public long Id { get; set; }
        /// <summary>
        /// The empty-string defaults apply only to objects made in code. DataContractSerializer
        /// does not run initializers, so a string element missing from the XML leaves its property
        /// null after loading.
        /// </summary>
        [DataMember(Name = "ShortName", Order = 2)]
        public string ShortName { get; set; } = string.Empty;
        [DataMember(Name = "Name", Order = 3)]
        public string Name { get; set; } = string.Empty;
        [DataMember(Name = "Address", Order = 4)]
        public string Address { get; set; } = string.Empty;
        [DataMember(Name = "Phone", Order = 5)]
        public string Phone { get; set; } = string.Empty;
        [DataMember(Name = "Email", Order = 6)]
        public string Email { get; set; } = string.Empty;
        [DataMember(Name = "WebUrl", Order = 7)]
        public string WebUrl { get; set; } = string.Empty;
        [DataMember(Name = "Contact", Order = 8)]
        public string Contact { get; set; } = string.Empty;
        [DataMember(Name = "Country", Order = 9)]
        public string Country { get; set; } = string.Empty;
        [DataMember(Name = "WebId", Order = 10)]
        public int WebId { get; set; }
        [DataMember(Name = "Region", Order = 11)]
        public string Region { get; set; } = string.Empty;
        [DataMember(Name = "EntryFee", Order = 12)]
        public int EntryFee { get; set; }
        /// <summary>
        /// Competitors are stored inside their club element, not in a separate list.
        /// </summary>
        [DataMember(Name = "Competitors", Order = 13)]
        public List<CompetitorData> Competitors { get; set; } = new List<CompetitorData>();

        /// <summary>
        /// This hook runs after the members are read. It turns a missing Competitors element into
        /// an empty list, so code reading a loaded club can enumerate Competitors without a null
        /// check.
        /// </summary>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            if (Competitors == null)
            {
                Competitors = new List<CompetitorData>();
            }
        }
    }
}
