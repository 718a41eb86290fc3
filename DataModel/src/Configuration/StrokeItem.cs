/*
 * Describes one stroke by Name, ShortName, CstvShortName and StrokeType under the contract name
 * Stroke; ToString returns Name, so a null Name gives null.
 */
using System;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [DataContract(Name="Stroke")]
    public class StrokeItem
    {
        [DataMember(Order = 1)]public String Name { get; set; }
        [DataMember(Order = 2)]public String ShortName { get; set; }
        [DataMember(Order = 3)]public String CstvShortName { get; set; }
        [DataMember(Order = 4)]public StrokeType StrokeType { get; set; }
        public override string ToString()
        {
            return Name;
        }
    }
}
