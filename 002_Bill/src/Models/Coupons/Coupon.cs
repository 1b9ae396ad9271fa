/*
 * Coupon of the voucher list, filled by Newtonsoft.Json from the server's upper-case field names.
 * The card, memo, validity and remaining-days properties raise PropertyChanged from their setters,
 * so a coupon already on screen updates when one of these is changed; they also notify the
 * computed flags that read them. The other properties do not notify, so bound views see their
 * values only as they were when bound. For store exclusives (BR), the title is split into up to
 * three display lines by TitleLine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Bill.Models.Coupons
{
    /// <summary>
    /// A coupon of "my vouchers" (Bons/Recuperer, DATA.BONS): store exclusives (BR) added with their Ixnelia offer,
    /// Fenmelin coupons for the internet or the till. Written from its callers (list cells, detail, manager); the
    /// field names are the stand-in server's, the model being absent from the code.
    /// </summary>
    public class Coupon : INotifyPropertyChanged
    {
        private bool _addedToMemo;
        private string _validationText;
        private string _couponLastRemainingDaysText;
        private bool _isCouponOnCard;

        /// <summary>
        /// The converter on the enum type makes Json.NET read and write TYPE by member name ("BR",
        /// "FENMELIN_INTERNET", "FENMELIN_CAISSE") wherever this enum appears.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CouponType
        {
            BR,
            FENMELIN_INTERNET,
            FENMELIN_CAISSE
        }

        [JsonProperty("ID_BON")]
        public string CouponId { get; set; }

        [JsonProperty("ID_OFFRE_IXNELIA")]
        public string IxneliaOffreId { get; set; }

        [JsonProperty("TYPE")]
        public CouponType Type { get; set; }

        [JsonProperty("TITRE")]
        public string TitleText { get; set; }

        [JsonProperty("REDUCTION")]
        public string Discount { get; set; }

        [JsonProperty("DESCRIPTION")]
        public string Condition { get; set; }

        [JsonProperty("URL_PHOTO")]
        public string PhotoUrl { get; set; }

        [JsonProperty("URL_STICKER")]
        public string UrlSticker { get; set; }

        [JsonProperty("PRIX_ORIGINE")]
        public string OriginPrice { get; set; }

        /// <summary>
        /// Null when the server sends no price, so views must handle a missing value.
        /// </summary>
        [JsonProperty("PRIX_APRES_REDUCTION")]
        public decimal? AfterReductionPrice { get; set; }

        /// <summary>Coupon for a whole range (no single price to show).</summary>
        [JsonProperty("EST_TEL")]
        public bool IsTEL { get; set; }

        [JsonProperty("EAN")]
        public string EanToShow { get; set; }

        /// <summary>
        /// Starts empty, but an explicit JSON null replaces it with null; the readers below
        /// therefore use ?. on Eans.
        /// </summary>
        [JsonProperty("EANS")]
        public List<string> Eans { get; set; } = new List<string>();

        [JsonProperty("DATE_DEBUT")]
        public DateTime BeginDate { get; set; }

        [JsonProperty("DATE_FIN_ACTIVATION")]
        public DateTime ActivationEndDate { get; set; }

        /// <summary>Validity text of a store exclusive, as the server words it.</summary>
        [JsonProperty("TEXTE_VALIDITE_MAGASIN")]
        public string CouponMagasinValidationText { get; set; }

        [JsonProperty("SUR_CARTE")]
        public bool IsCouponOnCard
        {
            get => _isCouponOnCard;
            // Notifies on every set, even with an equal value. Any new property computed from
            // IsCouponOnCard must be added to this list, or its bindings will keep the old value.
            set
            {
                _isCouponOnCard = value;
                OnPropertyChanged(nameof(IsCouponOnCard));
                OnPropertyChanged(nameof(IsCouponOnCardAndCanBeCheck));
                OnPropertyChanged(nameof(IsCouponOnCardAndGotEan));
                OnPropertyChanged(nameof(IsCouponOnCardAndNoEan));
            }
        }

        [JsonProperty("AJOUTE_MEMO")]
        public bool AddedToMemo
        {
            get => _addedToMemo;
            set { _addedToMemo = value; OnPropertyChanged(nameof(AddedToMemo)); }
        }

        [JsonProperty("TEXTE_VALIDITE")]
        public string ValidationText
        {
            get => _validationText;
            set { _validationText = value; OnPropertyChanged(nameof(ValidationText)); }
        }

        [JsonProperty("TEXTE_JOURS_RESTANTS")]
        public string CouponLastRemainingDaysText
        {
            get => _couponLastRemainingDaysText;
            set
            {
                _couponLastRemainingDaysText = value;
                OnPropertyChanged(nameof(CouponLastRemainingDaysText));
                // NumberOfDayRemainingForActivationOrValidity only returns this text, so it is
                // notified here along with it.
                OnPropertyChanged(nameof(NumberOfDayRemainingForActivationOrValidity));
            }
        }

        [JsonIgnore]
        public string NumberOfDayRemainingForActivationOrValidity => CouponLastRemainingDaysText;

        /// <summary>
        /// With Eans null, the lifted comparison null &gt; 1 is false, as it is for zero or one
        /// EAN.
        /// </summary>
        [JsonIgnore]
        public bool HasMultipleEan => Eans?.Count > 1;

        /// <summary>A coupon on the card can be checked at the till by scanning a product it covers.</summary>
        [JsonIgnore]
        public bool IsCouponOnCardAndCanBeCheck => IsCouponOnCard && Eans?.Any() == true;

        [JsonIgnore]
        public bool IsCouponOnCardAndGotEan => IsCouponOnCard && !string.IsNullOrEmpty(EanToShow);

        [JsonIgnore]
        public bool IsCouponOnCardAndNoEan => IsCouponOnCard && string.IsNullOrEmpty(EanToShow);

        /// <summary>Store exclusives show their title over up to three lines; the others one title.</summary>
        [JsonIgnore]
        public bool DisplaySimpleTitle => Type != CouponType.BR;

        [JsonIgnore]
        public string MagasinTitleTextLine1 => TitleLine(0);

        [JsonIgnore]
        public string MagasinTitleTextLine2 => TitleLine(1);

        [JsonIgnore]
        public string MagasinTitleTextLine3 => TitleLine(2);

        [JsonIgnore]
        public bool IsIxneliaLineOneNotEmpty => !string.IsNullOrEmpty(MagasinTitleTextLine1);

        [JsonIgnore]
        public bool IsIxneliaLineTwoNotEmpty => !string.IsNullOrEmpty(MagasinTitleTextLine2);

        [JsonIgnore]
        public bool IsIxneliaLineThreeNotEmpty => !string.IsNullOrEmpty(MagasinTitleTextLine3);

        private string TitleLine(int index)
        {
            // Example for a BR coupon with TitleText "Offre\n -20% \nsur tout": index 0 gives
            // "Offre", 1 gives "-20%", 2 gives "sur tout", and a higher index gives null. Trim
            // also removes the '\r' of "\r\n" line endings. Lines after the third are never shown.
            if (Type != CouponType.BR || string.IsNullOrEmpty(TitleText))
                return null;

            var lines = TitleText.Split('\n');
            return index < lines.Length ? lines[index].Trim() : null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged is null until a view subscribes, hence the ?. call.
        /// </summary>
        private void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
