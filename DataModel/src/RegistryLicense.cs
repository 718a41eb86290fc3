/*
 * License data serialized as a data contract with explicit member names: an Id, a user name and a
 * validity range.
 */
using System;
using System.Runtime.Serialization;

namespace DataModel
{
    [DataContract]
    public class RegistryLicense
    {
        [DataMember(Name = "Id")]
        public string Id { get; set; }

        [DataMember(Name = "UserName")]
        public string UserName { get; set; }

        [DataMember(Name = "ValidFrom")]
        public DateTime ValidFrom { get; set; }

        [DataMember(Name = "ValidTo")]
        public DateTime ValidTo { get; set; }
    }
}
