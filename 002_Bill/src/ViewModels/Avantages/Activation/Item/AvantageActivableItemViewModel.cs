/*
 * Represents one activable avantage that the user can add to the card or hide, from a button or a
 * swipe. Both actions first check the item's own flag and that an account exists; the check
 * without an account opens an incitation popup. When a check fails, the view's swipe is reset.
 * Adding also needs internet access. It animates the item, lets the parent remove it through the
 * update handler and then posts the add. On failure it restores the position and runs the action
 * the handler returned. On success it may show a limited information popup for purchase-voucher
 * types, stores the counters in CacheService, drops the cached avantages list, shows a toast and
 * signals the manager.
 */
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Avantages;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Commands;
using Bill.Models.Avantages;
using Bill.Utils;
using Bill.ViewModels.Avantages.Item;
using Bill.ViewModels.Compte.Incitation;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using GalaSoft.MvvmLight.Messaging;

namespace Bill.ViewModels.Avantages.Activation.Item
{
    public class AvantageActivableItemViewModel : AvantagesItemViewModelBase
    {
        #region Private Member
        private readonly CRCCacheService _crcCacheService;
        /// <summary>
        /// Called with this item; the Action it returns is run to undo the change when the add
        /// request fails.
        /// </summary>
        private Func<AvantageActivableItemViewModel, Action> _updateSourceHandler;

        /// <summary>
        /// _canBeHidden is fixed at construction: true only if the start date is now or past.
        /// </summary>
        private bool _canBeAdded, _canBeHidden;
        private DateTime _startDate;
        #endregion Private Member

        #region Internal Constant
        /// <summary>
        /// Number of times the general voucher-added popup is shown, counted across adds in
        /// CacheService.
        /// </summary>
        internal const int CountAddComCaisseOrAchatStringMax = 3;
        #endregion

        #region Bound Properties
        /// <summary>
        /// Supplied by the parent list; this class only exposes it.
        /// </summary>
        public Func<AvantageActivableItemViewModel, bool> IsOnRight { get; }

        public string ExpireText { get; private set; }

        public Color ValidityTextColor { get; set; } = Color.Black;

        public bool ShowDetailButton { get; set; }
        #endregion

        #region Commands
        public CommandAsync AddToCardCommand { get; set; }
        public CommandAsync AddToCardFromSwipeCommand { get; set; }

        public Command HideBonCommand { get; set; }
        public Command HideBonFromSwipeCommand { get; set; }
        #endregion Commands

        #region Actions
        /// <summary>
        /// These callbacks are assigned by the view. ResetSwipeAction and the two animations are
        /// invoked without a null check, so they must be set before the commands run;
        /// OnPositionRestored is optional.
        /// </summary>
        public Func<bool, Task> AddAvantageAnimationAsync { get; set; }
        public Func<bool, Task> HideAvantageAnimationAsync { get; set; }
        internal Action ResetSwipeAction { get; set; }
        internal Action OnPositionRestored { get; set; }
        #endregion

        #region Initialization
        public AvantageActivableItemViewModel(
            AvantageResponse avantageResponse, bool isNew, Action<bool> setLoader,
            Func<AvantageActivableItemViewModel, Action> updateSourceHandler,
            Func<AvantageActivableItemViewModel, bool> isOnRight)
            : base(avantageResponse, isNew, setLoader)
        {
            _crcCacheService = DependencyService.Get<CRCCacheService>();
            _updateSourceHandler = updateSourceHandler;

            _canBeAdded = avantageResponse.CanBeAdded;
            _startDate = avantageResponse.StartDate;
            IsOnRight = isOnRight;
            _canBeHidden = avantageResponse.StartDate <= DateTime.Now;


            // The CanExecute predicates use the same flags that the methods check again, so a run
            // that slips through still stops.
            AddToCardCommand = new CommandAsync(() => AddToCardAsync(false), () => _canBeAdded);
            AddToCardFromSwipeCommand = new CommandAsync(() => AddToCardAsync(true), () => _canBeAdded);

            HideBonCommand = new CommandAsync(() => HideBonAsync(false), () => _canBeHidden);
            HideBonFromSwipeCommand = new CommandAsync(() => HideBonAsync(true), () => _canBeHidden);
            // The detail button shows only for a paper purchase voucher that cannot be added.
            ShowDetailButton = AvantageType == AvantageResponse.AvantageType.BonAchatPapier && !_canBeAdded;


            SetValidityInfo(avantageResponse);
            SetExpirationIndicator();
        }
        #endregion Initialization

        #region private methods
        private void SetValidityInfo(AvantageResponse avantageResponse)
        {
            if (IsExpireSoon == false)
            {
                if (avantageResponse.StartDate < DateTime.Now)
                {
                    ValidityLabel = string.Format(TextResources.Avantage_Activable_Disponibiliter,
                        avantageResponse.EndDate.ToFormattedShortDate(true, true));
                }
                else
                {
                    ValidityLabel = string.Format(TextResources.Avantage_Activable_DisponibiliterFutur,
                        avantageResponse.StartDate.ToFormattedShortDate(true, true));
                    ValidityTextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"];
                    ValidityFontFamily = (string)Application.Current.Resources["ItalicFont"];
                }
            }
            else
            {
                ValidityTextColor = DaysDelta <= 1
                    ? Color.Red
                    : (Color)Application.Current.Resources["TormeliaSecondaryColor"];
            }
        }

        /// <summary>
        /// Only items not flagged new get an expiry text: DaysDelta 5 gives the multiple-days text
        /// with 5, 1 the single-day text, and 0 or less the last-day text.
        /// </summary>
        private void SetExpirationIndicator()
        {
            if (!IsNew)
            {
                if (DaysDelta > 1)
                {
                    ExpireText = String.Format(TextResources.Coupon_JourRestant_Multiple, DaysDelta);
                }
                else if (DaysDelta == 1)
                {
                    ExpireText = TextResources.Coupon_JourRestant_Simple;
                }
                else
                {
                    ExpireText = TextResources.Coupon_JourRestant_Dernier;
                }
            }
        }

        private async Task AddToCardAsync(bool fromSwipeGesture)
        {
            // A non-addable item shows an info toast and springs the swipe back instead of
            // animating.
            if (!_canBeAdded)
            {
                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Swipe_Indisponible, DisplayStatusMessage.Severity.Info));
                ResetSwipeAction();
                return;
            }

            if (!await CheckFidStateAsync())
            {
                ResetSwipeAction();
                return;
            }

            // Any access below NetworkAccess.Internet takes the offline branch, which resets the
            // swipe and shows the no-internet toast.
            if (Connectivity.NetworkAccess >= NetworkAccess.Internet) //on est connecté à internet ou wifi
            {
                // The item is animated and removed from the source before the request, so the list
                // changes at once and is undone only on failure.
                await AddAvantageAnimationAsync(fromSwipeGesture);

                var rollbackAction = _updateSourceHandler(this);

                GenericResponse response = await AvantagesManager.Current.AddAvantagePostAsync(Id, false);
                if (response != null && response.IsSuccessful)
                {
                    // The counter is stored as a string; a missing value counts as 0.
                    string alreadyActivatedString = CacheService.Current.GetStringValueIfExist("BonAchatAlreadyActivated");
                    int alreadyActivated = alreadyActivatedString == null ? 0 : int.Parse(alreadyActivatedString);

                    if (AvantageType == AvantageResponse.AvantageType.BonAchatTexte || AvantageType == AvantageResponse.AvantageType.BonAchatPapier)
                    {
                        // A future-dated voucher gets its own popup, shown once overall because
                        // the flag is stored right after.
                        if (_startDate > DateTime.Now && CacheService.Current.GetStringValueIfExist("BonAchatFuturAlreadyActivated") == null)
                        {
                            MessageHelper.DisplayInformation(TextResources.Avantage_AjoutFutur_Titre, String.Format(TextResources.Avantage_AjoutFutur_Message, _startDate.ToFormattedShortDate(true, true)), TextResources.BonAchat_Ajout_Confirmation);
                            CacheService.Current.AddValueString("BonAchatFuturAlreadyActivated", true);
                        }
                        else if (AvantageType == AvantageResponse.AvantageType.BonAchatTexte || AvantageType == AvantageResponse.AvantageType.BonAchatPapier)
                        {
                            // For example, stored counts 0, 1 and 2 each show the popup and raise
                            // the count; once it reaches 3 no popup appears.
                            if (alreadyActivated < CountAddComCaisseOrAchatStringMax) //On se limite 3 fois que l'utilisateur active un BonAchat depuis l'appli
                            {
                                MessageHelper.DisplayInformation(TextResources.Avantage_Ajout_Titre, TextResources.Avantage_Ajout_Message, TextResources.BonAchat_Ajout_Confirmation);
                                ++alreadyActivated;
                                CacheService.Current.AddValueString("BonAchatAlreadyActivated", alreadyActivated);
                            }
                        }
                    }

                    // The cached avantages list is dropped after a successful add, since it still
                    // includes this item as activable.
                    await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
                    Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Ajout, DisplayStatusMessage.Severity.Success));
                    AvantagesManager.Current.SendAddAvantageSuccesSignal();
                }
                else
                {
                    // Position is restored first, then the handler's undo action re-adds the item.
                    OnPositionRestored?.Invoke();
                    rollbackAction?.Invoke();
                }
            }
            else //on n'est pas connecté à internet ou wifi
            {
                ResetSwipeAction();
                Messenger.Default.Send(new DisplayStatusMessage(DisplayStatusMessage.GeneralMessage.NoInternetToast, DisplayStatusMessage.Severity.Warning));
            }
        }

        /// <summary>
        /// Unlike adding, hiding has no connectivity check and no undo: the view animates, the
        /// manager hides the avantage, and the parent removes the item. The handler's returned
        /// action is ignored.
        /// </summary>
        private async Task HideBonAsync(bool fromSwipeGesture)
        {
            if (!_canBeHidden)
            {
                ResetSwipeAction();
                return;
            }
            if (!await CheckFidStateAsync())
            {
                ResetSwipeAction();
                return;
            }

            await HideAvantageAnimationAsync(fromSwipeGesture);

            await AvantagesManager.Current.HideAvantagesAsync(Id);

            _updateSourceHandler(this);

            Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Supprimer, DisplayStatusMessage.Severity.Warning));
        }

        /// <summary>
        /// Returns false and opens the incitation popup when there is no current account, so
        /// callers abort their action.
        /// </summary>
        private async Task<bool> CheckFidStateAsync()
        {
            if (AppContext.Context.CurrentAccount == null)
            {
                var viewModel = new IncitationFidInputViewModel();
                await navigationService.PushPopupAsync(viewModel);
                return false;
            }
            return true;
        }
        #endregion
    }
}
