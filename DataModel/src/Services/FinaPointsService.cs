using System.IO;
using System.Threading.Tasks;
using DataModel.Data;

namespace DataModel.Services;

/// <summary>
/// Reads the FINA points tables shipped in the FinaPoints folder beside the program. Each *.csv
/// file is one table named by the file; each line holds distance name, stroke short name, pool
/// length, gender and base time, separated by semicolons, e.g. "100;VZ;50;Male;46.86". Lines of
/// unknown distances or strokes are skipped.
/// </summary>
public class FinaPointsService(Settings settings, ApplicationDirectory applicationDirectory)
{
    private const string FinaPointsFolderName = "FinaPoints";

    public Task<List<FinaPoints>> LoadFinaPointsAsync() => Task.Run(LoadFinaPoints);

    public List<FinaPoints> LoadFinaPoints()
    {
        var tables = new List<FinaPoints>();
        var folder = applicationDirectory.GetFilePath(FinaPointsFolderName);
        if (!Directory.Exists(folder))
        {
            return tables;
        }

        foreach (var file in Directory.GetFiles(folder, "*.csv").OrderBy(f => f))
        {
            var table = new FinaPoints { Name = Path.GetFileNameWithoutExtension(file) };
            foreach (var columns in File.ReadAllLines(file).Where(l => l.Trim().Length > 0).Select(l => l.Split(';')))
            {
                var distance = settings.Distances.TryFindByName(columns[0]);
                var stroke = settings.Strokes.TryFindByShortName(columns[1]);
                if (distance != null && stroke != null)
                {
                    var gender = (Gender)Enum.Parse(typeof(Gender), columns[3]);
                    table.Add(new FinaEventPoints(distance, stroke, int.Parse(columns[2]), gender, 1, new TimePeriod(columns[4])));
                }
            }

            tables.Add(table);
        }

        return tables;
    }
}
