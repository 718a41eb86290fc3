/*
 * Saves settings through ConfigurationService into a new temporary folder and reads them into a
 * fresh Settings. It then runs the legacy migration against a configuration file written in
 * another temporary folder. RefreshCache with a FinaPointsService follows each load, before the
 * points table is read. The migration test changes the process's current directory and restores it
 * in finally.
 */
using System.Xml.Linq;
using DataModel;
using DataModel.Data;
using DataModel.Services;
using SwimMeetManager.Core.Data;
using Xunit;

namespace SwimMeetManager.Tests;

/// <summary>
/// The program's settings kept through ConfigurationService, and the first run that migrates the
/// legacy configuration file, as Program does at start.
/// </summary>
public class DataModelSettingsTests
{
    /// <summary>
    /// One ApplicationDirectory serves both tests. The field's name hides the System.IO type, which
    /// is why the folder calls below spell out System.IO.Directory.
    /// </summary>
    private static readonly ApplicationDirectory Directory = new();

    [Fact]
    public void SettingsAreSavedAndReadBackWithTheChosenPointsTable()
    {
        // A new folder name for each run, so the load below can't find settings left from an
        // earlier run.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        var settings = new Settings(new ConfigurationService(new AppDataPath { Path = path }), Directory);
        settings.App.BackupCount = 5;
        settings.App.FinaPointsName = "World Aquatics 2024";
        settings.Distances.Add(new Distance("4x25", 100, 25, false, 4));
        settings.Clubs.Add(new ClubCounter { ShortName = "PKB", Name = "Plavecký klub Brno", Web = "pkb.example" });
        var records = new Records { Name = "Krajské rekordy", PoolLength = 50, Print = true };
        records.MenRecords.Add(new DataModel.Record { Distance = "100", Stroke = "VZ", LastName = "Novák", Time = new TimePeriod(49.87m) });
        settings.Records.Add(records);
        settings.Save();

        // A new service and a new Settings on the same path, so every value checked must come from
        // the saved configuration.
        var service = new ConfigurationService(new AppDataPath { Path = path });
        var loaded = new Settings(service, Directory);
        loaded.RefreshCache(new FinaPointsService(loaded, Directory));

        Assert.True(service.ConfigurationExists);
        Assert.Equal(5, loaded.App.BackupCount);
        // The built-in distances are not stored, so they stand once, before the user's own.
        Assert.Equal(11, loaded.Distances.Count);
        Assert.Equal((true, false), (loaded.Distances.TryFindByName("100").IsSystemObject, loaded.Distances.Last().IsSystemObject));
        Assert.Equal(4, loaded.Distances.Last().SectionCount);
        Assert.Equal("pkb.example", loaded.Clubs.Single().Web);
        Assert.Equal(49.87m, loaded.Records.Single().MenRecords.Single().Time.Time);
        Assert.Equal("World Aquatics 2024", loaded.FinaPoints.Name);
        // Points for 100 m VZ in a 50 m pool for men, from the table named in the settings. A time
        // of 46.86 s is expected to score 1000.
        var points = loaded.FinaPoints.GetPoints(loaded.Distances.TryFindByName("100"), loaded.Strokes.TryFindByShortName("VZ"), 50, Gender.Male);
        Assert.Equal(1000, points.GetPoints(new TimePeriod(46.86m)));
    }

    [Fact]
    public void FirstRunMigratesTheLegacyConfigurationFile()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(folder);
        // The file holds one value under appSettings and one item each of distances, clubs and
        // records in the ApplicationSettings section.
        var legacyFile = Path.Combine(folder, "SweetManager.exe.config");
        File.WriteAllText(legacyFile, """
            <configuration>
              <appSettings><add key="BackupCount" value="7" /></appSettings>
              <ApplicationSettings>
                <Distances><add Name="4x25" Length="100" SplitLength="25" SectionCount="4" UseDefaultSplitLength="false" DistanceType="Fina" /></Distances>
                <Clubs><add ShortName="PKB" Name="Plavecký klub Brno" WebId="12" /></Clubs>
                <Records><add Id="1" Name="Rekordy" PoolLength="50" Print="true"><MenRecords><add Distance="100" Stroke="VZ" LastName="Novák" Time="49.87" /></MenRecords></add></Records>
              </ApplicationSettings>
            </configuration>
            """);
        var workingDirectory = Environment.CurrentDirectory;
        // The migration runs with the legacy file's folder as the current directory. The current
        // directory is process-wide, so it is restored in finally.
        Environment.CurrentDirectory = folder;
        try
        {
            // The configuration lives inside the same folder, so deleting the folder at the end
            // removes both files.
            var service = new ConfigurationService(new AppDataPath { Path = Path.Combine(folder, "config") });
            var settings = new Settings(service, Directory);
            Assert.False(service.ConfigurationExists);

            new ConfigurationMigrationService(service).MigrateConfiguration();
            settings.RefreshCache(new FinaPointsService(settings, Directory));

            Assert.True(service.ConfigurationExists);
            Assert.Equal(7, settings.App.BackupCount);
            Assert.Equal(4, settings.Distances.TryFindByName("4x25").SectionCount);
            // The WebId attribute text 12 arrives as the number 12.
            Assert.Equal(12, settings.Clubs.Single().WebId);
            Assert.Equal(49.87m, settings.Records.Single().MenRecords.Single().Time.Time);
            // The migrated sections are taken out of the legacy file.
            Assert.Empty(XDocument.Load(legacyFile).Root.Elements());

            // Without a legacy file the migration writes none.
            File.Delete(legacyFile);
            // A second run, with the legacy file deleted, must not create the file again.
            new ConfigurationMigrationService(service).MigrateConfiguration();
            Assert.False(File.Exists(legacyFile));
        }
        finally
        {
            Environment.CurrentDirectory = workingDirectory;
            System.IO.Directory.Delete(folder, true);
        }
    }
}
