/*
 * A 45-by-45 grid cell, built entirely in code, that shows a result number over a marker image. A
 * winning number gets a transparent circle and any other number gets the icone_memo_x image.
 * Setting Number or IsWin calls DrawItem, which discards the current children and rebuilds them
 * from both property values, so the cell always shows the latest pair.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Weko.Parts
{
    public class WekoResultItem : Grid
    {
        /// <summary>
        /// The change callback runs only when the value actually changes, so a cell left at the
        /// defaults (0, false) has no children until DrawItem is called.
        /// </summary>
        public static readonly BindableProperty NumberProperty =
            BindableProperty.Create("Number", typeof(int), typeof(WekoResultItem), 0,
                BindingMode.TwoWay, null, IsNumberChanged);

        private static void IsNumberChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WekoResultItem) bindable;
            control.DrawItem();
        }

        public int Number
        {
            get => (int)GetValue(NumberProperty);
            set => SetValue(NumberProperty, value);
        }

        public static readonly BindableProperty IsWinProperty =
            BindableProperty.Create("IsWin", typeof(bool), typeof(WekoResultItem), false,
                BindingMode.TwoWay, null, IsWinPropertyChanged);

        private static void IsWinPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (WekoResultItem)bindable;
            control.DrawItem();
        }


        public bool IsWin
        {
            get => (bool)GetValue(IsWinProperty);
            set => SetValue(IsWinProperty, value);
        }

        public WekoResultItem()
        {
            // Lets touches pass through to whatever lies beneath the cell.
            InputTransparent = true;
        }

        public void DrawItem()
        {
            // The size is reapplied on every redraw, so the cell keeps its 45-unit square even
            // when it is empty.
            WidthRequest = 45;
            HeightRequest = 45;

            // Clearing first keeps redraws from stacking images and labels. When a binding sets
            // Number and then IsWin, the cell is rebuilt twice and only the second result remains.
            Children.Clear();
            // Zero is treated as no number, so the cell stays blank instead of showing "0".
            if (Number == 0)
            {
                return;
            }
            if (IsWin)
            {
                // Both children sit in the grid's first cell, and the label, added after the
                // image, is drawn on top of it.
                Children.Add(new Image()
                {
                    Source = "circle_transparent"
                });
                Children.Add(new Label()
                {
                    Text = Number.ToString(),
                    TextColor = Color.Black,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                });
                return;
            }

            // A non-winning number gets the icone_memo_x image under the same black, centred
            // label.
            Children.Add(new Image()
            {
                Source = "icone_memo_x"
            });
            Children.Add(new Label()
            {
                Text = Number.ToString(),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            });
        }
    }
}
