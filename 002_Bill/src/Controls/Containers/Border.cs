using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    /// <summary>
    /// Content framed by a line of colour Stroke and width StrokeThickness.
    /// </summary>
    public class Border : ContentView
    {
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(Border), Color.Black, propertyChanged: OnStrokeChanged);
        public static readonly BindableProperty StrokeThicknessProperty = BindableProperty.Create(nameof(StrokeThickness), typeof(double), typeof(Border), 1d, propertyChanged: OnStrokeChanged);

        private readonly Grid _strokeLayer = new Grid();
        private readonly ContentView _inner = new ContentView();
        private View _content;

        public Border()
        {
            _strokeLayer.Children.Add(_inner);
            _inner.SetBinding(BackgroundColorProperty, new Binding(nameof(BackgroundColor), source: this));
            UpdateStroke();
        }

        public Color Stroke
        {
            get => (Color)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // The given content goes inside the layer that draws the line. Xamarin.Forms sets
            // Content to the layer only once this set has ended, after ContentView has made the
            // given content its own child: the content moves into the layer then.
            if (propertyName == ContentProperty.PropertyName && Content != _strokeLayer)
            {
                _content = Content;
                Content = _strokeLayer;
            }
            else if (propertyName == ContentProperty.PropertyName)
                _inner.Content = _content;
        }

        private static void OnStrokeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Border)bindable).UpdateStroke();
        }

        /// <summary>
        /// The stroke layer shows the stroke colour over a padding of the stroke width, around the
        /// content drawn on the border's own background.
        /// </summary>
        private void UpdateStroke()
        {
            _strokeLayer.BackgroundColor = Stroke;
            _strokeLayer.Padding = new Thickness(StrokeThickness);
        }
    }
}
