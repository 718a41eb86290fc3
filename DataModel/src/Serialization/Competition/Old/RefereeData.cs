/*
 * Stores one referee with a required Id and four text fields: function, name, qualification and
 * club. Each field defaults to an empty string when the object is created with new.
 */
using System.Runtime.Serialization;


namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "Referee", Namespace = "")]
    public class RefereeData
    {
        [DataMember(Name = "Id", Order = 1, IsRequired = true)]
        public long Id { get; set; }

        [DataMember(Name = "Function", Order = 2)]
        public string Function { get; set; } = string.Empty;

        [DataMember(Name = "Name", Order = 3)]
        public string Name { get; set; } = string.Empty;

        [DataMember(Name = "Qualification", Order = 4)]
        public string Qualification { get; set; } = string.Empty;

        /// <summary>
        /// IsRequired = false is the default setting, so a missing Club element is accepted. On
        /// reading, the club then stays unset instead of empty.
        /// </summary>
        [DataMember(Name = "Club", Order = 5, IsRequired = false)]
        public string Club { get; set; } = string.Empty;
    }
}
