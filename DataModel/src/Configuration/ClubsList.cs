/*
 * Serializes a list of clubs as a Clubs element with one Club child per item; both IConfiguration
 * hooks do nothing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [CollectionDataContract(Name="Clubs", ItemName="Club")]
    public class ClubsList : List<ClubItem>, IConfiguration
    {

        public void Initialize()
        {
        }

        public void OnBeforeSerialization()
        {
        }
    }
}
