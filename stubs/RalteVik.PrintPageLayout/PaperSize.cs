// Stand-in for the RalteVik.PrintPageLayout library (see PrintSettingsWindow.cs): a page's paper
// size.
using DataModel;

namespace RalteVik.PrintPageLayout.Models;

public class PaperSize
{
    private PaperSize(PaperSizeType size)
    {
        Size = size;
    }

    public PaperSizeType Size { get; }

    public static PaperSize GetPaperSize(PaperSizeType size) => new(size);
}
