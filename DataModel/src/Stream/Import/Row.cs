namespace DataModel.Stream.Import;

/// <summary>
/// One line of a CSV import file, split on the separator. Cells are trimmed of spaces and of
/// the quotes CsvRow.AddText puts around text; a column past the end reads as an empty string.
/// </summary>
public class Row
{
    public Row(string line, char separator)
    {
        this.Columns = (line ?? string.Empty).Split(separator).Select(c => c.Trim().Trim('"')).ToList();
    }

    public List<string> Columns { get; }

    public string this[int index] => index >= 0 && index < this.Columns.Count ? this.Columns[index] : string.Empty;
}
