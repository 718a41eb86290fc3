/*
 * Holds one text block on the diploma: its text, an optional date format, a category, alignment,
 * position, size, font and opacity. The X and Y elements are read into Left and Top, and the
 * contract name PrintImage is also used by the image classes. Members are read in the stated
 * Order.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Diploma.Old
{
    [DataContract(Name = "PrintImage", Namespace = "")]
    public class PrintText
    {
        [DataMember(Name = "Text", Order = 1)]
        public string Text { get; set; }
        [DataMember(Name = "DateTimeFormat", Order = 2)]
        public string DateTimeFormat { get; set; }
        [DataMember(Name = "Category", Order = 3)]
        public PrintCategory Category { get; set; }
        [DataMember(Name = "Align", Order = 4)]
        public Align Align { get; set; }
        [DataMember(Name = "X", Order = 5)]
        public double Left { get; set; }
        [DataMember(Name = "Y", Order = 6)]
        public double Top { get; set; }
        [DataMember(Name = "Width", Order = 7)]
        public double Width { get; set; }
        [DataMember(Name = "Height", Order = 8)]
        public double Height { get; set; }
        [DataMember(Name = "FontFamily", Order = 9)]
        public string FontFamily { get; set; }
        [DataMember(Name = "FontSize", Order = 10)]
        public double FontSize { get; set; }
        [DataMember(Name = "FontStyle", Order = 11)]
        public string FontStyle { get; set; }
        [DataMember(Name = "FontColor", Order = 12)]
        public int FontColor { get; set; }
        [DataMember(Name = "Opacity", Order = 13)]
        public double Opacity { get; set; }

        /// <summary>
        /// This hook runs before the members are read, so a text block without an Opacity element
        /// stays fully opaque at 1.0. A present element overwrites that value.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext c)
        {
            Opacity = 1.0;
        }
    }
}
