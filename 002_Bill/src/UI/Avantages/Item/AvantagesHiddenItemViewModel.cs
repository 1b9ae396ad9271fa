/*
 * View model for an advantage that is offered but not yet added. The constructor works out the
 * validity text, colour and font from the response dates and from IsExpireSoon and DaysDelta in
 * the base class. ShowHiddenAvantageCommand then runs the add flow: the view's animations, an
 * optional POST through AvantagesManager, showing the advantage, dropping the cached advantage
 * list, and calling the owner's update callback. It ends by sending a success toast through the
 * MvvmLight messenger.
 */
using System;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Messaging;

using Xamarin.Essentials;
using Xamarin.Forms;

using Bill.Core;
using Bill.Core.Messages.Msg;

using Bill.Data;

using Bill.Models.Avantages;
using Bill.Models.Services;

using Bill.Services;

using Bill.Utils.Extensions;

namespace Bill.UI.Avantages.Item
{
    public class AvantagesHiddenItemViewModel: AvantagesItemViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Resolved once from DependencyService and used only to delete the cached
        /// list-of-advantages entry after an add.
        /// </summary>
        private readonly CRCCacheService _crcCacheService;

        /// <summary>
        /// Supplied by the owner and called with this item once the add flow completes, so the
        /// owner can update its source.
        /// </summary>
        private Action<AvantagesHiddenItemViewModel> _updateSource;

        private bool _canBeAdd;

        private AvantageResponse.AvantageType _type;

        #endregion

        #region Properties

        public string ExpireText { get; }

        /// <summary>
        /// Stays black when the advantage is already available; the other two constructor branches
        /// replace it.
        /// </summary>
        public Color ValidityTextColor { get; } = Color.Black;

        public CommandAsync ShowHiddenAvantageCommand
        {
            get { return new CommandAsync(ShowHiddenAvantageAsync); }
        }

        /// <summary>
        /// Both animation hooks are set by the view and invoked without a null check, so they must
        /// be assigned before the command runs.
        /// </summary>
        public Func<Task> AddAvantageAnimationAsync { get; set; }

        public Func<Task> AddAvantageSuccessAnimationAsync { get; set; }

        #endregion

        #region Constructor

        public AvantagesHiddenItemViewModel(AvantageResponse avantageResponse, Action<bool> setLoader, Action<AvantagesHiddenItemViewModel> updateSource)
            : base(avantageResponse, false, setLoader)
        {
            _crcCacheService = DependencyService.Get<CRCCacheService>();

            _updateSource = updateSource;

            _canBeAdd = avantageResponse.CanBeAdded;

            _type = avantageResponse.Type;

            // Already started and not expiring soon shows "available until EndDate". A future
            // start shows "available from StartDate" in the primary colour and italic font.
            // Otherwise the expiry countdown branch runs.
            if (!IsExpireSoon && avantageResponse.StartDate < DateTime.Now)
            {
                ValidityLabel = string.Format(TextResources.Avantage_Activable_Disponibiliter, avantageResponse.EndDate.ToFormattedShortDate(true, true));
            }
            else if (!IsExpireSoon)
            {
                ValidityLabel = string.Format(TextResources.Avantage_Activable_DisponibiliterFutur, avantageResponse.StartDate.ToFormattedShortDate(true, true));
                ValidityTextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"];
                ValidityFontFamily = (string)Application.Current.Resources["ItalicFont"];
            }
            else
            {
                // DaysDelta 3 gives the multiple-days text with 3 in the secondary colour, 1 gives
                // the single-day text in red, and 0 or less gives the last-day text in red.
                ValidityTextColor = DaysDelta <= 1 ? Color.Red : (Color)Application.Current.Resources["TormeliaSecondaryColor"];

                if (DaysDelta > 1)
                {
                    ExpireText = string.Format(TextResources.Coupon_JourRestant_Multiple, DaysDelta);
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

        #endregion

        #region Private methods

        private async Task ShowHiddenAvantageAsync()
        {
            // In Xamarin.Essentials, Unknown, None, Local and ConstrainedInternet all order at or
            // below ConstrainedInternet, so this path runs without full internet access or for
            // ComCaisseSansCoupon advantages. It never posts and never shows the loader.
            if (Connectivity.NetworkAccess <= NetworkAccess.ConstrainedInternet || _type == AvantageResponse.AvantageType.ComCaisseSansCoupon)
            {
                // Animation
                await AddAvantageAnimationAsync();

                // Display avantage
                await AvantagesManager.Current.ShowAvantagesAsync(Id);

                // Success animation
                await AddAvantageSuccessAnimationAsync();

                // Update avantage source
                _updateSource(this);

                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Ajout, DisplayStatusMessage.Severity.Success));

                // Clear cache list avantage
                await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
            }
            else
            {
                // Loader
                SetLoader(true);

                // Animation
                await AddAvantageAnimationAsync();

                // Without CanBeAdded the online path still animates, shows the advantage and
                // reports success, but sends no POST.
                if (_canBeAdd)
                {
                    // Post avantage
                    await AvantagesManager.Current.AddAvantagePostAsync(Id, true);
                }

                // Remove loader
                SetLoader(false);

                // Success animation
                await AddAvantageSuccessAnimationAsync();

                // Display avantage
                await AvantagesManager.Current.ShowAvantagesAsync(Id);

                // Clear cache list avantage
                await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);

                // Update avantage source
                _updateSource(this);

                Messenger.Default.Send(new DisplayStatusMessage(TextResources.Avantage_Toast_Ajout, DisplayStatusMessage.Severity.Success));

                // The add-success signal is sent only on the online path, after the toast.
                AvantagesManager.Current.SendAddAvantageSuccesSignal();
            }
        }

        #endregion
    }
}
