namespace DataModel.Configuration
{
    using System;
    using System.Configuration;

    /// <summary>
    /// The distance configuration element.
    /// </summary>
    internal class Distance : ConfigurationElement
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [ConfigurationProperty("Name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get
            {
                return Convert.ToString(this["Name"]);
            }

            set
            {
                this["Name"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        [ConfigurationProperty("Length", IsRequired = true)]
        public int Length
        {
            get
            {
                return Convert.ToInt32(this["Length"]);
            }

            set
            {
                this["Length"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the split length.
        /// </summary>
        [ConfigurationProperty("SplitLength", DefaultValue = 50, IsRequired = false)]
        public int SplitLength
        {
            get
            {
                // Falls back to the declared default of 50 when the attribute is absent.
                return Convert.ToInt32(this["SplitLength"]);
            }

            set
            {
                this["SplitLength"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the section count.
        /// </summary>
        [ConfigurationProperty("SectionCount", DefaultValue = 1, IsRequired = false)]
        public int SectionCount
        {
            get
            {
                return Convert.ToInt32(this["SectionCount"]);
            }

            set
            {
                this["SectionCount"] = value;
            }
        }

        /// <summary>
        /// Gets or sets use default split lenght.
        /// </summary>
        [ConfigurationProperty("UseDefault", IsRequired = true)]
        public bool UseDefaultSplitLength
        {
            get
            {
                // The file stores this flag under the name "UseDefault", not the property name.
                // Renaming the attribute would break existing files.
                return Convert.ToBoolean(this["UseDefault"]);
            }

            set
            {
                this["UseDefault"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the disatnce type.
        /// </summary>
        [ConfigurationProperty("DistanceType", IsRequired = false)]
        public DistanceType DistanceType
        {
            get
            {
                // The direct cast assumes the stored value is a DistanceType.
                var value = (DistanceType)this["DistanceType"];
                // None means "all types": a distance with no stored type applies to Fina, Masters
                // and Finswimming. Because of this, setting None reads back as the combined flags.
                return value != DistanceType.None ? value : DistanceType.Fina | DistanceType.Masters | DistanceType.Finswimming;
            }

            set
            {
                this["DistanceType"] = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The create.
        /// </summary>
        /// <param name="distance">
        /// The distance.
        /// </param>
        /// <returns>
        /// The <see cref="Distance"/>.
        /// </returns>
        public static Distance Create(DataModel.Distance distance)
        {
            // CompetitionType on the model maps to DistanceType here.
            return new Distance
                   {
                       Name = distance.Name,
                       Length = distance.Length,
                       SplitLength = distance.SplitLength,
                       SectionCount = distance.SectionCount,
                       DistanceType = distance.CompetitionType,
                       UseDefaultSplitLength = distance.UseDefaultSplitLength,
                   };
        }

        #endregion
    }
}
