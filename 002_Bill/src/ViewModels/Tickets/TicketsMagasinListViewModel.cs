/*
 * Fetches the stores with tickets and shows them as up to two titled groups.
 * LastVisitedMagasinList entries come first under TicketFacture_Magasin_Recent, then
 * OtherMagasinList under TicketFacture_Magasin_Autre, each group added only when it has entries.
 * The response is kept, so a reload whose result equals the previous one returns without
 * rebuilding the groups. The same path serves both appearance and pull-to-refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Models.Services;
using Bill.Business.Models.Tickets;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;
using Bill.Business.Services.Statistics;

namespace Bill.ViewModels.Tickets
{
    public class TicketsMagasinListViewModel : PageViewModelBase
    {
        #region Fields
        /// <summary>
        /// Previous response, compared with IsEqualWith on each load.
        /// </summary>
        TicketsMagasin _oldTicketsMagasinList;
        List<TicketsMagasinGroupItemViewModel> _ticketsMagasinList;
        #endregion

        #region Properties

        public List<TicketsMagasinGroupItemViewModel> TicketsMagasinList
        {
            get => _ticketsMagasinList;
            set => SetDataBoundProperty(ref _ticketsMagasinList, value);
        }

        public CommandAsync RefreshCommand => new CommandAsync(RefreshAsync);
        #endregion

        #region Constructors

        public TicketsMagasinListViewModel() : base(StatisticsInfo.Modules.Tickets)
        {
        }

        #endregion

        #region Methods

        public override Task OnAppearingAsync()
        {
            return LoadDataAsync();
        }

        async Task LoadDataAsync()
        {
            // The loading indicator appears only before the first list is assigned. Later loads
            // and refreshes update without it.
            if (TicketsMagasinList == null)
               IsLoading = true;

            var response = await DependencyService.Get<CRCCacheService>().FetchAsync<TicketsMagasin>(ServiceDescriptor.GET_MAGASIN_TICKET, ViewModelCancellationToken);
            // With no response at all, loading stops here and the list already shown is kept.
            if (response == null)
            {
                IsLoading = false;
                return;
            }

            if (_oldTicketsMagasinList != null && (_oldTicketsMagasinList.IsEqualWith(response)))
            {
                IsLoading = false;
                return;
            }

            _oldTicketsMagasinList = response;            
            // If both sub-lists are empty, the result is an empty list of groups rather than null,
            // so later loads no longer show the loader.
            var magasinGroupList = new List<TicketsMagasinGroupItemViewModel>();

            if (_oldTicketsMagasinList.LastVisitedMagasinList?.Any() == true)
            {
                var lastMagasinGroup = new TicketsMagasinGroupItemViewModel
                {
                    Title = TextResources.TicketFacture_Magasin_Recent
                };
                lastMagasinGroup.AddRange(_oldTicketsMagasinList.LastVisitedMagasinList.Select(item => new TicketsMagasinItemViewModel(item)));
                magasinGroupList.Add(lastMagasinGroup);
            }

            if (_oldTicketsMagasinList.OtherMagasinList?.Any() == true)
            {
                var otherMagazinGroup = new TicketsMagasinGroupItemViewModel
                {
                    Title = TextResources.TicketFacture_Magasin_Autre
                };
                otherMagazinGroup.AddRange(_oldTicketsMagasinList.OtherMagasinList.Select(item => new TicketsMagasinItemViewModel(item)));
                magasinGroupList.Add(otherMagazinGroup);
            }

            // The list assignment and the loader reset are both run through ThreadHelper on the UI
            // thread.
            ThreadHelper.InvokeOnUIThread(() =>
            {
                TicketsMagasinList = magasinGroupList;
                IsLoading = false;
            });
        }

        async Task RefreshAsync()
        {
            IsRefreshing = true;
            await LoadDataAsync();
            IsRefreshing = false;
        }
        #endregion

    }
}
