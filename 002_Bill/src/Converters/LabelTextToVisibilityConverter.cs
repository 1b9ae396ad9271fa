using System;
using System.Globalization;
using Xamarin.Forms;

namespace Bill.Converters
{
    /// <summary>
    /// A label is shown only when its text has something other than white space.
    /// </summary>
    public class LabelTextToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrWhiteSpace(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
