using System;
using Bill.Business.Models.Avantages;
using Bill.Business.Resources;
using Bill.Utils.Extensions;
using Newtonsoft.Json;

namespace Bill.Models.BonAchat
{
    /// <summary>
    /// A purchase voucher (BonsAchat/RecupererTousLesBonsAchat, DATA.BONS_ACHAT), won at a game or given by the store.
    /// Written from its callers (UI/BonAchat lists, cells and detail); the field names are the stand-in server's, the
    /// model being absent from the code. The description, discount and condition labels are set by the view model.
    /// </summary>
    public class Voucher
    {
        [JsonProperty("ID_BON")]
        public string CouponId { get; set; }

        /// <summary>First line of the voucher's cell, as the server words it.</summary>
        [JsonProperty("LIBELLE")]
        public string OriginTextForCell { get; set; }

        [JsonProperty("MONTANT")]
        public string DiscountText { get; set; }

        /// <summary>Where the voucher was won ("Bon d'achat offert par {0}").</summary>
        [JsonProperty("ORIGINE")]
        public AvantageResponse.BonAchatType VoucherOrigin { get; set; }

        [JsonProperty("CODE_BARRE")]
        public string VoucherBarCode { get; set; }

        /// <summary>The number printed under the barcode.</summary>
        [JsonProperty("EAN")]
        public string VoucherBarCodeLabel { get; set; }

        [JsonProperty("DATE_DEBUT")]
        public DateTime VoucherBeginDate { get; set; }

        [JsonProperty("DATE_FIN")]
        public DateTime ActivationEndDate { get; set; }

        /// <summary>False for a voucher not usable yet: listed greyed and not opened.</summary>
        [JsonProperty("ACCESSIBLE")]
        public bool VoucherIsAccessible { get; set; }

        /// <summary>The game's image for a voucher won at a game (the ones JeuAccess names), none otherwise.</summary>
        [JsonIgnore]
        public string Logo
        {
            get
            {
                switch (VoucherOrigin)
                {
                    case AvantageResponse.BonAchatType.Weko:
                        return "jeux_general_weko";
                    case AvantageResponse.BonAchatType.Tombola:
                        return "jeux_general_tombola";
                    case AvantageResponse.BonAchatType.Grattage:
                        return "jeux_general_grattage";
                    default:
                        return null;
                }
            }
        }

        /// <summary>"Valable du … au …".</summary>
        [JsonIgnore]
        public string VoucherValidityLabel => string.Format(TextResources.Avantage_Detail_Date, VoucherBeginDate.ToFormattedAbstractDate(), ActivationEndDate.ToFormattedAbstractDate());

        /// <summary>"Expire le …".</summary>
        [JsonIgnore]
        public string VoucherValidityDateLabel => string.Format(TextResources.Avantage_Commun_Expiration, ActivationEndDate.ToFormattedAbstractDate());

        /// <summary>Under the title in the list of all vouchers.</summary>
        [JsonIgnore]
        public string VoucherAvailabilityInfo => VoucherValidityLabel;

        /// <summary>The first cell of the list sits further from the edge.</summary>
        [JsonIgnore]
        public bool IsFirstItem { get; set; }

        [JsonIgnore]
        public string VoucherDescriptionLabel { get; set; }

        [JsonIgnore]
        public string VoucherDiscountLabel { get; set; }

        [JsonIgnore]
        public string VoucherDescriptionAndDiscountLabel { get; set; }

        /// <summary>The conditions template of the list filled for this voucher, then its first three lines.</summary>
        [JsonIgnore]
        public string VoucherConditionsAllLabel { get; set; }

        [JsonIgnore]
        public string VoucherConditionsPartOneLabel { get; set; }

        [JsonIgnore]
        public string VoucherConditionsPartTwoLabel { get; set; }

        [JsonIgnore]
        public string VoucherConditionsPartThreeLabel { get; set; }
    }
}
