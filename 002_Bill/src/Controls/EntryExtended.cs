using Xamarin.Forms;

namespace Bill.Controls
{
    /// <summary>
    /// Entry that shows when its text was found invalid (IsError): the platform draws it in the
    /// error colour.
    /// </summary>
    public class EntryExtended : Entry
    {
        public static readonly BindableProperty IsErrorProperty = BindableProperty.Create(nameof(IsError), typeof(bool), typeof(EntryExtended), false);

        public bool IsError
        {
            get => (bool)GetValue(IsErrorProperty);
            set => SetValue(IsErrorProperty, value);
        }
    }
}
