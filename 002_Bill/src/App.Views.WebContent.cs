using Bill.Services;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// The web page shown as a modal (NavigationService.OpenWebUrlAsync, rules, recipes, QR codes),
        /// and the one pushed on the page stack (web games, catalogues).
        /// </summary>
        static partial void RegisterWebContentViews(ViewFactory viewFactory)
        {
            viewFactory.Register<ViewModels.WebContent.WebContentModalViewModel, Views.WebContent.WebContentPageModal>();
            viewFactory.Register<ViewModels.WebContent.WebContentViewModel, Views.WebContent.WebContentPage>();
        }
    }
}
