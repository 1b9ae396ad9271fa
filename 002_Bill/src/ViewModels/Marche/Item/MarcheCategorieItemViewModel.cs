/*
 * Copies category display data (name, id, color, image and icon URLs) from either a
 * CategorieResponse or an OffreResponse.
 */
using Bill.Business.Models.Marche;
using Bill.Business.Resources;
using Bill.Business.Utils.Extensions;

namespace Bill.ViewModels.Marche.Item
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
        /// Id here is the offer's own Id rather than a category id, while Name and Color come from
        /// the offer's category fields.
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
