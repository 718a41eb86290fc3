/*
 * Category filter option for results; a null category is the "all categories" choice, which shows
 * a Czech label.
 */
using DataModel;

namespace SwimMeetManager.ViewModels.Results;

public class ResultsCategoryViewModel
{
    public ResultsCategoryViewModel(Category category)
    {
        Category = category;
    }

    public Category Category { get; }

    public override string ToString()
    {
        return Category?.Name ?? "Všechny kategorie";
    }
}
