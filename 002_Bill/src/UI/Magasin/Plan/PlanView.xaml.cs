/*
 * Shows a zoomable plan that cross-fades between three image layers as the view model's ZoomLevel
 * crosses thresholds, and keeps an overlay of items aligned with the zoomed content. The page
 * subscribes to the view model's PropertyChanged when the binding context is set and on appearing,
 * and unsubscribes on disappearing. Changes to the content's scale or size recompute the overlay's
 * margin, while translation changes are copied straight to the overlay. The first image's loading
 * state is mirrored into the page view model's IsLoading.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Bill.Controls.Containers;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Magasin.Plan
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PlanView : PageModal
	{
		/// <summary>
		/// Image layer currently faded in; it starts as ImageStep1 and only UpdateImageTransition
		/// changes it.
		/// </summary>
		private View _currentImage;
		private PlanViewModel _viewModel;

		public PlanView() : base(useRoundedClose:false)
		{
			InitializeComponent();
			_currentImage = ImageStep1;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			if (_viewModel != null)
			{
				// Removing before adding means repeated appearances never stack duplicate
				// handlers.
				_viewModel.PropertyChanged -= ViewModelPropertyChanged;
				_viewModel.PropertyChanged += ViewModelPropertyChanged;
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			if (_viewModel != null)
			{
				_viewModel.PropertyChanged -= ViewModelPropertyChanged;
			}
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			_viewModel = BindingContext as PlanViewModel;
			if (_viewModel == null)
			{
				return;
			}

			_viewModel.PropertyChanged -= ViewModelPropertyChanged;
			_viewModel.PropertyChanged += ViewModelPropertyChanged;
		}

		private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(PlanViewModel.ZoomLevel))
			{
				UpdateImageTransition(_viewModel.ZoomLevel);
			}
		}

		private void UpdateImageTransition(double zoomLevel)
		{
			// Below 2 shows step 1, from 2 to below 3 shows step 2, and 3 or more shows step 3;
			// for example, 2.5 picks ImageStep2. A fade runs only when the target layer differs
			// from the current one.
			if (zoomLevel < 2)
			{
				if (_currentImage != ImageStep1)
				{
					// The current image is recorded as soon as the fades start.
					TransitionBetweenImagesAsync(_currentImage, _currentImage = ImageStep1);
				}
			}
			else if (zoomLevel < 3)
			{
				if (_currentImage != ImageStep2)
				{
					TransitionBetweenImagesAsync(_currentImage, _currentImage = ImageStep2);
				}
			}
			else if (_currentImage != ImageStep3)
			{
				TransitionBetweenImagesAsync(_currentImage, _currentImage = ImageStep3);
			}
		}

		/// <summary>
		/// Both fades run at the same time; callers don't await the returned task.
		/// </summary>
		private async Task TransitionBetweenImagesAsync(View imageSource, View imageDestination)
		{
			var taskFadeOut = imageSource.FadeTo(0);
			var taskFadeIn = imageDestination.FadeTo(1);
			await Task.WhenAll(taskFadeOut, taskFadeIn);
		}

		private void ZoomableContentPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			// Skips updates while the height is not positive or the width is negative.
			if (ZoomableContent.Height <= 0 || ZoomableContent.Width < 0)
			{
				return;
			}

			if (args.PropertyName == nameof(ZoomableContent.Height) || args.PropertyName == nameof(ZoomableContent.Width))
			{
				CalculateItemsBounds(ZoomableContent.Scale);
			}
			else if (args.PropertyName == nameof(ZoomableContent.TranslationX))
			{
				ItemsLayout.TranslationX = ZoomableContent.TranslationX;
			}
			else if (args.PropertyName == nameof(ZoomableContent.TranslationY))
			{
				ItemsLayout.TranslationY = ZoomableContent.TranslationY;
			}
		}

		private void Handle_OnScaleEvent(object sender, ZoomableView.ScaleEventArgs e)
		{
			CalculateItemsBounds(e.Scale);
		}

		private void CalculateItemsBounds(double scale)
		{
			// Keeps the scaled content centred: a width of 400 at scale 2 gives (400 - 800) / 2 =
			// -200, so the overlay starts 200 left of ZoomableContent.X.
			var offsetX = ZoomableContent.X + (ZoomableContent.Width - ZoomableContent.Width * scale) / 2;
			var offsetY = ZoomableContent.Y + (ZoomableContent.Height - ZoomableContent.Height * scale) / 2;
			ItemsLayout.Margin = new Thickness(offsetX, offsetY);
		}

		private void FirstImagePropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			if (!(BindingContext is PageViewModelBase viewModel))
			{
				return;
			}

			viewModel.IsLoading = ImageStep1.IsLoading;
		}
	}
}
