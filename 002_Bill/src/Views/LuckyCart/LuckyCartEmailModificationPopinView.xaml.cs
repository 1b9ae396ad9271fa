/*
 * Code-behind for an email popin view: once its view model is bound, it watches that model's
 * property changes and asks EmailControl to revalidate and refresh its display.
 */
using Bill.ViewModels.LuckyCart;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.LuckyCart
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LuckyCartEmailModificationPopinView
	{
		LuckyCartEmailModificationPopinViewModel _viewModel;

		public LuckyCartEmailModificationPopinView()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// A binding context of any other type leaves _viewModel null, so no handler is
			// attached.
			_viewModel = BindingContext as LuckyCartEmailModificationPopinViewModel;
            
			if (_viewModel != null)
			{
				_viewModel.PropertyChanged += ViewModelPropertyChanged;
			}
		}

		void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only these two flags trigger revalidation; other property changes are ignored.
			if (e.PropertyName == nameof(_viewModel.IsEmailValid) || e.PropertyName == nameof(_viewModel.IsEmailNotExist))
			{
				EmailControl.CheckValidationAndUpdateView();
			}
		}
	}
}
