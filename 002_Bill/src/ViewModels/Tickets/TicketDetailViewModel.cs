/*
 * Loads one receipt's details from the cached ticket service and exposes them for binding.
 * OnAppearing builds the request payload from the navigation parameters the first time, and
 * OnAppearingAsync fetches only while no detail is held. The kept response later feeds the invoice
 * request. The invoice screen receives ReloadDataForFacture, so a finished invoice triggers a new
 * fetch. IsLoading is shared: it is set before a fetch or a share and cleared on a failed fetch,
 * by the view after layout, by each invoice row through its callback, and after sharing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.PdfGeneration;
using Bill.Business.Models.Services;
using Bill.Business.Models.Tickets;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.UI.TabControl;
using Bill.ViewModels.Tickets.Facture;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.ViewModels.Tickets
{
    /// <summary>
    /// One receipt: its totals, savings, the paper receipt (HTML), the invoices already made and
    /// the invoice request. Opened from a receipt row or by the home page's last-receipt link
    /// compte/tickets/detailticket?id=&amp;idStore=&amp;date=&amp;fromhome=true.
    /// </summary>
    public class TicketDetailViewModel : PageViewModelBase
    {
        #region Consts
        /// <summary>
        /// Parameter keys, lowercased as links hand them over.
        /// </summary>
        internal const string IdKey = "id";
        internal const string IdStoreKey = "idstore";
        internal const string DateKey = "date";
        #endregion

        #region Fields
        /// <summary>
        /// Request sent to the service; null until the first OnAppearing, which is also how that
        /// method knows the parameters were already read.
        /// </summary>
        TicketPayload _ticketPayload;
        /// <summary>
        /// Last successful response; while it is null, OnAppearingAsync loads and RequestFacture
        /// does nothing.
        /// </summary>
        TicketDetail _ticketDetail;
        string _title;
        string _subtitle;
        string _total;
        decimal? _totalReduction;
        decimal? _totalTEL;
        string _ticketHtml;
        bool _isFacturable;
        List<TicketFactureItemViewModel> _factureList;
        #endregion

        #region Properties

        public string Title
        {
            get => _title;
            set => SetDataBoundProperty(ref _title, value);
        }

        public string Subtitle
        {
            get => _subtitle;
            set => SetDataBoundProperty(ref _subtitle, value);
        }

        public string Total
        {
            get => _total;
            set => SetDataBoundProperty(ref _total, value);
        }

        public decimal? TotalReduction
        {
            get => _totalReduction;
            set
            {
                // The dependent flags are re-announced only when SetDataBoundProperty reports a
                // change, so the view re-reads HasReduction and HasMecaPromo together.
                if (SetDataBoundProperty(ref _totalReduction, value))
                {
                    OnPropertyChanged(nameof(HasReduction));
                    OnPropertyChanged(nameof(HasMecaPromo));
                }
            }
        }

        public decimal? TotalTEL
        {
            get => _totalTEL;
            set
            {
                if (SetDataBoundProperty(ref _totalTEL, value))
                {
                    OnPropertyChanged(nameof(HasTEL));
                    OnPropertyChanged(nameof(HasMecaPromo));
                }
            }
        }

        /// <summary>
        /// A lifted comparison: null and 0 both give false, and 2.50 gives true; the same holds for
        /// HasTEL.
        /// </summary>
        public bool HasReduction => TotalReduction > 0;

        public bool HasTEL => TotalTEL > 0;

        /// <summary>
        /// The savings block shows when the receipt has reductions or savings-pot credit.
        /// </summary>
        public bool HasMecaPromo => HasReduction || HasTEL;

        public string TicketHtml
        {
            get => _ticketHtml;
            set => SetDataBoundProperty(ref _ticketHtml, value);
        }

        public bool IsFacturable
        {
            get => _isFacturable;
            set => SetDataBoundProperty(ref _isFacturable, value);
        }

        public List<TicketFactureItemViewModel> FactureList
        {
            get => _factureList;
            set => SetDataBoundProperty(ref _factureList, value);
        }

        /// <summary>
        /// Each read of these command properties builds a new command object.
        /// </summary>
        public CommandAsync ShareTicketCommand => new CommandAsync(ShareTicketAsync);

        public Command GotoTicketFullscreenCommand => new Command(GotoTicketFullscreen);

        public Command RequestFactureCommand => new Command(RequestFacture);

        public Command GoToAvantagesCommand => new Command(GoToAvantages);

        #endregion

        #region Constructors

        public TicketDetailViewModel() : base(StatisticsInfo.Modules.Tickets)
        {
        }

        #endregion

        #region Methods

        public override void OnAppearing()
        {
            // The parameters are read once; coming back from the invoice screens keeps them.
            if (_ticketPayload == null)
            {
                // Keys are compared with ==, which is case-sensitive, so a key in any other case
                // is not found and leaves its payload field null.
                var date = Parameters.FirstOrDefault(parameter => parameter.Key == DateKey)?.Value;
                _ticketPayload = new TicketPayload
                {
                    IdTicket = Parameters.FirstOrDefault(parameter => parameter.Key == IdKey)?.Value,
                    IdMagasin = Parameters.FirstOrDefault(parameter => parameter.Key == IdStoreKey)?.Value,
                    // The date comes as DateTime.ToString() of the current culture (row and home link).
                    DateTicket = string.IsNullOrEmpty(date) ? DateTime.MinValue : Convert.ToDateTime(date)
                };

                Title = TextResources.TicketFacture_DetailTicket_Titre;
                // Formatted once from the parsed date; with no date parameter it shows
                // DateTime.MinValue.
                Subtitle = string.Format(TextResources.Ticket_SelectionElement_DateTicket, _ticketPayload.DateTicket.ToFormattedShortDate());
            }

            base.OnAppearing();
        }

        /// <summary>
        /// The returned task is the loading itself, so the caller can await the first fetch.
        /// </summary>
        public override Task OnAppearingAsync()
        {
            // Loaded once; an invoice request reloads it through ReloadDataForFacture.
            return _ticketDetail == null ? LoadDataAsync() : Task.CompletedTask;
        }

        async Task LoadDataAsync()
        {
            // When offline, the dialog pops the page once dismissed, and _ticketDetail stays null
            // so a later appearance tries again.
            if (!IsNetworkConnected)
            {
                MessageHelper.DisplayInformation(TextResources.Ticket_Liste_NavigationErreurTitre,
                    TextResources.Ticket_Liste_NavigationErreurPasInternet, () => NavigationService.Pop());
                return;
            }

            IsLoading = true;

            // The fetch is tied to the view model's cancellation token and sends the payload built
            // in OnAppearing.
            var response = await DependencyService.Get<CRCCacheService>().FetchAsync<TicketDetail>(ServiceDescriptor.GET_TICKET_DETAILS, ViewModelCancellationToken, _ticketPayload);

            // On failure the values already shown stay as they are; only the spinner is cleared.
            if (!response.IsSuccessful)
            {
                IsLoading = false;
                return;
            }

            // Kept so that RequestFacture can reach the article list.
            _ticketDetail = response;
            Total = response.Total;
            // Both totals are set as plain values, so HasReduction and HasTEL turn on only for
            // amounts above zero.
            TotalReduction = (decimal)response.TotalReduction;
            TotalTEL = (decimal)response.TotalTEL;
            IsFacturable = response.IsFacturable;
            // Null when the response has no list; each row gets the store id and a callback that
            // drives this page's IsLoading.
            FactureList = response.FactureList?
                .Select(facture => new TicketFactureItemViewModel(facture, _ticketPayload.IdMagasin, isLoading => IsLoading = isLoading))
                .ToList();
            // The view clears IsLoading once the receipt's HTML is laid out.
            TicketHtml = response.TicketHtml;
        }

        /// <summary>
        /// After an invoice is made, the receipt is fetched again so its new invoice is listed.
        /// </summary>
        void ReloadDataForFacture()
        {
            // Started without awaiting, so the invoice screen's callback returns at once.
            LoadDataAsync().FireAndForget();
        }

        void RequestFacture()
        {
            // Nothing is offered before a successful load or when the receipt lists no invoiceable
            // articles.
            if (_ticketDetail?.FactureArticlesList == null)
            {
                return;
            }

            // The payload identifies the receipt to invoice, and ReloadDataForFacture is the
            // callback run afterwards.
            NavigationService.Push(new FactureItemsSelectionViewModel(_ticketDetail.FactureArticlesList, _ticketPayload, ReloadDataForFacture));
        }

        void GotoTicketFullscreen()
        {
            // The modal gets the HTML held at the time of the tap; a later reload does not update
            // it.
            NavigationService.PushModal(new TicketZoomViewModel { TicketHtml = TicketHtml });
        }

        void GoToAvantages()
        {
            NavigationService.SelectTab(Tabs.Avantages);
        }

        /// <summary>
        /// Writes the paper receipt as a PDF file and hands it to the share sheet once written.
        /// </summary>
        async Task ShareTicketAsync()
        {
            // Nothing is shared before the receipt's HTML has arrived.
            if (string.IsNullOrEmpty(TicketHtml))
            {
                return;
            }

            IsLoading = true;
            try
            {
                // The converter reports through the callback, possibly after GeneratePdf returns.
                var written = new TaskCompletionSource<bool>();
                // The file name joins the store and receipt ids: store 12 and receipt 345 give
                // Ticket_12_345. The first status other than Started settles the wait, with
                // Completed giving true and any other status false. Later TrySetResult calls are
                // ignored.
                var filePath = new PdfGeneratorService().GeneratePdf($"Ticket_{_ticketPayload.IdMagasin}_{_ticketPayload.IdTicket}", TicketHtml, status =>
                {
                    if (status != PdfGenerationStatus.Started)
                    {
                        written.TrySetResult(status == PdfGenerationStatus.Completed);
                    }
                });

                // Only a completed PDF is shared; on any other outcome the method just ends.
                if (await written.Task)
                {
                    await Share.RequestAsync(new ShareFileRequest
                    {
                        Title = TextResources.TicketFacture_DetailTicket_PartageTicket,
                        File = new ShareFile(filePath, "application/pdf")
                    });
                }
            }
            finally
            {
                // Cleared in finally so that an exception from the generator or the share sheet
                // does not leave the spinner on.
                IsLoading = false;
            }
        }

        #endregion
    }
}
