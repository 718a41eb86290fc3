/*
 * Supplies an empty category and copies the same eleven fields from the model to the dialog and
 * back. Each enum field is converted with a plain numeric cast, so a value with no match on the
 * other side passes through as a bare number instead of failing.
 */
using DataModel;
using SwimMeetManager.Views.Wpf.Mappers;
using SwimMeetManager.Views.Wpf.ViewModels;
using Enums = SwimMeetManager.Views.Wpf.Enums;

namespace SwimMeetManager.Mappers;

/// <summary>
/// Maps an age category to the category dialog and back. The enums of both sides share their
/// values, so they are cast.
/// </summary>
public class CategoryMapper : MapperBase<Category, CategoryViewModel>
{
    /// <summary>
    /// A new category starts with empty names, Gender.Mix and RelayCategoryType.Default; the other
    /// arguments go to the Category constructor as they stand.
    /// </summary>
    protected override Category CreateEmptyModel() => new Category(string.Empty, string.Empty, Gender.Mix, 0, 0, false, RelayCategoryType.Default);

    protected override CategoryViewModel MapFromModel(Category model, CategoryViewModel viewModel)
    {
        viewModel.ShortName = model.ShortName;
        viewModel.Name = model.Name;
        // The casts match enum members by underlying number, not by name, so reordering members on
        // one side silently changes the mapped value.
        viewModel.Gender = (Enums.Gender)model.Gender;
        viewModel.BornSince = model.BornSince;
        viewModel.BornTo = model.BornTo;
        viewModel.TotalAgeFrom = model.TotalAgeFrom;
        viewModel.TotalAgeTo = model.TotalAgeTo;
        viewModel.ResultsSortType = (Enums.ResultsSort)model.ResultsSortType;
        viewModel.RelayCategory = (Enums.RelayCategoryType)model.RelayCategory;
        viewModel.PrintByYears = model.PrintByYears;
        viewModel.Region = model.Region;

        return viewModel;
    }

    protected override Category MapFromViewModel(Category model, CategoryViewModel viewModel)
    {
        model.ShortName = viewModel.ShortName;
        model.Name = viewModel.Name;
        model.Gender = (Gender)viewModel.Gender;
        // Both year bounds and both total-age bounds are copied as they stand; nothing here orders
        // or checks them.
        model.BornSince = viewModel.BornSince;
        model.BornTo = viewModel.BornTo;
        model.TotalAgeFrom = viewModel.TotalAgeFrom;
        model.TotalAgeTo = viewModel.TotalAgeTo;
        model.ResultsSortType = (ResultsSort)viewModel.ResultsSortType;
        model.RelayCategory = (RelayCategoryType)viewModel.RelayCategory;
        model.PrintByYears = viewModel.PrintByYears;
        model.Region = viewModel.Region;

        return model;
    }
}
