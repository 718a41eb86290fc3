using System.IO;

namespace DataModel.Data;

/// <summary>
/// The folder the program runs from, with the files shipped beside it.
/// </summary>
public class ApplicationDirectory
{
    public string ApplicationFolderPath { get; } = AppDomain.CurrentDomain.BaseDirectory;

    public string GetFilePath(string fileName) => Path.Combine(ApplicationFolderPath, fileName);
}
