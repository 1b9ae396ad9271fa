/*
 * Code-behind for a queue detail page that shows either a placeholder image or a ticket view,
 * depending on the view model's HasTicket flag, and animates the ticket's arrival. When the
 * binding context becomes a FilesAttenteDetailViewModel, the view syncs visibility, listens for
 * HasTicket changes and gives the view model its animation method as the OnTicketTakenAsync
 * callback.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Bill.Business.Resources;
using Bill.ViewModels.FileAttente;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.FileAttente
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FileAttenteDetailView
    {
        FilesAttenteDetailViewModel _filesAttenteDetailViewModel;

        public FileAttenteDetailView()
        {
            InitializeComponent();

            // The header image is shown only on screens taller than 700 units.
            ImageHeader.IsVisible = App.ScreenHeight > 700;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            _filesAttenteDetailViewModel = BindingContext as FilesAttenteDetailViewModel;

            // Any other binding context leaves the field null and skips wiring.
            if (_filesAttenteDetailViewModel == null)
            {
                return;
            }

            UpdateUI();

            _filesAttenteDetailViewModel.PropertyChanged += ViewModelPropertyChanged;
            _filesAttenteDetailViewModel.OnTicketTakenAsync = PlayTicketEntranceAnimationAsync;
        }

        private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FilesAttenteDetailViewModel.HasTicket))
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
            const int fluiditySteps = 16;
            const int animationLength = 150;

            // Pause between phases: 150 × 2 = 300 ms.
            var stepsPauseDuration = System.TimeSpan.FromMilliseconds(animationLength * 2);

            // Starts the ticket above its rest position, leaving 22 units showing; with
            // HeightRequest 200 it sits at -178 until the slide at 75 brings it to 0.
            TicketView.TranslationY = -(TicketView.HeightRequest - 22);
            BoxViewFenteTop.ScaleX = BoxViewFenteBottom.ScaleX = 0;
            BoxViewHidder.IsVisible = BoxViewFenteTop.IsVisible = BoxViewFenteBottom.IsVisible = true;

            var compositeDisplayFenteTransition = new Animation();
            compositeDisplayFenteTransition.Add(0, 1, new Animation(step => BoxViewFenteTop.ScaleX = BoxViewFenteBottom.ScaleX = step, 0, 1));
            compositeDisplayFenteTransition.Add(0, 1, new Animation(step => ImageTicketPlaceHolder.Opacity = step, 1, 0));

            // Commit is not awaited: 16 is the frame interval in milliseconds and 150 the length,
            // so the 300 ms delay below lets it finish first.
            compositeDisplayFenteTransition.Commit(this, nameof(compositeDisplayFenteTransition), fluiditySteps, animationLength);

            await Task.Delay(stepsPauseDuration);
            ImageTicketPlaceHolder.IsVisible = false;
            TicketView.IsVisible = true;

            await TicketView.TranslateTo(0, 0, 700, Easing.CubicInOut);
            await Task.Delay(stepsPauseDuration);
            BoxViewHidder.IsVisible = false;
            // The background and rounded ends are zeroed so the next animation can fade them in.
            BoxViewBackground.Opacity = BoxViewTicketLeftRound.Opacity = BoxViewTicketRightRound.Opacity = 0;

            var compositeLastStepTransition = new Animation();
            compositeLastStepTransition.Add(0, 1, new Animation(step => BoxViewFenteTop.ScaleX = BoxViewFenteBottom.ScaleX = step, 1, 0));
            compositeLastStepTransition.Add(0, 1, new Animation(step => { BoxViewTicketLeftRound.Opacity = BoxViewTicketRightRound.Opacity = BoxViewBackground.Opacity = step; }, 0, 1));

            // The slot boxes are hidden only once their scale has reached 0.
            compositeLastStepTransition.Commit(this, nameof(compositeLastStepTransition), fluiditySteps, animationLength, finished: (_, __) =>
            {
                BoxViewFenteTop.IsVisible
                = BoxViewFenteBottom.IsVisible
                = false;
            });
        }
    }
}
