// Stand-in for the RalteVik.PrintPageLayout library: a WPF designer window for page layouts and
// diplomas (header, main and footer areas holding placed images and texts) and its view models.
// The designer itself is not rebuilt: this window only holds the templates and images its caller
// puts in, and ShowDialog shows nothing and returns false, so the caller keeps the settings it had.
using System.Collections.ObjectModel;
using DataModel.Serialization;
using RalteVik.PrintPageLayout.ViewModels;

namespace RalteVik.PrintPageLayout;

public class PrintSettingsWindow
{
    /// <param name="diplomaSerializer">the program's diploma serializer, with which the designer
    /// would load and save diploma templates; not used here</param>
    public PrintSettingsWindow(DiplomaSerializer diplomaSerializer)
    {
    }

    /// <summary>
    /// The page templates, in the order the designer lists them.
    /// </summary>
    public ObservableCollection<PageControlViewModel> PageTemplates { get; } = new();

    /// <summary>
    /// The designer's palette: a text item, then the images that can be placed.
    /// </summary>
    public ObservableCollection<PrintImage> Images { get; } = new();

    /// <summary>
    /// Gives a new template view model an empty A4 page.
    /// </summary>
    public void InitViewModel(PageControlViewModel viewModel)
    {
        viewModel.PageLayoutViewModel = new PageLayoutViewModel();
    }

    public void InitDiploma(PageControlViewModel viewModel)
    {
        viewModel.IsDiploma = true;
    }

    /// <summary>
    /// Sets the palette anew: the text item, then the given images (none when null).
    /// </summary>
    public void InitImages(IEnumerable<PrintImage>? images)
    {
        Images.Clear();
        Images.Add(PrintImage.CreateText());
        SetImages(images ?? Enumerable.Empty<PrintImage>());
    }

    /// <summary>
    /// Replaces the palette's images, keeping its text item.
    /// </summary>
    public void SetImages(IEnumerable<PrintImage> images)
    {
        foreach (var image in Images.Where(i => !i.IsText).ToList())
        {
            Images.Remove(image);
        }

        foreach (var image in images)
        {
            Images.Add(image);
        }
    }

    /// <summary>
    /// Not rebuilt: shows nothing and returns false (cancelled).
    /// </summary>
    public bool? ShowDialog() => false;
}

/// <summary>
/// Values the designer shows about the program that uses it.
/// </summary>
public static class Settings
{
    /// <summary>
    /// Whether the designer fills text placeholders with sample values.
    /// </summary>
    public static bool PreviewPlaceholders { get; set; }

    public static string? Application { get; set; }

    public static string? LicenseName { get; set; }

    public static string? Version { get; set; }

    public static string? WebUrl { get; set; }
}

public enum Align
{
    Left,
    Right,
    Center
}

/// <summary>
/// What a placed text shows.
/// </summary>
public enum TextType
{
    CompetitionName,
    Event,
    Category,
    Team,
    MiscText,
    SwimmerName,
    SwimmerNotes,
    SwimmerStroke,
    SwimmerTime,
    SwimmerRanking,
    LogoMeetName
}
