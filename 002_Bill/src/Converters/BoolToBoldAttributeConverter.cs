/*
 * Turns a bool binding into bold text: Bold for true, otherwise normal, one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Bill.Converters
{
    /// <summary>
    /// Bold for true, normal text otherwise.
    /// </summary>
    public class BoolToBoldAttributeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true gives Bold; null or any non-bool value gives None.
            return value is bool && (bool)value ? FontAttributes.Bold : FontAttributes.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
