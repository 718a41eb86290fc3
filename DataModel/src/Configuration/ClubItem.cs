/*
 * Describes one club as a data contract named Club, so its serialized element is Club rather than
 * the class name, with members written in their Order sequence.
 */
using System;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [DataContract(Name = "Club")]
    public class ClubItem
    {
        [DataMember(Order = 1)]public int WebId { get; set; }
        [DataMember(Order = 2)]public String ShortName { get; set; }
        [DataMember(Order = 3)]public String Name { get; set; }

        [DataMember(Order = 4)]public String Person { get; set; }

        [DataMember(Order = 5)]public String Address { get; set; }

        [DataMember(Order = 6)]public String Phone { get; set; }

        [DataMember(Order = 7)]public String Email { get; set; }

        [DataMember(Order = 8)]public String WebUrl { get; set; }

        [DataMember(Order = 9)]public String Country { get; set; }

        [DataMember(Order = 10)] public string Region { get; set; }

        /// <summary>
        /// Joins short name and name with a hyphen, as in "SK - Swim Club"; a null part becomes
        /// empty text.
        /// </summary>
        public override string ToString()
        {
            return ShortName + " - " + Name;
        }
    }
}
