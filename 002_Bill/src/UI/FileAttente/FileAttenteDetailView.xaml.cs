/*
 * Shows either a placeholder image or TicketView, depending on the bound view model's HasTicket
 * flag, and plays a staged animation when a ticket is taken. Once the binding context is a
 * FilesAttenteDetailViewModel, the view syncs visibility, listens for HasTicket changes and hands
 * the view model a callback that runs the animation. The animation scales two BoxViews in while
 * fading the placeholder, slides TicketView down, then scales those BoxViews out while fading in
 * the background and round pieces.
 */
using System;
using System.Threading.Tasks;
using Lottie.Forms;
using Bill.Controls.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.FileAttente
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FileAttenteDetailView : TabContentView
    {
        private FilesAttenteDetailViewModel _filesAttenteDetailViewModel;

		public FileAttenteDetailView ()
		{
			InitializeComponent ();

            // The header image appears only when the screen height is above 700; at exactly 700 it
            // stays hidden.
            ImageHeader.IsVisible = (App.ScreenHeight > 700);
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            _filesAttenteDetailViewModel = BindingContext as FilesAttenteDetailViewModel;

            // Any other binding context type stops here, so UpdateUI never reads a null view
            // model.
            if (_filesAttenteDetailViewModel == null)
                return;

            UpdateUI();

            _filesAttenteDetailViewModel.PropertyChanged += ViewModelPropertyChanged;
            // The view model invokes this delegate when a ticket is taken, and the animation then
            // sets visibility itself.
            _filesAttenteDetailViewModel.OnTicketTakenAsync = PlayTicketEntranceAnimationAsync;
        }

        private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_filesAttenteDetailViewModel.HasTicket))
            {
                UpdateUI();
            }
        }

        private void UpdateUI()
        {
            ImageTicketPlaceHolder.IsVisible = !_filesAttenteDetailViewModel.HasTicket;
            TicketView.IsVisible = _filesAttenteDetailViewModel.HasTicket;
        }

        private async Task PlayTicketEntranceAnimationAsync()
        {
            var stepsPauseDuration = TimeSpan.FromMilliseconds(300);
            // Starts the ticket above its final spot. With a HeightRequest of 200 it begins at
            // -180, and TranslateTo(0, 0) slides it down by 180.
            TicketView.TranslationY = -(TicketView.HeightRequest - 20);

            BoxViewFenteTop.ScaleX = BoxViewFenteBottom.ScaleX = 0;

            BoxViewFenteTop.IsVisible =  BoxViewFenteBottom.IsVisible = BoxViewHidder.IsVisible = true;

            Animation animationCompositeDisplayFenteTransition = new Animation();

            animationCompositeDisplayFenteTransition.Add(0, 1, new Animation(step => BoxViewFenteTop.ScaleX = BoxViewFenteBottom.ScaleX  = step, 0, 1));
            animationCompositeDisplayFenteTransition.Add(0, 1, new Animation(step => ImageTicketPlaceHolder.Opacity = step, 1, 0));

            // Commit does not wait for the 150 ms animation, so the 300 ms delay lets it finish
            // before the visibility swap.
            animationCompositeDisplayFenteTransition.Commit(this, "compositeDisplayFenteTransition", 16, 150);

            await Task.Delay(stepsPauseDuration);

            ImageTicketPlaceHolder.IsVisible = false;
            TicketView.IsVisible = true;

            await TicketView.TranslateTo(0, 0, 700, Easing.CubicInOut);

            await Task.Delay(stepsPauseDuration);

            BoxViewHidder.IsVisible = false;

            // Set to zero so the next animation can fade them from 0 to 1.
            BoxViewBackground.Opacity = BoxViewTicketLeftRound.Opacity = BoxViewTicketRightRound.Opacity = 0;

            Animation animationCompositeLastStepTransition = new Animation();
            animationCompositeLastStepTransition.Add(0, 1, new Animation(step => BoxViewFenteTop.ScaleX = BoxViewFenteBottom.ScaleX = step, 1, 0));
            animationCompositeLastStepTransition.Add(0, 1, new Animation(step => BoxViewTicketLeftRound.Opacity = BoxViewTicketRightRound.Opacity = BoxViewBackground.Opacity = step, 0, 1));

            // Once the BoxViews have scaled back to 0, the finished callback hides them.
            animationCompositeLastStepTransition.Commit(this, "compositeLastStepTransition", 16, 150, null, (v, c) => BoxViewFenteTop.IsVisible = BoxViewFenteBottom.IsVisible = false);
        }
    }
}
