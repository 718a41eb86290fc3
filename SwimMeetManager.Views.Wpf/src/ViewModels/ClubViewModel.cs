/*
 * Holds the editable fields of a club form. Name, ShortName and Country are required, and
 * ShortName is limited to five characters. Countries and Regions are plain lists used as choice
 * sources, and they raise no change notification when altered. Equality and hashing are both
 * derived from ShortName alone.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class ClubViewModel : ViewModelBase
    {
        public List<string> Countries { get; } = new List<string>();
        public List<string> Regions { get; } = new List<string>();

        public ClubViewModel()
        {
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string Name
        {
            get => GetValue(() => Name);
            set => SetValue(() => Name, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        [MaxLength(5, ErrorMessage = "Pole může mít maximálně 5 znaků")]
        public string ShortName
        {
            get => GetValue(() => ShortName);
            set => SetValue(() => ShortName, value);
        }

        public string Phone
        {
            get => GetValue(() => Phone);
            set => SetValue(() => Phone, value);
        }

        public string Region
        {
            get => GetValue(() => Region);
            set => SetValue(() => Region, value);
        }

        public string Address
        {
            get => GetValue(() => Address);
            set => SetValue(() => Address, value);
        }

        public int WebId
        {
            get => GetValue(() => WebId);
            set => SetValue(() => WebId, value);
        }

        public string Contact
        {
            get => GetValue(() => Contact);
            set => SetValue(() => Contact, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string Country
        {
            get => GetValue(() => Country);
            set => SetValue(() => Country, value);
        }

        public string Email
        {
            get => GetValue(() => Email);
            set => SetValue(() => Email, value);
        }

        public string WebUrl
        {
            get => GetValue(() => WebUrl);
            set => SetValue(() => WebUrl, value);
        }

        public bool PriorityEntries
        {
            get => GetValue(() => PriorityEntries);
            set => SetValue(() => PriorityEntries, value);
        }

        /// <summary>
        /// The display text is Name, which is null until the form sets it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            // A null ShortName hashes to 0, so every club without a short name shares that hash.
            return ShortName?.GetHashCode() ?? 0;
        }

        public override bool Equals(object obj)
        {
            // Equality compares hash codes, so it follows ShortName. It is false for a null obj,
            // because the null-conditional yields null and an int never equals null.
            return GetHashCode() == obj?.GetHashCode();
        }
    }
}
