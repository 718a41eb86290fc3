/*
 * Hands out unused file paths inside an application-named folder under the system temp directory,
 * and can delete that whole folder.
 */
using System.Text.RegularExpressions;

namespace DataModel.Services;

public class TempFileService(Settings settings)
{
	public string GetTempFileName(string fileName = null, string extension = ".tmp")
	{
		// Filename
		string file = fileName ?? Guid.NewGuid().ToString("N") + extension;

		// New directory
		string tempDir = Path.Combine(Path.GetTempPath(), settings.ApplicationName);
		Directory.CreateDirectory(tempDir);

		// Full path
		string fullPath = Path.Combine(tempDir, file);
		FileInfo fileInfo = new(fullPath);
		if (fileInfo.Exists)
		{
			// A taken name gets a counter, so "report.pdf" becomes "report (1).pdf". "report
			// (2).pdf" matches here with group 1 equal to 2 and becomes "report (3).pdf". The
			// recursion repeats until a free name is found.
			Regex regex = new(" \\((\\d+)\\)\\" + extension + "$");
			Match match = regex.Match(fileInfo.Name);
			if (match.Success)
			{
				string end = match.Groups[0].Value;
				int num = Convert.ToInt32(match.Groups[1].Value);
				return GetTempFileName($"{fileInfo.Name[..^end.Length]} ({num + 1})" + extension, extension);
			}

			return GetTempFileName(fileInfo.Name[..^extension.Length] + " (1)" + extension, extension);
		}

		return fullPath;
	}

	public void DeleteTempFolder()
	{
		// Any exception from the recursive delete is swallowed and never reaches the caller.
		try
		{
			string tempDir = Path.Combine(Path.GetTempPath(), settings.ApplicationName);
			if (Directory.Exists(tempDir))
			{
				Directory.Delete(tempDir, true);
			}
		}
		catch (Exception)
		{
			// directory is probably broken
		}
	}
}
