/*
 * Converts print page templates between the application's stored settings and the page-layout view
 * models shown in the print settings window, in both directions. SetPrintSettings builds one view
 * model per stored template, filling its header, main and footer canvases with image and text
 * items. It also loads the shared image list into the window. GetPrintSetings goes the other way:
 * it first rebuilds the caller's image list from the window's non-text images, then maps each view
 * model back to a template. Image items are dropped if their id is missing from that rebuilt list,
 * so the image list has to be filled before templates are mapped.
 */
using DataModel;
using RalteVik.PrintPageLayout;
using RalteVik.PrintPageLayout.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Align = DataModel.Align;
using FontStyle = System.Drawing.FontStyle;
using PageLayout = RalteVik.PrintPageLayout;
using PrintImage = DataModel.PrintImage;

namespace SwimMeetManager.Printing
{
    /// <summary>
    /// Provides extension methods for mapping print settings between the application's
    /// data models and the UI layer used by the <see cref="PrintSettingsWindow"/>.
    /// Includes conversion of print items, general window setup, and page template management.
    /// </summary>
    public static class PrintSettingsWindowExtensions
    {
        /// <summary>
        /// Maps DataModel.PrintSettings to UI view models and populates the PrintSettingsWindow.
        /// </summary>
        public static void SetPrintSettings(this PrintSettingsWindow window,
                                DataModel.PrintSettings settings, IdentityList<MemoryImage> imagesList)
        {
            // Each view model is added to window.PageTemplates before it is returned, so the
            // caller's diploma setup acts on a template the window already holds.
            PageControlViewModel GetPageLayoutViewModel(PageSetting page, string name)
            {
                PageControlViewModel vm = new();
                window.InitViewModel(vm);
                vm.Name = name;
                vm.IsDiploma = page.IsDiploma;
                SetPageSettings(page, vm.PageLayoutViewModel);
                window.PageTemplates.Add(vm);
                return vm;
            }

            // The stored images are copied into the page-layout library's own image type, keeping
            // each id with its bytes, so canvas items can refer to them by id.
            var images = new List<RalteVik.PrintPageLayout.ViewModels.PrintImage>();
            foreach (MemoryImage img in imagesList)
            {
                images.Add(new(img.Id, img.Image));
            }

            // Map each template to its own view model
            foreach (PageSetting t in settings.Templates)
            {
                PageControlViewModel pageViewModel = GetPageLayoutViewModel(t, t.Name);
                // For a diploma, header and footer heights are forced to zero after the stored
                // heights were applied, and the paper size is looked up from the template's stored
                // size.
                if (pageViewModel.IsDiploma)
                {
                    window.InitDiploma(pageViewModel);
                    pageViewModel.PageLayoutViewModel.HeaderHeight = 0;
                    pageViewModel.PageLayoutViewModel.FooterHeight = 0;
                    pageViewModel.PageLayoutViewModel.PaperSize = RalteVik.PrintPageLayout.Models.PaperSize.GetPaperSize(t.PaperSize);
                }
            }

            // Images are handed to the window only after every template has been built.
            window.InitImages(null);
            window.SetImages(images);
        }

        /// <summary>
        /// Retrieves the current print settings from the given PrintSettingsWindow instance.
        /// </summary>
        /// <param name="window">The window containing the print settings configuration.</param>
        /// <param name="imagesList">A list to populate with images used in the print settings.</param>
        /// <returns>A <see cref="PrintSettings"/> object containing all configured settings.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="imagesList"/> is null.</exception>
        public static PrintSettings GetPrintSetings(this PrintSettingsWindow window, IdentityList<MemoryImage> imagesList)
        {
            // The caller's list is cleared and refilled below, so a null list is rejected up front
            // rather than failing partway through.
            if (imagesList is null)
            {
                throw new ArgumentNullException(nameof(imagesList));
            }
            PrintSettings settings = new();

            // The caller's list is emptied and refilled with the window's current non-text images.
            // Template mapping below uses it as the set of valid image ids.
            imagesList.Clear();
            foreach (var printImage in window.Images.Where(img => !img.IsText))
            {
                // An image whose MemoryImage cannot be built is left out of the list without
                // raising an error, and any canvas item that refers to its id is then dropped by
                // ToPrintImage.
                try
                {
                    MemoryImage memoryImage = new(printImage.Id, printImage.Image);
                    imagesList.AddItem(memoryImage);
                }
                catch (Exception)
                {
                }
            }

            // Map each template view model back to a DataModel template
            settings.Templates.Clear();
            // Templates are rebuilt in the window's order, after imagesList is complete, because
            // ToPrintImage checks ids against it.
            foreach (PageControlViewModel vm in window.PageTemplates)
            {
                PageSetting template = MapToTemplate(vm, imagesList);
                settings.Templates.Add(template);
            }

            return settings;
        }

        /// <summary>
        /// Builds a stored template from one view model, sorting its canvas items by region (header
        /// to Logo, main to Main, footer to Foot) and by kind (image or text).
        /// </summary>
        private static PageSetting MapToTemplate(PageControlViewModel model, IdentityList<MemoryImage> imagesList)
        {
            // The header and footer heights are cast to int, which truncates any fraction, so for
            // example a footer of 40.7 is stored as 40.
            PageSetting template = new()
            {
                IsDiploma = model.IsDiploma,
                Name = model.Name,
                PaperSize = model.PageLayoutViewModel.PaperSize.Size,
                FootHeight = (int)model.PageLayoutViewModel.FooterHeight,
                LogoHeight = (int)model.PageLayoutViewModel.HeaderHeight
            };

            // Map images grouped by category
            template.FootImages.Clear();
            template.LogoImages.Clear();
            template.MainImages.Clear();

            // ToPrintImage returns null for an image whose id is unknown, and the
            // OfType<PrintImage> filter drops those nulls so only resolvable images reach the
            // template.
            template.FootImages.AddRange(
                model.PageLayoutViewModel.FooterItems.OfType<CanvasItemImage>()
                                                     .Select(x => ToPrintImage(x, imagesList))
                                                     .OfType<PrintImage>());
            template.LogoImages.AddRange(
                model.PageLayoutViewModel.HeaderItems.OfType<CanvasItemImage>()
                                                     .Select(x => ToPrintImage(x, imagesList))
                                                     .OfType<PrintImage>());
            template.MainImages.AddRange(
                model.PageLayoutViewModel.MainItems.OfType<CanvasItemImage>()
                                                     .Select(x => ToPrintImage(x, imagesList))
                                                     .OfType<PrintImage>());
            // Map texts grouped by category
            template.FootTexts.Clear();
            template.LogoTexts.Clear();
            template.MainTexts.Clear();
            template.FootTexts.AddRange(model.PageLayoutViewModel.FooterItems.OfType<CanvasItemText>().Select(ToPrintText));
            template.LogoTexts.AddRange(model.PageLayoutViewModel.HeaderItems.OfType<CanvasItemText>().Select(ToPrintText));
            template.MainTexts.AddRange(model.PageLayoutViewModel.MainItems.OfType<CanvasItemText>().Select(ToPrintText));

            return template;
        }

        /// <summary>
        /// Returns null when the image id is not in imagesList. The bytes are taken from the canvas
        /// item's own image source, and imagesList is used only for the id check.
        /// </summary>
        private static PrintImage? ToPrintImage(CanvasItemImage item, IdentityList<MemoryImage> imagesList)
        {
            if (!imagesList.ContainsKey(item.ImageId)) { return null; }
            return new PrintImage(item.ImageSource.Image, item.ImageId)
            {
                Opacity = item.ItemOpacity,
                Left = item.Left,
                Top = item.Top,
                Width = item.Width,
                Height = item.Height
            };
        }

        /// <summary>
        /// Turns a canvas text item into a stored text, converting its font family to a string, its
        /// WPF brush colour to a packed int, and its font style and weight to a flags name.
        /// </summary>
        private static PrintText ToPrintText(CanvasItemText item)
        {
            string fontFamiliy = item.Label.FontFamily.ToString();
            // The constructor receives the text "Regular", but the FontStyle set in the
            // initializer below replaces it with the real style, or an empty string when the text
            // is neither bold nor italic.
            FontStyle fontStyle = FontStyle.Regular;

            var category = ToPrintCategory(item);
            Align align = ToPrintPageLayoutAlign(item);

            // Convert Brush to Color and then to ARGB integer
            var foreground = item.Label.Foreground.GetValue(SolidColorBrush.ColorProperty);
            // fontColor stays 0 when the foreground has no Color value to read.
            int fontColor = 0;
            if (foreground is System.Windows.Media.Color color)
            {
                // ARGB as 32-bit signed int (alpha in high byte, then RGB)
                fontColor = BitConverter.ToInt32(new byte[] { color.B, color.G, color.R, color.A }, 0);
            }
            return new PrintText(item.Text, item.DateTimeFormat, category, fontFamiliy, item.Label.FontSize, fontStyle.ToString(), fontColor)
            {
                Opacity = item.ItemOpacity,
                Left = item.Left,
                Top = item.Top,
                Width = item.Width,
                Height = item.Height,
                Align = align,
                FontStyle = GetFontStyleText(item.Label.FontStyle, item.Label.FontWeight) ?? string.Empty
            };
        }
        /// <summary>
        /// Combines weight and style into System.Drawing flags. Only a weight equal to
        /// FontWeights.Bold counts as bold, and oblique is treated as italic. Bold italic gives
        /// "Bold, Italic", and a plain style gives null.
        /// </summary>
        private static string? GetFontStyleText(System.Windows.FontStyle fontStyle, FontWeight fontWeight)
        {
            FontStyle fs = fontWeight == FontWeights.Bold ? FontStyle.Bold : FontStyle.Regular;
            if (fontStyle == FontStyles.Italic || fontStyle == FontStyles.Oblique)
            {
                fs |= FontStyle.Italic;
            }
            return fs != FontStyle.Regular ? fs.ToString() : null;
        }
        /// <summary>
        /// Any alignment other than Right or Center, including Left, maps to Left.
        /// </summary>
        private static Align ToPrintPageLayoutAlign(CanvasItemText item)
        {
            Align newAlign = Align.Left;
            switch (item.Align)
            {
                case PageLayout.Align.Right:
                    newAlign = Align.Right;
                    break;
                case PageLayout.Align.Center:
                    newAlign = Align.Center;
                    break;
                default:
                    break;
            }

            return newAlign;
        }

        private static PrintCategory ToPrintCategory(CanvasItemText item)
        {
            // Any text type without its own case maps to StaticText.
            PrintCategory newCategory = PrintCategory.StaticText;
            // Team becomes Club, SwimmerName becomes CompetitorName, SwimmerTime becomes FinalTime
            // and SwimmerRanking becomes Position. The other cases keep the same name.
            switch (item.TextType)
            {
                case TextType.Event:
                    newCategory = PrintCategory.Event;
                    break;
                case TextType.Category:
                    newCategory = PrintCategory.Category;
                    break;
                case TextType.Team:
                    newCategory = PrintCategory.Club;
                    break;
                case TextType.MiscText:
                    newCategory = PrintCategory.StaticText;
                    break;
                case TextType.SwimmerName:
                    newCategory = PrintCategory.CompetitorName;
                    break;
                case TextType.SwimmerNotes:
                    newCategory = PrintCategory.SwimmerNotes;
                    break;
                case TextType.SwimmerStroke:
                    newCategory = PrintCategory.SwimmerStroke;
                    break;
                case TextType.SwimmerTime:
                    newCategory = PrintCategory.FinalTime;
                    break;
                case TextType.SwimmerRanking:
                    newCategory = PrintCategory.Position;
                    break;
                case TextType.LogoMeetName:
                    newCategory = PrintCategory.LogoMeetName;
                    break;
                default:
                    break;
            }

            return newCategory;
        }

        /// <summary>
        /// Items are appended to the existing header, main and footer collections without clearing
        /// them first, so this expects a freshly created layout view model.
        /// </summary>
        private static void SetPageSettings(PageSetting pageSetting, PageLayout.ViewModels.PageLayoutViewModel pageLayout)
        {
            // Map Header and Footer Height
            pageLayout.HeaderHeight = pageSetting.LogoHeight;
            pageLayout.FooterHeight = pageSetting.FootHeight;

            // Add images and texts to the header, main and footer items
            pageSetting.LogoImages.ForEach(img => pageLayout.HeaderItems.Add(ToCanvasImage(img)));
            pageSetting.LogoTexts.ForEach(text => pageLayout.HeaderItems.Add(ToCanvasText(text)));
            pageSetting.MainImages.ForEach(img => pageLayout.MainItems.Add(ToCanvasImage(img)));
            pageSetting.MainTexts.ForEach(text => pageLayout.MainItems.Add(ToCanvasText(text)));
            pageSetting.FootImages.ForEach(img => pageLayout.FooterItems.Add(ToCanvasImage(img)));
            pageSetting.FootTexts.ForEach(text => pageLayout.FooterItems.Add(ToCanvasText(text)));
        }

        private static CanvasItemImage ToCanvasImage(PrintImage image)
        {
            // A stored image with no bytes is given an empty array, so the canvas item always
            // receives a byte array.
            return new CanvasItemImage(new RalteVik.PrintPageLayout.ViewModels.PrintImage(image.Id, image.Image ?? Array.Empty<byte>()))
            {
                // Items start unchecked, so nothing is selected when the window opens.
                ItemOpacity = image.Opacity,
                Left = image.Left,
                Top = image.Top,
                Width = image.Width,
                Height = image.Height,
                IsChecked = false
            };
        }

        /// <summary>
        /// Rebuilds a canvas text item from a stored text. It is the reverse of ToPrintText: the
        /// font-style string is parsed back into WPF style and weight, and the packed colour int
        /// into a brush.
        /// </summary>
        private static CanvasItemText ToCanvasText(PrintText text)
        {
            System.Windows.FontStyle GetStyle(string? fontStyle)
            {
                // The stored string is parsed once for the style and once for the weight. A "Bold,
                // Italic" value sets both, because Enum.TryParse reads comma-separated flag names.
                FontStyle fs = GetFontStyle(fontStyle);
                if (fs.HasFlag(FontStyle.Italic))
                {
                    return FontStyles.Italic;
                }
                return FontStyles.Normal;
            }
            FontWeight GetWeigth(string? fontStyle)
            {
                FontStyle fs = GetFontStyle(fontStyle);
                if (fs.HasFlag(FontStyle.Bold))
                {
                    return FontWeights.Bold;
                }
                return FontWeights.Normal;
            }
            FontStyle GetFontStyle(string? fontStyle)
            {
                // An empty or unrecognised style string falls back to Regular, giving normal style
                // and weight.
                if (string.IsNullOrEmpty(fontStyle))
                {
                    return FontStyle.Regular;
                }

                if (Enum.TryParse(fontStyle, out FontStyle style))
                {
                    return style;
                }

                return FontStyle.Regular;
            }

            // The item is created with empty text and the real text is set afterwards. The Label
            // initializer sets properties on the label the item already holds rather than
            // replacing it.
            var item = new CanvasItemText(string.Empty)
            {
                Left = text.Left,
                Top = text.Top,
                Width = text.Width,
                Height = text.Height,
                Label = { FontFamily = new System.Windows.Media.FontFamily(text.FontFamily), FontSize = text.FontSize },
                DateTimeFormat = text.DateTimeFormat ?? string.Empty,
                IsChecked = false
            };
            // ***** FontColor brush *****
            if (System.Windows.Media.ColorConverter.ConvertFromString(string.Format("#{0:X6}", text.FontColor)) is System.Windows.Media.Color c)
            {
                // The foreground is replaced only when the formatted value converts to a Color.
                // With X6 a packed opaque value prints all eight hex digits, for example -65536
                // becomes "#FFFF0000", which reads back as alpha, red, green, blue.
                item.Label.Foreground = new System.Windows.Media.SolidColorBrush(c);
            }

            // The text type and alignment are set before Text.
            var texttype = FromPrintCategory(text);
            var align = FromPrintPageLayoutAlign(text);
            item.TextType = texttype;
            item.Align = align;
            item.Text = text.Text;
            item.Label.FontStyle = GetStyle(text.FontStyle);
            item.Label.FontWeight = GetWeigth(text.FontStyle);

            return item;
        }

        /// <summary>
        /// Any stored alignment other than Right or Center maps to Left.
        /// </summary>
        private static PageLayout.Align FromPrintPageLayoutAlign(PrintText text)
        {
            PageLayout.Align newAlign = PageLayout.Align.Left;
            switch (text.Align)
            {
                case Align.Right:
                    newAlign = PageLayout.Align.Right;
                    break;
                case Align.Center:
                    newAlign = PageLayout.Align.Center;
                    break;
                default:
                    break;
            }

            return newAlign;
        }

        private static TextType FromPrintCategory(PrintText text)
        {
            // An unmatched category becomes CompetitionName, not MiscText. ToPrintCategory in turn
            // maps CompetitionName to StaticText, so on a save such an item comes back as
            // StaticText.
            TextType newCategory = TextType.CompetitionName;
            switch (text.Category)
            {
                case PrintCategory.Event:
                    newCategory = TextType.Event;
                    break;
                case PrintCategory.Category:
                    newCategory = TextType.Category;
                    break;
                case PrintCategory.Club:
                    newCategory = TextType.Team;
                    break;
                case PrintCategory.StaticText:
                    newCategory = TextType.MiscText;
                    break;
                case PrintCategory.CompetitorName:
                    newCategory = TextType.SwimmerName;
                    break;
                case PrintCategory.SwimmerNotes:
                    newCategory = TextType.SwimmerNotes;
                    break;
                case PrintCategory.SwimmerStroke:
                    newCategory = TextType.SwimmerStroke;
                    break;
                case PrintCategory.FinalTime:
                    newCategory = TextType.SwimmerTime;
                    break;
                case PrintCategory.Position:
                    newCategory = TextType.SwimmerRanking;
                    break;
                case PrintCategory.LogoMeetName:
                    newCategory = TextType.LogoMeetName;
                    break;
                default:
                    break;
            }

            return newCategory;
        }
    }
}
