/*
 * Flattens either a category response or an offer response into the same read-only display shape:
 * name, id, color, image URL and icon URL, all copied once at construction.
 */
using Bill.Models.Marche;

namespace Bill.UI.Marche.Item
{
    public class MarcheCategorieItemViewModel
    {
        public string Name { get; }
        public int Id { get; }
        public string Color { get; }
        public string ImageUrl { get; }
        public string IconeUrl { get; }

        public MarcheCategorieItemViewModel(CategorieResponse categorieResponse)
        {
            Name = categorieResponse.CategorieName;
            Id = categorieResponse.CategorieId;
            Color = categorieResponse.CategorieColor;
            ImageUrl = categorieResponse.ImageUrl;
            IconeUrl = categorieResponse.IconeUrl;
        }

        /// <summary>
        /// When built from an offer, Id holds the offer's own Id, not a category id.
        /// </summary>
        public MarcheCategorieItemViewModel(OffreResponse offre)
        {
            Name = offre.CategoryName;
            Id = offre.Id;
            Color = offre.CategoryColor;
            ImageUrl = offre.ImageUrl;
            IconeUrl = offre.IconeUrl;
        }
    }
}
