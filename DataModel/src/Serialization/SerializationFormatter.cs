/*
 * Converts between lists of long ids and strings joined by a separator.
 */
using System.Globalization;

namespace DataModel.Serialization;

public static class SerializationFormatter
{
	public static List<long> StringToList(string items, string idSeparator)
	{
		List<long> ids = new();
		// Empty pieces are dropped and unparsable ones are skipped without error, so "1,,2,x" with
		// "," gives [1, 2].
		string[] values = items.Split(new[] { idSeparator }, StringSplitOptions.RemoveEmptyEntries);
		foreach (string itemStr in values)
		{
			if (long.TryParse(itemStr, NumberStyles.Number, CultureInfo.InvariantCulture, out long item))
			{
				ids.Add(item);
			}
		}
		return ids;
	}

	public static string ListToString(IEnumerable<long> collection, string idSeparator)
	{
		return string.Join(idSeparator, collection);
	}
}
