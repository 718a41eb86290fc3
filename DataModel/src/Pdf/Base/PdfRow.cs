/*
 * Holds the cells of one table row and picks out the ones to draw against a column list that may
 * contain hidden columns.
 */
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataModel.Pdf.Base;

public class PdfRow : List<PdfCell>
{
    #region Methods

    internal List<PdfPCell> GetVisibleCells(IList<PdfColumn> columns)
    {
        // Before the walk, the colspans must reach at least the number of visible columns.
        if (this.Sum(c => c.Colspan) < columns.Count(c => c.IsVisible))
        {
            throw new Exception("Row cells count is lower than table columns count.");
        }

        List<PdfPCell> visibleCellList = new();

        int curColIndex = 0;
        int nonRenderedColspan = 0;

        for (int i = 0; i < Count; i++)
        {
            PdfCell cell = this[i];

            // A cell is judged by the column it starts in: cells that start in a hidden column are
            // dropped, and a colspan moves the index past every column it covers. Example: columns
            // visible, hidden, visible with three single cells yield the first and third.
            if (columns[curColIndex].IsVisible)
            {
                if (cell.Render)
                {
                    visibleCellList.Add(cell);
                }
                else
                {
                    // A non-rendered cell is not returned, but its colspan still counts toward
                    // filling the row.
                    nonRenderedColspan += cell.Colspan;
                }

                curColIndex += cell.Colspan - 1;
            }

            curColIndex++;
        }

        if (visibleCellList.Sum(c => c.Colspan) + nonRenderedColspan != columns.Count(c => c.IsVisible))
        {
            throw new Exception("Row cells count does not match table columns count.");
        }

        return visibleCellList;
    }

    #endregion
}
