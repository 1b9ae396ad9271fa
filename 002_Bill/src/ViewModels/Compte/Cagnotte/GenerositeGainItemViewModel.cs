/*
 * Turns one gain from the server into a labelled row with a euro-formatted value. It builds child
 * rows recursively from the gain's detail list. The label comes from IdValue, and one case embeds
 * the formatted value and a date.
 */
using Bill.Business.Models.Compte.Cagnotte;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Bill.ViewModels.Compte.Cagnotte
{
    public class GenerositeGainItemViewModel : ViewModelBase
    {
        public string Label { get; }

        public string ValueFormatted { get; }

        public List<GenerositeGainItemViewModel> DetailsGainList { get; }

        public bool HaveDetailsGains { get; }

        public GenerositeGainItemViewModel(GenerositeGainResponse generositeGainResponse)
        {
            ValueFormatted = generositeGainResponse.Value.ToGalmetroPriceString(2, "€", false);

            // Must follow ValueFormatted, because case 6 of GetLabel inserts that value into the
            // label.
            Label = GetLabel(generositeGainResponse);

            // Each detail is built with this same constructor, so nesting can go to any depth. A
            // null detail list gives an empty list and HaveDetailsGains is false.
            DetailsGainList = generositeGainResponse.DetailsGainList?.Select(detailsGainResponse => new GenerositeGainItemViewModel(detailsGainResponse)).ToList() ?? new List<GenerositeGainItemViewModel>();

            HaveDetailsGains = DetailsGainList.Any();
        }

        private string GetLabel(GenerositeGainResponse generositeGainResponse)
        {
            // Ids 0 to 4 and 6 map to text resources. Id 5 and any other value give an empty
            // label.
            switch (generositeGainResponse.IdValue)
            {
                case 0:
                    return TextResources.Compte_Generosite_Total;
                case 1:
                    return TextResources.Compte_Generosite_BonAchat;
                case 2:
                    return TextResources.Compte_Generosite_BRI;
                case 3:
                    return TextResources.Compte_Generosite_BonReduction;
                case 4:
                    return TextResources.Compte_Generosite_TEL;
                case 6:
                    return string.Format(TextResources.Compte_Generosite_ParcourGagnant, ValueFormatted, generositeGainResponse.DateParcoursGagnant.ToFormattedShortDate());
            }
            return string.Empty;
        }
    }
}
