/*
 * Modal page with a map whose camera is driven by its view model. When the binding context becomes
 * an ItineraryViewModel, the page subscribes to its SetCameraPosition event and applies each
 * received camera update to the map's InitialCameraUpdate on the UI thread.
 */
using Bill.Business.Utils.Helpers;
using Bill.Controls.Navigation;
using Bill.ViewModels.Magasin;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Bill.Views.Magasin
{
	public partial class ItineraryView : ContentPageBaseModal
	{
		public ItineraryView() : base(false, false)
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			if (!(this.BindingContext is ItineraryViewModel vm))
			{
				return;
			}
			// Removing the handler before adding it keeps exactly one subscription if the same
			// view model is bound again.
			vm.SetCameraPosition -= this.ViewModel_SetCameraPosition;
			vm.SetCameraPosition += this.ViewModel_SetCameraPosition;
		}

		private void ViewModel_SetCameraPosition(object sender, CameraUpdate cameraPosiion)
		{
			ThreadHelper.InvokeOnUIThread(() =>
			{
				this.Map.InitialCameraUpdate = cameraPosiion;
			}, false);
		}
	}
}
