using System;
using System.Globalization;
using Xamarin.Forms;

namespace Bill.Converters
{
    /// <summary>
    /// A barcode cannot be drawn from an empty value, so a missing card number gives an EAN-13
    /// of zeros instead.
    /// </summary>
    public class CardNumberNeverEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cardNumber = value as string;
            return string.IsNullOrEmpty(cardNumber) ? "0000000000000" : cardNumber;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
