/*
 * Reports whether a bound list has items: null gives false, and an IList with Count above zero
 * gives true; ConvertBack returns its input unchanged.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace OneTrust.Converters
{
    internal class ListCountToBoolConverter : IValueConverter
    {
        public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value != null && ((IList)value).Count > 0;
        }

        public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
