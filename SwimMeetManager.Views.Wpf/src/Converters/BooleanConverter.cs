/*
 * Generic base converter that maps a bool to one of two fixed values of type T and back.
 * Subclasses fix the pair in their constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SwimMeetManager.Views.Wpf.Converters
{
    public class BooleanConverter<T> : IValueConverter
    {
        public BooleanConverter(T trueValue, T falseValue)
        {
            TrueValue = trueValue;
            FalseValue = falseValue;
        }

        public T TrueValue { get; }

        public T FalseValue { get; }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a boxed true, including null and false, maps to FalseValue.
            return value is bool && (bool)value ? TrueValue : FalseValue;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a value equal to TrueValue gives true; FalseValue, other values and null all
            // give false, so the reverse mapping is lossy.
            return value is T && EqualityComparer<T>.Default.Equals((T)value, TrueValue);
        }
    }
}
