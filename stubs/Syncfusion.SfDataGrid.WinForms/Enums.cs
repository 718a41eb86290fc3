// Stand-in for the Syncfusion WinForms data grid (see SfDataGrid.cs): how a column is sized.
namespace Syncfusion.WinForms.DataGrid.Enums;

public enum AutoSizeColumnsMode
{
    /// <summary>
    /// The column keeps its width.
    /// </summary>
    None,

    /// <summary>
    /// The column, when it is the last one shown, fills the rest of the grid's width.
    /// </summary>
    LastColumnFill
}
