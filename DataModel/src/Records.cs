using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using System.IO;

namespace DataModel
{
    /// <summary>
    /// Reprezentuje soubor rekordů, může se jednat až o 3 tabulky.
    /// </summary>
    [DataContract]
    public class Records : IIdentity
    {
        /// <summary>
        /// Record lists start empty so the getters never hand out null from code.
        /// </summary>
        public Records()
        {
            this.Id = Guid.NewGuid().GetHashCode();
            this.MenRecords = new List<Record>();
            this.WomenRecords = new List<Record>();
            this.MixRecords = new List<Record>();
        }

        /// <summary>
        /// Members have no Order, so the serializer sorts them alphabetically in XML.
        /// </summary>
        [DataMember]
        public long Id { get; set; }

        /// <summary>
        /// Krátký název souboru rekordů.
        /// </summary>
        [DataMember]
        public string ShortName { get; set; }

        /// <summary>
        /// Jméno souboru rekordů.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Délka bazénu.
        /// </summary>
        [DataMember]
        public int PoolLength { get; set; }

        /// <summary>
        /// Tisknout v soupisce závodu.
        /// </summary>
        [DataMember]
        public bool Print { get; set; }

        /// <summary>
        /// Rekordy mužů.
        /// </summary>
        [DataMember]
        public List<Record> MenRecords { get; set; }

        /// <summary>
        /// Rekordy žen.
        /// </summary>
        [DataMember]
        public List<Record> WomenRecords { get; set; }

        /// <summary>
        /// Rekordy mixu.
        /// </summary>
        [DataMember]
        public List<Record> MixRecords { get; set; }

        /// <summary>
        /// Věk od kterého platí rekordy
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? AgeFrom { get; set; }

        /// <summary>
        /// Věk do kterého platí rekordy
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? AgeTo { get; set; }

        /// <summary>
        /// Kontrolovat překonání rekordu při zadání výsledků.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool CheckRecordBroken { get; set; }

        /// <summary>
        /// Vytvoří kopii rekordů.
        /// </summary>
        public Records CopyOf()
        {
            // Id is copied, so the copy compares as the same set by id.
            Records records = new Records();
            records.Id = this.Id;
            records.Name = this.Name;
            records.PoolLength = this.PoolLength;
            records.Print = this.Print;
            records.ShortName = this.ShortName;
            records.AgeFrom = this.AgeFrom;
            records.AgeTo = this.AgeTo;
            records.CheckRecordBroken = this.CheckRecordBroken;

            // Each record is copied, so edits to the copy leave the source intact.
            MenRecords.ForEach(r => records.MenRecords.Add(r.CopyOf()));
            WomenRecords.ForEach(r => records.WomenRecords.Add(r.CopyOf()));
            MixRecords.ForEach(r => records.MixRecords.Add(r.CopyOf()));

            return records;
        }

        /// <summary>
        /// Ulož rekordy do xml souboru.
        /// </summary>
        public void Serialize(string path)
        {
            // FileMode.Create overwrites any existing file.
            DataContractSerializer dcs = new DataContractSerializer(typeof(Records));
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                dcs.WriteObject(stream, this);
            }
        }

        /// <summary>
        /// Načti rekordy z xml souboru.
        /// </summary>
        public static Records Deserialize(string path)
        {
            DataContractSerializer dcs = new DataContractSerializer(typeof(Records));

            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // Deserialization skips constructors, so missing lists come back null and are
                // replaced here.
                Records records = (Records)dcs.ReadObject(stream);
                if (records.MenRecords == null)
                {
                    records.MenRecords = new List<Record>();
                }
                if (records.WomenRecords == null)
                {
                    records.WomenRecords = new List<Record>();
                }
                if (records.MixRecords == null)
                {
                    records.MixRecords = new List<Record>();
                }

                return records;
            }
        }

        /// <summary>
        /// Any gender other than Male or Female uses the mixed table.
        /// </summary>
        public List<Record> GetRecords(Event evt)
        {
            List<Record> records = evt.Gender == Gender.Male ? MenRecords :
                evt.Gender == Gender.Female ? WomenRecords : MixRecords;

            // Matches on stroke ShortName and distance Name, as the stored record strings are.
            return records.Where(r => r.Stroke == evt.Stroke.ShortName && r.Distance == evt.Distance.Name).ToList();
        }
    }
}
