using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;

namespace SwimMeetManager.Views.Wpf.ViewModels
{
    /// <summary>
    /// Base of the view models. Property values are kept by property name, a change is announced
    /// through PropertyChanged, and every set value is checked against the DataAnnotations
    /// attributes of its property. IsValid is true while no checked property holds an error.
    /// </summary>
    public abstract class PropertyChangedNotification : INotifyPropertyChanged, IDataErrorInfo
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Dictionary<string, string> errors = new Dictionary<string, string>();
        private bool isValid;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler IsValidChanged;

        /// <summary>
        /// Raises IsValidChanged only when the value changes.
        /// </summary>
        public virtual bool IsValid
        {
            get => isValid;
            set
            {
                if (isValid == value)
                    return;

                isValid = value;
                NotifyPropertyChanged(nameof(IsValid));
                IsValidChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Error => errors.Count == 0 ? null : string.Join(Environment.NewLine, errors.Values);

        /// <summary>
        /// Bindings with ValidatesOnDataErrors ask here, so a bound field is checked when it is shown.
        /// </summary>
        public string this[string columnName] => OnValidate(columnName);

        protected T GetValue<T>(Expression<Func<T>> propertySelector)
        {
            return values.TryGetValue(GetPropertyName(propertySelector), out var value) ? (T)value : default(T);
        }

        protected void SetValue<T>(Expression<Func<T>> propertySelector, T value)
        {
            var propertyName = GetPropertyName(propertySelector);
            if (!values.TryGetValue(propertyName, out var current) || !Equals(current, value))
            {
                values[propertyName] = value;
                NotifyPropertyChanged(propertyName);
            }

            OnValidate(propertyName);
        }

        /// <summary>
        /// Checks one property, keeps or clears its error and recomputes IsValid. Returns the error
        /// message, or null when the property is valid or unknown.
        /// </summary>
        protected string OnValidate(string propertyName)
        {
            var property = GetType().GetProperties().FirstOrDefault(p => p.Name == propertyName && p.GetIndexParameters().Length == 0);
            if (property == null)
                return null;

            var results = new List<ValidationResult>();
            var context = new ValidationContext(this) { MemberName = propertyName };
            var error = Validator.TryValidateProperty(property.GetValue(this), context, results) ? null : results.First().ErrorMessage;

            if (error == null)
                errors.Remove(propertyName);
            else
                errors[propertyName] = error;

            IsValid = errors.Count == 0;
            return error;
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private static string GetPropertyName<T>(Expression<Func<T>> propertySelector)
        {
            return ((MemberExpression)propertySelector.Body).Member.Name;
        }
    }
}
