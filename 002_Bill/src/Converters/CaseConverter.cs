using System;
using System.Globalization;
using Xamarin.Forms;

namespace Bill.Converters
{
    /// <summary>
    /// Changes a text's case: parameter "u" gives upper case, "l" lower case; other parameters
    /// leave it as it is.
    /// </summary>
    public class CaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            if (text == null)
            {
                return value;
            }

            switch ((parameter as string)?.ToLowerInvariant())
            {
                case "u":
                    return text.ToUpper(culture);
                case "l":
                    return text.ToLower(culture);
                default:
                    return text;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
