/*
 * Turns bound text into a visibility flag that is true only for a non-empty string, so null, empty
 * and non-string values all hide the target; converting back is unsupported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace OneTrust.Converters
{
    class LabelTextToVisibilityConverter : IValueConverter
    {
        public LabelTextToVisibilityConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
