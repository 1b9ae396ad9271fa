using Xamarin.Forms;

namespace Bill.Views.Magasin.Concept
{
    /// <summary>
    /// Section header of the store and brand pages (e.g. the fuel stations): its Title on a white
    /// band, 60 high.
    /// </summary>
    public class ConceptHeaderView : ContentView
    {
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(ConceptHeaderView), string.Empty);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public ConceptHeaderView()
        {
            var titleLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(20, 0)
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            BackgroundColor = Color.White;
            HeightRequest = 60;
            Content = titleLabel;
        }
    }
}
