/*
 * Chooses a cell layout per list item: SousGroupPhare items get an ArticlePhareCell, and any other
 * item, null included, gets an ArticleCell. Each template is built lazily on first use, then
 * reused.
 */
using Bill.Business.Models.MaSelection;
using Bill.Views.MaSelection.Cells;
using Xamarin.Forms;

namespace Bill.Views.MaSelection
{
    public class SelectionDataTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _articlePhareTemplate;
        private DataTemplate ArticlePhareTemplate
        {
            get
            {
                // Built once per selector, so every call returns the same instance; Xamarin.Forms
                // on Android limits how many distinct templates a list may use.
                if (_articlePhareTemplate == null)
                {
                    _articlePhareTemplate = new DataTemplate(typeof(ArticlePhareCell));
                }
                return _articlePhareTemplate;
            }
        }

        private  DataTemplate _articleTemplate;
        private DataTemplate ArticleTemplate
        {
            get
            {
                if (_articleTemplate == null)
                {
                    _articleTemplate = new DataTemplate(typeof(ArticleCell));
                }
                return _articleTemplate;
            }
        }   

        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The type test also matches subclasses of SousGroupPhare.
            if(item is SousGroupPhare){
                return ArticlePhareTemplate;
            }
            return ArticleTemplate;
        }
    }
}
