/*
 * Writes one semicolon-separated line per club result to a UTF-8 file, replacing any existing
 * file; each key's list is written in its stored order.
 */
using System.Text;

namespace DataModel.Stream;

public class ExportClubPoints(Dictionary<string, List<ClubPointsResult>> results)
{
	public Dictionary<string, List<ClubPointsResult>> Results { get; } = results;

	public void Export(string filePath)
	{
		using FileStream fd = new(filePath, FileMode.Create, FileAccess.Write);
		using StreamWriter sw = new(fd, Encoding.UTF8);

		foreach (string name in Results.Keys)
		{
			List<ClubPointsResult> results = Results[name];

			// The position restarts at 1 for each key, so it is the club's rank within that list.
			int position = 1;
			foreach (ClubPointsResult result in results)
			{
				sw.WriteLine(string.Join(";", name, position++, result.Club.ShortName, result.Club.Name, result.PositionPoints));
			}
		}
	}
}
