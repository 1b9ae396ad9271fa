/*
 * Code-behind for a XAML grid cell that shows a result number inside a circle whose colour
 * reflects whether that number won. A change to either bindable property runs UpdateViewState,
 * which recolours the Circle element from the XAML using the WekoStyles resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Weko.Parts
{
    public partial class WekoResultGridItem : Grid
    {
        /// <summary>
        /// A change to Number also triggers a recolour, even though the colour depends only on
        /// IsWin.
        /// </summary>
        public static readonly BindableProperty
            NumberProperty =
                BindableProperty.Create("Number", typeof(int), typeof(WekoResultGridItem), 0,
                    BindingMode.TwoWay, null, IsNumberChanged);

        private static void IsNumberChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WekoResultGridItem)bindable;
            control.UpdateViewState();
        }

        public int Number
        {
            get => (int)GetValue(NumberProperty);
            set => SetValue(NumberProperty, value);
        }

        public static readonly BindableProperty
            IsWinProperty =
                BindableProperty.Create("IsWin", typeof(bool), typeof(WekoResultGridItem), false,
                    BindingMode.TwoWay, null, IsWinPropertyChanged);

        private static void IsWinPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WekoResultGridItem)bindable;
            control.UpdateViewState();
        }


        public bool IsWin
        {
            get => (bool)GetValue(IsWinProperty);
            set => SetValue(IsWinProperty, value);
        }

        public WekoResultGridItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A win uses WekoColor and anything else ColorNumberDisabled; each key must resolve to a
        /// Color for the cast to succeed.
        /// </summary>
        private void UpdateViewState()
        {
            if (IsWin)
                Circle.BackgroundColor = (Color)Styles.WekoStyles.Current["WekoColor"];
            else
                Circle.BackgroundColor = (Color)Styles.WekoStyles.Current["ColorNumberDisabled"];
        }
    }
}
