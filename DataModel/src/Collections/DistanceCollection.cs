/*
 * Finds the first distance whose Name equals the given text under ordinal case-insensitive
 * comparison, or returns default when none matches.
 */
using System;
using System.Linq;
using DataModel.Configuration;

namespace DataModel.Collections
{
    public class DistanceCollection : ObservableIdentityCollection<Distance>
    {
        public Distance TryFindByName(String name)
        {
            return this.FirstOrDefault(x => String.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
