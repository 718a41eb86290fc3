namespace DataModel.Configuration
{
    using System.Configuration;

    /// <summary>
    /// The event point collection.
    /// </summary>
    internal class EventPointCollection : ConfigurationElementCollection
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="EventPoints"/> at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        public EventPoints this[int index]
        {
            get
            {
                return this.BaseGet(index) as EventPoints;
            }

            set
            {
                if (this.BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }

                this.BaseAdd(index, value);
            }
        }

        #endregion

        /// <summary>
        /// The add.
        /// </summary>
        /// <param name="eventPoints">
        /// The event points.
        /// </param>
        public void Add(FinaEventPoints eventPoints)
        {
            // Create always makes a new Guid, so each Add creates a new entry.
            var configClass = EventPoints.Create(eventPoints);
            // Because the id was just generated, this removal finds no existing element.
            this.BaseRemove(configClass.Id);
            this.BaseAdd(configClass);
        }

        #region Methods

        /// <summary>
        /// The create new element.
        /// </summary>
        /// <returns>
        /// The <see cref="ConfigurationElement"/>.
        /// </returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new EventPoints();
        }

        /// <summary>
        /// The get element key.
        /// </summary>
        /// <param name="element">
        /// The element.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // The key is the generated Guid string, not the distance, stroke or pool length.
            return ((EventPoints)element).Id;
        }

        #endregion
    }
}
