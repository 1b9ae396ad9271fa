/*
 * Wraps one service category for display in a list, copying its values once into read-only
 * properties. When its command runs, it hands itself back to the owning page through the callback
 * given at construction.
 */
using System;
using Bill.Business.Models.PriseRendezVous.PrestationsCategories;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.ViewModels.PriseRendezVous.CategoriesPrestations
{
    public class PrestationCategoriesItemViewModel
    {
        readonly Action<PrestationCategoriesItemViewModel> _selectCategory;
        public PrestationCategoriesItemViewModel(
            PrestationCategorie categoriePrestation,
            string conceptId,
            Action<PrestationCategoriesItemViewModel> selectCategory)
        {
            this.Id = categoriePrestation.Id;
            this.Title = categoriePrestation.Title;
            this.ExternId = categoriePrestation.ExternId;
            this.IconType = categoriePrestation.IconType; 
            this.ConceptId = conceptId;

            _selectCategory = selectCategory;
        }

        public string Id { get; }
        public string Title { get; }
        public string ExternId { get; }
        public string IconType { get; }
        public string ConceptId { get; }
        /// <summary>
        /// Recomputed from IconType on every read, with the second argument fixed to true.
        /// </summary>
        public string IconResourceUrl => PrestationIconUtils.IconTypeToResourceUrl(this.IconType, true);

        /// <summary>
        /// Each read builds a new Command whose action runs SelectCategory.
        /// </summary>
        public Command SelectCategoryCommand => new Command(SelectCategory);

        void SelectCategory()
        {
            _selectCategory(this);
        }
    }
}
