using Xamarin.Forms;

namespace Bill.Controls.Navigation
{
    /// <summary>
    /// One tab of a TabsControl: its header text and the view it shows. A hidden item
    /// (IsVisible false) has no header.
    /// </summary>
    public class TabsControlItemView : BindableObject
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TabsControlItemView), string.Empty);
        public static readonly BindableProperty ViewProperty = BindableProperty.Create(nameof(View), typeof(View), typeof(TabsControlItemView));
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(TabsControlItemView), true);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public View View
        {
            get => (View)GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }
    }
}
