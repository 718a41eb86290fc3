namespace DataModel.Configuration
{
    using System;
    using System.Configuration;

    /// <summary>
    /// The event points configuration element.
    /// </summary>
    internal class EventPoints : ConfigurationElement
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [ConfigurationProperty("Id", IsRequired = true)]
        public string Id
        {
            get
            {
                return Convert.ToString(this["Id"]);
            }

            set
            {
                this["Id"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the distance.
        /// </summary>
        [ConfigurationProperty("Distance", IsRequired = true)]
        public string Distance
        {
            get
            {
                return Convert.ToString(this["Distance"]);
            }

            set
            {
                this["Distance"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the stroke.
        /// </summary>
        [ConfigurationProperty("Stroke", IsRequired = true)]
        public string Stroke
        {
            get
            {
                return Convert.ToString(this["Stroke"]);
            }

            set
            {
                this["Stroke"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the pool length.
        /// </summary>
        [ConfigurationProperty("PoolLength", IsRequired = true)]
        public int PoolLength
        {
            get
            {
                return Convert.ToInt32(this["PoolLength"]);
            }

            set
            {
                this["PoolLength"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        [ConfigurationProperty("Gender", IsRequired = false)]
        public Gender Gender
        {
            get
            {
                // Parses the stored name back to Gender. A missing value becomes an empty string,
                // and Enum.Parse throws for it or for any unknown name.
                return (Gender)Enum.Parse(typeof(Gender), Convert.ToString(this["Gender"]));
            }

            set
            {
                this["Gender"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the exponent.
        /// </summary>
        [ConfigurationProperty("Exponent", IsRequired = true)]
        public int Exponent
        {
            get
            {
                return Convert.ToInt32(this["Exponent"]);
            }

            set
            {
                this["Exponent"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the base time.
        /// </summary>
        [ConfigurationProperty("BaseTime", IsRequired = true)]
        public string BaseTime
        {
            get
            {
                return Convert.ToString(this["BaseTime"]);
            }

            set
            {
                this["BaseTime"] = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The create.
        /// </summary>
        /// <param name="eventPoints">
        /// The event points.
        /// </param>
        /// <returns>
        /// The <see cref="EventPoints"/>.
        /// </returns>
        public static EventPoints Create(FinaEventPoints eventPoints)
        {
            // Only the distance name and the stroke short name are stored, so loading must look
            // them up again by those names.
            var item = new EventPoints
                    {
                        Id = Guid.NewGuid().ToString(),
                        Distance = eventPoints.Distance.Name,
                        Stroke = eventPoints.Stroke.ShortName,
                        PoolLength = eventPoints.PoolLength,
                        Gender = eventPoints.Gender,
                        Exponent = eventPoints.Exponent,
                        BaseTime = eventPoints.BaseTime.ToString()
                    };
            // BaseTime is stored using its ToString form, so reading it back needs a parse that
            // accepts that format.
            return item;
        }

        #endregion
    }
}
