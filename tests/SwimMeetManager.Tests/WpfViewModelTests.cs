/*
 * Checks the WPF dialogs' view models without any window. Each test sets properties or hands in
 * delegates in place of the program's services. It then reads validity, CanExecute, raised events,
 * and the values a command leaves for the caller. The delegates check the arguments they receive,
 * so a wrong value passed through the view model shows up as a wrong result.
 */
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
using SwimMeetManager.Views.Wpf.ViewModels.Other;
using Xunit;

namespace SwimMeetManager.Tests;

/// <summary>
/// The WPF dialogs' view models: validation by DataAnnotations, the commands' CanExecute, and the
/// commands whose result the program reads after the dialog closes. Only view models that touch no
/// WPF type run here, since Mono has no PresentationFramework.
/// </summary>
public class WpfViewModelTests
{
    [Fact]
    public void EmptyRequiredFieldMakesTheDialogInvalid()
    {
        // IsValidChanged is counted across the two assignments below.
        var model = new HeatViewModel();
        var changes = 0;
        model.IsValidChanged += (s, e) => changes++;

        model.HeatName = "Rozplavba 1";
        Assert.True(model.IsValid);

        model.HeatName = "";
        Assert.False(model.IsValid);
        Assert.Equal(2, changes);
        // The IDataErrorInfo indexer gives the required-field message for the property by name.
        // The same invalid state disables SaveCommand.
        Assert.Equal("Pole je povinné", ((System.ComponentModel.IDataErrorInfo)model)[nameof(HeatViewModel.HeatName)]);
        Assert.False(model.SaveCommand.CanExecute(null));
    }

    [Fact]
    public void CustomValidationRuleReadsTheValue()
    {
        // 1700 fails the custom rule on BirthYear and 2000 passes, which shows the rule reads the
        // value itself.
        var model = new CompetitorViewModel { BirthYear = 1700 };
        Assert.False(model.IsValid);

        model.BirthYear = 2000;
        Assert.True(model.IsValid);
    }

    [Fact]
    public void SaveMarksTheDialogSavedAndAsksToClose()
    {
        var model = new ResultNoteViewModel { Note = "Start bez signálu" };
        var closed = false;
        model.RequestClose += () => closed = true;

        // Save sets Save, leaves Next false and raises RequestClose, the three things the caller
        // reads.
        model.SaveCommand.Execute(null);

        Assert.True(model.Save);
        Assert.False(model.Next);
        Assert.True(closed);
    }

    [Fact]
    public void CalculatorCommandsRunOnlyWithStrokeAndDistance()
    {
        var model = new FinaPointsCalculatorViewModel();
        var raised = 0;
        // Counts raises as Stroke and Distance are set, which gives two for the two properties.
        model.CalculatePointsCommand.CanExecuteChanged += (s, e) => raised++;
        Assert.False(model.CalculatePointsCommand.CanExecute(null));

        model.Stroke = new ListItem<long>(3, "Volný způsob");
        Assert.False(model.CalculatePointsCommand.CanExecute(null));

        model.Distance = new ListItem<long>(7, "100 m");
        Assert.True(model.CalculatePointsCommand.CanExecute(null));
        Assert.Equal(2, raised);
    }

    [Fact]
    public void FinaCalculatorGivesPointsForATimeAndATimeForPoints()
    {
        // The stubs answer only for exact arguments. 612 proves the view model passed the time
        // text, stroke 3, distance 7, Female as 20 and pool 50. 01:02,10 proves it passed points
        // 700 and gender 20.
        var model = new FinaPointsCalculatorViewModel
        {
            Stroke = new ListItem<long>(3, "Volný způsob"),
            Distance = new ListItem<long>(7, "100 m"),
            Gender = Gender.Female,
            PoolLength = 50,
            Time = "01:05,47",
            CalculatePointsFunc = (time, stroke, distance, gender, pool) => time == "01:05,47" && stroke == 3 && distance == 7 && gender == 20 && pool == 50 ? 612 : 0,
            CalculateTimeFunc = (points, stroke, distance, gender, pool) => points == 700 && gender == 20 ? "01:02,10" : "",
        };

        model.CalculatePointsCommand.Execute(null);
        Assert.Equal(612, model.Points);

        // The time calculation reads Points, so setting 700 drives the second stub.
        model.Points = 700;
        model.CalculateTimeCommand.Execute(null);
        Assert.Equal("01:02,10", model.Time);
    }

    [Fact]
    public void RegistrationClosesTheDialogOnlyWhenTheLicenceIsRegistered()
    {
        var model = new RegisterLicenseViewModel { LicenseId = "123", UserName = "Plavecký klub" };
        var closed = 0;
        model.RequestClose += () => closed++;

        // Task.FromResult gives an already completed task, so the asserts straight after Execute
        // see the command's outcome.
        model.RegisterAction = _ => Task.FromResult(false);
        model.RegisterCommand.Execute(null);
        Assert.False(model.Save);
        Assert.Equal(0, closed);

        // Succeeds only when the dialog passes its own LicenseId and UserName to the action.
        model.RegisterAction = m => Task.FromResult(m.LicenseId == "123" && m.UserName == "Plavecký klub");
        model.RegisterCommand.Execute(null);
        Assert.True(model.Save);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void RemoveReservesHandsTheLimitAndFlagsToTheService()
    {
        (int Limit, bool Competitors, bool Entries)? call = null;
        // RemoveEntries is left at its default and reaches the action as false.
        var model = new RemoveReservesViewModel
        {
            EntriesLimit = 2,
            RemoveCompetitors = true,
            RemoveReservesAction = (limit, competitors, entries) => call = (limit, competitors, entries),
        };

        model.RemoveCommand.Execute(null);

        Assert.Equal((2, true, false), call);
        // A limit of 0 disables the command.
        model.EntriesLimit = 0;
        Assert.False(model.RemoveCommand.CanExecute(null));
    }

    [Fact]
    public void ChosenDisqualificationGivesRuleAndReason()
    {
        var model = new DisqualificationsViewModel();
        model.Disqualifications.Add(new DisqualificationItemViewModel { Rule = "SW 7.4", Reason = "Nesoučasný dohmat" });
        // With nothing selected AddCommand cannot run.
        Assert.False(model.AddCommand.CanExecute(null));

        // Selecting an item copies its rule and reason into SelectedRule and SelectedReason.
        model.SelectedDisqualification = model.Disqualifications[0];

        Assert.Equal("SW 7.4", model.SelectedRule);
        Assert.Equal("Nesoučasný dohmat", model.SelectedReason);
    }

    [Fact]
    public void CategoryLimitTypeShowsOnlyItsValueField()
    {
        // Limit type 20 shows only the time field and 40 only the competitors field; each change
        // hides the other fields.
        var model = new CategoryLimitViewModel { CategoryLimitType = new ListItem<int>(20, "Časový limit") };
        Assert.True(model.TimeLimitVisible);
        Assert.False(model.HeatsLimitVisible || model.CompetitorsLimitVisible);

        model.CategoryLimitType = new ListItem<int>(40, "Počet závodníků");
        Assert.True(model.CompetitorsLimitVisible);
        Assert.False(model.TimeLimitVisible || model.HeatsLimitVisible);
    }
}
