/*
 * Owns a zip archive for its subclasses; Dispose releases it once and nulls the property, so
 * repeated Dispose calls do nothing but later archive use throws.
 */
using System;
using System.IO.Compression;

namespace SwimMeetManager.Core {
    public abstract class ZipBase : IDisposable {
        protected ZipBase(ZipArchive zipArchive) => this.ZipArchive = zipArchive;

        public void Dispose() {
            if (ZipArchive != null) {
                ZipArchive.Dispose();
                ZipArchive = null;
            }
        }

        protected ZipArchive ZipArchive { get; private set; }
    }
}
