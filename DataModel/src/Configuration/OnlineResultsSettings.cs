/*
 * Holds display options for online results: font sizes for the event, time, heat and each column,
 * which columns to show, theme and sort choices, and template variable values. Property
 * initializers supply the defaults, such as 26 for the event font and true for most Show flags,
 * when an instance is built with new, as AppSettings.Initialize does when none is present.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataModel.Configuration
{
    [DataContract]
    public class OnlineResultsSettings
    {
        /// <summary>
        /// IsRequired = true on members 1 to 17 means a DataContractSerializer reading input that
        /// lacks one of them throws, while members from 18 on may be absent.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)]
        public int EventFontSize { get; set; } = 26;

        [DataMember(Order = 2, IsRequired = true)]
        public int TimeFontSize { get; set; } = 30;

        [DataMember(Order = 3, IsRequired = true)]
        public int HeatFontSize { get; set; } = 18;

        [DataMember(Order = 4, IsRequired = true)]
        public int ColumnBirthYearFontSize { get; set; } = 12;

        [DataMember(Order = 5, IsRequired = true)]
        public int ColumnClubFontSize { get; set; } = 12;

        [DataMember(Order = 6, IsRequired = true)]
        public int ColumnLaneFontSize { get; set; } = 12;

        [DataMember(Order = 7, IsRequired = true)]
        public int ColumnLengthFontSize { get; set; } = 12;

        [DataMember(Order = 8, IsRequired = true)]
        public int ColumnNameFontSize { get; set; } = 12;

        [DataMember(Order = 9, IsRequired = true)]
        public int ColumnPositionFontSize { get; set; } = 12;

        [DataMember(Order = 10, IsRequired = true)]
        public int ColumnReactionFontSize { get; set; } = 12;

        [DataMember(Order = 11, IsRequired = true)]
        public int ColumnTimeFontSize { get; set; } = 12;

        [DataMember(Order = 12, IsRequired = true)]
        public bool ShowBirthYear { get; set; } = true;

        [DataMember(Order = 13, IsRequired = true)]
        public bool ShowClub { get; set; } = true;

        [DataMember(Order = 14, IsRequired = true)]
        public bool ShowLength { get; set; } = true;

        [DataMember(Order = 15, IsRequired = true)]
        public bool ShowPosition { get; set; } = true;

        /// <summary>
        /// With no initializer, ShowReaction and LightTheme start false, unlike the other Show
        /// flags.
        /// </summary>
        [DataMember(Order = 16, IsRequired = true)]
        public bool ShowReaction { get; set; }

        [DataMember(Order = 17, IsRequired = true)]
        public bool LightTheme { get; set; }

        /// <summary>
        /// Transparent and SortByRank have no initializer, so they start false.
        /// </summary>
        [DataMember(Order = 18, IsRequired = false)]
        public bool Transparent { get; set; }

        [DataMember(Order = 19, IsRequired = false)]
        public bool SortByRank { get; set; }

        /// <summary>
        /// Values for the variables of the results templates, by variable name.
        /// </summary>
        [DataMember(Order = 20, IsRequired = false)]
        public Dictionary<string, string> TemplateVariables { get; set; } = new Dictionary<string, string>();
    }
}
