/*
 * Shared file dialog filters, each built from a pattern alone or from a label plus pattern, reused
 * wherever files are opened or saved.
 */
using SwimMeetManager.Core.Data;

namespace SwimMeetManager.Data;

public static class FileFilters
{
    /// <summary>
    /// A lone asterisk matches every file name.
    /// </summary>
    public static readonly FileFilter AllFiles = new(
        "All files",
        "*"
    );

    public static readonly FileFilter TextFiles = new("*.txt");
    public static readonly FileFilter DataFiles = new("*.dat");

    /// <summary>
    /// Semicolons join several patterns into one filter, so both competition file kinds match at
    /// once.
    /// </summary>
    public static readonly FileFilter AllCompetitionsFiles = new(
        "(*.cpt, *.cxt)",
        "*.cpt;*.cxt"
    );

    public static readonly FileFilter CompetitionFiles = new("*.cxt");

    public static readonly FileFilter TextTableFiles = new("*.csv");

    public static readonly FileFilter ExcelFiles = new("*.xlsx");

    public static readonly FileFilter XmlFiles = new("*.xml");
    public static readonly FileFilter LenexCompresedFiles = new("*.lxf");
    public static readonly FileFilter LenexDataFiles = new("*.lef");

    /// <summary>
    /// Same joining as above: one filter accepts both Lenex data and compressed files.
    /// </summary>
    public static readonly FileFilter LenexFiles = new(
        "Lenex files",
        "*.lef;*.lxf"
    );

    public static readonly FileFilter PdfFiles = new(
        "PDF file",
        "*.pdf"
    );

    public static readonly FileFilter DiplomaFiles = new(
        "Dimplom",
        "*.tpl"
    );

    public static readonly FileFilter PrintSettingsFiles = new( "Nastavení tisku", "*.spr" );
}
