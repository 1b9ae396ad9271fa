/*
 * Scales a grid to fit a modal page and centres it vertically, in a size-change handler that
 * detaches itself after its first run.
 */
using System;
using Bill.ViewModels.CarteCadeau;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.CarteCadeau
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarteCadeauFullscreenPageModal
    {
        public CarteCadeauFullscreenPageModal()
            : base(false, false)
        {
            InitializeComponent();
        }

        private void FullScreenCardGridSizeChanged(object sender, EventArgs e)
        {
            // The axes are crossed: root height less 80 is divided by grid width, and root width
            // less 20 by grid height.
            var scaleFirst = (Root.Height - 80) / FullScreenCardGrid.Width;
            var scaleSecond = (Root.Width - 20) / FullScreenCardGrid.Height;

            // Taking the smaller factor keeps both crossed dimensions within their margins.
            FullScreenCardGrid.Scale = Math.Min(scaleFirst, scaleSecond);
            FullScreenCardGrid.TranslationY = Root.Height / 2 - FullScreenCardGrid.Bounds.Center.Y;
            // Unsubscribing makes this scaling run only once.
            FullScreenCardGrid.SizeChanged -= FullScreenCardGridSizeChanged;
        }
    }
}
