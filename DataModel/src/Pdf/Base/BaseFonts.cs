/*
 * Creates the report fonts once, in a static constructor that runs on first use of the class. It
 * registers the system font folder, switches to Liberation Sans when Arial isn't found, and builds
 * every font in the Cp1250 encoding. GetFont makes a font on request and falls back to Times-Roman
 * when the family can't be resolved.
 */
using iTextSharp.text;
using System;

namespace DataModel.Pdf.Base
{
    public static class BaseFonts
    {
        public static Font PageTitleFont { get; }

        public static Font TextFont { get; }
        public static Font TextBoldFont { get; }

        public static Font SmallFont { get; }
        public static Font SmallBoldFont { get; }
        
        static BaseFonts()
        {
            FontFactory.RegisterDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
            var fontFamily = "Arial";
            if (!FontFactory.IsRegistered(fontFamily))
            {
                // Without the Windows fonts (as on Linux), Liberation Sans, metric-compatible with
                // Arial, stands in.
                FontFactory.RegisterDirectory("/usr/share/fonts/truetype/liberation");
                fontFamily = "Liberation Sans";
            }
            var encoding = "Cp1250";

            // Sizes are 15 pt bold for titles, 9 pt for body text and 7 pt for small text, each in
            // normal and bold.
            PageTitleFont = FontFactory.GetFont(fontFamily, encoding, 15f, Font.BOLD);
            TextFont = FontFactory.GetFont(fontFamily, encoding, 9f, Font.NORMAL);
            TextBoldFont = FontFactory.GetFont(fontFamily, encoding, 9f, Font.BOLD);

            SmallFont = FontFactory.GetFont(fontFamily, encoding, 7f, Font.NORMAL);
            SmallBoldFont = FontFactory.GetFont(fontFamily, encoding, 7f, Font.BOLD);
        }

        public static Font GetFont(string fontFamily, float fontSize, int fontStyle, int fontColor)
        {
            var font = FontFactory.GetFont(fontFamily, "Cp1250", true, fontSize, fontStyle, new BaseColor(fontColor));
            // An unresolved family comes back without a BaseFont. The fallback keeps the size and
            // colour but always uses normal style.
            if (font.BaseFont == null)
            {
                font = FontFactory.GetFont("Times-Roman", "Cp1250", true, fontSize, Font.NORMAL, new BaseColor(fontColor));
            }
            return font;
        }
    }
}
