/*
 * Birth-year filter option for results; a null year is the "all years" choice, which shows a Czech
 * label.
 */
namespace SwimMeetManager.ViewModels.Results;

public class ResultsBirthYearViewModel
{
    public ResultsBirthYearViewModel(int? birthYear)
    {
        BirthYear = birthYear;
    }

    public int? BirthYear { get; }

    public string BirthYearText => BirthYear.HasValue
        ? BirthYear.Value.ToString()
        : "Všechny ročníky";

    public override string ToString()
    {
        return BirthYearText;
    }
}
