/*
 * Wraps one gift-card response for display in a list. The constructor copies the response values,
 * and expiry, validity, card-number and delete-text values are derived from them again on each
 * read. The item passes itself to two commands supplied by the caller. Only card-number visibility
 * changes after construction, through the toggle command, which raises the change notification
 * itself.
 */
using System;
using Xamarin.Forms;
using Bill.Data;
using Bill.Models.CarteCadeau;
using Bill.Utils.Extensions;
using Command = Xamarin.Forms.Command;

namespace Bill.UI.CarteCadeau.Item
{
    public class CarteCadeauItemViewModel : ViewModelBase
    {
        private readonly decimal _soldeRestant;
        private readonly DateTime _dateValidite;

        public decimal SoldeOrigin { get; }
        public decimal SoldeRestant { get; }
        public string Barcode { get; }
        public string CardNumber => GetCardNumberFromBarCode(Barcode);
        public bool IsCardNumberVisible { get; set; }
        public Xamarin.Forms.Command<CarteCadeauItemViewModel> DeleteCarteCadeauCommand { get; }
        public Xamarin.Forms.Command<CarteCadeauItemViewModel> ShowCarteCadeauFullscreenCommand { get; }

        public string DateFormatted => string.Format(IsCardExpired ? TextResources.CarteCadeau_Cellule_CarteExpire : TextResources.CarteCadeau_Cellule_CarteValable, _dateValidite.ToFormattedShortDate(true, false));

        /// <summary>
        /// A card is expired only on days strictly after its validity date. On that date itself it
        /// is neither expired nor valid, because IsCardValid also uses a strict comparison.
        /// </summary>
        public bool IsCardExpired => DateTime.Now.Date > _dateValidite.Date;

        public bool IsCardValid => DateTime.Now.Date < _dateValidite.Date && _soldeRestant > 0;

        /// <summary>
        /// This expects CardNumber to be all digits, because long.Parse throws otherwise. The
        /// pattern holds 13 digits, so "1234567890123" becomes "123 45 678 90 123". Shorter numbers
        /// gain leading zeros.
        /// </summary>
        public string FormatedCardNumber =>
            CardNumber?.Length > 0 ? long.Parse(CardNumber).ToString("000 00 000 00 000") : "";

        public string DeleteTexte => !IsCardExpired && _soldeRestant != 0 ? TextResources.CarteCadeau_Suppression_Description : TextResources.CarteCadeau_Suppression_DescriptionExpire;

        /// <summary>
        /// Each read builds a new Command instance.
        /// </summary>
        public Command SwitchVisibilityCardNumberCommand => new Command(SwitchVisibilityCardNumber);

        public CarteCadeauItemViewModel(CarteCadeauItemResponse carteCadeauItemResponse,
            Xamarin.Forms.Command<CarteCadeauItemViewModel> deleteCarteCadeauCommand,
            Xamarin.Forms.Command<CarteCadeauItemViewModel> showCarteCadeauFullscreenCommand)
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
            OnPropertyChanged(nameof(IsCardNumberVisible));
        }

        public static string GetCardNumberFromBarCode(string barcode)
        {
            // For barcodes of 18 or more characters, this skips the first 5 and keeps the next 13,
            // so a 20-character barcode also loses its last 2. Shorter barcodes and null are
            // returned unchanged.
            return barcode?.Length >= 18 ? barcode.Substring(5, 13) : barcode;
        }
    }
}
