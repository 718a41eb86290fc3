using System.Collections.Generic;

namespace DataModel
{
    /// <summary>
    /// Ranked results of one event, split into groups (categories, birth years, heats or one group
    /// for all).
    /// </summary>
    public class Results
    {
        public Results(Event evt)
        {
            this.Event = evt;
        }

        public Event Event { get; }

        public List<ResultGroup> Groups { get; } = new List<ResultGroup>();
    }

    /// <summary>
    /// One ranked list; Category is set only for a category group.
    /// </summary>
    public class ResultGroup
    {
        public ResultGroup(string name, Category category, Event evt)
        {
            this.Name = name;
            this.Category = category;
            this.Event = evt;
        }

        public string Name { get; }

        public Category Category { get; }

        public Event Event { get; }

        public List<Result> Results { get; } = new List<Result>();
    }
}
