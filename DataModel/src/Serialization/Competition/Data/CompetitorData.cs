/*
 * Data contract for one competitor in the serialized competition file. Elements are written in the
 * given Order, with no XML namespace. MapCompetitor turns it into a Competitor and resolves ClubId
 * against the clubs already mapped.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
	[DataContract(Name = "Competitor", Namespace = "")]
	public class CompetitorData
	{
		[DataMember(Name = "Id", IsRequired = true, Order = 1)]
		public long Id { get; set; }

		/// <summary>
		/// Resolved by MapCompetitor against the context's clubs.
		/// </summary>
		[DataMember(Name = "ClubId", IsRequired = true, Order = 2)]
		public long ClubId { get; set; }

		[DataMember(Name = "FirstName", IsRequired = true, Order = 3)]
		public string FirstName { get; set; }

		[DataMember(Name = "LastName", IsRequired = true, Order = 4)]
		public string LastName { get; set; }

		[DataMember(Name = "Gender", IsRequired = true, Order = 5)]
		public Gender Gender { get; set; }

		[DataMember(Name = "BirthYear", IsRequired = true, Order = 6)]
		public int BirthYear { get; set; }

		[DataMember(Name = "RegistrationId", IsRequired = true, Order = 7)]
		public string RegistrationId { get; set; }

		/// <summary>
		/// Optional, so a file without this element deserializes with false.
		/// </summary>
		[DataMember(Name = "Withdrawn", IsRequired = false, Order = 8)]
		public bool Withdrawn { get; set; }
	}
}
