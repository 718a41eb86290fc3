/*
 * Holds the editable fields of a competitor form: names, gender, birth year, club and registration
 * id. The names and the club are required. BirthYear is checked through CustomValidation by the
 * static ValidateBirthYear. The constructor fills Years once with a fixed range of birth years to
 * choose from. Clubs starts empty, for the caller to fill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using SwimMeetManager.Views.Wpf.ViewModels.Base;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    public class CompetitorViewModel : ViewModelBase
    {
        public List<ListItem<long>> Clubs { get; } = new List<ListItem<long>>();
        public List<int> Years { get; } = new List<int>();

        public CompetitorViewModel()
        {
            InitYears();
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string FirstName
        {
            get => GetValue(() => FirstName);
            set => SetValue(() => FirstName, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public string LastName
        {
            get => GetValue(() => LastName);
            set => SetValue(() => LastName, value);
        }

        public GenderType Gender
        {
            get => GetValue(() => Gender);
            set => SetValue(() => Gender, value);
        }

        /// <summary>
        /// CustomValidation calls a public static method that takes the value and a
        /// ValidationContext and returns a ValidationResult. An unset BirthYear is 0 and fails this
        /// check.
        /// </summary>
        [CustomValidation(typeof(CompetitorViewModel), nameof(ValidateBirthYear))]
        public int BirthYear
        {
            get => GetValue(() => BirthYear);
            set => SetValue(() => BirthYear, value);
        }

        [Required(ErrorMessage = "Pole je povinné")]
        public ListItem<long> Club
        {
            get => GetValue(() => Club);
            set => SetValue(() => Club, value);
        }

        public string RegistrationId
        {
            get => GetValue(() => RegistrationId);
            set => SetValue(() => RegistrationId, value);
        }

        /// <summary>
        /// Members start at 10, so a GenderType holding the default 0 matches no named member.
        /// </summary>
        public enum GenderType
        {
            Male = 10,
            Female = 20
        }

        /// <summary>
        /// Accepts years from 1800 up to and including the current year, so the message text's
        /// "greater" and "less" are inclusive in practice.
        /// </summary>
        public static ValidationResult ValidateBirthYear(int birthYear, ValidationContext context)
        {
            if (birthYear < 1800 || birthYear > DateTime.Today.Year)
            {
                return new ValidationResult("Ročník narození musí být větší než 1800 a menší než aktuální rok");
            }
            return ValidationResult.Success;
        }

        /// <summary>
        /// Builds the years from currentYear - 22 up to currentYear - 11, twelve values in
        /// ascending order. The loop bound is exclusive, so currentYear - 10 itself is left out.
        /// The range is computed once, at construction.
        /// </summary>
        private void InitYears()
        {
            var years = new List<int>();
            var currentYear = DateTime.Today.Year;
            for (int i = currentYear - 22; i < currentYear - 10; i++)
            {
                years.Add(i);
            }
            Years.AddRange(years);
        }
    }
}
