using Bill.ViewModels.Marche.Item;
using Bill.Views.Marche.LaSelection.Cells;
using Xamarin.Forms;

namespace Bill.Views.Marche.LaSelection
{
    /// <summary>
    /// The market selection's rows: a category header for a MarcheCategorieItemViewModel, a
    /// product row for anything else (MarcheProductItemViewModel).
    /// </summary>
    public class MarcheSelectionDataTemplateSelector : DataTemplateSelector
    {
        private readonly DataTemplate _categoryTemplate = new DataTemplate(typeof(MarcheSelectionGroupHeaderCell));
        private readonly DataTemplate _productTemplate = new DataTemplate(typeof(MarcheSelectionCell));

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is MarcheCategorieItemViewModel ? _categoryTemplate : _productTemplate;
        }
    }
}
