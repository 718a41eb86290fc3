/*
 * Drives the print dialogs' view models end to end: each test fills a view model as a dialog
 * would, pairs it with its printer service, runs the save-as command and matches the PDF text.
 * Print swaps the program's service container for SaveAsPrompt, which answers the save prompt with
 * a temporary path and turns reported errors into exceptions, then puts the usual Provider back.
 * The competition, Template, Pages and Run come from PdfReportsTests, so the same swimmers and
 * layouts appear here.
 */
using System.ComponentModel;
using DataModel;
using DataModel.Extensions;
using DataModel.Localizations;
using DataModel.Services;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Data;
using SwimMeetManager.Core.Services;
using SwimMeetManager.Mappers.Printing;
using SwimMeetManager.Services.Printing;
using SwimMeetManager.Views.Wpf.Services;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;
using Xunit;
using static SwimMeetManager.Tests.DataModelTestContext;
using static SwimMeetManager.Tests.PdfReportsTests;
using CategoryItem = SwimMeetManager.Views.Wpf.ViewModels.ClubPointsViewModel.CategoryItem;
using WpfEnums = SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Tests;

/// <summary>
/// The printer services as the print dialogs hold them, each report saved through the dialog's
/// save-as command and read back as text. Only dialogs whose view models touch no WPF type run
/// here (Mono has no PresentationFramework).
/// </summary>
public class PrintServicesTests
{
    [Fact]
    public async Task ListsPrintWhatTheirDialogsChoose()
    {
        var (context, evt, category) = await Competition();
        // An email on PKB only, so the club list shows whether the email column prints.
        context.Clubs.First().Email = "pkb@example.cz";
        context.Referees.Add(new Referee("Vrchní rozhodčí", "Věra Říhová", "I.", "PKB"));
        context.Categories.Add(new Category("D", "Dorost", DataModel.Gender.Male, 2000, 2005, false, default));

        var counts = new CountsViewModel { Title = "Počty přihlášek" };
        counts.Categories.Add(new CategoryItem(category.Id, category.ShortName, category.Name, WpfEnums.Gender.Male) { IsChecked = true });
        // Dorost is added without IsChecked, so its name missing from the counts shows that
        // unchecked categories are left out.
        counts.Categories.Add(new CategoryItem(context.Categories.Last().Id, "D", "Dorost", WpfEnums.Gender.Male));
        var clubs = new ClubsViewModel { Title = "Seznam klubů", PrintShortName = true, PrintName = true, PrintEmail = true };
        var referees = new RefereesViewModel { PageTitle = "Rozhodčí" };
        // Three referee columns get a title, width 100 and visibility; the qualification column is
        // left as it is, so 'I.' is expected to be missing.
        foreach (var (column, title) in new[] { (referees.ColumnFunction, "Funkce"), (referees.ColumnName, "Jméno"), (referees.ColumnClub, "Klub") })
        {
            (column.Title, column.Width, column.Visible) = (title, 100, true);
        }

        var schedule = new ScheduleViewModel { Title = "Program závodu" };
        // The session item mirrors the event's session, and the schedule prints the selected one.
        schedule.Sessions.Add(new SessionsItemViewModel(evt.Session.Id, evt.Session.SessionNumber, evt.Session.Name, evt.Session.Order, evt.Session.Date));
        schedule.SelectedSession = schedule.Sessions[0];

        // Each printer service is made from the view model it prints, after that view model is
        // filled.
        var countsText = Print(counts, new CountsPrinterService(counts, context, new SummaryCalculator(context)));
        var twoColumns = Print(clubs, new ClubsPrinterService(clubs));
        // The same view model switched to one column, with a new printer service; the email is
        // expected only in this layout.
        clubs.OneColumn = true;
        var oneColumn = Print(clubs, new ClubsPrinterService(clubs));
        var refereesText = Print(referees, new RefereesPrinterService(referees));
        var scheduleText = Print(schedule, new SchedulePrinterService(schedule));

        Assert.Matches(@"Žáci\s+Klub", countsText);
        Assert.DoesNotContain("Dorost", countsText);
        Assert.DoesNotContain("pkb@example.cz", twoColumns);
        Assert.Matches(@"PKB\s+Plavecký klub Brno\s+pkb@example\.cz", oneColumn);
        // The row ends right after the club, showing no fourth column.
        Assert.Matches(@"Vrchní rozhodčí\s+Věra Říhová\s+PKB\s*\n", refereesText);
        Assert.DoesNotContain("I.", refereesText);
        Assert.Contains("Program závodu", scheduleText);
        Assert.Matches(@"1\) 100 VZ\s+Ž", scheduleText);
    }

    [Fact]
    public async Task StartCardsOfACompetitorOrOfOneEntry()
    {
        var (context, evt, _) = await Competition();
        var swimmer = evt.GetEntries().Cast<EntryIndividual>().Single(e => e.EntryTime.Time == 61.5m).Competitor;
        // A 50 m event with no entry times of its own; the swimmer's 28 s entry is added and the
        // event seeded like the first.
        var second = AddEvent(context, "50", swimmer.Club, LimitType.NoLimit, 0);
        var entry = new EntryIndividual(new TimePeriod(28m), second, false, swimmer);
        context.IndividualEntries.Add(entry);
        await second.Seed(Seeding.Normal, Resolve<ILocalizationManager>(), Resolve<IServiceLogger>());
        var mapper = new CompetitorEntryCardsMapper();

        var all = new CompetitorEntryCardsViewModel();
        // From the competitor the model gets cards for each of that swimmer's entries; from the
        // entry, only that entry's card.
        mapper.MapFromCompetitor(all, swimmer);
        var one = new CompetitorEntryCardsViewModel();
        mapper.MapFromEntry(one, entry);

        var allCards = Print(all, new CompetitorEntryCardsPrinterService(all));
        var oneCard = Print(one, new CompetitorEntryCardsPrinterService(one));

        // (?s) lets .* span lines, so both events must print, 100 VZ before 50 VZ.
        Assert.Matches(@"(?s)100 VZ.*50 VZ", allCards);
        Assert.Contains("ŠŤASTNÝ Řehoř", oneCard);
        Assert.Contains("50 VZ", oneCard);
        Assert.DoesNotContain("100 VZ", oneCard);
    }

    [Fact]
    public async Task PlacesAndDiplomasFollowTheResultsOfTheCheckedGroups()
    {
        var (context, evt, category) = await Competition();
        var entries = evt.GetEntries().Cast<EntryIndividual>().OrderBy(e => e.EntryTime.Time).ToList();
        // The reserve has no swim; the guest, born 2005, swims outside the category.
        (entries[0].FinalTime, entries[2].FinalTime, entries[2].Competitor.BirthYear) = (new TimePeriod(60.25m), new TimePeriod(63m), 2005);
        var template = Template(PrintCategory.CompetitorName, "{0}", PrintCategory.Position, "{0}. místo");
        (template.Name, template.IsDiploma) = ("Diplomy", true);
        // The template is added to the competition's print templates under the name the view
        // models select.
        context.Competition.PrintSettings.Templates.Add(template);
        // Every model selects Male, the template, birth year 2005 and the category; the visibility
        // flags set below decide which of these groups the diplomas follow, and the argument sets
        // DiplomaCount.
        DiplomaViewModel Model(int count)
        {
            var model = new DiplomaViewModel { DiplomaCount = count, Gender = WpfEnums.Gender.Male, SelectedPrintTemplate = "Diplomy" };
            model.PrintTemplates.Add("Diplomy");
            model.BirthYears.Add(new DiplomaViewModel.BirthYearItem(2005) { IsChecked = true });
            model.Categories.Add(new CategoryItem(category.Id, category.ShortName, category.Name, WpfEnums.Gender.Male) { IsChecked = true });
            return model;
        }

        // Birth years visible: only PLAVEC3 was born 2005, so he is first and the single diploma
        // names him.
        var byYear = Model(1);
        byYear.BirthYearsVisible = true;
        // Categories visible: PLAVEC3 is outside Žáci and the junior has no time, so three allowed
        // diplomas still give one page.
        var byCategory = Model(3);
        byCategory.CategoriesVisible = true;
        // Neither group visible: both timed swimmers rank together, ŠŤASTNÝ's 60.25 s ahead of
        // PLAVEC3's 63 s.
        var overall = Model(2);
        var untemplated = Model(2);
        // No template left to choose, so printing must report an error.
        untemplated.PrintTemplates.Clear();

        Assert.Equal(["PLAVEC3 Jan | 1. místo"], Pages(Print(byYear, new DiplomaPrinterService(byYear, evt))));
        Assert.Equal(["ŠŤASTNÝ Řehoř | 1. místo"], Pages(Print(byCategory, new DiplomaPrinterService(byCategory, evt))));
        Assert.Equal(["ŠŤASTNÝ Řehoř | 1. místo", "PLAVEC3 Jan | 2. místo"], Pages(Print(overall, new DiplomaPrinterService(overall, evt))));
        var placed = new PlacedSummaryViewModel { Title = "Umístění podle klubů", PositionType = WpfEnums.FinalPosition.Total };
        var placedText = Print(placed, new PlacedSummaryPrinterService(placed, context, new ClubResultsManager(context)));
        Assert.Matches(@"PKB\s+1\s+0\s+1\s+0", placedText);
        Assert.Matches(@"SKP\s+0\s+0\s+0\s+1", placedText);
        // The service's exception reaches SaveAsPrompt.ShowError(Exception, string), which wraps
        // it, so its message is read from InnerException.
        var error = Assert.Throws<InvalidOperationException>(() => Print(untemplated, new DiplomaPrinterService(untemplated, evt)));
        Assert.StartsWith("Není vybrána žádná šablona pro diplom", error.InnerException.Message);
    }

    /// <summary>
    /// Runs the dialog's save-as command with the printer service the print menu hands it, the
    /// file prompt answered with a temporary path, and returns the saved report's text.
    /// </summary>
    private static string Print(PrintViewModel model, IPrinterService printerService)
    {
        // A new file name per call; the prompt answers with this path and the text is read back
        // from it.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
        model.PrinterService = printerService;
        // The save-as command takes its dialog service from the repository, so it gets the prompt
        // for the length of the command.
        Repository.Initialize(new SaveAsPrompt(path));
        try
        {
            model.SaveAsCommand.Execute(null);
        }
        finally
        {
            // Restored in finally so a command that throws does not leave the prompt in place for
            // later tests.
            Repository.Initialize(Provider);
        }

        var text = Run("pdftotext", $"-layout \"{path}\" -");
        File.Delete(path);
        return text;
    }

    /// <summary>
    /// The program's container, with a dialog service that answers the save prompt with the given
    /// path. The viewer that Mono can't open after saving is no error; any other error fails.
    /// </summary>
    private class SaveAsPrompt(string path) : IServiceProvider, IDialogService
    {
        /// <summary>
        /// IDialogService resolves to this prompt; every other type comes from the usual Provider.
        /// </summary>
        public object GetService(Type serviceType) => serviceType == typeof(IDialogService) ? this : Provider.GetService(serviceType);
        /// <summary>
        /// The prompt the save-as command raises; the other ShowSaveFile overload throws, so a
        /// command calling it fails the test.
        /// </summary>
        public string ShowSaveFile(string fileName, params FileFilter[] filters) => path;
        public void ShowError(Exception ex, string message = null)
        {
            // A Win32Exception is the viewer failing after the file is written and is ignored; any
            // other error is rethrown with the caller's message and the original as inner
            // exception.
            if (ex is not Win32Exception)
            {
                throw new InvalidOperationException(message, ex);
            }
        }

        /// <summary>
        /// Message-only errors also fail the command, as an exception with no inner one.
        /// </summary>
        public void ShowError(FormattableString message) => throw new InvalidOperationException(message.ToString());
        /// <summary>
        /// Info and warnings are ignored so they do not stop a print.
        /// </summary>
        public void ShowInfo(FormattableString message) { }
        public void ShowWarning(FormattableString message) { }
        /// <summary>
        /// Prompts the print commands are not expected to raise throw, failing the test if one is
        /// raised.
        /// </summary>
        public bool? ShowQuestion(FormattableString message) => throw new NotSupportedException();
        public string ShowOpenFile(params FileFilter[] filters) => throw new NotSupportedException();
        public string[] ShowOpenFiles(params FileFilter[] filters) => throw new NotSupportedException();
        public string ShowSaveFile(params FileFilter[] filters) => throw new NotSupportedException();
        public string ShowOpenDirectory(string selectedPath = null) => throw new NotSupportedException();
    }
}
