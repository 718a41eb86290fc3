namespace DataModel.Configuration
{
    using System.Configuration;

    /// <summary>
    /// The distance collection.
    /// </summary>
    internal class DistanceCollection : ConfigurationElementCollection
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="Distance"/> at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        public Distance this[int index]
        {
            get
            {
                return this.BaseGet(index) as Distance;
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

        #region Public Methods and Operators

        /// <summary>
        /// The add.
        /// </summary>
        /// <param name="distance">
        /// The distance.
        /// </param>
        public void Add(DataModel.Distance distance)
        {
            // System distances are never written to or removed from the file; such calls do
            // nothing.
            if (!distance.IsSystemObject)
            {
                var configClass = Distance.Create(distance);
                // Keyed by Name: adding a distance with an existing name replaces it.
                this.BaseRemove(configClass.Name);
                this.BaseAdd(configClass);
            }
        }

        /// <summary>
        /// The remove.
        /// </summary>
        /// <param name="distance">
        /// The distance.
        /// </param>
        public void Remove(DataModel.Distance distance)
        {
            // Removal is by Name, matching the key used by GetElementKey.
            if (!distance.IsSystemObject)
            {
                this.BaseRemove(distance.Name);
            }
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
            return new Distance();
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
            // Must stay in step with Add and Remove, which both use Name.
            return ((Distance)element).Name;
        }

        #endregion
    }
}
