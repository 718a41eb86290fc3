/*
 * Builds one delimited text line cell by cell: AddText wraps the value in double quotes, Add
 * stores it as it is, and GetLine joins the cells with the given separator.
 */
using System.Collections.Generic;

namespace DataModel.Stream;

public class CsvRow
{
	public List<string> Cells { get; } = [];

	private const string Quote = "\"";

	public void AddText(string text)
	{
		Cells.Add(Quote + text + Quote);
	}

	public void AddText(object o)
	{
		AddText(o.ToString()!);
	}

	public void Add(string text)
	{
		Cells.Add(text);
	}

	public void Add(object o)
	{
		Add(o.ToString()!);
	}

	public void Add(int number)
	{
		Cells.Add(number.ToString());
	}

	public void Add(DateTime date, string format)
	{
		Cells.Add(date.ToString(format));
	}

	public string GetLine(char columnSeparator)
	{
		return string.Join(columnSeparator, Cells);
	}
}
