/*
 * Wraps one gift card returned by the server for a list cell. It exposes balances, a validity or
 * expiry line, the card number formatted and hidden by default, and the text for the delete
 * prompt. The delete and fullscreen commands come from the list view model, and the cell passes
 * this item back to them.
 */
using Bill.Business.Models.CarteCadeau;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using System;
using Xamarin.Forms;

namespace Bill.ViewModels.CarteCadeau.Item
{
    public class CarteCadeauItemViewModel : ViewModelBase
    {
        private readonly decimal _soldeRestant;

        private readonly DateTime _dateValidite;

        public decimal SoldeOrigin { get; }

        public decimal SoldeRestant { get; }

        public string Barcode { get; }

        /// <summary>
        /// Recomputed from Barcode on each read.
        /// </summary>
        public string CardNumber => GetCardNumberFromBarCode(Barcode);

        public bool IsCardNumberVisible { get; set; }

        public Command<CarteCadeauItemViewModel> DeleteCarteCadeauCommand { get; }

        public Command<CarteCadeauItemViewModel> ShowCarteCadeauFullscreenCommand { get; }

        public string DateFormatted
        {
            get
            {
                string arg = _dateValidite.ToFormattedShortDate(true, false);
                if (!IsCardExpired)
                {
                    return string.Format(TextResources.CarteCadeau_Cellule_CarteValable, arg);
                }
                return string.Format(TextResources.CarteCadeau_Cellule_CarteExpire, _dateValidite.ToFormattedShortDate(true, false));
            }
        }

        /// <summary>
        /// A card counts as expired only from the day after its validity date.
        /// </summary>
        public bool IsCardExpired => DateTime.Now.Date > _dateValidite.Date;

        /// <summary>
        /// Validity needs a date strictly in the future and a positive balance, so on the validity
        /// date itself a card is neither expired nor valid.
        /// </summary>
        public bool IsCardValid => DateTime.Now.Date < _dateValidite.Date && _soldeRestant > 0m;

        public string FormatedCardNumber
        {
            get
            {
                // A null or empty card number gives an empty string.
                if (!(CardNumber?.Length > 0))
                {
                    return "";
                }
                // The number is grouped by a 13-digit pattern that keeps leading zeros. For
                // example 1234567890123 becomes "123 45 678 90 123".
                return long.Parse(CardNumber).ToString("000 00 000 00 000");
            }
        }

        public string DeleteTexte
        {
            get
            {
                // An expired card or one with a zero balance gets the alternate deletion text.
                if (!IsCardExpired && !(_soldeRestant == 0m))
                {
                    return TextResources.CarteCadeau_Suppression_Description;
                }
                return TextResources.CarteCadeau_Suppression_DescriptionExpire;
            }
        }

        public Command SwitchVisibilityCardNumberCommand => new Command(SwitchVisibilityCardNumber);

        public CarteCadeauItemViewModel(CarteCadeauItemResponse carteCadeauItemResponse, Command<CarteCadeauItemViewModel> deleteCarteCadeauCommand, Command<CarteCadeauItemViewModel> showCarteCadeauFullscreenCommand)
        {
            _dateValidite = carteCadeauItemResponse.DateValidite;
            _soldeRestant = carteCadeauItemResponse.SoldeRestant;
            IsCardNumberVisible = false;
            Barcode = carteCadeauItemResponse.Barcode;
            SoldeOrigin = carteCadeauItemResponse.SoldeOrigin;
            SoldeRestant = carteCadeauItemResponse.SoldeRestant;
            DeleteCarteCadeauCommand = deleteCarteCadeauCommand;
            ShowCarteCadeauFullscreenCommand = showCarteCadeauFullscreenCommand;
        }

        private void SwitchVisibilityCardNumber()
        {
            IsCardNumberVisible = !IsCardNumberVisible;
            // The notification is raised by hand because IsCardNumberVisible is an auto-property.
            OnPropertyChanged("IsCardNumberVisible");
        }

        public static string GetCardNumberFromBarCode(string barcode)
        {
            // A null barcode, or one of 13 characters or fewer, is returned unchanged.
            if (barcode == null || barcode.Length <= 13)
            {
                return barcode;
            }
            // Longer barcodes yield the 13 characters starting at index 5. For example, a
            // 20-character barcode gives characters 5 through 17.
            return barcode.Substring(5, 13);
        }
    }
}
