using System.Collections.Generic;

namespace DataModel
{
    public class PageSetting
    {
        public string Name { get; set; }

        public bool IsDiploma { get; set; }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Sizes below are in millimetres.
        /// </summary>
        public PaperSizeType PaperSize { get; set; } = PaperSizeType.A4;

        /// <summary>
        /// Výška loga, default 100 mm.
        /// </summary>
        public int LogoHeight { get; set; } = 100;

        /// <summary>
        /// Obrázky hlavičky.
        /// </summary>
        public List<PrintImage> LogoImages { get; } = new List<PrintImage>();

        /// <summary>
        /// Texty hlavičky.
        /// </summary>
        public List<PrintText> LogoTexts { get; } = new List<PrintText>();

        /// <summary>
        /// Výška patičky, default 100 mm.
        /// </summary>
        public int FootHeight { get; set; } = 100;

        /// <summary>
        /// Obrázky patičky.
        /// </summary>
        public List<PrintImage> FootImages { get; } = new List<PrintImage>();

        /// <summary>
        /// Texty patičky.
        /// </summary>
        public List<PrintText> FootTexts { get; } = new List<PrintText>();

        /// <summary>
        /// Obrázky na stránce.
        /// </summary>
        public List<PrintImage> MainImages { get; } = new List<PrintImage>();

        /// <summary>
        /// Texty na stránce.
        /// </summary>
        public List<PrintText> MainTexts { get; } = new List<PrintText>();
    }
}
