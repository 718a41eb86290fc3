/*
 * Serializes as a PrintSettings element holding a list of PageSettings items. Main is ignored and
 * is neither written nor read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [CollectionDataContract(Name = "PrintSettings", Namespace = "", ItemName = "PageSettings")]
    public class PrintSettingsData : List<PageSettingsData>
    {
        [IgnoreDataMember]
        public PagePanelData Main { get; set; } = new PagePanelData();
    }
}
