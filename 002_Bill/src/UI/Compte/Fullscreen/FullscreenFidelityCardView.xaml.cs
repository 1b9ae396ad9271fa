/*
 * Scales and vertically centres the fidelity card grid inside the root layout once, on the first
 * size change after the modal appears.
 */
using Bill.Controls.Navigation;
using System;
using Xamarin.Forms;

namespace Bill.UI.Compte.Fullscreen
{
    public partial class FullscreenFidelityCardView : PageModal
    {
        public FullscreenFidelityCardView() : base(false, false)
        {
            InitializeComponent();
        }

        private void FullScreenCardGrid_SizeChanged(object sender, EventArgs e)
        {
            // Margins of 80 and 20 are reserved, and the smaller ratio keeps both axes in view:
            // e.g. Root 800 tall, grid 360 wide gives (800-80)/360 = 2.
            double factorHeight = (Root.Height - 80) / FullScreenCardGrid.Width;
            double factorWidth = (Root.Width - 20) / FullScreenCardGrid.Height;
            FullScreenCardGrid.Scale = Math.Min(factorHeight, factorWidth);
            FullScreenCardGrid.TranslationY = (Root.Height / 2) - FullScreenCardGrid.Bounds.Center.Y;

            // The handler detaches itself, so the fit is applied only once.
            FullScreenCardGrid.SizeChanged -= FullScreenCardGrid_SizeChanged;
        }
    }
}
