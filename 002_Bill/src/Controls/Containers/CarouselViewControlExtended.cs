/*
 * Wraps a CarouselView and an IndicatorView in a two-row grid and forwards this control's bindable
 * properties to them. Item properties go through OnItemsChanged, which chooses the carousel's
 * template and source. Indicator properties go through UpdateIndicators, which restyles the
 * built-in indicators and decides whether they show. Position flows both ways: setting it moves
 * the carousel, and the carousel's own position change writes it back and raises this control's
 * PositionChanged. A CustomIndicator replaces the built-in indicators, which are then hidden.
 */
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace Bill.Controls.Containers
{
    /// <summary>
    /// Carousel with its page indicators below. HasStaticViews says the items are views to show
    /// as they are (no item template). The indicators are shown as IndicatorsVisibility says;
    /// OnlyIfNeeded shows them for at least two pages and IndicatorDisplayedMinPageCount.
    /// </summary>
    public class CarouselViewControlExtended : ContentView
    {
        /// <summary>
        /// Read only by UpdateIndicators; OnlyIfNeeded is handled by the switch's default branch.
        /// </summary>
        public enum CarouselIndicatorsVisibility
        {
            AlwayDisplayed,
            AlwaysHidden,
            OnlyIfNeeded
        }

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControlExtended), propertyChanged: OnItemsChanged);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControlExtended), propertyChanged: OnItemsChanged);
        /// <summary>
        /// HasStaticViews triggers the same handler as source and template because it decides which
        /// template the carousel receives.
        /// </summary>
        public static readonly BindableProperty HasStaticViewsProperty = BindableProperty.Create(nameof(HasStaticViews), typeof(bool), typeof(CarouselViewControlExtended), false, propertyChanged: OnItemsChanged);
        /// <summary>
        /// TwoWay, so a binding also receives the page the user swipes to, which
        /// OnCarouselPositionChanged writes back.
        /// </summary>
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControlExtended), 0, BindingMode.TwoWay, propertyChanged: OnPositionPropertyChanged);
        public static readonly BindableProperty IndicatorsVisibilityProperty = BindableProperty.Create(nameof(IndicatorsVisibility), typeof(CarouselIndicatorsVisibility), typeof(CarouselViewControlExtended), CarouselIndicatorsVisibility.OnlyIfNeeded, propertyChanged: OnIndicatorsChanged);
        public static readonly BindableProperty IndicatorsMarginProperty = BindableProperty.Create(nameof(IndicatorsMargin), typeof(Thickness), typeof(CarouselViewControlExtended), new Thickness(0, 8, 0, 0), propertyChanged: OnIndicatorsChanged);
        public static readonly BindableProperty IndicatorsHorizontalOptionsProperty = BindableProperty.Create(nameof(IndicatorsHorizontalOptions), typeof(LayoutOptions), typeof(CarouselViewControlExtended), LayoutOptions.Center, propertyChanged: OnIndicatorsChanged);
        /// <summary>
        /// Color.Default stands for "not set": UpdateIndicators then leaves the indicator's own
        /// colour as it is.
        /// </summary>
        public static readonly BindableProperty IndicatorColorProperty = BindableProperty.Create(nameof(IndicatorColor), typeof(Color), typeof(CarouselViewControlExtended), Color.Default, propertyChanged: OnIndicatorsChanged);
        public static readonly BindableProperty IndicatorSelectedColorProperty = BindableProperty.Create(nameof(IndicatorSelectedColor), typeof(Color), typeof(CarouselViewControlExtended), Color.Default, propertyChanged: OnIndicatorsChanged);
        /// <summary>
        /// The int.MaxValue default puts no practical limit on how many indicators are visible.
        /// </summary>
        public static readonly BindableProperty IndicatorDisplayedMaxPageCountProperty = BindableProperty.Create(nameof(IndicatorDisplayedMaxPageCount), typeof(int), typeof(CarouselViewControlExtended), int.MaxValue, propertyChanged: OnIndicatorsChanged);
        /// <summary>
        /// The swipe setting goes straight to the carousel; nothing else depends on it.
        /// </summary>
        public static readonly BindableProperty IsSwipeEnabledProperty = BindableProperty.Create(nameof(IsSwipeEnabled), typeof(bool), typeof(CarouselViewControlExtended), true, propertyChanged: (b, o, n) => ((CarouselViewControlExtended)b)._carousel.IsSwipeEnabled = (bool)n);
        public static readonly BindableProperty CustomIndicatorProperty = BindableProperty.Create(nameof(CustomIndicator), typeof(IndicatorView), typeof(CarouselViewControlExtended), propertyChanged: OnCustomIndicatorChanged);
        /// <summary>
        /// The default of 0 adds no condition, so OnlyIfNeeded then only needs more than one page.
        /// Example: with 3 items and a minimum of 4, the indicators stay hidden.
        /// </summary>
        public static readonly BindableProperty IndicatorDisplayedMinPageCountProperty = BindableProperty.Create(nameof(IndicatorDisplayedMinPageCount), typeof(int), typeof(CarouselViewControlExtended), 0, propertyChanged: OnIndicatorsChanged);

        private readonly CarouselView _carousel;
        private readonly IndicatorView _indicators;

        /// <summary>
        /// Raised when the page shown changes (swipe or Position).
        /// </summary>
        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        public CarouselViewControlExtended()
        {
            _indicators = new IndicatorView();
            // The indicators are created first so the carousel can be linked to them when it is
            // built.
            _carousel = new CarouselView { IndicatorView = _indicators };
            _carousel.PositionChanged += OnCarouselPositionChanged;

            // Row 0 (star) gives the carousel all the remaining height; row 1 (auto) is only as
            // tall as the indicators.
            var grid = new Grid { RowSpacing = 0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.Children.Add(_carousel, 0, 0);
            grid.Children.Add(_indicators, 0, 1);
            Content = grid;

            // Applies the default indicator settings, because property-changed callbacks do not
            // run for default values.
            UpdateIndicators();
        }

        #region Properties

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public bool HasStaticViews { get => (bool)GetValue(HasStaticViewsProperty); set => SetValue(HasStaticViewsProperty, value); }
        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public CarouselIndicatorsVisibility IndicatorsVisibility { get => (CarouselIndicatorsVisibility)GetValue(IndicatorsVisibilityProperty); set => SetValue(IndicatorsVisibilityProperty, value); }
        public Thickness IndicatorsMargin { get => (Thickness)GetValue(IndicatorsMarginProperty); set => SetValue(IndicatorsMarginProperty, value); }
        public LayoutOptions IndicatorsHorizontalOptions { get => (LayoutOptions)GetValue(IndicatorsHorizontalOptionsProperty); set => SetValue(IndicatorsHorizontalOptionsProperty, value); }
        public Color IndicatorColor { get => (Color)GetValue(IndicatorColorProperty); set => SetValue(IndicatorColorProperty, value); }
        public Color IndicatorSelectedColor { get => (Color)GetValue(IndicatorSelectedColorProperty); set => SetValue(IndicatorSelectedColorProperty, value); }
        public int IndicatorDisplayedMaxPageCount { get => (int)GetValue(IndicatorDisplayedMaxPageCountProperty); set => SetValue(IndicatorDisplayedMaxPageCountProperty, value); }
        public int IndicatorDisplayedMinPageCount { get => (int)GetValue(IndicatorDisplayedMinPageCountProperty); set => SetValue(IndicatorDisplayedMinPageCountProperty, value); }
        public bool IsSwipeEnabled { get => (bool)GetValue(IsSwipeEnabledProperty); set => SetValue(IsSwipeEnabledProperty, value); }

        /// <summary>
        /// An indicator laid out by the page itself; it then shows the pages instead of the
        /// carousel's own indicators, which are hidden.
        /// </summary>
        public IndicatorView CustomIndicator { get => (IndicatorView)GetValue(CustomIndicatorProperty); set => SetValue(CustomIndicatorProperty, value); }

        #endregion

        private static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CarouselViewControlExtended)bindable;
            // With static views each item is already a View: the template wraps it in a
            // ContentView whose Content is bound to the item itself (path "."), so the view is
            // shown as it is and ItemTemplate is ignored.
            control._carousel.ItemTemplate = control.HasStaticViews
                ? new DataTemplate(() =>
                {
                    var host = new ContentView();
                    host.SetBinding(ContentProperty, ".");
                    return host;
                })
                : control.ItemTemplate;
            // The carousel gets the same source whichever template was chosen.
            control._carousel.ItemsSource = control.ItemsSource;
            // The page count may have changed, so indicator visibility is worked out again.
            control.UpdateIndicators();
        }

        private static void OnPositionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CarouselViewControlExtended)bindable;
            // The comparison stops a position that came from the carousel itself, through
            // OnCarouselPositionChanged, from being pushed back to it.
            if (control._carousel.Position != (int)newValue)
            {
                control._carousel.Position = (int)newValue;
            }
        }

        private void OnCarouselPositionChanged(object sender, PositionChangedEventArgs e)
        {
            // Setting Position calls OnPositionPropertyChanged, which finds the carousel already
            // on that page and does nothing more.
            Position = e.CurrentPosition;
            // The carousel's event args are passed on unchanged, with this control as the sender.
            PositionChanged?.Invoke(this, e);
        }

        private static void OnCustomIndicatorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CarouselViewControlExtended)bindable;
            // Setting CustomIndicator back to null links the carousel to the built-in indicators
            // again.
            control._carousel.IndicatorView = (IndicatorView)newValue ?? control._indicators;
            control.UpdateIndicators();
        }

        private static void OnIndicatorsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((CarouselViewControlExtended)bindable).UpdateIndicators();
        }

        private void UpdateIndicators()
        {
            // Skips all work while _indicators has not been assigned yet.
            if (_indicators == null)
            {
                return;
            }

            // The page count comes from enumerating the whole source on every update; a null
            // source counts as 0 pages.
            var count = ItemsSource?.Cast<object>().Count() ?? 0;
            // Styling is applied even while a custom indicator is in use, so it is already in
            // place if that indicator is removed later.
            _indicators.Margin = IndicatorsMargin;
            _indicators.HorizontalOptions = IndicatorsHorizontalOptions;
            _indicators.MaximumVisible = IndicatorDisplayedMaxPageCount;
            if (IndicatorColor != Color.Default)
            {
                _indicators.IndicatorColor = IndicatorColor;
            }

            if (IndicatorSelectedColor != Color.Default)
            {
                _indicators.SelectedIndicatorColor = IndicatorSelectedColor;
            }

            // A custom indicator takes priority over IndicatorsVisibility: the built-in indicators
            // are hidden whatever that setting is.
            if (CustomIndicator != null)
            {
                _indicators.IsVisible = false;
                return;
            }

            switch (IndicatorsVisibility)
            {
                case CarouselIndicatorsVisibility.AlwayDisplayed:
                    _indicators.IsVisible = true;
                    break;
                case CarouselIndicatorsVisibility.AlwaysHidden:
                    _indicators.IsVisible = false;
                    break;
                default:
                    // Examples: 1 item never shows indicators; 5 items with a minimum of 3 show
                    // them; 2 items with a minimum of 3 do not.
                    _indicators.IsVisible = count > 1 && count >= IndicatorDisplayedMinPageCount;
                    break;
            }
        }
    }
}
