/*
 * Negates a bound bool: true becomes false and false becomes true, while null or any non-bool
 * value becomes false; ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace OneTrust.Converters
{
    internal class BoolToReversedBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool boolValue && !boolValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
