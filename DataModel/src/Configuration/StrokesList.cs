/*
 * Serializes strokes as a Strokes element with one Stroke child per item; both IConfiguration
 * hooks are empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [CollectionDataContract(Name="Strokes", ItemName="Stroke")]
    public class StrokesList : List<StrokeItem>, IConfiguration
    {
        public void Initialize()
        {
        }

        public void OnBeforeSerialization()
        {
        }
    }
}
