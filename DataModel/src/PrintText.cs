/*
 * A text element placed on a printed page, with font, colour, position in millimetres and
 * alignment; FormatedText yields the string to print. Text, date format and category can be set
 * only through the full constructor, while layout and style can change later.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace DataModel
{
    public class PrintText
    {
        public string Text { get; private set; }

        public string DateTimeFormat { get; private set; }

        public PrintCategory Category { get; private set; }

        public string FontFamily { get; set; }

        public double FontSize { get; set; }

        public string FontStyle { get; set; }

        public string FontWeight { get; set; }

        public int FontColor { get; set; }

        /// <summary>
        /// Šířka textu v mm.
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Výška textu v mm.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Vzdálenost od levého okraje v mm.
        /// </summary>
        public double Left { get; set; }

        /// <summary>
        /// Vzdálenost od horního okraje v mm.
        /// </summary>
        public double Top { get; set; }

        /// <summary>
        /// Opacita textu.
        /// </summary>
        public double Opacity { get; set; }

        /// <summary>
        /// Parametry pro formátování textu.
        /// </summary>
        public object[] Parameters { get; set; }

        /// <summary>
        /// Zarovnání textu ve výsledkové listině.
        /// </summary>
        public Align Align { get; set; }

        public string CompetitorsText { get; set; }

        public string FormatedText
        {
            get
            {
                string text = Text;
                // Any exception is swallowed and the unformatted Text is returned, for example
                // when a placeholder index exceeds the Parameters length.
                try
                {
                    // A non-empty CompetitorsText replaces Text entirely, and Parameters are then
                    // ignored.
                    if (!string.IsNullOrEmpty(CompetitorsText))
                    {
                        text = this.CompetitorsText;
                    }
                    else if (Parameters != null && Parameters.Length > 0)
                    { 
                        // Formats with the invariant culture. For example, Text "{0} m" with
                        // Parameters {50} gives "50 m".
                        text = string.Format(CultureInfo.InvariantCulture, this.Text, Parameters);
                    }
                }
                catch (Exception)
                {
                }

                return text;
            }
        }

        /// <summary>
        /// Leaves Text null, so FormatedText is null unless CompetitorsText is set.
        /// </summary>
        public PrintText()
        {
        }

        public PrintText(string text,
            string dateFormat,
            PrintCategory category,
            string fontFamily,
            double fontSize,
            string fontStyle,
            int fontColor)
        {
            this.Text = text;
            this.DateTimeFormat = dateFormat;
            this.Category = category;
            this.FontFamily = fontFamily;
            this.FontSize = fontSize;
            this.FontStyle = fontStyle;
            this.FontColor = fontColor;
        }

        public override string ToString()
        {
            return this.FormatedText;
        }
    }
}
