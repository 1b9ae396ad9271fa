/*
 * View model for one activable advantage in a list. At construction it decides whether the item
 * can be added or hidden, and which validity text, colour and remaining-days text it shows. Adding
 * and hiding each have a tap command and a swipe command. Each command checks for an account, runs
 * an animation supplied by the view, calls AvantagesManager and updates the owning list through
 * the handler passed to the constructor. A failed add runs the rollback that handler returned. A
 * successful add clears the cached list and may show a popup, limited by counters kept in
 * CacheService.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Core.Messages.Msg;
using Bill.Data;
using Bill.Models.Avantages;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.UI.Avantages.Item;
using Bill.UI.Compte.Incitation;
using Bill.Utils.Extensions;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;
using static Bill.Core.Messages.Msg.DisplayStatusMessage;
using static Bill.Utils.Helpers.MessageHelper;

namespace Bill.UI.Avantages.Activation.Item
{
    public class AvantageActivableItemViewModel : AvantagesItemViewModelBase
    {
        /// <summary>
        /// Limit on how often the generic "added" popup appears for Achat or ComCaisse advantages:
        /// once the stored counter reaches 3, it is no longer shown.
        /// </summary>
        internal const int CountAddComCaisseOrAchatStringMax = 3;
        private readonly CRCCacheService _crcCacheService;
        private readonly HttpService _httpService;
        /// <summary>
        /// Called with this item after it is added or hidden, to update the list source. The action
        /// it returns undoes that update and is run only when the add request fails.
        /// </summary>
        private Func<AvantageActivableItemViewModel, Action> _updateSourceHandler;

        private bool _canBeAdded;
        private bool _canBeHidden;

        private DateTime _startDate;

        public Func<AvantageActivableItemViewModel, bool> IsOnRight { get; }

        public Color ValidityTextColor { get; set; } = Color.Black;
        public string ExpireText { get; private set; }
        public bool ShowDetailButton { get; set; }

        /// <summary>
        /// Supplied by the view; the bool tells whether the action came from a swipe gesture. It is
        /// awaited before the list source is changed.
        /// </summary>
        public Func<bool, Task> AddAvantageAnimationAsync { get; set; }
        public Func<bool, Task> HideAvantageAnimationAsync { get; set; }

        /// <summary>
        /// Invoked on every early exit of add and hide so the view puts a half-swiped item back.
        /// </summary>
        internal Action ResetSwipeAction { get; set; }
        internal Action OnPositionRestored { get; set; }

        public CommandAsync AddToCardCommand { get; set; }
        public CommandAsync AddToCardFromSwipeCommand { get; set; }
        public Command HideBonCommand { get; set; }
        public Command HideBonFromSwipeCommand { get; set; }

        public AvantageActivableItemViewModel(
            AvantageResponse avantageResponse,
            bool isNew,
            Action<bool> setLoader,
            Func<AvantageActivableItemViewModel, Action> updateSourceHandler,
            Func<AvantageActivableItemViewModel, bool> isOnRight)
            : base(avantageResponse, isNew, setLoader)
        {
            _crcCacheService = DependencyService.Get<CRCCacheService>();
            _httpService = DependencyService.Get<HttpService>();
            _updateSourceHandler = updateSourceHandler;
            _canBeAdded = avantageResponse.CanBeAdded;
            _startDate = avantageResponse.StartDate;
            IsOnRight = isOnRight;

            // Advantages whose start date is still in the future cannot be hidden. The flag is
            // computed once here and not refreshed later.
            _canBeHidden = avantageResponse.StartDate <= DateTime.Now;

            AddToCardCommand = new CommandAsync(() => AddToCardAsync(false), () => _canBeAdded);
            AddToCardFromSwipeCommand = new CommandAsync(() => AddToCardAsync(true), () => _canBeAdded);
            HideBonCommand = new CommandAsync(() => HideBonAsync(false), () => _canBeHidden);
            HideBonFromSwipeCommand = new CommandAsync(() => HideBonAsync(true), () => _canBeHidden);

            // The detail button appears only for Achat advantages that cannot be added.
            ShowDetailButton = AvantageType == AvantageResponse.AvantageType.Achat && !_canBeAdded;

            SetValidityInfo(avantageResponse);
            SetExpirationIndicator();
        }

        private void SetValidityInfo(AvantageResponse avantageResponse)
        {
            // When not expiring soon, the label shows the end date if the advantage has started,
            // or else the future start date in the primary colour and italic font. When expiring
            // soon, only the colour is set here.
            if (!IsExpireSoon)
            {
                if (avantageResponse.StartDate < DateTime.Now)
                {
                    ValidityLabel = string.Format(TextResources.Avantage_Activable_Disponibiliter, avantageResponse.EndDate.ToFormattedShortDate(true, true));
                }
                else
                {
                    ValidityLabel = string.Format(TextResources.Avantage_Activable_DisponibiliterFutur, avantageResponse.StartDate.ToFormattedShortDate(true, true));
                    ValidityTextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"];
                    ValidityFontFamily = (string)Application.Current.Resources["ItalicFont"];
                }
            }
            else
            {
                // For example, DaysDelta 1 or 0 gives red, and DaysDelta 3 gives the secondary
                // colour.
                ValidityTextColor = DaysDelta <= 1 ? Color.Red : (Color)Application.Current.Resources["TormeliaSecondaryColor"];
            }
        }

        private void SetExpirationIndicator()
        {
            // New items get no remaining-days text, so ExpireText stays null.
            if (IsNew)
            {
                return;
            }

            // For example, DaysDelta 4 gives the plural text formatted with 4, 1 gives the
            // singular text, and 0 or less gives the last-day text.
            if (DaysDelta > 1)
            {
                ExpireText = string.Format(TextResources.Coupon_JourRestant_Multiple, DaysDelta);
                return;
            }

            ExpireText = DaysDelta == 1
                       ? TextResources.Coupon_JourRestant_Simple
                       : TextResources.Coupon_JourRestant_Dernier;
        }

        private async Task AddToCardAsync(bool fromSwipeGesture)
        {
            // The swipe path also reaches this check, so the swipe is reset and an information
            // toast explains why nothing happened.
            if (!_canBeAdded)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Swipe_Indisponible, Severity.Information));
                ResetSwipeAction();
                return;
            }

            if (!(await CheckFidStateAsync()))
            {
                ResetSwipeAction();
                return;
            }

            // NetworkAccess values up to ConstrainedInternet (Unknown, None, Local,
            // ConstrainedInternet) count as offline; only full Internet access continues.
            if (Connectivity.NetworkAccess <= NetworkAccess.ConstrainedInternet)
            {
                ResetSwipeAction();
                Messenger.Default.Send(new DisplayStatusMessage(GeneralMessage.NoConnexion, Severity.Warning));
                return;
            }

            // The animation and list update happen before the server call, so the item leaves the
            // list at once. The returned rollback is kept in case the request fails.
            await AddAvantageAnimationAsync(fromSwipeGesture);
            var rollbackAction = _updateSourceHandler.Invoke(this);

            var response = await AvantagesManager.Current.AddAvantagePostAsync(Id, false);

            if (response != null && response.IsSuccessful)
            {
                // The counter is stored as a string, and a missing key counts as 0.
                var count = CacheService.Current.GetStringValueIfExist("BonAchatAlreadyActivated");
                var countInt = count != null ? int.Parse(count) : 0;

                if (AvantageType == AvantageResponse.AvantageType.Achat || AvantageType == AvantageResponse.AvantageType.ComCaisse)
                {
                    // The first future-dated add shows a popup with its start date and sets a
                    // flag. After that, adds go to the counter branch: with a counter of 2, the
                    // popup shows and 3 is stored; at 3, nothing shows.
                    if (_startDate > DateTime.Now && CacheService.Current.GetStringValueIfExist("BonAchatFuturAlreadyActivated") == null)
                    {
                        DisplayInformation(TextResources.Avantage_AjoutFutur_Titre, string.Format(TextResources.Avantage_AjoutFutur_Message, _startDate.ToFormattedShortDate(true, true)), TextResources.BonAchat_Ajout_Confirmation, null);
                        CacheService.Current.AddValueString("BonAchatFuturAlreadyActivated", true);
                    }
                    else
                    {
                        if (countInt < CountAddComCaisseOrAchatStringMax)
                        {
                            DisplayInformation(TextResources.Avantage_Ajout_Titre, TextResources.Avantage_Ajout_Message, TextResources.BonAchat_Ajout_Confirmation, null);
                            countInt++;
                            CacheService.Current.AddValueString("BonAchatAlreadyActivated", countInt);
                        }
                    }
                }

                // The cached advantage list is deleted so that the next fetch reloads it with the
                // added advantage.
                await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);

                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Ajout, Severity.Success));
                AvantagesManager.Current.SendAddAvantageSuccesSignal();
            }
            else
            {
                // The item's position is restored first, then the list update is undone.
                OnPositionRestored?.Invoke();
                rollbackAction?.Invoke();
            }
        }

        private async Task HideBonAsync(bool fromSwipeGesture)
        {
            if (!_canBeHidden)
            {
                ResetSwipeAction();
                return;
            }

            if (!(await CheckFidStateAsync()))
            {
                ResetSwipeAction();
                return;
            }

            // Unlike adding, the list source is changed only after the hide call returns, and the
            // rollback action it returns is not used.
            await HideAvantageAnimationAsync.Invoke(fromSwipeGesture);
            await AvantagesManager.Current.HideAvantagesAsync(Id);
            _updateSourceHandler.Invoke(this);

            Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Supprimer, Severity.Warning));
        }

        private async Task<bool> CheckFidStateAsync()
        {
            // With no current account, an incitation popup is pushed and false is returned, so the
            // caller resets the swipe and stops.
            if (App.AppContext.CurrentAccount == null)
            {
                var incitationFidPopup = new IncitationFidInputViewModel();
                await navigationService.PushPopupAsync(incitationFidPopup);
                return false;
            }

            return true;
        }
    }
}
