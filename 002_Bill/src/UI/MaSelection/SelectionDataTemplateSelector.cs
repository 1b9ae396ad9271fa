/*
 * Chooses the list cell for each sub-group item by its runtime type: SousGroupPhare gets
 * ArticlePhareCell, SousGroupSingle gets ArticleCell, and anything else gets ListArticleCell. Each
 * template is built lazily on first use and then reused by this selector instance.
 */
using Bill.Models.MaSelection;
using Bill.UI.MaSelection.Cells;
using Xamarin.Forms;

namespace Bill.UI.MaSelection
{
    public class SelectionDataTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _articlePhareTemplate;

        private DataTemplate ArticlePhareTemplate
        {
            get
            {
                return _articlePhareTemplate ??
                       (_articlePhareTemplate = new DataTemplate(typeof(ArticlePhareCell)));
            }
        }

        private DataTemplate _articleTemplate;

        private DataTemplate ArticleTemplate
        {
            get { return _articleTemplate ?? (_articleTemplate = new DataTemplate(typeof(ArticleCell))); }
        }

        private DataTemplate _articleMultipleTemplate;

        private DataTemplate ArticleMultipleTemplate
        {
            get
            {
                return _articleMultipleTemplate ??
                       (_articleMultipleTemplate = new DataTemplate(typeof(ListArticleCell)));
            }
        }

        /// <summary>
        /// SousGroupPhare is tested first; any item matching neither type, SousGroupMultiple
        /// included, falls through to the multiple-article template.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is SousGroupPhare ? 
                    ArticlePhareTemplate : 
                        item is SousGroupSingle ? 
                            ArticleTemplate : 
                                ArticleMultipleTemplate;
        }
    }
}
