/*
 * Builds the grouped article list for the selection screen from a cached service response, in two
 * passes: highlighted products first, then promotional articles sorted by three order keys. The
 * base class's cache-then-server mode calls LoadDataFromCache and then LoadDataFromServer, and
 * both go through LoadAsync. LoadAsync skips a response equal to the one kept in
 * _currentMaSelection. Every article is handed the navigation and memo commands, so each list item
 * can act on its own. The finished list replaces the contents of GroupArticles on the UI thread,
 * which is also where HasArticles and NoData are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Liste;
using Bill.Business.Models.MaSelection;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Bill.Core.Collections;
using Bill.Core.Commands;
using Xamarin.Forms;

namespace Bill.ViewModels.MaSelection
{
    public class MaSelectionListViewModel : PageViewModelCacheAware
    {
        private MaSelectionInfo _currentMaSelection;
        private bool _noData;

        /// <summary>
        /// The expression-bodied getter builds a new Command on every read, and the article setup
        /// methods read it once per article, so each article holds its own instance.
        /// </summary>
        public Command<MaSelectionArticleBase> GoToArticleCommand => new Command<MaSelectionArticleBase>(GoToArticle);

        /// <summary>
        /// Also built anew on every read and assigned to every article as its memo action.
        /// </summary>
        public CommandAsync<MaSelectionArticleBase> AddToMemoCommand => new CommandAsync<MaSelectionArticleBase>(AddArticleToMemoAsync, null, null, false);

        /// <summary>
        /// Bound action for the opt-in step, which marks the account's profiling opt-in and then
        /// forces a server reload.
        /// </summary>
        public CommandAsync HasValidatedOptinCommand => new CommandAsync(HasValidatedOptinAsync);

        /// <summary>
        /// Assigned only inside UI-thread callbacks in LoadAsync.
        /// </summary>
        public bool NoData { get => _noData; set => SetDataBoundProperty(ref _noData, value, notifyChangedCalled: false); }

        /// <summary>
        /// This property is computed and has no setter, so LoadAsync raises its change notification
        /// by hand after the collection is replaced.
        /// </summary>
        public bool HasArticles => GroupArticles?.Any() == true;

        /// <summary>
        /// LoadAsync refills this collection with ReplaceRange rather than assigning a new one, so
        /// bindings keep the same instance.
        /// </summary>
        public ObservableRangeCollection<Group> GroupArticles { get; set; } = new ObservableRangeCollection<Group>();

        public MaSelectionListViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.MaSelection, BatchProxyService.TrackView.MaSelection, true)
        {
        }

        private void GoToArticle(MaSelectionArticleBase article)
        {
           // Loading flags are turned on around the page push and back off after it, with IsLoaded
           // false in the meantime.
           IsLoaded = false;
            IsLoading = true;

            var ficheProduitViewModel = new InfoProduit.InfoProduitViewModel()
            {
                HasBackButton = true,
                HasScanButton = false
            };
            // The product page gets an origin tag naming this screen and the tapped article's EAN
            // as its lookup parameters.
            ficheProduitViewModel.AddParameter("ecranorigine",Business.Models.InfoProduit.InfoProduitTagOrigin.Selection.ToString());
            ficheProduitViewModel.AddParameter("ean", article.Ean);

            NavigationService.Push(ficheProduitViewModel,false);

            IsLoading = false;
            IsLoaded = true;
        }

        /// <summary>
        /// Returns false when the response is not successful or matches the stored one. In every
        /// other case, including after an exception, it returns forceServerData or whether
        /// GroupArticles is non-null.
        /// </summary>
        private async Task<bool> LoadAsync(bool forceServerData = false)
        {
            try
            {
                var client = DependencyService.Get<CRCCacheService>();
                MaSelectionInfo response;

                // The cache pass reads through Get, while the forced server pass uses FetchAsync.
                if (forceServerData is false)
                {
                    response = await client.Get<MaSelectionInfo>(ServiceDescriptor.MA_SELECTION, ViewModelCancellationToken);
                }
                else
                {
                    response = await client.FetchAsync<MaSelectionInfo>(ServiceDescriptor.MA_SELECTION, ViewModelCancellationToken);
                }

                // When the server returns the same data the cache pass already showed, the list is
                // not rebuilt.
                if (!response.IsSuccessful || response.IsEqualWith(_currentMaSelection))
                {
                    return false;
                }

                // The response is stored before the list is built, so an exception further down
                // still leaves it as the comparison point for the next load.
                _currentMaSelection = response;

                var listArticles = new List<Group>();
                
                //PRODUITS PHARES
                var produitPharesTitre = TextResources.Selection_General_TitrePhare;
                
                if (response.ProduitsPhares?.Articles?.Any() == true)
                {
                    // Keyed by sub-group key, so only the first highlighted article with a given
                    // key creates a SousGroupPhare; later articles with the same key are wired up
                    // but not added.
                    var sousGroupsPhareSet = new Dictionary<string, SousGroupPhare>();
                    foreach (var articlePhare in response.ProduitsPhares.Articles)
                    {
                        SetArticlePhrase(articlePhare, produitPharesTitre, listArticles, sousGroupsPhareSet);
                    }
                }

                //ARTICLES PROMO
                if (response.ArticlesPromo?.Articles?.Any() == true)
                {
                    var sousGroupsPromoSet = new Dictionary<string, List<MaSelectionArticleBase>>();
                    // The sort decides the order in which groups are created and which article
                    // comes first in each sub-group list.
                    foreach (var articlePromo in response.ArticlesPromo.Articles.OrderBy(x => x.Order1).ThenBy(x => x.Order2).ThenBy(x => x.Order3))
                    {
                        SetArticlePromo(articlePromo, listArticles, sousGroupsPromoSet);
                    }
                    // Each promo sub-group adds only its first article, wrapped in
                    // SousGroupSingle, to its group. For example, if A, B and C sort into one
                    // sub-group, only A is shown. The group always exists because SetArticlePromo
                    // created it for that same article.
                    foreach (var sousGroupPromo in sousGroupsPromoSet)
                    {
                        var groupKey = Group.GetGroupKey(sousGroupPromo.Value.First());
                        var group = listArticles.First(x => x.Key == groupKey);
                        var article = sousGroupPromo.Value.First(); 
                        group.Add(new SousGroupSingle(article));
                    }
                }

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    GroupArticles.ReplaceRange(listArticles);
                    OnPropertyChanged(nameof(HasArticles));
                    // NoData needs network access as well, so an empty list while offline does not
                    // show the no-data state.
                    NoData = GroupArticles.IsEmpty() && IsNetworkConnected;
                });
            }
            catch (Exception e)
            {
                Logger.WriteLog($"Error retrieving MaSelection: {e}");

                ThreadHelper.InvokeOnUIThread(() =>
                {
                    // After a failure, NoData also requires IsLoaded, so a failure during the
                    // first load does not show it.
                    NoData = IsLoaded && GroupArticles.IsEmpty() && IsNetworkConnected;
                });
            }

            return forceServerData == true || GroupArticles != null;
        }


        /// <summary>
        /// Every highlighted article is labelled with the same shared title before its group key is
        /// computed. A group is created the first time its key appears, and a SousGroupPhare is
        /// added once per new sub-group key.
        /// </summary>
        private void SetArticlePhrase(ArticlePhare articlePhare, string produitPharesTitre, List<Group> listArticles, Dictionary<string, SousGroupPhare> sousGroupsPhareSet)
        {
            articlePhare.GoToArticleCommand = GoToArticleCommand;
            articlePhare.AddArticleToMemoCommand = AddToMemoCommand;
            articlePhare.LibelleGroupCle = produitPharesTitre;

            var groupKey = Group.GetGroupKey(articlePhare);
            var group = listArticles.FirstOrDefault(x => x.Key == groupKey);
            if (group is null)
            {
                group = new Group(groupKey, produitPharesTitre);
                listArticles.Add(group);
            }

            var sousGroupKey = SousGroupBase.GetSousGroupKey(articlePhare);
            // TryGetValue leaves sousGroupPhare null when the key is missing, which triggers the
            // creation below.
            sousGroupsPhareSet.TryGetValue(sousGroupKey, out var sousGroupPhare);

            if (sousGroupPhare is null)
            {
                sousGroupPhare = new SousGroupPhare(articlePhare);
                group.Add(sousGroupPhare);
                sousGroupsPhareSet.Add(sousGroupKey, sousGroupPhare);
            }
        }

        private void SetArticlePromo(ArticlePromo articlePromo, List<Group> listArticles, Dictionary<string, List<MaSelectionArticleBase>> sousGroupsPromoSet)
        {
            articlePromo.GoToArticleCommand = GoToArticleCommand;
            articlePromo.AddArticleToMemoCommand = AddToMemoCommand;
            // The incoming LibelleGroupCle is a code. It is replaced by display text before the
            // group key is computed and before the group is titled.
            articlePromo.LibelleGroupCle = GetLibelle(articlePromo.LibelleGroupCle);

            var groupKey = Group.GetGroupKey(articlePromo);
            var group = listArticles.FirstOrDefault(x => x.Key == groupKey);
            if (group is null)
            {
                group = new Group(Group.GetGroupKey(articlePromo), articlePromo.LibelleGroupCle);
                listArticles.Add(group);
            }

            // Articles are only collected into per-sub-group lists here; LoadAsync adds them to
            // their groups after every promo has been seen.
            var sousGroupKey = SousGroupBase.GetSousGroupKey(articlePromo);
            if (!sousGroupsPromoSet.ContainsKey(sousGroupKey))
            {
                sousGroupsPromoSet.Add(sousGroupKey, new List<MaSelectionArticleBase>());
            }
            sousGroupsPromoSet[sousGroupKey].Add(articlePromo);
        }

        private string GetLibelle(string sCode)
        {
            // The match ignores case because the code is upper-cased first. For example, "achat"
            // maps to the purchase title, and any code not listed maps to an empty string.
            switch (sCode.ToUpper())
            {
                case "ACHAT":
                    return TextResources.Selection_General_TitreAchat;
                case "DECOUVRIR":
                    return TextResources.Selection_General_TitreDecouvrir;
                case "TOP":
                    return TextResources.Selection_General_TitreTop;
            }
            return string.Empty;
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(true);
        }

        private Task HasValidatedOptinAsync()
        {
            // The account's opt-in flag is set before the reload so that the forced fetch runs
            // with the opt-in recorded.
            AppContext.Context.CurrentAccount.Optins.IsOptinProfilage = true;
            return LoadAsync(forceServerData: true);
        }

        private async Task AddArticleToMemoAsync(MaSelectionArticleBase article)
        {
            // The metadata carries this screen's label, "0", the EAN, DateTime.MinValue and the
            // current store name, and the decimal price is converted to double for AddAsync.
            var memoMetadata = new ExpMemoMetadata("Ma sélection", "0", article.Ean, DateTime.MinValue, AppContext.Context.CurrentMagasin.Name);
            await ListeMemoManager.Shared.AddAsync(article.Designation, article.Ean, price: decimal.ToDouble(article.Prix), expressionMemoPayload: memoMetadata);
            // AddedToMemo is set after the await without looking at any result from AddAsync.
            ThreadHelper.InvokeOnUIThread(() => 
            {
                article.AddedToMemo = true;
            });
        }

        public override bool CanAccessToService()
        {
            // Access is refused while the selection service is in maintenance.
            return ServiceDescriptor.MA_SELECTION.IsInMaintenance() is false;
        }
    }
}
