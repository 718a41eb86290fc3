// Stand-in for the Syncfusion WinForms data grid (see SfDataGrid.cs): the data side, its filter
// predicates and sort descriptions, and the view of the records they make.
using System.Collections;
using System.ComponentModel;
using Syncfusion.WinForms.DataGrid;

namespace Syncfusion.Data
{
    public enum FilterType
    {
        Equals
    }

    public class FilterPredicate
    {
        public FilterType FilterType { get; set; }

        public object? FilterValue { get; set; }
    }

    public class SortColumnDescription
    {
        /// <summary>
        /// The mapping name of the column (the records' property) to sort by.
        /// </summary>
        public string ColumnName { get; set; } = string.Empty;
    }
}

namespace Syncfusion.SfDataGrid.WinForms
{
    using Syncfusion.Data;

    /// <summary>
    /// The records of a data source that pass the columns' filters, in the sorted order.
    /// </summary>
    internal class RecordView
    {
        public List<object> Records { get; private set; } = new();

        public void Refresh(IEnumerable? source, IEnumerable<GridColumn> columns, IEnumerable<SortColumnDescription> sorts)
        {
            var filters = columns.Where(c => c.FilterPredicates.Count > 0).ToList();
            IEnumerable<object> records = (source ?? Array.Empty<object>()).Cast<object>()
                .Where(r => filters.All(c => c.FilterPredicates.All(p => Equals(GetValue(r, c.MappingName), p.FilterValue))));

            IOrderedEnumerable<object>? sorted = null;
            foreach (var sort in sorts)
            {
                Func<object, object?> key = r => GetValue(r, sort.ColumnName);
                sorted = sorted == null ? records.OrderBy(key, Comparer<object?>.Default) : sorted.ThenBy(key, Comparer<object?>.Default);
            }

            Records = (sorted ?? records).ToList();
        }

        public static object? GetValue(object record, string propertyName) =>
            TypeDescriptor.GetProperties(record)[propertyName]?.GetValue(record);

        public static void SetValue(object record, string propertyName, object? value)
        {
            var property = TypeDescriptor.GetProperties(record)[propertyName];
            if (property != null && !property.IsReadOnly)
            {
                property.SetValue(record, value);
            }
        }
    }
}
