using Xamarin.Forms;

namespace Bill.Controls
{
    /// <summary>
    /// Loading overlay: a spinner over the area it covers, shown while IsLoading. Unless IsLoading
    /// is bound otherwise, it follows the view model's IsLoading.
    /// </summary>
    public class ActivityIndicatorView : Grid
    {
        public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(ActivityIndicatorView), false);

        public ActivityIndicatorView()
        {
            var indicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(IsLoading), source: this));
            Children.Add(indicator);

            SetBinding(IsVisibleProperty, new Binding(nameof(IsLoading), source: this));
            SetBinding(IsLoadingProperty, new Binding(nameof(IsLoading)));
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }
    }
}
