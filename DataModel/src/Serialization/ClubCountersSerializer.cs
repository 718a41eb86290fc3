/*
 * Stores clubs as semicolon-separated UTF-8 text, one club per line, and reads such files back.
 * Deserialize hands each line to ParseClub, which picks a column layout from the column count.
 * ParseClub returns null for rows without a short name, a name or an integer id, and Deserialize
 * drops those rows. GetColumn gives empty strings for absent columns, so short rows still parse.
 */
using SwimMeetManager.Core.Extensions;
using System.Text;

namespace DataModel.Serialization;

public class ClubCountersSerializer
{
	private const char ColumnSeparator = ';';

	public void Serialize(List<ClubCounter> clubs, string filePath)
	{
		using FileStream stream = new(filePath, FileMode.Create, FileAccess.Write);
		using StreamWriter writer = new(stream, Encoding.UTF8);
		foreach (ClubCounter club in clubs)
		{
			// Eleven columns are written, with an empty one between address and phone that
			// ParseClub's long layout reads as a second street column. Line breaks in the address
			// become ", " and trailing commas and spaces are trimmed, so each club stays on one
			// line.
			List<string> columns = new(9)
			{
				club.ShortName,
				club.WebId.ToString(),
				club.Name,
				club.Person,
				club.Address?.Replace("\r\n", ", ").TrimEnd( ',', ' '),
				string.Empty,
				club.Phone,
				club.Email,
				club.Web,
				club.Country,
				club.Region
			};
			writer.WriteLine(columns.Join(col => col, ColumnSeparator));
		}
	}

	public List<ClubCounter> Deserialize(string filePath)
	{
		List<ClubCounter> clubs = [];

		using (FileStream stream = new(filePath, FileMode.Open, FileAccess.Read))
		using (StreamReader reader = new(stream, Encoding.UTF8))
		{
			while (!reader.EndOfStream)
			{
				string? line = reader.ReadLine();
				ClubCounter? club = ParseClub(line);
				clubs.AddIf(club, club != null);
			}
		}

		return clubs;
	}

	private ClubCounter? ParseClub(string? line)
	{
		string[] columns = line.Split(ColumnSeparator);
		int i = 0;

		string shortName, clubId, name, person, address, phone, email, web, country, region;
		// Rows with fewer than ten columns use the short layout of short name, id, name, person,
		// phone and email, and address, web, region and country stay null.
		if (columns.Length < 10)
		{
			shortName = GetColumn(columns, i++);
			clubId = GetColumn(columns, i++);
			name = GetColumn(columns, i++);
			person = GetColumn(columns, i++);
			phone = GetColumn(columns, i++);
			email = GetColumn(columns, i++);
			address = null;
			web = null;
			region = null;
			country = null;
		}
		else
		{
			shortName = GetColumn(columns, i++);
			clubId = GetColumn(columns, i++);
			name = GetColumn(columns, i++);
			person = GetColumn(columns, i++);
			string street1 = GetColumn(columns, i++);
			string? street2 = GetColumn(columns, i++);
			phone = GetColumn(columns, i++);
			email = GetColumn(columns, i++);
			web = GetColumn(columns, i++);
			country = GetColumn(columns, i++);
			region = GetColumn(columns, i);
			// The two street columns are joined with ", " into a single address.
			address = string.Join(", ", [street1, street2]);
		}

		ClubCounter? club = null;
		if (!string.IsNullOrEmpty(shortName) &&
			!string.IsNullOrEmpty(name) &&
			int.TryParse(clubId, out int id))
		{
			club = new ClubCounter
			{
				ShortName = shortName,
				Name = name,
				Address = address,
				Phone = phone,
				Email = email,
				Web = web,
				WebId = id,
				Person = person,
				Country = country,
				Region = region
			};
		}

		return club;
	}

	private string? GetColumn(string[] columns, int index)
	{
		// An index outside the row yields an empty string, and spaces and double quotes are
		// trimmed from both ends of every value.
		string str = index >= 0 && index < columns.Length ? columns[index] : string.Empty;
		return str?.Trim(' ', '"');
	}
}
