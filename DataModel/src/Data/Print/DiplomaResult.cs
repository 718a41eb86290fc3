namespace DataModel.Data.Print;

/// <summary>
/// One diploma: the placed entry and the names of the category it was placed in.
/// </summary>
public class DiplomaResult(EntryBase result, string categoryName, string shortCategoryName)
{
    public EntryBase Result { get; } = result;

    public string CategoryName { get; } = categoryName;

    public string ShortCategoryName { get; } = shortCategoryName;
}
