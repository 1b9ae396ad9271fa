/*
 * Circular number cell laid out in XAML whose Circle element is recolored from the Weko style
 * resources whenever its Number or IsWin bindable property changes. Both change callbacks lead to
 * UpdateViewState, which reads only IsWin.
 */
using Bill.Views.Jeux.Weko.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using xf = Xamarin.Forms;

namespace Bill.Views.Jeux.Weko.Parts
{
    public partial class WekoResultGridItem : Grid
    {
        public static readonly BindableProperty NumberProperty =
            BindableProperty.Create("Number", typeof(int), typeof(WekoResultGridItem), 0, BindingMode.TwoWay, null, IsNumberChanged);

        public int Number
        {
            get { return (int)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }

        public static readonly BindableProperty IsWinProperty =
            BindableProperty.Create("IsWin", typeof(bool), typeof(WekoResultGridItem), false, BindingMode.TwoWay, null, IsWinPropertyChanged);

        public bool IsWin
        {
            get { return (bool)GetValue(IsWinProperty); }
            set { SetValue(IsWinProperty, value); }
        }

        /// <summary>
        /// Callbacks run only when a value actually changes, so until Number or IsWin differs from
        /// its default the circle keeps the color set in XAML.
        /// </summary>
        private static void IsNumberChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WekoResultGridItem current = (WekoResultGridItem)bindable;
            current.UpdateViewState();
        }

        private static void IsWinPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WekoResultGridItem current = (WekoResultGridItem)bindable;
            current.UpdateViewState();
        }

        public WekoResultGridItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses WekoColor for a win and ColorNumberDisabled otherwise; the cast requires each style
        /// entry to hold a Color.
        /// </summary>
        private void UpdateViewState()
        {
            if(IsWin)
            {
                Circle.BackgroundColor = (Color)WekoStyles.Current["WekoColor"];
            }
            else
            {
                Circle.BackgroundColor = (Color)WekoStyles.Current["ColorNumberDisabled"];
            }
        }
    }
}
