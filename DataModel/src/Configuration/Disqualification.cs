namespace DataModel.Configuration
{
    using System.Configuration;

    /// <summary>
    /// The disqualification configuration element.
    /// </summary>
    internal class Disqualification : ConfigurationElement
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [ConfigurationProperty("Id", IsKey = true, IsRequired = true)]
        public int Id
        {
            get
            {
                return System.Convert.ToInt32(this["Id"]);
            }

            set
            {
                this["Id"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the rule.
        /// </summary>
        [ConfigurationProperty("Rule", IsRequired = true)]
        public string Rule
        {
            get
            {
                return System.Convert.ToString(this["Rule"]);
            }

            set
            {
                this["Rule"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        [ConfigurationProperty("Reason", IsRequired = true)]
        public string Reason
        {
            get
            {
                return System.Convert.ToString(this["Reason"]);
            }

            set
            {
                this["Reason"] = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The create.
        /// </summary>
        /// <param name="disqualification">
        /// The disqualification.
        /// </param>
        /// <returns>
        /// The <see cref="Disqualification"/>.
        /// </returns>
        public static Disqualification Create(DataModel.Disqualification disqualification)
        {
            // The id is a hash of Rule and Reason joined together, so "A"+"BC" and "AB"+"C" give
            // the same id. The value depends on the runtime's string hashing, and different pairs
            // can collide.
            var id = (disqualification.Rule + disqualification.Reason).GetHashCode();

            // The id is not copied from the model; it is always derived from the text.
            return new Disqualification
            {
                Id = id,
                Rule = disqualification.Rule,
                Reason = disqualification.Reason
            };
        }

        #endregion
    }
}
