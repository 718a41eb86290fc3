/*
 * Saves disqualification rules and reasons as semicolon-separated UTF-8 lines and loads them back.
 * Saving reports failures through the dialog service instead of throwing.
 */
using System.Text;
using SwimMeetManager.Core.Services;

namespace DataModel.Serialization;

public class DisqualificationsSerializer(IDialogService dialogService)
{
	private const char Demiliter = ';';

	public void Serialize(string filePath, IEnumerable<Disqualification> disqualifications)
	{
		try
		{
			// An empty path writes nothing and raises no error.
			if (!string.IsNullOrEmpty(filePath))
			{
				using FileStream stream = new(filePath, FileMode.Create, FileAccess.Write);
				using StreamWriter writer = new(stream, Encoding.UTF8);
				foreach (Disqualification disqualification in disqualifications)
				{
					// The format puts the separator between the two values, giving rule;reason.
					writer.WriteLine("{0}{2}{1}", disqualification.Rule, disqualification.Reason, Demiliter);
				}
			}
		}
		catch (Exception ex)
		{
			dialogService.ShowError(ex, "Nepodařilo se uložit seznam diskvalifikací");
		}
	}

	public List<Disqualification> Deserialize(string filePath)
	{
		List<Disqualification> disqualifications = [];

		using (FileStream stream = new(filePath, FileMode.Open, FileAccess.Read))
		using (StreamReader reader = new(stream, Encoding.UTF8))
		{
			while (!reader.EndOfStream)
			{
				string[]? values = reader.ReadLine()?.Split(Demiliter);
				// Lines with fewer than two fields are skipped, and fields after the second are
				// ignored. A row is kept if either trimmed value is non-empty.
				if (values != null && values.Length > 1)
				{
					string rule = values[0].Trim();
					string reason = values[1].Trim();

					if (!string.IsNullOrEmpty(rule) || !string.IsNullOrEmpty(reason))
					{
						disqualifications.Add(new Disqualification(rule, reason));
					}
				}
			}
		}

		return disqualifications;
	}
}
