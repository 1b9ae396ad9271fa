/*
 * Registers the queue list and its detail view. The list gets CardStatus.All and no tab, and its
 * link comes from FilesAttenteViewModel.RootLink rather than from Tabs; the detail uses the
 * defaults.
 */
using Bill.Services;
using Bill.UI.TabControl;

namespace Bill
{
    public partial class App
    {
        /// <summary>
        /// Queue tickets.
        /// </summary>
        static partial void RegisterQueueViews(ViewFactory viewFactory)
        {
            viewFactory.Register<Bill.ViewModels.FileAttente.FilesAttenteViewModel, Bill.UI.FileAttente.FilesAttenteView>(null, ViewFactory.CardStatus.All, Bill.ViewModels.FileAttente.FilesAttenteViewModel.RootLink);
            viewFactory.Register<Bill.ViewModels.FileAttente.FilesAttenteDetailViewModel, Bill.Views.FileAttente.FileAttenteDetailView>();
        }
    }
}
