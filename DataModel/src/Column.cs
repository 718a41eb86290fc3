/*
 * Describes one printed table column: its position, header, width, margins, cell and header
 * alignment, visibility, and the font and pen objects used to draw it.
 */
using System;
using System.Drawing;

namespace DataModel
{
    public class Column : IIdentity
    {
        public Column(int columnPosition, string header, float width, float margin,
            TextAlignment alignment = TextAlignment.Left, TextAlignment headerAlignment = TextAlignment.Left, bool isVisible = true)
        {
            // The int hash of a new Guid fills the long Id, so its value always lies within the
            // int range.
            this.Id = Guid.NewGuid().GetHashCode();
            this.ColumnPosition = columnPosition;
            this.Header = header;
            this.Width = width;
            // One margin argument sets both sides; set MarginLeft or MarginRight afterwards for
            // uneven margins.
            this.MarginLeft = margin;
            this.MarginRight = margin;
            this.Alignment = alignment;
            this.HeaderAlignment = headerAlignment;
            this.IsVisible = isVisible;
            // Every column starts with 9-point Arial text, a bold header, and a black pen 1 unit
            // wide. These System.Drawing objects are created anew for each column.
            this.Font = new Font("Arial", 9);
            this.HeaderFont = new Font("Arial", 9, FontStyle.Bold);
            this.Pen = new Pen(Color.Black, 1);
        }

        public long Id { get; set; }

        public string Header { get; set; }

        public int ColumnPosition { get; set; }

        public float Width { get; set; }

        public float MarginLeft { get; set; }

        public float MarginRight { get; set; }

        public bool IsVisible { get; set; }

        public TextAlignment Alignment { get; set; }

        public TextAlignment HeaderAlignment { get; set; }

        public Font Font { get; set; }

        public Font HeaderFont { get; set; }

        public Pen Pen { get; set; }
    }
}
