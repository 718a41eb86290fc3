/*
 * Builds the diploma PDF printer. One constructor takes a single ready-made DiplomaResult and the
 * other takes an Event whose results are filtered. Whichever of Result and Event is not supplied
 * stays null. GetPrinter gathers diploma results in one of four ways: the single result, per
 * checked birth year, per checked category, or the whole event by gender. It requires at least one
 * print template and then passes the results and page setup to PdfDiploma. The static name helpers
 * supply the category labels printed on each diploma.
 */
using System.Collections.Generic;
using System.Linq;
using DataModel;
using DataModel.Data.Print;
using DataModel.Extensions;
using DataModel.Pdf;
using SwimMeetManager.Core;
using SwimMeetManager.Core.Exceptions;
using SwimMeetManager.Views.Wpf.ViewModels.Printing;

namespace SwimMeetManager.Services.Printing;

public class DiplomaPrinterService : PrinterServiceBase
{
    private readonly DataContext context;

    /// <summary>
    /// Use this constructor to print one diploma. Event stays null, but GetPrinter returns the
    /// Result before any helper reads Event.
    /// </summary>
    public DiplomaPrinterService(DiplomaViewModel settings, DiplomaResult result)
    {
        context = Repository.Resolve<DataContext>();
        Settings = settings;
        Result = result;
    }

    /// <summary>
    /// Use this constructor for diplomas filtered from an event's results. Result stays null, so
    /// GetPrinter takes one of the filtered branches.
    /// </summary>
    public DiplomaPrinterService(DiplomaViewModel settings, Event evt)
    {
        context = Repository.Resolve<DataContext>();
        Settings = settings;
        Event = evt;
    }

    public override string DefaultPdfName { get => "Diplomy.pdf"; }

    public DiplomaViewModel Settings { get; }

    public Event Event { get; }

    public DiplomaResult Result { get; }

    public static string GetGenderName(Gender gender)
    {
        return gender.GetName(true);
    }

    public static string GetGenderShortName(Gender gender)
    {
        return gender.GetName(true);
    }

    public static string GetCategoryName(Category category)
    {
        return category.Name;
    }

    public static string GetCategoryShortName(Category category)
    {
        return category.ShortName;
    }

    /// <summary>
    /// The label embeds the birth year, so for 2010 the text ends with 2010.
    /// </summary>
    public static string GetBirthYearName(int birthYear)
    {
        return $"Ročník narození {birthYear}";
    }

    public static string GetBirthYearShortName(int birthYear)
    {
        return $"RN {birthYear}";
    }

    /// <summary>
    /// The branches are checked in a fixed order: a single Result wins, then birth years if they
    /// are visible, then categories if they are visible, else the whole event.
    /// </summary>
    protected override PdfPrintBase GetPrinter()
    {
        var diplomaResults = new List<DiplomaResult>();
        if (Result != null)
        {
            diplomaResults.Add(Result);
        }
        else if (Settings.BirthYearsVisible)
        {
            // Each ticked birth year adds its own block of results. The gender comes from the
            // dialog, not from the event.
            foreach (var birthYearItem in Settings.BirthYears.Where(x => x.IsChecked))
            {
                var birthYearResults = GetBirthYearResults(birthYearItem.Id,
                                                           Settings.DiplomaCount,
                                                           (Gender)Settings.Gender);

                diplomaResults.AddRange(birthYearResults);
            }
        }
        else if (Settings.CategoriesVisible)
        {
            foreach (var categoryItem in Settings.Categories.Where(x => x.IsChecked))
            {
                // A category id that no longer resolves is skipped, so it adds no diplomas.
                var category = context.Categories.TryFind(categoryItem.Id);
                if (category != null)
                {
                    var categoryResults = GetCategoryResults(category, Settings.DiplomaCount);
                    diplomaResults.AddRange(categoryResults);
                }
            }
        }
        else
        {
            var totalResults = GetTotalResults(Settings.DiplomaCount);
            diplomaResults.AddRange(totalResults);
        }

        // The template check runs after the results are collected, so the error is raised even
        // when the result list is empty.
        if (!Settings.PrintTemplates.Any())
        {
            throw new UIException("Není vybrána žádná šablona pro diplom. Nejprve definujte šablonu v nastavení tisku.");
        }

        return new PdfDiploma(GetPageSetting(context.Competition.PrintSettings,
                                             Settings.SelectedPrintTemplate),
                              diplomaResults);
    }

    /// <summary>
    /// Keeps results with a position at or below the given count that are not disqualified. With a
    /// count of 3, two swimmers tied at 3 both get a diploma. All diplomas carry the event's gender
    /// as their category label.
    /// </summary>
    private List<DiplomaResult> GetTotalResults(int position)
    {
        // Returns an empty list when there is no event, so GetPrinter then builds a PDF with no
        // diplomas for this branch.
        if (Event is null)
        {
            return new List<DiplomaResult>();
        }

        var results = Event.GetResultsByGender(Event.Gender)
                           .Where(r => r.Position <= position && !r.IsDisqualified);

        var categoryName = GetGenderName(Event.Gender);
        var categoryShortName = GetGenderShortName(Event.Gender);
        return results
            .Select(x => new DiplomaResult(x, categoryName, categoryShortName))
            .ToList();
    }

    /// <summary>
    /// Filters the event's results for one category by the same position and disqualification rule,
    /// and labels them with the category's full and short names.
    /// </summary>
    private List<DiplomaResult> GetCategoryResults(Category category, int position)
    {
        if (Event is null)
        {
            return new List<DiplomaResult>();
        }

        var results = Event
            .GetResultsByCategory(new[] { category })
            .Where(r => r.Position <= position && !r.IsDisqualified)
            .ToList();

        var categoryName = GetCategoryName(category);
        var categoryShortName = GetCategoryShortName(category);
        return results
            .Select(x => new DiplomaResult(x, categoryName, categoryShortName))
            .ToList();
    }

    /// <summary>
    /// Filters the event's results for one birth year and the given gender by the same position
    /// rule, and labels each diploma with the birth-year texts.
    /// </summary>
    private List<DiplomaResult> GetBirthYearResults(int birthYear, int position, Gender gender)
    {
        if (Event is null)
        {
            return new List<DiplomaResult>();
        }

        var results = Event
            .GetResultsByYear(gender, string.Empty, new[] { birthYear })
            .Where(r => r.Position <= position && !r.IsDisqualified)
            .ToList();

        var categoryName = GetBirthYearName(birthYear);
        var shortCategoryName = GetBirthYearShortName(birthYear);
        return results
            .Select(x => new DiplomaResult(x, categoryName, shortCategoryName))
            .ToList();
    }
}
