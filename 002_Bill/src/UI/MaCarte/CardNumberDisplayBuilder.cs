/*
 * Fills a view model's three card-number fields from the app context's fidelity card number,
 * masking the last two parts unless the model asks to show it, or shows an error popup when no
 * number is stored.
 */
using System.Linq;
using Bill.Data;
using Bill.Utils.Helpers;

namespace Bill.UI.MaCarte
{
    internal class CardNumberDisplayBuilder
    {
        internal static void BuildCardNumbers(IWithCardNumberViewModel withCardNumberViewModel)
        {
            var carteFidelite = App.AppContext.FidelityCardNumber;
            if (!string.IsNullOrEmpty(carteFidelite))
            {
                // The number needs at least 13 characters or Substring throws; e.g.
                // "1234567890123" gives "1", "2 3 4 5 6 7" and "8 9 0 1 2 3", with the digits
                // joined by single spaces.
                withCardNumberViewModel.CardNumberPart1 = carteFidelite.Substring(0, 1);
                withCardNumberViewModel.CardNumberPart2 =
                    withCardNumberViewModel.IsShowingFidelityCardNumber
                        ? string.Join(' ', carteFidelite.Substring(1, 6).ToCharArray())
                        : StringHelper.GetSecuredString(6);
                var cardNumberPart3 = string.Join(' ', carteFidelite.Substring(7, 6).ToCharArray());
                // The masked form is still given the final digit of part three.
                withCardNumberViewModel.CardNumberPart3 =
                    withCardNumberViewModel.IsShowingFidelityCardNumber
                        ? cardNumberPart3
                        : StringHelper.GetSecuredStringAndExcludeLatestChar(5, cardNumberPart3.Last());
            }
            else
            {
                MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups,
                    TextResources.Compte_ErreurCarte_Description);
            }
        }

        internal interface IWithCardNumberViewModel
        {
            string CardNumberPart1 { get; set; }
            string CardNumberPart2 { get; set; }
            string CardNumberPart3 { get; set; }
            bool IsShowingFidelityCardNumber { get; }
        }
    }
}
