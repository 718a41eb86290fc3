/*
 * Places one piece of text on a printed page with its category, alignment, box and font, all as
 * required members of a PrintText element.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    [DataContract(Name = "PrintText", Namespace = "")]
    public class PrintTextData
    {
        [DataMember(Name = "Text", IsRequired = true, Order = 1)]
        public string Text { get; set; }

        /// <summary>
        /// DateTimeFormat is kept as a plain string alongside Text; nothing here checks that it is
        /// a valid format.
        /// </summary>
        [DataMember(Name = "DateTimeFormat", IsRequired = true, Order = 2)]
        public string DateTimeFormat { get; set; }

        [DataMember(Name = "Category", IsRequired = true, Order = 3)]
        public PrintCategory Category { get; set; }

        [DataMember(Name = "Align", IsRequired = true, Order = 4)]
        public Align Align { get; set; }

        [DataMember(Name = "Left", IsRequired = true, Order = 5)]
        public double Left { get; set; }

        [DataMember(Name = "Top", IsRequired = true, Order = 6)]
        public double Top { get; set; }

        [DataMember(Name = "Width", IsRequired = true, Order = 7)]
        public double Width { get; set; }

        [DataMember(Name = "Height", IsRequired = true, Order = 8)]
        public double Height { get; set; }

        /// <summary>
        /// Font family, style and weight are strings and FontSize a double, so values are carried
        /// as written without conversion here.
        /// </summary>
        [DataMember(Name = "FontFamily", IsRequired = true, Order = 9)]
        public string FontFamily { get; set; }

        [DataMember(Name = "FontSize", IsRequired = true, Order = 10)]
        public double FontSize { get; set; }

        [DataMember(Name = "FontStyle", IsRequired = true, Order = 11)]
        public string FontStyle { get; set; }

        [DataMember(Name = "FontWeight", IsRequired = true, Order = 12)]
        public string FontWeight { get; set; }

        /// <summary>
        /// FontColor is a single int; this class does no unpacking of it.
        /// </summary>
        [DataMember(Name = "FontColor", IsRequired = true, Order = 13)]
        public int FontColor { get; set; }
    }

}
