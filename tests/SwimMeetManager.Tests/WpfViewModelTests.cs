using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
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
        var model = new HeatViewModel();
        var changes = 0;
        model.IsValidChanged += (s, e) => changes++;

        model.HeatName = "Rozplavba 1";
        Assert.True(model.IsValid);

        model.HeatName = "";
        Assert.False(model.IsValid);
        Assert.Equal(2, changes);
        Assert.Equal("Pole je povinné", ((System.ComponentModel.IDataErrorInfo)model)[nameof(HeatViewModel.HeatName)]);
        Assert.False(model.SaveCommand.CanExecute(null));
    }

    [Fact]
    public void CustomValidationRuleReadsTheValue()
    {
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

        model.SaveCommand.Execute(null);

        Assert.True(model.Save);
        Assert.False(model.Next);
        Assert.True(closed);
    }

    [Fact]
    public void CategoryLimitTypeShowsOnlyItsValueField()
    {
        var model = new CategoryLimitViewModel { CategoryLimitType = new ListItem<int>(20, "Časový limit") };
        Assert.True(model.TimeLimitVisible);
        Assert.False(model.HeatsLimitVisible || model.CompetitorsLimitVisible);

        model.CategoryLimitType = new ListItem<int>(40, "Počet závodníků");
        Assert.True(model.CompetitorsLimitVisible);
        Assert.False(model.TimeLimitVisible || model.HeatsLimitVisible);
    }
}
