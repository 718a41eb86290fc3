/*
 * Holds the data contract for one competitor in the V2 file, with the entries nested under it. The
 * members are required or optional and written in a set order. After deserialization, a missing
 * Entries collection is replaced with an empty list, because DataContractSerializer does not run
 * constructors or field initializers.
 */
using System.Runtime.Serialization.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using DataModel.Extensions;
using SwimMeetManager.Core.Models;

namespace DataModel.Serialization.Competition.Old
{
    /// <summary>
    /// The contract name Competitor and the empty namespace set the element name and namespace the
    /// serializer expects in the file.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Name = nameof(Competitor), Namespace = "")]
    public class CompetitorData
    {
        /// <summary>
        /// IsRequired makes DataContractSerializer throw a SerializationException when the element
        /// is missing.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long Id { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "FirstName", Order = 2, IsRequired = true)]
        public string FirstName { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "LastName", Order = 3, IsRequired = true)]
        public string LastName { get; set; }

        /// <summary>
        /// This initializer does not run during deserialization, so a missing MiddleName stays null
        /// there.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "MiddleName", Order = 4)]
        public string MiddleName { get; set; } = string.Empty;

        [System.Runtime.Serialization.DataMember(Name = "Gender", Order = 5, IsRequired = true)]
        public Gender Gender { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "BirthYear", Order = 6, IsRequired = true)]
        public int BirthYear { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "RegistrationId", Order = 7)]
        public string RegistrationId { get; set; } = string.Empty;

        [System.Runtime.Serialization.DataMember(Name = "Entries", Order = 8)]
        public System.Collections.Generic.List<EntryData> Entries { get; set; } = new System.Collections.Generic.List<EntryData>();

        /// <summary>
        /// Runs after the members are filled; InitEntries enumerates Entries without a null check.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // Pokud v datech chybí kolekce Entries, vytvoří se prázdná
            if (Entries == null)
            {
                Entries = new System.Collections.Generic.List<EntryData>();
            }
        }
    }
}
