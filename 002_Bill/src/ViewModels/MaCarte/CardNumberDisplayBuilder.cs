/*
 * Splits the account's fidelity card number into three display parts on any view model that
 * implements the nested interface. The middle and end parts are masked when the number is not
 * being shown. A missing number shows an error message instead and leaves the parts unchanged.
 */
using Bill.Business.Utils.Helpers;
using Bill.Utils.Helpers;
using System.Linq;

namespace Bill.ViewModels.MaCarte
{
    internal class CardNumberDisplayBuilder
    {
        internal interface IWithCardNumberViewModel
        {
            string CardNumberPart1 { get; set; }

            string CardNumberPart2 { get; set; }

            string CardNumberPart3 { get; set; }

            bool IsShowingFidelityCardNumber { get; }
        }

        internal static void BuildCardNumbers(IWithCardNumberViewModel withCardNumberViewModel)
        {
            var fidelityCardNumber = AppContext.Context.FidelityCardNumber;

            if (!string.IsNullOrEmpty(fidelityCardNumber))
            {
                // Needs at least 13 characters: part 1 is character 0, part 2 is characters 1 to
                // 6, and part 3 is characters 7 to 12. So "1234567890123" gives "1", "2 3 4 5 6 7"
                // and "8 9 0 1 2 3". A shorter number makes Substring throw.
                withCardNumberViewModel.CardNumberPart1 = fidelityCardNumber.Substring(0, 1);
                withCardNumberViewModel.CardNumberPart2 = withCardNumberViewModel.IsShowingFidelityCardNumber ? string.Join(' ', fidelityCardNumber.Substring(1, 6).ToCharArray()) : StringHelper.GetSecuredString(6);

                var cardNumberPart3 = string.Join(' ', fidelityCardNumber.Substring(7, 6).ToCharArray());
                // When hidden, the masked value is built from a count of 5 plus the last character
                // of the spaced part 3, which is '3' in the example above.
                withCardNumberViewModel.CardNumberPart3 = withCardNumberViewModel.IsShowingFidelityCardNumber ? cardNumberPart3 : StringHelper.GetSecuredStringAndExcludeLatestChar(5, cardNumberPart3.Last());
            }
            else
            {
                MessageHelper.DisplayError(Business.Resources.TextResources.Commun_PopUp_Oups, Business.Resources.TextResources.Compte_ErreurCarte_Description);
            }
        }
    }
}
