namespace DataModel.Configuration
{
    using System.Configuration;

    /// <summary>
    /// The application section.
    /// </summary>
    internal class ApplicationSection : ConfigurationSection
    {
        #region Constants

        /// <summary>
        /// The configuration section const.
        /// </summary>
        private const string ConfigurationSectionConst = "ApplicationSettings";

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The get config.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        /// <returns>
        /// The <see cref="ApplicationSection"/>.
        /// </returns>
        public static ApplicationSection GetConfig(Configuration config)
        {
            // ReSharper disable once UseNullPropagation
            if (!(config.GetSection(ApplicationSection.ConfigurationSectionConst) is ApplicationSection section))
            {
                // When the file has no ApplicationSettings section, or it is of another type, a
                // fresh empty section is created.
                section = new ApplicationSection();
                // The new section is registered on this Configuration so that changes made through
                // it are written on save.
                config.Sections.Add(ApplicationSection.ConfigurationSectionConst, section);
            }

            // Never returns null: callers always get a registered section.
            return section;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the distances.
        /// </summary>
        [ConfigurationProperty("Distances")]
        public DistanceCollection Distances => this["Distances"] as DistanceCollection ?? new DistanceCollection();

        /// <summary>
        /// Gets the strokes.
        /// </summary>
        [ConfigurationProperty("Strokes")]
        public StrokeCollection Strokes => this["Strokes"] as StrokeCollection ?? new StrokeCollection();

        /// <summary>
        /// Gets the disqualifications.
        /// </summary>
        [ConfigurationProperty("Disqualifications")]
        public DisqualificationCollection Disqualifications => this["Disqualifications"] as DisqualificationCollection
                                                               ?? new DisqualificationCollection();

        /// <summary>
        /// Gets the records.
        /// </summary>
        [ConfigurationProperty("Records")]
        public RecordsCollection Records => this["Records"] as RecordsCollection ?? new RecordsCollection();

        /// <summary>
        /// Gets the referees.
        /// </summary>
        [ConfigurationProperty("Referees")]
        public RefereeCollection Referees => this["Referees"] as RefereeCollection ?? new RefereeCollection();

        /// <summary>
        /// Gets the clubs.
        /// </summary>
        [ConfigurationProperty("Clubs")]
        public ClubCollection Clubs => this["Clubs"] as ClubCollection ?? new ClubCollection();

        #endregion
    }
}
