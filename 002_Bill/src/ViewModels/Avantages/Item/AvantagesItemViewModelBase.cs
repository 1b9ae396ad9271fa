/*
 * Shared base for benefit rows that builds the label, illustration, sticker, expiry state and
 * styling from one benefit response. It also offers a command that opens the detail page modally
 * with the benefit id. Subclasses reuse DaysDelta, SetLoader and the protected setters to add
 * their own validity text.
 */
using System;
using Bill.Business.Models.Avantages;
using Bill.Business.Utils.Extensions;
using Bill.Core.Commands;
using Bill.Services;
using Bill.ViewModels.Avantages.Detail;
using Xamarin.Forms;

namespace Bill.ViewModels.Avantages.Item
{
    public abstract class AvantagesItemViewModelBase
    {
        #region Attributs

        protected readonly NavigationService navigationService;

        #endregion

        #region Properties

        protected AvantageResponse.AvantageType AvantageType { get; set; }

        protected int DaysDelta { get; set; }

        protected Action<bool> SetLoader { get; }

        public string Id { get; }

        public string Image { get; }

        public bool IsNew { get; }

        public string UrlSticker { get; }

        public string ValidityLabel { get; protected set; }

        public string AvantageLabel { get; }

        public bool IsExpireSoon { get; }

        public Xamarin.Forms.Command ShowDetailCommand { get { return new Command(ShowDetail); } }

        public Color ExpireTextColor { get; protected set; } = Color.Black;

        /// <summary>
        /// Read from application resources when the row is built, so Application.Current must
        /// already hold a RegularFont entry.
        /// </summary>
        public string ValidityFontFamily { get; protected set; } = (string)Application.Current.Resources["RegularFont"];

        #endregion

        #region Constructor

        public AvantagesItemViewModelBase(AvantageResponse avantageResponse,
                                          bool isNew,
                                          Action<bool> setLoader)
        {
            navigationService = DependencyService.Get<NavigationService>();

            AvantageType = avantageResponse.Type;
            Id = avantageResponse.Id;
            IsNew = isNew;
            UrlSticker = avantageResponse.UrlSticker;
            AvantageLabel = avantageResponse.Title;
            SetLoader = setLoader;

            // Counts whole days left, rounded up, from today's midnight to the end date. An end
            // tomorrow at 10:00 gives 1.42 and so 2, an end at today's midnight gives 0, and a
            // past end gives a negative value.
            DaysDelta = (int)Math.Ceiling((avantageResponse.EndDate - DateTime.Now.Date).TotalDays);

            // A benefit counts as expiring soon only when fewer than 5 days remain and it has
            // already started. At 1 day or less, the expiry colour is red.
            if (DaysDelta < 5)
            {
                if (avantageResponse.StartDate <= DateTime.Now.Date)
                {
                    IsExpireSoon = true;
                    ValidityFontFamily = (string)Application.Current.Resources["SemiBoldFont"];
                    ValidityLabel = string.Format(Business.Resources.TextResources.Avantage_Commun_Expiration, avantageResponse.EndDate.ToFormattedShortDate());
                    ExpireTextColor = DaysDelta <= 1 ? Color.Red : (Color)Application.Current.Resources["TormeliaSecondaryColor"];
                }
            }

            // Reduction and article types share one illustration, keep the response title, and
            // return before the voucher handling.
            if (AvantageType == AvantageResponse.AvantageType.REDUCTION ||
                AvantageType == AvantageResponse.AvantageType.ARTICLE)
            {
                Image = "avantage_reduction_illustration";
                return;
            }

            // Vouchers replace the title with a fixed label and pick a bundled illustration by
            // origin; an origin not listed leaves Image null. Every other type uses the product
            // image URL.
            if (avantageResponse.Type == AvantageResponse.AvantageType.BON_ACHAT)
                switch (avantageResponse.BonAchatOrigine)
                {
                    case AvantageResponse.BonAchatType.WEKO:
                        AvantageLabel = "Bon d'achat Weko";
                        Image = "avantage_illustration_weko";
                        break;
                    case AvantageResponse.BonAchatType.GRATTAGE:
                        AvantageLabel = "Bon d'achat Grattage";
                        Image = "avantage_illustration_grattage";
                        break;
                    case AvantageResponse.BonAchatType.TOMBOLA:
                        AvantageLabel = "Bon d'achat Tombola";
                        Image = "avantage_illustration_tombola";
                        break;
                    case AvantageResponse.BonAchatType.UNDEFINED:
                        AvantageLabel = "Bon d'achat";
                        Image = "avantage_illustration_papier";
                        break;
                }
            else Image = avantageResponse.UrlImageProduit;
        }
        #endregion

        /// <summary>
        /// The id is passed as the "id" parameter before the detail page is pushed as a modal.
        /// </summary>
        private void ShowDetail()
        {
            var detailAvantagesViewModel = new DetailAvantagesViewModel();
            detailAvantagesViewModel.AddParameter("id", Id);
            navigationService.PushModal(detailAvantagesViewModel);
        }
    }
}
