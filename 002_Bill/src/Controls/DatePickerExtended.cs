using System;
using Xamarin.Forms;

namespace Bill.Controls
{
    /// <summary>
    /// DatePicker that may hold no date: NullableDate is null until a date is picked, and setting
    /// it shows that date.
    /// </summary>
    public class DatePickerExtended : DatePicker
    {
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create(nameof(NullableDate), typeof(DateTime?), typeof(DatePickerExtended), null, BindingMode.TwoWay, propertyChanged: OnNullableDateChanged);

        public DatePickerExtended()
        {
            DateSelected += (sender, e) => NullableDate = e.NewDate;
        }

        public DateTime? NullableDate
        {
            get => (DateTime?)GetValue(NullableDateProperty);
            set => SetValue(NullableDateProperty, value);
        }

        private static void OnNullableDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is DateTime date)
            {
                ((DatePickerExtended)bindable).Date = date;
            }
        }
    }
}
