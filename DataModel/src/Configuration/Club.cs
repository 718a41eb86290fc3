namespace DataModel.Configuration
{
    using System;
    using System.Configuration;

    /// <summary>
    /// The club configuration element.
    /// </summary>
    internal class Club : ConfigurationElement
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the web id.
        /// </summary>
        [ConfigurationProperty("WebId", IsRequired = true)]
        public int WebId
        {
            get
            {
                // A missing or empty WebId converts to 0 instead of throwing.
                return Convert.ToInt32(this["WebId"]);
            }

            set
            {
                this["WebId"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the short name.
        /// </summary>
        [ConfigurationProperty("ShortName", IsKey = true, IsRequired = true)]
        public string ShortName
        {
            get
            {
                // ShortName is the collection key; Convert.ToString turns a missing value into an
                // empty string.
                return Convert.ToString(this["ShortName"]);
            }

            set
            {
                this["ShortName"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [ConfigurationProperty("Name", IsRequired = false)]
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
        /// Gets or sets the person.
        /// </summary>
        [ConfigurationProperty("Person", IsRequired = false)]
        public string Person
        {
            get
            {
                return Convert.ToString(this["Person"]);
            }

            set
            {
                this["Person"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        [ConfigurationProperty("Address", IsRequired = false)]
        public string Address
        {
            get
            {
                return Convert.ToString(this["Address"]);
            }

            set
            {
                this["Address"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        [ConfigurationProperty("Phone", IsRequired = false)]
        public string Phone
        {
            get
            {
                return Convert.ToString(this["Phone"]);
            }

            set
            {
                this["Phone"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        [ConfigurationProperty("Email", IsRequired = false)]
        public string Email
        {
            get
            {
                return Convert.ToString(this["Email"]);
            }

            set
            {
                this["Email"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the web url.
        /// </summary>
        [ConfigurationProperty("WebUrl", IsRequired = false)]
        public string WebUrl
        {
            get
            {
                return Convert.ToString(this["WebUrl"]);
            }

            set
            {
                this["WebUrl"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        [ConfigurationProperty("Country", IsRequired = false)]
        public string Country
        {
            get
            {
                return Convert.ToString(this["Country"]);
            }

            set
            {
                this["Country"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the region.
        /// </summary>
        [ConfigurationProperty("Region", IsRequired = false)]
        public string Region
        {
            get
            {
                return Convert.ToString(this["Region"]);
            }

            set
            {
                this["Region"] = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The create.
        /// </summary>
        /// <param name="club">
        /// The club.
        /// </param>
        /// <returns>
        /// The <see cref="Club"/>.
        /// </returns>
        public static Club Create(ClubCounter club)
        {
            // Copies every field from the counter. The counter's Web property maps to WebUrl, the
            // only name that differs between the two types.
            return new Club
                   {
                       WebId = club.WebId,
                       ShortName = club.ShortName,
                       Name = club.Name,
                       Person = club.Person,
                       Address = club.Address,
                       Phone = club.Phone,
                       Email = club.Email,
                       WebUrl = club.Web,
                       Country = club.Country,
                       Region = club.Region
                   };
        }

        /// <summary>
        /// The create new club.
        /// </summary>
        /// <returns>
        /// The <see cref="ClubCounter"/>.
        /// </returns>
        public ClubCounter CreateNewClub()
        {
            // Inverse of Create. A round trip keeps all ten fields, with WebUrl going back to Web.
            return new ClubCounter
            {
                ShortName = this.ShortName,
                Name = this.Name,
                Address = this.Address,
                Phone = this.Phone,
                Email = this.Email,
                Web = this.WebUrl,
                WebId = this.WebId,
                Person = this.Person,
                Country = this.Country,
                Region = this.Region
            };
        }

        #endregion
    }
}
