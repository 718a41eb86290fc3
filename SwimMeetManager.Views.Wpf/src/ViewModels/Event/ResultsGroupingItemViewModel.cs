/*
 * Wraps a ResultsGrouping value with a Czech display label for selection lists. The constructor is
 * private, so instances come only from Create, and GetList returns one item for each of the four
 * groupings in the order All, ByCategory, ByYear, ByHeat. Equality compares only the enum value,
 * so two separately created items for the same grouping are equal.
 */
using System.Collections.Generic;
using System.Linq;
using SwimMeetManager.Views.Wpf.Enums;
using SwimMeetManager.Views.Wpf.ViewModels.Base;
namespace SwimMeetManager.Views.Wpf.ViewModels.Event
{
    public class ResultsGroupingItemViewModel : ListItemBase<ResultsGroupingItemViewModel>
    {
        private ResultsGroupingItemViewModel(ResultsGrouping resultsGrouping, string name)
        {
            ResultsGrouping = resultsGrouping;
            Name = name;
        }
        public ResultsGrouping ResultsGrouping { get; }
        public string Name { get; }
        protected override bool Equals(ResultsGroupingItemViewModel obj)
        {
            return ResultsGrouping == obj.ResultsGrouping;
        }
        public override string ToString()
        {
            return Name;
        }
        public static ResultsGroupingItemViewModel Create(ResultsGrouping resultsGrouping)
        {
            // Any value not listed, including All, falls to the default arm and gets the combined
            // label.
            string name = resultsGrouping switch
            {
                ResultsGrouping.ByCategory => "Podle kategorie",
                ResultsGrouping.ByHeat => "Podle rozplaveb",
                ResultsGrouping.ByYear => "Podle ročníku",
                _ => "Dohromady"
            };
            return new ResultsGroupingItemViewModel(resultsGrouping, name);
        }
        public static List<ResultsGroupingItemViewModel> GetList()
        {
            // Builds a new list with fresh instances on each call; callers rely on value equality
            // rather than reference identity.
            return new List<ResultsGroupingItemViewModel>
            {
                Create(ResultsGrouping.All),
                Create(ResultsGrouping.ByCategory),
                Create(ResultsGrouping.ByYear),
                Create(ResultsGrouping.ByHeat)
            };
        }
    }
}
