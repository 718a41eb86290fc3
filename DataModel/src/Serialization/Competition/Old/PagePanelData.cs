/*
 * Describes one page region: its visibility, integer position and size, the images and texts
 * placed in it, and the paper size. The deserialization hook restores both lists and replaces an
 * Undefined paper size with A4.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "Main", Namespace = "")]
    public class PagePanelData
    {
        [DataMember(Name = "X", Order = 2)]
        public int X { get; set; }

        [DataMember(Name = "Y", Order = 3)]
        public int Y { get; set; }

        [DataMember(Name = "Width", Order = 4)]
        public int Width { get; set; }

        [DataMember(Name = "Height", Order = 5)]
        public int Height { get; set; }

        /// <summary>
        /// Order 1 makes Visible the first element written, even though it is declared after the
        /// geometry members.
        /// </summary>
        [DataMember(Name = "Visible", Order = 1)]
        public bool Visible { get; set; } = true;

        [DataMember(Name = "PrintImages", Order = 6)]
        public List<PrintImageData> PrintImages { get; set; } = new List<PrintImageData>();

        [DataMember(Name = "PrintTexts", Order = 7)]
        public List<PrintTextData> PrintTexts { get; set; } = new List<PrintTextData>();

        [DataMember(Name = "PaperSize", Order = 8)]
        public PaperSizeType PaperSize { get; set; } = PaperSizeType.A4;

        [OnDeserialized()]
        public void OnDeserialized(StreamingContext context)
        {
            // Initializers are skipped on deserialization, so absent list elements would otherwise
            // leave null lists.
            if (this.PrintImages is null) this.PrintImages = new List<PrintImageData>();
            if (this.PrintTexts is null) this.PrintTexts = new List<PrintTextData>();
            // A PaperSize read as Undefined becomes A4, the same value a panel created with new
            // starts with.
            if (this.PaperSize == PaperSizeType.Undefined) this.PaperSize = PaperSizeType.A4;
        }
    }
}
