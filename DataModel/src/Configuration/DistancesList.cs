/*
 * Serializes distances as a Distances element with one Distance child per item; Initialize and
 * OnBeforeSerialization leave the list untouched.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [CollectionDataContract(Name="Distances", ItemName="Distance")]
    public class DistancesList : List<DistanceItem>, IConfiguration
    {

        public void Initialize()
        {
        }

        public void OnBeforeSerialization()
        {
        }
    }
}
