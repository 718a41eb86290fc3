/*
 * Serializes disqualification entries as a Disqualifications element with one Disqualification
 * child each; its IConfiguration hooks are empty, so nothing gets defaulted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [CollectionDataContract(Name="Disqualifications", ItemName="Disqualification")]
    public class DisqualificationList : List<DisqualificationItem>, IConfiguration
    {
        public void Initialize()
        {
        }

        public void OnBeforeSerialization()
        {
        }
    }
}
