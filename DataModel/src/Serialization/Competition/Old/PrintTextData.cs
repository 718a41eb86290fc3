/*
 * Describes one text block to print: its content, a DateTimeFormat string, category, alignment,
 * double position and size, and font settings. After reading, a zero width or height becomes NaN,
 * as in PrintImageData.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "PrintImage", Namespace = "")]
    public class PrintTextData
    {
        [DataMember(Name = "Text", Order = 1)]
        public string Text { get; set; } = string.Empty;

        [DataMember(Name = "DateTimeFormat", Order = 2)]
        public string DateTimeFormat { get; set; } = string.Empty;

        /// <summary>
        /// StaticText is the default only for objects created with new. An absent element reads as
        /// the enum's zero value.
        /// </summary>
        [DataMember(Name = "Category", Order = 3)]
        public PrintCategory Category { get; set; } = PrintCategory.StaticText;

        [DataMember(Name = "Align", Order = 4)]
        public Align Align { get; set; }

        /// <summary>
        /// Left and Top are stored under X and Y, the same element names PrintImageData uses.
        /// </summary>
        [DataMember(Name = "X", Order = 5)]
        public double Left { get; set; }

        [DataMember(Name = "Y", Order = 6)]
        public double Top { get; set; }

        [DataMember(Name = "Width", Order = 7)]
        public double Width { get; set; }

        [DataMember(Name = "Height", Order = 8)]
        public double Height { get; set; }

        [DataMember(Name = "FontFamily", Order = 9)]
        public string FontFamily { get; set; } = string.Empty;

        [DataMember(Name = "FontSize", Order = 10)]
        public double FontSize { get; set; }

        [DataMember(Name = "FontStyle", Order = 11)]
        public string FontStyle { get; set; } = string.Empty;

        [DataMember(Name = "FontColor", Order = 12)]
        public int FontColor { get; set; }

        [OnDeserialized()]
        public void OnDeserialized(StreamingContext context)
        {
            // Only an exact 0 becomes NaN, and the NaN is kept on the next save. Layout code
            // reading Width or Height must handle NaN as well as positive numbers.
            this.Width = (this.Width == 0) ? double.NaN : this.Width;
            this.Height = (this.Height == 0) ? double.NaN : this.Height;
        }
    }
}
