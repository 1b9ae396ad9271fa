/*
 * Maps a bound value to opacity: true gives 1, while false, null or any non-bool gives 0.
 * Converting back throws NotSupportedException.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Bill.Converters
{
    public class BoolToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = value is bool && (bool)value;
            return result ? 1 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
