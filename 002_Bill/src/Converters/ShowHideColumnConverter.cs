using System;
using System.Globalization;
using Xamarin.Forms;

namespace Bill.Converters
{
    /// <summary>
    /// Width of a grid column that is shown or hidden: true gives the width named by the
    /// parameter (a number, else Auto), false gives 0.
    /// </summary>
    public class ShowHideColumnConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool && (bool)value))
            {
                return new GridLength(0);
            }

            return double.TryParse(parameter?.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var width)
                ? new GridLength(width)
                : GridLength.Auto;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
