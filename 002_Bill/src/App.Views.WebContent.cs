using Bill.Services;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// The web page shown as a modal (NavigationService.OpenWebUrlAsync, rules, recipes, QR codes).
        /// </summary>
        static partial void RegisterWebContentViews(ViewFactory viewFactory)
        {
            viewFactory.Register<ViewModels.WebContent.WebContentModalViewModel, Views.WebContent.WebContentPageModal>();
        }
    }
}
