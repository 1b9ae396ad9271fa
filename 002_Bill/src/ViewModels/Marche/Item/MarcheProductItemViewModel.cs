/*
 * Builds one bindable product row from a ProduitResponse, with category color, name and icon taken
 * from its OffreResponse. The numeric TypePriceIndex becomes a price-unit suffix through a fixed
 * table. Product labels are wrapped as MarcheLabelItemViewModel items.
 */
using Bill.Business.Models.Marche;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Bill.ViewModels.Marche.Item
{
    public class MarcheProductItemViewModel
    {
        public int Id { get; }
        public string Title { get; }
        public string Subtitle{ get; }
        public string ProductImage { get; }
        public decimal Price { get; }
        public string StrikedPrice { get; }
        public string StickerUrl { get; }
        public string Currency { get; }
        public string SpecialOffer { get;  }
        public string TypePrice { get;  }
        public string PlaceOfOrigin { get; }
        public string Origin { get; }
        public string LegalTerms { get; }
        public string TermsForUse { get; } 
        public string HealthTerms { get; }
        public string CategoryColor { get; }
        public string CategoryName { get; }
        public string CategoryIcon{ get; }
        public DateTime ExpirationDate { get; }
        public List<MarcheLabelItemViewModel> Labels { get; }

        /// <summary>
        /// Indices 0 and 1 give an empty suffix, so no unit is shown; as an example, index 3 gives
        /// "/L".
        /// </summary>
        private readonly Dictionary<int, string> TypePriceDictionary = new Dictionary<int, string>
        {
            { 0, string.Empty},
            { 1, string.Empty},
            { 2, "/kg" },
            { 3, "/L" },
            { 4, "l'unité" },
            { 5, "la pièce" }
        };

        public MarcheProductItemViewModel(ProduitResponse produitResponse, OffreResponse offreResponse)
        {
            Id = produitResponse.Id;
            Title = produitResponse.TextLine1;
            Subtitle = produitResponse.TextLine2;
            ProductImage = produitResponse.ImgURL;
            Price = produitResponse.Price;
            Currency = produitResponse.Currency;
            SpecialOffer = produitResponse.SpecialOffer;
            // The indexer throws KeyNotFoundException for any TypePriceIndex outside 0 to 5.
            TypePrice = TypePriceDictionary[produitResponse.TypePriceIndex];
            PlaceOfOrigin = produitResponse.PlaceofOrigin;
            Origin = produitResponse.Origin;
            LegalTerms = produitResponse.LegalTerms;
            HealthTerms = produitResponse.HealthTerms;
            TermsForUse = produitResponse.TermsForUse;
            // StrikedPrice is copied as a string as-is, whereas Price keeps its decimal value.
            StrikedPrice = produitResponse.StrikedPrice;
            StickerUrl = produitResponse.DiscountImgURL;
            // Category fields come from the offer, not from the product response.
            CategoryColor = offreResponse.CategoryColor;
            CategoryName = offreResponse.CategoryName;
            CategoryIcon = offreResponse.IconeUrl;
            ExpirationDate = produitResponse.ExpirationDate;
            // Labels stays null, not empty, when the response has no Labels list.
            Labels = produitResponse.Labels?.Select(item => new MarcheLabelItemViewModel(item))?.ToList();
        }
    }
}
