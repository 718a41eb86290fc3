/*
 * Read-only display wrapper over a Category. It converts the gender image to bytes and shows
 * PrintByYears as a check mark or an empty string.
 */
using DataModel;
using SwimMeetManager.Converters;

namespace SwimMeetManager.ViewModels.Competition;

public class CategoryViewModel
{
    public Category Category { get; }

    public CategoryViewModel(Category category)
    {
        Category = category;
    }

    public byte[] GenderImage => EnumToBitmapConverter.ToByteArray(EnumToBitmapConverter.GetGenderImage(Category.Gender));
    public int Order => Category.Order;
    public string ShortName => Category.ShortName;
    public string Name => Category.Name;
    public string LimitText => Category.LimitText;
    public string Region => Category.Region;
    public string PrintByBirthYear => Category.PrintByYears ? "✓" : "";
}
