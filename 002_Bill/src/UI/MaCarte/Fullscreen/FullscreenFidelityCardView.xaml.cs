/*
 * Fits a grid into a modal page: the first time the grid reports a size, it is scaled to the root
 * layout and moved to the root's vertical centre.
 */
using Xamarin.Forms.Xaml;
using System;
using Xamarin.Forms;

namespace Bill.UI.MaCarte.Fullscreen
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FullscreenFidelityCardView : Bill.Controls.Navigation.ContentPageBaseModal
	{
		public FullscreenFidelityCardView() : base(false, false)
		{
			InitializeComponent();
		}

		private void FullScreenCardGrid_SizeChanged(object sender, EventArgs e)
		{
			// Available height (less 80) is divided by the grid's width, and available width (less
			// 20) by its height; e.g. root 800 high, grid 360 wide gives 2.
			var scaleByHeight = (Root.Height - 80) / FullScreenCardGrid.Width;
			var scaleByWidth = (Root.Width - 20) / FullScreenCardGrid.Height;
			// The smaller factor is taken so both limits hold.
			FullScreenCardGrid.Scale = System.Math.Min(scaleByHeight, scaleByWidth);
			FullScreenCardGrid.TranslationY = Root.Height / 2 - FullScreenCardGrid.Bounds.Center.Y;
			// The handler detaches itself, so the layout is applied once.
			FullScreenCardGrid.SizeChanged -= this.FullScreenCardGrid_SizeChanged;
		}
	}
}
