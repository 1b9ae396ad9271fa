/*
 * Builds a read-only display model for one product. Most fields are copied from the product
 * response, while the category color, name and icon come from the offer response passed with it.
 * The numeric price type is turned into a unit suffix, and each label is wrapped in a label view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bill.Models.Marche;

namespace Bill.UI.Marche.Item
{
    public class MarcheProductItemViewModel
    {
        public int Id { get; }
        public string Title { get; }
        public string Subtitle { get; }
        public string ProductImage { get; }
        public decimal Price { get; }
        public string StrikedPrice { get; }
        public string StickerUrl { get; }
        public string Currency { get; }
        public string SpecialOffer { get; }
        public string TypePrice { get; }
        public string PlaceOfOrigin { get; }
        public string Origin { get; }
        public string LegalTerms { get; }
        public string TermsForUse { get; }
        public string HealthTerms { get; }
        public string CategoryColor { get; }
        public string CategoryName { get; }
        public string CategoryIcon { get; }
        public DateTime ExpirationDate { get; }
        public List<MarcheLabelItemViewModel> Labels { get; }

        /// <summary>
        /// Maps the price type index to the text shown after the price; indexes 0 and 1 both show
        /// nothing.
        /// </summary>
        private readonly Dictionary<int, string> TypePriceDictionary = new Dictionary<int, string> { { 0, string.Empty },
                                                                                                      { 1, string.Empty },
                                                                                                      { 2, "/kg" },
                                                                                                      { 3, "/L" },
                                                                                                      { 4, "l'unité" },
                                                                                                      { 5, "la pièce" },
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
            // An index with no key in the map, such as 6 or -1, makes the dictionary indexer throw
            // KeyNotFoundException, so the constructor fails; index 3 gives "/L".
            TypePrice = TypePriceDictionary[produitResponse.TypePriceIndex];
            PlaceOfOrigin = produitResponse.PlaceofOrigin;
            Origin = produitResponse.Origin;
            LegalTerms = produitResponse.LegalTerms;
            HealthTerms = produitResponse.HealthTerms;
            TermsForUse = produitResponse.TermsForUse;
            StrikedPrice = produitResponse.StrikedPrice;
            StickerUrl = produitResponse.DiscountImgURL;
            // The category fields come from the offer, so every product built with the same offer
            // shares them; CategoryIcon takes the offer's IconeUrl.
            CategoryColor = offreResponse.CategoryColor;
            CategoryName = offreResponse.CategoryName;
            CategoryIcon = offreResponse.IconeUrl;
            ExpirationDate = produitResponse.ExpirationDate;
            // Labels stays null, not an empty list, when the response has no label list; otherwise
            // it keeps the response's order.
            Labels = produitResponse.Labels?.Select(item => new MarcheLabelItemViewModel(item)).ToList();
        }
    }
}
