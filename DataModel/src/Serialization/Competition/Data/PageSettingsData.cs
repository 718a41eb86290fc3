/*
 * Describes one printed page layout: a paper size, heights for a logo band and a foot band, and
 * separate image and text lists for the logo, foot and main areas. List items are written as
 * PrintImage or PrintText elements.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Data
{
    
    [DataContract(Name = "PageSettings", Namespace = "")]
    public class PageSettingsData
    {
        [DataMember(Name = "PaperSize", IsRequired = true, Order = 1)]
        public PaperSizeType PaperSize { get; set; }

        /// <summary>
        /// LogoHeight and FootHeight are whole numbers, unlike the double positions inside the
        /// image and text items.
        /// </summary>
        [DataMember(Name = "LogoHeight", IsRequired = true, Order = 2)]
        public int LogoHeight { get; set; }

        [DataMember(Name = "FootHeight", IsRequired = true, Order = 3)]
        public int FootHeight { get; set; }

        /// <summary>
        /// The six lists are required elements but may be null; the serializer then writes a nil
        /// element, which satisfies IsRequired on read.
        /// </summary>
        [DataMember(Name = "LogoImages", IsRequired = true, Order = 4)]
        public List<PrintImageData> LogoImages { get; set; }

        [DataMember(Name = "LogoTexts", IsRequired = true, Order = 5)]
        public List<PrintTextData> LogoTexts { get; set; }

        [DataMember(Name = "FootImages", IsRequired = true, Order = 6)]
        public List<PrintImageData> FootImages { get; set; }

        [DataMember(Name = "FootTexts", IsRequired = true, Order = 7)]
        public List<PrintTextData> FootTexts { get; set; }

        [DataMember(Name = "MainImages", IsRequired = true, Order = 8)]
        public List<PrintImageData> MainImages { get; set; }

        [DataMember(Name = "MainTexts", IsRequired = true, Order = 9)]
        public List<PrintTextData> MainTexts { get; set; }

        /// <summary>
        /// Name and IsDiploma are optional, so a file without them reads with Name null and
        /// IsDiploma false.
        /// </summary>
        [DataMember(Name = "Name", IsRequired = false, Order = 10)]
        public string Name { get; set; }

        [DataMember(Name = "IsDiploma", IsRequired = false, Order = 11)]
        public bool IsDiploma { get; set; }
    }

}
