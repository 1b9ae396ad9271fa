/*
 * Row for a hidden benefit that adds a countdown text or a validity label on top of the shared
 * base display. Its command puts the benefit back in view by playing the view-supplied animations
 * and possibly posting the benefit to the server. It then removes the row through the owner's
 * callback, shows a success toast and clears the cached benefits list.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Models.Avantages;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Utils.Extensions;
using Bill.Core.Commands;
using Bill.Models.Avantages;
using GalaSoft.MvvmLight.Messaging;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.Avantages.Item
{
    public class AvantagesHiddenItemViewModel : AvantagesItemViewModelBase
    {
        private readonly CRCCacheService _crcCacheService;

        private readonly Action<AvantagesHiddenItemViewModel> _updateSource;
        private readonly bool _canBeAdd;
        private readonly AvantageResponse.AvantageType _type;

        public string ExpireText { get; }

        public CommandAsync ShowHiddenAvantageCommand
        {
            get
            {
                return new CommandAsync(ShowHiddenAvantageAsync);
            }
        }

        public Func<Task> AddAvantageAnimationAsync { get; set; }

        public Func<Task> AddAvantageSuccessAnimationAsync { get; set; }

        public Color ValidityTextColor { get; } = Color.Black;

        public AvantagesHiddenItemViewModel(AvantageResponse avantageResponse, Action<bool> setLoader, Action<AvantagesHiddenItemViewModel> updateSource)
            : base(avantageResponse, false, setLoader)
        {
            _crcCacheService = DependencyService.Get<CRCCacheService>();

            _updateSource = updateSource;
            _canBeAdd = avantageResponse.CanBeAdded;
            _type = avantageResponse.Type;

            // For an expiring benefit, colour and text depend on DaysDelta: 3 gives the
            // multiple-days format with 3, 1 gives the single-day text, and 0 or less gives the
            // last-day text. The early return keeps the expiry label set by the base class.
            if (IsExpireSoon)
            {
                ValidityTextColor = DaysDelta <= 1 ? Color.Red : (Color)Application.Current.Resources["TormeliaSecondaryColor"];

                if (DaysDelta > 1)
                    ExpireText = string.Format(TextResources.Coupon_JourRestant_Multiple, DaysDelta);
                else
                    ExpireText = DaysDelta == 1
                                     ? TextResources.Coupon_JourRestant_Simple
                                     : TextResources.Coupon_JourRestant_Dernier;

                return;
            }

            // Compared with the current time rather than the date. A benefit that has started
            // shows its end date; one still to come shows its start date in the primary colour and
            // italic font.
            if (avantageResponse.StartDate < DateTime.Now)
            {
                ValidityLabel = string.Format(TextResources.Avantage_Activable_Disponibiliter, avantageResponse.EndDate.ToFormattedShortDate());
            }
            else
            {
                ValidityLabel = string.Format(TextResources.Avantage_Activable_DisponibiliterFutur, avantageResponse.StartDate.ToFormattedShortDate());
                ValidityTextColor = (Color)Application.Current.Resources["TormeliaPrimaryColor"];
                ValidityFontFamily = (string)Application.Current.Resources["ItalicFont"];
            }
        }

        /// <summary>
        /// The view must assign both animation delegates before this command runs, since they are
        /// called without a check.
        /// </summary>
        private async Task ShowHiddenAvantageAsync()
        {
            // Takes this path when network access is at ConstrainedInternet or below (anything
            // short of full Internet in Xamarin.Essentials), or for ARTICLE benefits. No add
            // request is posted; the benefit is only shown again through the manager.
            if (Connectivity.NetworkAccess <= NetworkAccess.ConstrainedInternet ||  _type == AvantageResponse.AvantageType.ARTICLE)
            {
                await AddAvantageAnimationAsync();

                await AvantagesManager.Current
                                      .ShowAvantagesAsync(Id);

                await AddAvantageSuccessAnimationAsync();

                _updateSource(this);

                Messenger.Default
                         .Send(new Business.Core.Messages.Msg.DisplayStatusMessage(TextResources.Avantage_Toast_Ajout, Business.Core.Messages.Msg.DisplayStatusMessage.Severity.SUCCESS));

                // Clears the cached response for the benefits list, which both the home and hidden
                // screens read.
                await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);
            }
            else
            {
                // Online path: the loader covers only the animation and the add post. The post is
                // skipped when the response said the benefit can't be added, and the success
                // signal is sent at the end.
                SetLoader(true);

                await AddAvantageAnimationAsync();

                if (_canBeAdd)
                    await AvantagesManager.Current
                                          .AddAvantagePostAsync(Id, true);

                SetLoader(false);

                await AddAvantageSuccessAnimationAsync();

                await AvantagesManager.Current
                    .ShowAvantagesAsync(Id);

                await _crcCacheService.DeleteAsync(ServiceDescriptor.LISTE_AVANTAGES);

                _updateSource(this);

                Messenger.Default
                         .Send(new Business.Core.Messages.Msg.DisplayStatusMessage(TextResources.Avantage_Toast_Ajout, Business.Core.Messages.Msg.DisplayStatusMessage.Severity.SUCCESS));

                AvantagesManager
                    .Current
                    .SendAddAvantageSuccesSignal();
            }
        }
    }
}
