using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Controls
{
    public partial class PriceControl : Grid
    {
        /// <summary>
        /// Null is the default, so the control only shows or hides itself once Price is assigned a
        /// value that differs from the current one, which triggers OnPriceChanged and
        /// UpdatePriceParts.
        /// </summary>
        public static readonly BindableProperty PriceProperty =
            BindableProperty.Create(nameof(Price), typeof(decimal?), typeof(PriceControl), null, BindingMode.OneWay, null, OnPriceChanged);

        /// <summary>
        /// The default colour is read from the application resources when the class is first used,
        /// so Application.Current and its "TormeliaPrimaryColor" entry must exist by then, or the
        /// lookup throws.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(PriceControl), (Color)Application.Current.Resources["TormeliaPrimaryColor"], BindingMode.OneWay, null, OnTextColorChanged);

        private double _customFontSize;
        
        public double CustomFontSize
        {
            get { return _customFontSize; }
            set
            {
                _customFontSize = value;

                // Scales the vertical padding in proportion to the font size, using the old
                // FontSize, so this must run before FontSize is replaced; for example, a top
                // padding of 4 at size 20 becomes 6 at size 30.
                IntegerPartLabel.Padding = new Thickness(IntegerPartLabel.Padding.Left, value * IntegerPartLabel.Padding.Top / IntegerPartLabel.FontSize, IntegerPartLabel.Padding.Right, value * IntegerPartLabel.Padding.Bottom / IntegerPartLabel.FontSize);
                IntegerPartLabel.FontSize = value;
                // At size 30 the euro sign becomes 15 and the decimals about 14.15.
                EuroLabel.FontSize = value / 2;
                DecimalPartLabel.FontSize = value / 2.12;
            }
        }


        /// <summary>
        /// Plain field rather than a bindable property, so a change only redraws through the setter
        /// below.
        /// </summary>
        private bool _showPlus;

        /// <summary>
        /// Shows a "+" before the amount (a credit, e.g. "+2,50 €").
        /// </summary>
        public bool ShowPlus
        {
            get { return _showPlus; }
            set
            {
                _showPlus = value;
                // With no price there is nothing to redraw, and the control stays hidden.
                if (Price.HasValue)
                {
                    UpdatePriceParts();
                }
            }
        }

        public decimal? Price
        {
            get { return (decimal?)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// The setters and callbacks touch the labels this creates, so they must not run before it.
        /// </summary>
        public PriceControl()
        {
            InitializeComponent();
        }

        static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PriceControl)bindable;
            control.UpdateTextColor();
        }

        static void OnPriceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PriceControl)bindable;
            control.UpdatePriceParts();
        }

        void UpdateTextColor()
        {
            IntegerPartLabel.TextColor = TextColor;
            EuroLabel.TextColor = TextColor;
            DecimalPartLabel.TextColor = TextColor;
        }

        /// <summary>
        /// Splits the price at the dot of an invariant "0.00" string, so the result does not depend
        /// on the device culture, then shows a comma. For example, 2.5 becomes "2.50", which
        /// displays as "2" and ",50".
        /// </summary>
        void UpdatePriceParts()
        {
            if (!Price.HasValue)
            {
                // If nothing provided, hide the control and return
                IsVisible = false;
                return;
            }

            // If a price is provided, show the control
            IsVisible = true;

            // Get the parts of the price for display purposes (integer and decimals)
            string[] priceParts = Price.Value.ToString("0.00", CultureInfo.InvariantCulture).Split('.');

            // Display the integer part
            IntegerPartLabel.Text = (ShowPlus ? "+" : string.Empty) + priceParts[0];
            // Display the decimals
            DecimalPartLabel.Text = "," + priceParts[1];
            // Display the € symbol
            EuroLabel.IsVisible = true;
        }
    }

    /// <summary>
    /// Adds a bindable Color property to ProgressBar with no change callback, so this class stores
    /// the value without applying it.
    /// </summary>
    public class ProgressBarExtended : ProgressBar
    {
        public static readonly BindableProperty ColorProperty =
           BindableProperty.Create(nameof(Color), typeof(Color), typeof(ProgressBarExtended), Color.Default, BindingMode.OneWay, null, null);

        public Color Color
        {
            get
            {
               return (Color)GetValue(ColorProperty);
            }
            set
            {
                SetValue(ColorProperty, value);
            }
        }
    }
}
