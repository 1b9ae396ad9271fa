/*
 * Cross-fades between three stacked plan images as the view model's ZoomLevel crosses 2 and 3, and
 * keeps an overlay layout lined up with the zoomable content. The page attaches its handler to the
 * view model's PropertyChanged when the binding context is set and again on appearing, removing it
 * first so the same view model is never handled twice. It detaches the handler on disappearing.
 * Size and scale changes of ZoomableContent become ItemsLayout margins, while translations are
 * copied across. The first image's loading flag is pushed to the page view model.
 */
using Bill.Business.Resources;
using Bill.Controls.Containers;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Magasin.Plan
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlanView
    {
        #region PrivateFields

        /// <summary>
        /// Starts as ImageStep1, the only image not at opacity 0, so the first transition fades it
        /// out.
        /// </summary>
        private View _currentImage;
        /// <summary>
        /// Set only in OnBindingContextChanged; stays null when the context is not a PlanViewModel,
        /// and then zoom changes are ignored.
        /// </summary>
        private ViewModels.Magasin.Plan.PlanViewModel _viewModel;

        #endregion

        #region Constructors

        public PlanView() : base(false, false)
        {
            InitializeComponent();
            _currentImage = ImageStep1;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= ViewModelPropertyChanged;
                _viewModel.PropertyChanged += ViewModelPropertyChanged;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (_viewModel != null)
            {
                // Detaching here stops zoom changes from starting fades while the page is hidden.
                _viewModel.PropertyChanged -= ViewModelPropertyChanged;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            _viewModel = BindingContext as ViewModels.Magasin.Plan.PlanViewModel;
            if (_viewModel == null)
            {
                return;
            }

            _viewModel.PropertyChanged -= ViewModelPropertyChanged;
            _viewModel.PropertyChanged += ViewModelPropertyChanged;
        }

        #endregion

        #region Methods

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ZoomLevel")
            {
                UpdateImageTransition(_viewModel.ZoomLevel);
            }
        }

        private void UpdateImageTransition(double zoomLevel)
        {
            // Thresholds pick the image: for example, 1.5 shows ImageStep1, 2.5 shows ImageStep2,
            // and exactly 2 goes to ImageStep2 because the test is strict.
            if (zoomLevel < 2d)
            {
                if (_currentImage != ImageStep1)
                {
                    // _currentImage is assigned as the fades start, so a zoom change before they
                    // finish fades out the image now coming on screen.
                    TransitionBetweenImagesAsync(_currentImage, _currentImage = ImageStep1);
                }
            }
            else if (zoomLevel < 3d)
            {
                if (_currentImage != ImageStep2)
                {
                    // The returned task is not awaited, so this method returns while the 250 ms
                    // fades are still running.
                    TransitionBetweenImagesAsync(_currentImage, _currentImage = ImageStep2);
                }
            }
            else
            {
                if (_currentImage != ImageStep3)
                {
                    TransitionBetweenImagesAsync(_currentImage, _currentImage = ImageStep3);
                }
            }
        }

        private async Task TransitionBetweenImagesAsync(View imageSource, View imageDestination)
        {
            // Both animations start before the await, so the fade-out and fade-in overlap fully
            // instead of running one after the other.
            var hideTask = imageSource.FadeTo(0, 250);
            var showTask = imageDestination.FadeTo(1, 250);

            await Task.WhenAll(hideTask, showTask);
        }

        private void ZoomableContentPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Skips every update until the content has a positive height and a non-negative width,
            // so margins are never computed from an unlaid-out size.
            if (ZoomableContent.Height <= 0 || ZoomableContent.Width < 0)
            {
                return;
            }

            if (args.PropertyName == "Height" || args.PropertyName == "Width")
            {
                CalculateItemsBounds(ZoomableContent.Scale);
            }
            else if (args.PropertyName == "TranslationX")
            {
                ItemsLayout.TranslationX = ZoomableContent.TranslationX;
            }
            else if (args.PropertyName == "TranslationY")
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
            // Offsets by half the size change: with X 0, Width 400 and scale 2, xDist is (400 −
            // 800) / 2 = −200, shifting the overlay left by half the growth.
            var xDist = ZoomableContent.X + ((ZoomableContent.Width - (ZoomableContent.Width * scale)) / 2);
            var yDist = ZoomableContent.Y + ((ZoomableContent.Height - (ZoomableContent.Height * scale)) / 2);
            // The two-value Thickness sets both left and right to xDist and both top and bottom to
            // yDist.
            ItemsLayout.Margin = new Thickness(xDist, yDist);
        }

        private void FirstImagePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            var vm = BindingContext as PageViewModelBase;
            if (vm == null)
            {
                return;
            }

            // Runs on any property change of the first image, so the page's loading state keeps
            // following that image's load state.
            vm.IsLoading = ImageStep1.IsLoading;
        }

        #endregion
    }
}
