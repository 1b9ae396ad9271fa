/*
 * Gives a bound activated-item view model an animation delegate that slides this cell's grid off
 * to the left, for the view model to await; any other binding context gets no delegate.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.ViewModels.Avantages.Activated.Item;

namespace Bill.Views.Avantages.Activated.Item
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AvantageActivatedCell : ContentView
    {
        public AvantageActivatedCell()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Clears any offset left by an earlier slide, so a newly bound item starts in place.
            RootGrid.TranslationX = 0;

            if (!(BindingContext is AvantageActivatedItemViewModel avantageActivatedItemViewModel))
            {
                return;
            }

            avantageActivatedItemViewModel.DeactivateAvantageAnimationAsync = async () =>
            {
                // Slides 1.2 widths left over 250 ms; for example, a 300-wide grid ends at -360.
                await RootGrid.TranslateTo(-RootGrid.Width * 1.2, 0, 250, null);
                // Adds a further 250 ms pause, so an await on the delegate returns about 500 ms
                // after it starts.
                await Task.Delay(TimeSpan.FromMilliseconds(250));
            };
        }
    }
}
