/*
 * Gender filter option for results, displayed by the gender's name and compared by its gender
 * value.
 */
using DataModel;
using DataModel.Extensions;

using System.Diagnostics.CodeAnalysis;

namespace SwimMeetManager.ViewModels.Results;

public class ResultsGenderViewModel : IEquatable<ResultsGenderViewModel>
{
    public ResultsGenderViewModel(Gender gender)
    {
        Gender = gender;
    }

    public Gender Gender { get; }


    /// <summary>
    /// Equality compares hash codes, which are the Gender value cast to int, so two options with
    /// the same gender are equal; null compares unequal.
    /// </summary>
    public bool Equals(ResultsGenderViewModel other)
        => GetHashCode() == other?.GetHashCode();

    public override string ToString() => Gender.GetName(true);

    public override bool Equals(object obj)
        => GetHashCode() == obj?.GetHashCode();

    public override int GetHashCode() => (int)Gender;
}
