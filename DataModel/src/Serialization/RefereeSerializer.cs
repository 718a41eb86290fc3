/*
 * Reads and writes referee lists as semicolon-separated text under a
 * function;name;club;qualification header. Loading first detects the file's encoding from a byte
 * order mark, then turns each line of two or more columns into a Referee. Saving overwrites the
 * file in the context's default encoding.
 */
using SwimMeetManager.Core.Extensions;
using System.Text;

namespace DataModel.Serialization;

public class RefereeSerializer(DataContext context)
{
	public List<Referee> LoadFromFile(string path)
	{
		List<Referee> referees = [];
		Encoding encoding = GetEncoding(path);
		using (StreamReader reader = new(path, encoding))
		{
			bool first = true;
			while (!reader.EndOfStream)
			{
				string[]? col = reader.ReadLine()?.Split(';');
				if (col != null && col.Length >= 2)
				{
					// The first line with four or more columns is taken for the header and
					// skipped, and any later such lines are read as data.
					if (first && col.Length > 3)
					{
						// skip header
						first = false;
					}
					else
					{
						string function = col[0].Trim('\"');
						string name = col[1].Trim('\"');
						string club = string.Empty;
						string qualification = string.Empty;

						// Three columns are function;name;club. Four or more are
						// function;name;club;qualification, as SaveToFile writes them.
						if (col.Length == 3)
						{
							club = col[2].Trim('\"');
						}
						else if (col.Length > 3)
						{
							club = col[2].Trim('\"');
							qualification = col[3].Trim('\"');
						}

						// The Referee constructor takes qualification before club, which is the
						// reverse of the file's column order.
						Referee referee = new(function.Trim(), name.Trim(), qualification.Trim(), club.Trim());
						referees.Add(referee);
					}
				}
			}
		}
		return referees;
	}

	public void SaveToFile(string path, List<Referee> referees)
	{
		using StreamWriter writer = new(path, false, context.DefaultEncoding);
		writer.WriteLine($"Funkce;Jméno a příjmení;Klub;Třída");

		foreach (Referee referee in referees)
		{
			// The written order is function;name;club;qualification, as the header names it.
			List<string> values = new(4) { referee.Function, referee.Name, referee.Club, referee.Qualification };
			writer.WriteLine(values.Join(col => col, ';'));
		}
	}

	/// <summary>
	/// The detecting reader falls back to the default encoding when the file has no byte order
	/// mark. Peek makes it read, so CurrentEncoding shows what it found.
	/// </summary>
	private Encoding GetEncoding(string filename)
	{
		using StreamReader reader = new(filename, context.DefaultEncoding, true);
		reader.Peek();
		return reader.CurrentEncoding;
	}
}
