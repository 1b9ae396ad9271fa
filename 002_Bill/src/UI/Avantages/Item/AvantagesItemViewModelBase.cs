/*
 * Builds the display state for one advantage list item from an AvantageResponse. The constructor
 * copies the identity fields, decides whether the advantage expires soon and styles its validity
 * text, then picks the illustration and label by advantage type. Derived classes can change the
 * validity text, colour and font through protected setters and can use the stored loader callback.
 * ShowDetailCommand opens the detail view model as a modal page for this item's id.
 */
using System;
using Xamarin.Forms;
using Bill.Utils;
using Bill.Data;
using Bill.Services;
using Bill.UI.Avantages.Detail;
using Bill.Utils.Extensions;
using Bill.Models.Avantages;
using Bill.Resources.Fonts;

namespace Bill.UI.Avantages.Item
{
    public abstract class AvantagesItemViewModelBase
    {
        #region Commands

        /// <summary>
        /// Each read of this property builds a new Command that wraps ShowDetail.
        /// </summary>
        public Command ShowDetailCommand { get { return new Command(ShowDetail); } }
        #endregion

        #region Attributes

        public Color ExpireTextColor { get; protected set; } = Color.Black;
        /// <summary>
        /// Read from the application resources when the object is built, so Application.Current
        /// must already be set.
        /// </summary>
        public string ValidityFontFamily { get; protected set; } = (string)Application.Current.Resources["RegularFont"];
        protected readonly NavigationService navigationService;

        protected AvantageResponse.AvantageType AvantageType { get; set; }
        protected int DaysDelta { get; set; }

        #endregion

        #region Binding properties
        public string Id { get; }
        public string Image {get;}
        public bool IsNew {get;}
        public string UrlSticker { get; }
        public string ValidityLabel { get; protected set;}
        public string AvantageLabel { get; }
        public bool IsExpireSoon { get; }
        protected Action<bool> SetLoader { get; }
        #endregion

        public AvantagesItemViewModelBase(AvantageResponse avantageResponse, bool isNew, Action<bool> setLoader)
        {
            navigationService = DependencyService.Get<NavigationService>();

            AvantageType = avantageResponse.Type;
            Id = avantageResponse.Id;
            IsNew = isNew;
            UrlSticker = avantageResponse.UrlSticker;
            AvantageLabel = avantageResponse.Title;
            SetLoader = setLoader;

            // Whole days from today's midnight to EndDate, rounded up. For example, an EndDate
            // three days ahead at 18:00 gives 3.75, which becomes 4, so it counts as expiring
            // soon.
            DaysDelta = (int)Math.Ceiling((avantageResponse.EndDate - DateTime.Now.Date).TotalDays);
            if (DaysDelta < 5)
            {
                // Advantages that have not started yet are never flagged, even if they end soon.
                if (avantageResponse.StartDate <= DateTime.Now.Date)
                {
                    IsExpireSoon = true;
                    ValidityFontFamily = (string)Application.Current.Resources["SemiBoldFont"];
                    ValidityLabel = string.Format(TextResources.Avantage_Commun_Expiration, avantageResponse.EndDate.ToFormattedShortDate(true, true));
                    // Red when the advantage ends today, tomorrow or is already past (delta 1 or
                    // less); otherwise the app's secondary colour.
                    ExpireTextColor = (DaysDelta <= 1) ? Color.Red : (Color)Application.Current.Resources["TormeliaSecondaryColor"];
                }
            }

            if (AvantageType == AvantageResponse.AvantageType.ComCaisse || AvantageType == AvantageResponse.AvantageType.ComCaisseSansCoupon)
            {
                Image = "avantage_reduction_illustration";
            }
            else if (avantageResponse.Type == AvantageResponse.AvantageType.Achat)
            {
                // Any origin not listed keeps the response title and leaves Image unset.
                switch (avantageResponse.BonAchatOrigine)
                {
                    case AvantageResponse.BonAchatType.Weko:
                        AvantageLabel = "Bon d'achat Weko";
                        Image = "avantage_illustration_weko";
                        break;
                    case AvantageResponse.BonAchatType.Grattage:
                        AvantageLabel = "Bon d'achat Grattage";
                        Image = "avantage_illustration_grattage";
                        break;
                    case AvantageResponse.BonAchatType.Tombola:
                        AvantageLabel = "Bon d'achat Tombola";
                        Image = "avantage_illustration_tombola";
                        break;
                    case AvantageResponse.BonAchatType.Default:
                        AvantageLabel = "Bon d'achat";
                        Image = "avantage_illustration_papier";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Every other type shows the product image taken from the response.
                Image = avantageResponse.UrlImageProduit;
            }
        }

        #region Private methods

        private void ShowDetail()
        {
            DetailAvantagesViewModel vm = new DetailAvantagesViewModel();
            // The detail view model gets this item's id under the "id" parameter.
            vm.AddParameter("id", Id);
            navigationService.PushModal(vm, true);
        }
        #endregion
    }
}
