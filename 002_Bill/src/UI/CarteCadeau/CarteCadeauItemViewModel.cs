/*
 * Wraps one gift-card response for display. The constructor keeps the validity date and remaining
 * balance and pre-formats both balances. The other properties recompute their text and colors from
 * the current time on every read. A card counts as active while now is at or before its validity
 * date and its balance is non-zero; active cards get the highlight colors and the normal delete
 * text, and other cards get the disabled color and the expired text. The card number is a slice of
 * the barcode, shown masked until the visibility command toggles it.
 */
using System;
using System.Linq;

using Bill.Data;
using Bill.Models.CarteCadeau;
using Bill.Utils.Extensions;
using Xamarin.Forms;

namespace Bill.UI.CarteCadeau
{
    public class CarteCadeauItemViewModel : ViewModelBase
    {
        #region Private variables

        private decimal _soldeRestant;
        private DateTime _dateValidite;

        #endregion


        #region Public properties


        public string Barcode { get; }

        /// <summary>
        /// Setting this directly raises no notification; SwitchVisibility is the path that also
        /// refreshes the number and button text.
        /// </summary>
        public bool IsCardNumberVisible { get; set; }

        public string SoldeOriginFormatted { get; }

        public string SoldeRestantFormatted { get; }

        /// <summary>
        /// Takes 13 characters starting at index 5, so Substring throws for barcodes shorter than
        /// 18 characters.
        /// </summary>
        public string CardNumber => Barcode.Substring(5, 13);

        public string DateFormatted
        {
            get
            {
                var date = _dateValidite.ToFormattedShortDate(true);

                return DateTime.Now <= _dateValidite
                    ? string.Format(TextResources.CarteCadeau_Cellule_CarteValable, date) 
                    : string.Format(TextResources.CarteCadeau_Cellule_CarteExpire, date);
            }
        }

        public Color PrimaryColor
        {
            get
            {
                if (DateTime.Now <= _dateValidite && _soldeRestant != decimal.Zero)
                    return Color.FromHex("#20E2DA");

                return (Color)Xamarin.Forms.Application.Current.Resources["TormeliaDisabledColor"];
            }
        }

        public Color SecondaryColor
        {
            get
            {
                if (DateTime.Now <= _dateValidite && _soldeRestant != decimal.Zero)
                    return (Color)Xamarin.Forms.Application.Current.Resources["TormeliaPrimaryColor"];

                return (Color)Xamarin.Forms.Application.Current.Resources["TormeliaDisabledColor"];
            }
        }

        public string FormatedCardNumber
        {
            get
            {
                if (!IsCardNumberVisible)
                    return string.Join(" ", new string('*', CardNumber.Length).ToCharArray());
                else
                    return long.Parse(CardNumber).ToString("000 00 000 00 000");
            }
        }

        public string ShowOrHideNumberText
        {
            get
            {
                return IsCardNumberVisible ? TextResources.CarteCadeau_Cellule_MasquerrNumero : TextResources.CarteCadeau_Cellule_AfficherNumero;
            }
        }

        /// <summary>
        /// Unlike the other checks, this uses strict comparisons, so a card at exactly its validity
        /// instant, or with a negative balance, is not shown full screen.
        /// </summary>
        public bool IsFullScreenVisible => (DateTime.Now < _dateValidite) && _soldeRestant > decimal.Zero;

        public string DeleteTexte
        {
            get
            {
                if (DateTime.Now <= _dateValidite && _soldeRestant != decimal.Zero)
                    return TextResources.CarteCadeau_Suppression_Description;

                return TextResources.CarteCadeau_Suppression_DescriptionExpire;
            }
        }

        #endregion


        #region Constructor and destructor

        public CarteCadeauItemViewModel(CarteCadeauItemResponse carteCadeauItemResponse)
        {
            // Only the date and the raw balance are stored, because the status-dependent
            // properties re-evaluate them against the clock on every read.
            _dateValidite = carteCadeauItemResponse.DateValidite;
            _soldeRestant = carteCadeauItemResponse.SoldeRestant;

            Barcode = carteCadeauItemResponse.Barcode;
            SoldeOriginFormatted = carteCadeauItemResponse.SoldeOrigin.ToGalmetroPriceString();
            SoldeRestantFormatted = carteCadeauItemResponse.SoldeRestant.ToGalmetroPriceString();
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Returns a new Command on each read, each bound to SwitchVisibility.
        /// </summary>
        public Command SwitchVisibilityCommand => new Command(SwitchVisibility);

        #endregion

        #region Private methods

        private void SwitchVisibility()
        {
            IsCardNumberVisible = !IsCardNumberVisible;

            // These two notifications are what make bindings re-read the number and the button
            // label after the flag flips.
            OnPropertyChanged(nameof(FormatedCardNumber));
            OnPropertyChanged(nameof(ShowOrHideNumberText));
        }

        #endregion
    }
}
