/*
 * Exposes a Serialize method that takes print settings and a target path.
 */
namespace DataModel.Serialization.Print;

public class PrintSettingsSerializer
{
	public void Serialize(PrintSettings printSettings, string path)
	{
	}
}
