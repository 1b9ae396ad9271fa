using System;
using System.Globalization;
using Xamarin.Forms;

namespace Bill.Converters
{
    /// <summary>
    /// Picks one of two texts given as "text if true|text if false" in the converter parameter.
    /// </summary>
    public class BoolToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var texts = (parameter as string ?? string.Empty).Split('|');
            var flag = value is bool && (bool)value;
            if (flag)
            {
                return texts[0];
            }

            return texts.Length > 1 ? texts[1] : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
