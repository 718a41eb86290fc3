namespace DataModel.Configuration
{
    using System.Configuration;

    using DataModel.Configuration;

    /// <summary>
    /// The club collection.
    /// </summary>
    internal class ClubCollection : ConfigurationElementCollection
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="Club"/> at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        public Club this[int index]
        {
            get
            {
                return this.BaseGet(index) as Club;
            }

            set
            {
                // The existing element at the index is removed first, so the new club replaces it
                // instead of shifting it along.
                if (this.BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }

                // BaseAdd can throw if another element already uses this club's ShortName.
                this.BaseAdd(index, value);
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The add.
        /// </summary>
        /// <param name="club">
        /// The club.
        /// </param>
        public void Add(ClubCounter club)
        {
            // The element is keyed by ShortName, so two clubs with the same short name cannot
            // coexist.
            var configClass = Club.Create(club);
            // Removing by key first turns Add into add-or-replace: re-adding a club overwrites its
            // stored entry.
            this.BaseRemove(configClass.ShortName);
            this.BaseAdd(configClass);
        }

        /// <summary>
        /// The remove.
        /// </summary>
        /// <param name="disqualification">
        /// The club.
        /// </param>
        public void Remove(DataModel.Club disqualification)
        {
            this.BaseRemove(disqualification.ShortName);
        }

        /// <summary>
        /// The clear.
        /// </summary>
        public void Clear()
        {
            this.BaseClear();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The create new element.
        /// </summary>
        /// <returns>
        /// The <see cref="ConfigurationElement"/>.
        /// </returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new Club();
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
            // The key must match what Add removes by, the ShortName string.
            return ((Club)element).ShortName;
        }

        #endregion
    }
}
