namespace DataModel.Configuration
{
    using System.Configuration;

    /// <summary>
    /// The disqualification collection.
    /// </summary>
    internal class DisqualificationCollection : ConfigurationElementCollection
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="Disqualification"/> at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        public Disqualification this[int index]
        {
            get
            {
                return this.BaseGet(index) as Disqualification;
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
        /// <param name="disqualification">
        /// The disqualification.
        /// </param>
        public void Add(DataModel.Disqualification disqualification)
        {
            // The key is the derived hash id, so the same Rule and Reason always land on one
            // entry.
            var configClass = Disqualification.Create(disqualification);
            // Removing first makes Add replace an entry with the same id. A hash collision would
            // also replace an unrelated entry.
            this.BaseRemove(configClass.Id);
            this.BaseAdd(configClass);
        }

        /// <summary>
        /// The remove.
        /// </summary>
        /// <param name="disqualification">
        /// The disqualification.
        /// </param>
        public void Remove(DataModel.Disqualification disqualification)
        {
            this.BaseRemove(Disqualification.Create(disqualification).Id);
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
            return new Disqualification();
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
            // The key is the int id; removals must pass an int key to match it.
            return ((Disqualification)element).Id;
        }

        #endregion
    }
}
