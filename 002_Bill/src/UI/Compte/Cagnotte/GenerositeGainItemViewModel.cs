/*
 * Builds one display row for a gain response: a two-decimal euro value, a label chosen from
 * IdValue, and a nested list of child rows made from DetailsGainList by this same constructor.
 * HaveDetailsGains is true only when that child list has entries.
 */
using Bill.Data;
using Bill.Models.Compte.Cagnotte;
using Bill.Services.Statistics;
using Bill.Utils.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Bill.UI.Compte.Cagnotte
{
    public class GenerositeGainItemViewModel : ViewModelBase
    {
        public string Label { get; }
        public string ValueFormatted { get; }

        public List<GenerositeGainItemViewModel> DetailsGainList { get; }
        public bool HaveDetailsGains { get; }

        public GenerositeGainItemViewModel(GenerositeGainResponse generositeGainResponse)
        {
            // Must be set before Label, because GetLabel's case 6 inserts ValueFormatted into its
            // text.
            ValueFormatted = generositeGainResponse.Value.ToGalmetroPriceString(2, "€", false);
            Label = GetLabel(generositeGainResponse);
            // A null DetailsGainList becomes an empty list, so the Any() check below never sees
            // null. Nesting goes as deep as the response does.
            DetailsGainList = generositeGainResponse.DetailsGainList?.Select(detailsGainResponse => new GenerositeGainItemViewModel(detailsGainResponse))
                .ToList() ?? new List<GenerositeGainItemViewModel>();
            HaveDetailsGains = DetailsGainList.Any();
        }

        string GetLabel(GenerositeGainResponse generositeGainResponse)
        {
            // Id 5 and any id not listed fall through to default and get an empty label.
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
                    // This case alone builds a formatted label, combining the value with the
                    // winning-route date as a short date without slashes.
                    return string.Format(TextResources.Compte_Generosite_ParcourGagnant, ValueFormatted, generositeGainResponse.DateParcoursGagnant.ToFormattedShortDate(addSlash: false));
                default:
                    return string.Empty;
            }
        }
    }
}
