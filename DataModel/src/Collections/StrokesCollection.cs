/*
 * Looks up strokes by one of two name fields using ordinal case-insensitive matching; the first
 * match wins, and default comes back when none matches.
 */
using System;
using System.Linq;
using DataModel.Configuration;

namespace DataModel.Collections
{
    public class StrokesCollection : ObservableIdentityCollection<Stroke>
    {
        public Stroke TryFindByShortName(String shortName)
        {
            return this.FirstOrDefault(x => String.Equals(x.ShortName, shortName, StringComparison.OrdinalIgnoreCase));
        }

        public Stroke TryFindByExportName(string exportName)
        {
            // The export name is compared with CstvShortName, not with ShortName.
            return this.FirstOrDefault(x => String.Equals(x.CstvShortName, exportName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
