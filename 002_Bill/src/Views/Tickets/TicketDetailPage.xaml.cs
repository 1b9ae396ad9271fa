/*
 * Code-behind for a ticket detail page. It keeps a typed reference to the page's view model and,
 * on narrow screens, shortens one button label. The page content is revealed only once the
 * embedded web view has grown past its default height. At that point it turns off the view model's
 * loading flag and plays a timed entrance animation on two frames and a sticky button container.
 */
using Bill.Behaviors;
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.Core.Commands;
using Bill.Effects;
using Bill.Utils.Helpers;
using Bill.ViewModels.Tickets;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Tickets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketDetailPage : ContentPageBase
    {
        #region Attributes
        private const int DefaultWebviewHeight = 82;
        private const int IphoneSE1GenerationWidth = 320;
        private const int MaxTranslationYForTelFrameBounce = -6;
        private const int MaxTranslationYForReductionFrameBounce = -12;
        private const double EndBounceBackForAllFrame = 0.85;
        private const double EndBounceAndStartBounceBackForTelFrame = 0.6;
        private const double StartBounceForReductionFrame = 0.05;
        private const double EndBounceAndStartBounceBackForReductionFrame = 0.75;

        private TicketDetailViewModel _ticketListViewModel;
        #endregion

        #region Ctor
        public TicketDetailPage()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The binding context must be a TicketDetailViewModel, because the cast throws for any
            // other type. The stored reference is used later when loading finishes.
            _ticketListViewModel = (TicketDetailViewModel)BindingContext;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var screenInformations = DeviceDisplay.MainDisplayInfo;

            // Pixel width divided by density gives the width in device-independent units. For
            // example, 640 px at density 2 gives 320, which is at or below the threshold, so the
            // shorter label is used.
            if (screenInformations.Width / screenInformations.Density <= IphoneSE1GenerationWidth)
            {
                BonsButton.Text = TextResources.TicketFacture_DetailTicket_AvantagePetiteResolution;
            }
        }

        /// <summary>
        /// Execute the entry animated of the 3 frames
        /// Anim 1 = Bounce to TEL frame
        /// Anim 2 = bounceBack to TEL Frame
        /// Anim 3 = Bounce to Reduction frame
        /// Anim 4 = bounceBack to Reduction Frame
        /// Anim 5 = bounceBack to sticky buttons container
        /// </summary>
        private void ExecuteOpeningAnimation()
        {
            // Each child animation below runs over a slice of the composite's 0 to 1 timeline.
            var compositeAnimation = new Animation();
            var bounceTelAnimation = new Animation(value => FrameTEL.TranslationY = value, FrameTEL.TranslationY, MaxTranslationYForTelFrameBounce);
            var bounceBackTelAnimation = new Animation(value => FrameTEL.TranslationY = value, MaxTranslationYForTelFrameBounce, 0);

            var bounceReductiontAnimation = new Animation(value => FrameReduction.TranslationY = value, FrameReduction.TranslationY, MaxTranslationYForReductionFrameBounce);
            var bounceBackReductionAnimation = new Animation(value => FrameReduction.TranslationY = value, MaxTranslationYForReductionFrameBounce, 0);

            var allFrameBounceBack = new Animation(value => StickyButtonContainers.TranslationY = value, StickyButtonContainers.TranslationY, 0);

            // With the 2750 ms length, the TEL frame rises over 0 to 1650 ms and settles back over
            // 1650 to about 2338 ms.
            compositeAnimation.Add(0, EndBounceAndStartBounceBackForTelFrame, bounceTelAnimation);
            compositeAnimation.Add(EndBounceAndStartBounceBackForTelFrame, EndBounceBackForAllFrame, bounceBackTelAnimation);

            // The Reduction frame starts slightly later, at 137.5 ms, and rises further. It
            // settles back between 2062.5 ms and 2337.5 ms, so both frames land together.
            compositeAnimation.Add(StartBounceForReductionFrame, EndBounceAndStartBounceBackForReductionFrame, bounceReductiontAnimation);
            compositeAnimation.Add(EndBounceAndStartBounceBackForReductionFrame, EndBounceBackForAllFrame, bounceBackReductionAnimation);
            // The sticky button container returns to zero translation in the final 15 percent,
            // from 2337.5 ms to 2750 ms.
            compositeAnimation.Add(EndBounceBackForAllFrame, 1, allFrameBounceBack);

            compositeAnimation.Commit(this, "compositeAppearingAnimation", length: 2750, easing: new Easing(EasingHelper.EaseOutBack));
        }

        private void WebViewExtendedPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The Opacity check stops a later height change from re-running the reveal and the
            // animation while the layout stays fully opaque. A height of 82 or less is treated as
            // content that has not yet loaded.
            if (e.PropertyName == HeightProperty.PropertyName && TicketWebview.Height > DefaultWebviewHeight && TicketAndButtonsLayout.Opacity != 1)
            {
                TicketScrollView.Opacity = 1;
                TicketAndButtonsLayout.Opacity = 1;
                _ticketListViewModel.IsLoading = false;
                ExecuteOpeningAnimation();
            }
        }
        #endregion
    }
}
