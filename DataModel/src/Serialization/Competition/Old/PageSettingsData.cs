/*
 * Groups four page panels (Logo, Main, FootSeparator, Foot) with a UseDefault flag. After reading,
 * every panel is non-null.
 */
using System.Runtime.Serialization;

namespace DataModel.Serialization.Competition.Old
{
    [DataContract(Name = "PageSettings", Namespace = "")]
    public class PageSettingsData
    {
        [DataMember(Name = "UseDefault", Order = 1)]
        public bool UseDefault { get; set; } = true;

        [DataMember(Name = "Logo", Order = 2)]
        public PagePanelData Logo { get; set; } = new PagePanelData();

        [DataMember(Name = "Main", Order = 3)]
        public PagePanelData Main { get; set; } = new PagePanelData();

        [DataMember(Name = "FootSeparator", Order = 4)]
        public PagePanelData FootSeparator { get; set; } = new PagePanelData();

        [DataMember(Name = "Foot", Order = 5)]
        public PagePanelData Foot { get; set; } = new PagePanelData();

        [OnDeserialized()]
        public void OnDeserialized(StreamingContext context)
        {
            // Each replacement is made with new, so it gets the panel defaults: Visible true,
            // paper size A4 and empty image and text lists.
            if (this.Logo is null) this.Logo = new PagePanelData();
            if (this.Main is null) this.Main = new PagePanelData();
            if (this.FootSeparator is null) this.FootSeparator = new PagePanelData();
            if (this.Foot is null) this.Foot = new PagePanelData();
        }
    }
}
