/*
 * Saves the competition held in the DataContext to a zip archive of separate XML entries and loads
 * such archives, or older single-document files, back into the context. Serialize maps each
 * collection through CompetitionDataMapper, then writes an Instructions entry, one entry per
 * collection under the names that Instructions carries, and finally the image data. Deserialize
 * picks its path from the file extension. A ".cpt" file is read as one XML document in the older
 * DataContract layout. A ".cxt" archive goes to CompetitionInitializer when it has instructions;
 * otherwise its first entry is read as that older document. Print settings and their images can
 * also be saved and loaded on their own, using the same entry names.
 */
using DataModel.Extensions;
using DataModel.Serialization.Competition.Data;
using SwimMeetManager.Core;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DataModel.Serialization.Competition
{
    public class CompetitionSerializer
    {
        /// <summary>
        /// Both extensions are compared case-insensitively in GetFileType, so ".CXT" also counts as
        /// compressed.
        /// </summary>
        private const string NotCompressedExtension = ".cpt";
        private const string CompressedExtension = ".cxt";

        /// <summary>
        /// The context is the source of all data when saving and the target that the initializers
        /// fill when loading.
        /// </summary>
        private readonly DataContext context;
        private readonly Settings settings;
        private readonly CompetitionDataMapper mapper;
        private readonly CompetitionInitializer competitionInitializer;

        public CompetitionSerializer(DataContext context, Settings settings, CompetitionDataMapper mapper, CompetitionInitializer competitionInitializer)
        {
            this.context = context;
            this.settings = settings;
            this.mapper = mapper;
            this.competitionInitializer = competitionInitializer;
        }

        /// <summary>
        /// Every collection is mapped before the file on disk is touched, so an exception thrown
        /// while mapping leaves any existing file as it was.
        /// </summary>
        public void Serialize(string path)
        {
            CompetitionInfo competition = context.Competition;

            Instructions instructions = new Instructions();
            // The mapped image list is kept because it is passed again to AddImagesToZip together
            // with the source images.
            ImageFileList images = mapper.MapPrintImages(context.Images);
            CompetitionData competitionData = mapper.MapCompetition(competition);
            CategoryList categories = mapper.MapCategories(context.Categories);
            // Distances and strokes are both built from the events combined with the matching
            // lists in settings.
            DistanceList distances = mapper.MapDistances(context.Events, settings.Distances);
            StrokeList strokes = mapper.MapStrokes(context.Events, settings.Strokes);
            SessionList sessions = mapper.MapSessions(context.Sessions);
            EventList events = mapper.MapEvents(context.Events);
            HeatList heats = mapper.MapHeats(context.Heats);
            RelayList relays = mapper.MapRelays(context.RelayEntries);
            ClubList clubs = mapper.MapClubs(context.Clubs);
            CompetitorList competitors = mapper.MapCompetitors(context.Competitors);
            EntryList entries = mapper.MapEntries(context.IndividualEntries);
            IndividualPointsList individualPoints = mapper.MapIndividualPoints(context.IndividualPointsSettings);
            ClubPointsList clubPoints = mapper.MapClubPoints(context.ClubPointsSettings);
            PositionPointsList positionPoints = mapper.MapPositionPoints(context.PositionPoints);
            PrintSettingsData printSettings = mapper.MapPrintSettings(competition.PrintSettings);
            RefereeList referees = mapper.MapReferees(context.Referees);

            FileInfo fInfo = new FileInfo(path);
            // An existing file at the path is deleted, so the archive is written to a path where
            // no file exists.
            if (fInfo.Exists)
            {
                fInfo.Delete();
            }
            using (var zipWriter = new ZipWriter(fInfo.FullName))
            {
                // The instructions entry has a fixed name, and every other entry is named from
                // that same Instructions instance.
                zipWriter.CreateEntry(instructions, "Instructions.xml");
                zipWriter.CreateEntry(competitionData, instructions.CompetitionFile);
                zipWriter.CreateEntry(categories, instructions.CategoriesFile);
                zipWriter.CreateEntry(distances, instructions.DistancesFile);
                zipWriter.CreateEntry(strokes, instructions.StrokesFile);
                zipWriter.CreateEntry(sessions, instructions.SessionsFile);
                zipWriter.CreateEntry(events, instructions.EventsFile);
                zipWriter.CreateEntry(heats, instructions.HeatsFile);
                zipWriter.CreateEntry(relays, instructions.RelaysFile);
                zipWriter.CreateEntry(clubs, instructions.ClubsFile);
                zipWriter.CreateEntry(competitors, instructions.CompetitorsFile);
                zipWriter.CreateEntry(entries, instructions.EntriesFile);
                zipWriter.CreateEntry(individualPoints, instructions.IndividualPointsFile);
                zipWriter.CreateEntry(clubPoints, instructions.ClubPointsFile);
                zipWriter.CreateEntry(positionPoints, instructions.PositionPointsFile);
                zipWriter.CreateEntry(images, instructions.PrintImagesFile);
                zipWriter.CreateEntry(printSettings, instructions.PrintSettingsFile);
                zipWriter.CreateEntry(referees, instructions.RefereesFile);

                // Image data is added after all the XML entries.
                zipWriter.AddImagesToZip(context.Images, images);
            }
        }

        /// <summary>
        /// Writes only the print image list, the print settings and the image data. Unlike
        /// Serialize, it does not delete an existing file first.
        /// </summary>
        public void SerializePrintSettings(string path, PrintSettings printSettings, IdentityList<MemoryImage> imagesList)
        {
            using (var zip = new ZipWriter(path))
            {
                Instructions instructions = new Instructions();
                ImageFileList images = mapper.MapPrintImages(imagesList);
                zip.CreateEntry(images, instructions.PrintImagesFile);
                zip.CreateEntry(mapper.MapPrintSettings(printSettings), instructions.PrintSettingsFile);

                zip.AddImagesToZip(imagesList, images);
            }
        }

        /// <summary>
        /// Entry names come from a new default Instructions, not from an instructions entry in the
        /// archive, so the archive must use the default names.
        /// </summary>
        public PrintSettings DeserializePrintSettings(string path, IdentityList<MemoryImage> imagesList)
        {
            using (var zip = new ZipReader(path))
            {
                // An archive with no entries is rejected with a Czech message before any entry is
                // read.
                if (zip.EntriesCount == 0)
                    throw new Exception("Soubor " + path + " je prázdný.");

                Instructions instructions = new Instructions();
                ImageFileList imagesData = zip.DeserializeEntry<ImageFileList>(instructions.PrintImagesFile);
                PrintSettingsData printSettingsData = zip.DeserializeEntry<PrintSettingsData>(instructions.PrintSettingsFile);

                PrintSettings printSettings = new PrintSettings();
                // The images are loaded into imagesList before the print settings object is
                // filled.
                competitionInitializer.InitImages(imagesData, zip, imagesList);
                competitionInitializer.InitPrintSettings(printSettingsData, printSettings);
                return printSettings;
            }
        }

        /// <summary>
        /// The file's existence is checked before its extension, so a missing file with an unknown
        /// extension reports not found.
        /// </summary>
        public void Deserialize(string path)
        {
            FileInfo fInfo = new FileInfo(path);
            FileType type = GetFileType(fInfo.Extension);

            if (!fInfo.Exists)
                throw new FileNotFoundException("Soubor '" + path + "' nenalezen!");

            if (type == FileType.Unknown)
                throw new InvalidOperationException($"Soubor {fInfo.Name} má neznámou příponu {fInfo.Extension}.");

            // A ".cpt" file is one whole XML document in the older layout and goes straight to the
            // older initializer.
            if (type == FileType.Text)
            {
                using (var file = fInfo.OpenRead())
                {
                    var oldCompetition = DeserializeOldCompetition(file);
                    InitCompetition(oldCompetition);
                }
            }
            else if (type == FileType.Compressed)
            {
                using (var zip = new ZipReader(path))
                {
                    if (zip.EntriesCount == 0)
                        throw new Exception("Soubor " + path + " je prázdný.");

                    if (zip.HasInstructions())
                    {
                        // Event raising on the context is turned off while the initializer fills
                        // it, and turned back on afterwards.
                        context.SetRaiseEvents(false);
                        competitionInitializer.InitializeCompetition(zip);
                        context.SetRaiseEvents(true);
                    }
                    else
                    {
                        // A zip without instructions is taken to hold the older XML document as
                        // its first entry.
                        using (var file = zip.GetFirstEntryStream())
                        {
                            var oldCompetition = DeserializeOldCompetition(file);
                            InitCompetition(oldCompetition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads only the competition header data. A ".cpt" file and a zip without instructions
        /// both end in NotSupportedException. Unlike DeserializePrintSettings, this method takes
        /// the entry name from the archive's own instructions.
        /// </summary>
        public CompetitionData DeserializeCompetitionInfo(string path)
        {
            FileInfo fInfo = new FileInfo(path);
            FileType type = GetFileType(fInfo.Extension);

            if (!fInfo.Exists)
                throw new FileNotFoundException("Soubor '" + path + "' nenalezen!");

            if (type == FileType.Text)
            {
                throw new NotSupportedException("Loading competition info from old .cpt file format is not supported");
            }
            else if (type == FileType.Compressed)
            {
                using (var zip = new ZipReader(path))
                {
                    if (zip.EntriesCount == 0)
                        throw new Exception("Soubor " + path + " je prázdný.");

                    if (zip.HasInstructions())
                    {
                        var instructions = zip.GetInstructions();
                        return zip.DeserializeEntry<CompetitionData>(instructions.CompetitionFile);
                    }
                    else
                    {
                        using (var file = zip.GetFirstEntryStream())
                        {
                            return DeserializeOldCompetitionData(file);
                        }
                    }
                }
            }

            // This point is reached only when the extension matched neither known value.
            throw new InvalidOperationException($"Soubor {fInfo.Name} má neznámou příponu {fInfo.Extension}.");
        }

        /// <summary>
        /// Runs the older initializer with context events turned off, as the current path in
        /// Deserialize does.
        /// </summary>
        private void InitCompetition(Old.CompetitionData data)
        {
            context.SetRaiseEvents(false);
            var init = new Old.CompetitionInitializer(context, settings);
            init.InitCompetition(data);
            context.SetRaiseEvents(true);
        }

        /// <summary>
        /// Example: ".CPT" gives Text, ".cxt" gives Compressed, and ".zip" gives Unknown.
        /// </summary>
        private static FileType GetFileType(string fileExtension)
        {
            if (string.Equals(fileExtension, NotCompressedExtension, StringComparison.OrdinalIgnoreCase))
                return FileType.Text;

            if (string.Equals(fileExtension, CompressedExtension, StringComparison.OrdinalIgnoreCase))
                return FileType.Compressed;

            return FileType.Unknown;
        }

        /// <summary>
        /// The stream is loaded once into an XDocument so it can be read twice. The first pass
        /// reads the whole competition, and the second reads the Main page under PrintSettings on
        /// its own.
        /// </summary>
        private Old.CompetitionData DeserializeOldCompetition(System.IO.Stream stream)
        {
            XDocument doc = XDocument.Load(stream);
            using (var reader = doc.CreateReader())
            {
                Old.CompetitionData data = (Old.CompetitionData)new DataContractSerializer(typeof(Old.CompetitionData)).ReadObject(reader);
                // When no Main element is found, the data from the first pass is returned as it
                // is.
                XElement mainPage = doc.XPathSelectElement("/Competition/PrintSettings/Main");

                if (mainPage != null)
                {
                    using (var pageReader = mainPage.CreateReader())
                    {
                        Old.PagePanelData mainData = (Old.PagePanelData)new DataContractSerializer(typeof(Old.PagePanelData)).ReadObject(pageReader);
                        // This assumes the first pass produced a PrintSettings object. The result
                        // of the separate read replaces whatever the first pass put in Main.
                        data.PrintSettings.Main = mainData;
                    }
                }
                return data;
            }
        }

        /// <summary>
        /// This method always throws. The caller reaches it only for a ".cxt" archive without
        /// instructions.
        /// </summary>
        private CompetitionData DeserializeOldCompetitionData(System.IO.Stream stream)
        {
            throw new NotSupportedException("Loading competition info from old .cxt file format is not supported");
        }
    }
}
