/*
 * Scales and vertically centers the card grid once, the first time its size changes.
 */
using System;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.MaCarte.Fullscreen
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FullscreenFidelityCardView : ContentPageBaseModal
	{
		public FullscreenFidelityCardView() : base(false, false)
		{
			InitializeComponent();
		}

		void FullScreenCardGrid_SizeChanged(object sender, EventArgs e)
		{
			// Root height is compared with grid width and root width with grid height, less 80 and
			// 20 margins.
			double scaleXFactor = (Root.Height - 80) / FullScreenCardGrid.Width;
			double scaleYFactor = (Root.Width - 20) / FullScreenCardGrid.Height;

			// The smaller factor fits both axes, e.g. 2.4 and 1.9 give 1.9.
			var max = Math.Min(scaleXFactor, scaleYFactor);

			FullScreenCardGrid.Scale = max;
			FullScreenCardGrid.TranslationY = (Root.Height / 2) - (FullScreenCardGrid.Bounds.Center.Y);

			// The handler is detached so that later size changes don't recompute the scale.
			FullScreenCardGrid.SizeChanged -= FullScreenCardGrid_SizeChanged;
		}
	}
}
