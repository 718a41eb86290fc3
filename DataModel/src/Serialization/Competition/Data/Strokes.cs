/*
 * Defines a stroke by full, short and one-character names plus a StrokeType value; StrokeList
 * writes these as Strokes with one Stroke element each.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    [DataContract(Name = "Stroke", Namespace = "")]
    public class StrokeData
    {
        [DataMember(Name = "Name", IsRequired = true, Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Nothing enforces that OneCharShortName holds one character or that names are unique in
        /// the list.
        /// </summary>
        [DataMember(Name = "ShortName", IsRequired = true, Order = 2)]
        public string ShortName { get; set; }

        [DataMember(Name = "OneCharShortName", IsRequired = true, Order = 3)]
        public string OneCharShortName { get; set; }

        [DataMember(Name = "StrokeType", IsRequired = true, Order = 4)]
        public StrokeType StrokeType { get; set; }
    }

 
    [CollectionDataContract(Name = "Strokes", Namespace = "", ItemName = "Stroke")]
    public class StrokeList : List<StrokeData>
    {
    }

}
