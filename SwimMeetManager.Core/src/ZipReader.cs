/*
 * Reads an existing zip file: entries can be checked for, copied out as bytes, opened as a stream,
 * or deserialized with DataContractSerializer. The file stays open from construction until
 * Dispose.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;

namespace SwimMeetManager.Core {
    public class ZipReader : ZipBase {
        #region Constructors

        public ZipReader(string filePath) : base(ZipFile.OpenRead(filePath)) {}

        #endregion

        #region Propeties

        public int EntriesCount => ZipArchive.Entries.Count;

        #endregion

        /// <summary>
        /// The caller owns the returned stream and should dispose it before the reader; "first"
        /// means the first entry in the archive's listing.
        /// </summary>
        public Stream GetFirstEntryStream() => this.GetFirstEntry().Open();

        public T DeserializeEntry<T>(string entryName) {
            var entry = this.ZipArchive.GetEntry(entryName);
            if (entry == null) {
                // A missing entry throws here, whereas GetEntryData returns null in the same case.
                throw new ApplicationException($"Záznam {entryName} nenalezen.");
            }

            using (var stream = entry.Open()) {
                try {
                    var dcs = new DataContractSerializer(typeof(T));
                    return (T)dcs.ReadObject(stream);
                }
                catch (SerializationException ex) {
                    // Only SerializationException is wrapped with the entry name; other exceptions
                    // pass through unchanged.
                    throw new ApplicationException($"Nepodařilo se načíst záznam {entryName}", ex);
                }
            }
        }

        public bool HasEntry(string name) => ZipArchive.GetEntry(name) != null;

        public byte[] GetEntryData(string name) {
            var entry = ZipArchive.GetEntry(name);

            if (entry == null) {
                return null;
            }

            using (var s = entry.Open()) {
                using (var ms = new MemoryStream()) {
                    s.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }

        private ZipArchiveEntry GetFirstEntry() {
            if (ZipArchive.Entries.Count == 0) {
                throw new Exception("Zip file is empty.");
            }

            return ZipArchive.Entries.First();
        }
    }
}
