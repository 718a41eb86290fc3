/*
 * Creates a new zip file, replacing any existing one, and adds entries either from raw bytes or as
 * indented XML written by DataContractSerializer. Each entry is written in full and its stream
 * closed within one call, and the archive is only finalized on Dispose.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Xml;

namespace SwimMeetManager.Core {
    public class ZipWriter : ZipBase {
        #region Constructors

        public ZipWriter(string filePath) : base(CreateZipFile(filePath)) {}

        #endregion

        #region Methods

        public void CreateEntry(byte[] data, string fileName) {
            var entry = ZipArchive.CreateEntry(fileName, CompressionLevel.Optimal);
            using (var ms = new MemoryStream(data))
            using (var stream = entry.Open()) {
                ms.CopyTo(stream);
            }
        }

        public void CreateEntry<T>(T item, string fileName) {
            var entry = ZipArchive.CreateEntry(fileName, CompressionLevel.Optimal);
            using (var stream = entry.Open()) {
                SerializeObject(item, stream);
            }
        }

        private void SerializeObject<T>(T t, Stream stream) {
            var settings = new XmlWriterSettings { Indent = true, };

            using (var writer = XmlWriter.Create(stream, settings)) {
                // Uses the runtime type, so a subclass instance writes its own contract; a null
                // item throws here.
                var dcs = new DataContractSerializer(t.GetType());
                dcs.WriteObject(writer, t);
            }
        }

        #endregion

        #region Static members

        private static ZipArchive CreateZipFile(string filePath) {
            if (File.Exists(filePath)) {
                // Create mode opens the file with FileMode.CreateNew, which fails if the file
                // exists, so any old file is deleted first.
                File.Delete(filePath);
            }

            return ZipFile.Open(filePath, ZipArchiveMode.Create);
        }

        #endregion
    }
}
