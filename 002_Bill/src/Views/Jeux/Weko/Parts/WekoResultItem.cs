/*
 * Code-built 45 by 45 grid that draws a Weko number as a label over a background image, and
 * rebuilds its children each time Number or IsWin changes. The grid has no rows or columns, so the
 * image and the label share one cell, and the label, added later, sits on top.
 */
using Bill.Views.Jeux.Weko.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Weko.Parts
{
    public class WekoResultItem : Grid
    {
        public static readonly BindableProperty NumberProperty =
            BindableProperty.Create("Number", typeof(int), typeof(WekoResultItem), 0, BindingMode.TwoWay, null, IsNumberChanged);

        public int Number
        {
            get { return (int)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }

        public static readonly BindableProperty IsWinProperty =
            BindableProperty.Create("IsWin", typeof(bool), typeof(WekoResultItem), false, BindingMode.TwoWay, null, IsWinPropertyChanged);

        public bool IsWin
        {
            get { return (bool)GetValue(IsWinProperty); }
            set { SetValue(IsWinProperty, value); }
        }

        private static void IsNumberChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WekoResultItem current = (WekoResultItem)bindable;
            current.DrawItem();
        }

        private static void IsWinPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            WekoResultItem current = (WekoResultItem)bindable;
            current.DrawItem();
        }

        /// <summary>
        /// Touches pass through to the views beneath. Nothing is drawn here, so the item stays
        /// empty until a property changes from its default.
        /// </summary>
        public WekoResultItem()
        {
            InputTransparent = true;
        }

        /// <summary>
        /// Clears and rebuilds all children on every call, so setting both properties draws twice.
        /// Number 0 leaves the grid empty. For example, Number 7 with IsWin false gives the
        /// icone_memo_x image with 7 over it, and IsWin true swaps in circle_transparent.
        /// </summary>
        public void DrawItem()
        {
            WidthRequest = 45;
            HeightRequest = 45;
            Children.Clear();

            if (Number == 0)
            {
                return;
            }

            if(IsWin)
            {
                Children.Add(new Image() { Source = "circle_transparent" });
                Children.Add(new Label() { Text = Number.ToString(), TextColor = Color.Black, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center });
            }
            else
            {
                Children.Add(new Image() { Source = "icone_memo_x" });
                Children.Add(new Label() { Text = Number.ToString(), TextColor = Color.Black, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center });
            }
        }
    }
}
