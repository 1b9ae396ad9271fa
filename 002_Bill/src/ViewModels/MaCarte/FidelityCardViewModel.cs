/*
 * Drives the fidelity card page, turning the shared account context into bindable properties: the
 * split card number, the list of point lines and the digital fidelity amount. The concrete page
 * refreshes from the cache and, when an account exists, again after updating referentials from the
 * server. It also forces full screen brightness while shown. The abstract base holds the bindable
 * state and two actions: revealing the number after a secret check, and opening a full-screen copy
 * of the card that receives the current reveal flag.
 */
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Referentials;
using Bill.Business.Services;
using Bill.Business.Services.Abstract;
using Bill.Business.Services.Statistics;
using Bill.ViewModels.Compte.CheckSecret;
using Bill.ViewModels.MaCarte.Fullscreen;
using Xamarin.Forms;

namespace Bill.ViewModels.MaCarte
{
    public class FidelityCardViewModel : FidelityCardViewModelBase
    {
        /// <summary>
        /// Points to the most recently constructed instance.
        /// </summary>
        internal static FidelityCardViewModel Current { get; private set; }

        public FidelityCardViewModel() : base(PageViewModelCacheAware.LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.FidelityCard)
        {
            Current = this;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            if (HasAccount)
            {
                // Brightness is raised only when there is an account, but it is reset on every
                // disappearance.
                DependencyService.Get<IBrightnessManagement>().ForceBrightnessFull();
            }
        }

        public override Task<bool> LoadDataFromCache()
        {
            // No server call is made here; the UI is rebuilt from whatever the account context
            // already holds.
            RefreshUI();
            return Task.FromResult(true);
        }

        public override async Task<bool> LoadDataFromServer()
        {
            if (!HasAccount)
            {
                // Without an account there is nothing to load, and true is still returned.
                return true;
            }

            // Referentials are updated before the UI is rebuilt, so RefreshUI reads the fresh
            // values.
            await ReferentialsUtils.GetAndUpdateReferentials();
            RefreshUI();
            return true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            DependencyService.Get<IBrightnessManagement>().ForceBrightnessNormal();
        }
    }

    public abstract class FidelityCardViewModelBase : PageViewModelCacheAware, CardNumberDisplayBuilder.IWithCardNumberViewModel
    {
        /// <summary>
        /// Each read of this property creates a new Command instance.
        /// </summary>
        public Command ShowingFidelityCardNumberCommand => new Command(ShowFidelityCardNumber);

        public Command GoToFullscreenCommand => new Command(GoToFullScreen);

        public string CardNumberPart1
        {
            get => _cardNumberPart1;
            set => SetDataBoundProperty(ref _cardNumberPart1, value);
        }

        public string CardNumberPart2
        {
            get => _cardNumberPart2;
            set => SetDataBoundProperty(ref _cardNumberPart2, value);
        }

        public string CardNumberPart3
        {
            get => _cardNumberPart3;
            set => SetDataBoundProperty(ref _cardNumberPart3, value);
        }

        public bool IsShowingFidelityCardNumber
        {
            get => _isShowingFidelityCardNumber;
            set
            {
                // The context flag is written only when the value actually changes.
                if (SetDataBoundProperty(ref _isShowingFidelityCardNumber, value))
                {
                    AppContext.Context.IsShowingFidelityCardNumber = value;
                }
            }
        }

        public bool HasFidelityPoints
        {
            get => _hasFidelityPoints;
            set => SetDataBoundProperty(ref _hasFidelityPoints, value);
        }

        public FormattedString FormatedLabelForPoints
        {
            get => _formatedLabelAndPoints;
            set => SetDataBoundProperty(ref _formatedLabelAndPoints, value);
        }

        public decimal FidelityAmount
        {
            get => _fidelityAmount;
            set => SetDataBoundProperty(ref _fidelityAmount, value);
        }
        /// <summary>
        /// Falls back to thirteen zeros, the same length the card number split expects.
        /// </summary>
        public string FidelityCardNumberDisplay => AppContext.Context.FidelityCardNumber ?? "0000000000000";

        protected FidelityCardViewModelBase(LoadingMode loadingMode, StatisticsInfo.Modules statisticModuleKey, BatchProxyService.TrackView tagview = BatchProxyService.TrackView.None) : base(loadingMode, statisticModuleKey, tagview, true)
        {
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Raised on each appearance because the value comes from the context and has no setter
            // to raise it.
            OnPropertyChanged(nameof(FidelityCardNumberDisplay));
        }

        internal void RefreshUI()
        {
            // This guard also protects BuildFidelityPoints and the amount below, which dereference
            // the current account.
            if (AppContext.Context.CurrentAccount == null)
            {
                return;
            }

            // HasAccount is raised here so bindings pick up an account that appeared after the
            // page was built.
            OnPropertyChanged(nameof(HasAccount));

            CardNumberDisplayBuilder.BuildCardNumbers(this);
            BuildFidelityPoints();

            FidelityAmount = AppContext.Context.CurrentAccount.Fidelity.FidelityAmountDigital;
        }

        private void BuildFidelityPoints()
        {
            // When the account says points are hidden, the previous formatted label is left as is
            // and only HasFidelityPoints is cleared.
            if (!AppContext.Context.CurrentAccount.Fidelity.DisplayFidelityCardPoints)
            {
                HasFidelityPoints = false;
                return;
            }

            var formattedString = new FormattedString();

            foreach (var fidelityCountRessourceStringServeur in AppContext.Context.CurrentAccount.Fidelity.FidelityCardPoints)
            {
                // One span per server string, each followed by a line break, so three strings
                // render as three lines.
                formattedString.Spans.Add(new Span { Text = fidelityCountRessourceStringServeur + System.Environment.NewLine });
            }

            FormatedLabelForPoints = formattedString;
            // An empty points list still replaces the label but leaves HasFidelityPoints false.
            HasFidelityPoints = FormatedLabelForPoints.Spans.Any();
        }


        private void ShowFidelityCardNumber()
        {
            // The callback runs after the secret check succeeds. It sets the flag, which also
            // updates the context, then rebuilds the parts unmasked.
            var checkSecretFidelityCardViewModel = new CheckSecretFidelityCardViewModel(() =>
            {
                IsShowingFidelityCardNumber = true;
                CardNumberDisplayBuilder.BuildCardNumbers(this);
            });

            NavigationService.PushModal(checkSecretFidelityCardViewModel);
        }

        private void GoToFullScreen()
        {
            DependencyService.Get<FirebaseStatisticService>().SendTapOnShowCardEvent(StatisticsInfo.Modules.FidelityCard, ScreenName);
            // The full-screen model receives the current flag and builds its own parts when it
            // appears.
            var fullscreenFidelityCardViewModel = new FullscreenFidelityCardViewModel()
            {
                IsShowingFidelityCardNumber = this.IsShowingFidelityCardNumber
            };

            NavigationService.PushModal(fullscreenFidelityCardViewModel, false);
        }

        private string _cardNumberPart1;
        private string _cardNumberPart2;
        private string _cardNumberPart3;
        private decimal _fidelityAmount;
        private bool _isShowingFidelityCardNumber;
        private FormattedString _formatedLabelAndPoints;
        private bool _hasFidelityPoints;
    }
}
