/*
 * Builds the grouped article list for the "Ma sélection" screen from one MaSelectionInfo, read
 * from cache or fetched through CRCCacheService. LoadDataFromCache and LoadDataFromServer both run
 * LoadAsync, which keeps the last accepted MaSelectionInfo in _currentMaSelection and skips the
 * rebuild when the new one is null or equal to it. Otherwise it regroups the featured (phare)
 * articles and then the promo articles into Group objects holding sub-groups, wires the navigation
 * and memo commands onto each article, and publishes the new collection on the UI thread. The
 * opt-in command and the memo command act on shared account and memo state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models.InfoProduit;
using Bill.Models.Liste;
using Bill.Models.MaSelection;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Statistics;
using Bill.UI.InfoProduit;
using Bill.Utils.Extensions;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.UI.MaSelection
{
    public class MaSelectionListViewModel : PageViewModelCacheAware
    {
        /// <summary>
        /// Last MaSelectionInfo that was rendered; compared against each new read so an unchanged
        /// selection does not rebuild ListArticles.
        /// </summary>
        private MaSelectionInfo _currentMaSelection;
        private      bool            _noData;
        /// <summary>
        /// Each read of this property builds a new Command over GoToArticle; LoadAsync hands it to
        /// every article.
        /// </summary>
        public Command<MaSelectionArticleBase> GoToArticleCommand => new Command<MaSelectionArticleBase>(GoToArticle);

        public CommandAsync<MaSelectionArticleBase> AddArticleToMemoCommand
            => new CommandAsync<MaSelectionArticleBase>(AddArticleToMemoAsync);

        public CommandAsync HasValidatedOptinCommand => new CommandAsync(HasValidatedOptinAsync);

        public bool NoData
        {
            get => _noData;
            set => SetDataBoundProperty(ref _noData, value);
        }

        /// <summary>
        /// Computed from ListArticles, so LoadAsync raises its change notification by hand after
        /// replacing the collection.
        /// </summary>
        public bool HasArticles => ListArticles != null && ListArticles.Any();

        private ObservableCollection<Group> _listArticles = new ObservableCollection<Group>();

        public ObservableCollection<Group> ListArticles
        {
            get => _listArticles;
            set => SetDataBoundProperty(ref _listArticles, value);
        }

        public MaSelectionListViewModel() : base(LoadingMode.LoadFromCacheThenServer, StatisticsInfo.Modules.MaSelection, BatchProxyService.TrackView.MaSelection)
        {
        }

        /// <summary>
        /// Flags the page as loading only around the push, then restores the loaded state; the
        /// product page receives its origin tag and the article EAN as parameters.
        /// </summary>
        private void GoToArticle(MaSelectionArticleBase article)
        {
            IsLoaded  = false;
            IsLoading = true;
            InfoProduitViewModel viewModel = new InfoProduitViewModel
            {
                HasBackButton = true,
                HasScanButton = false
            };
            viewModel.AddParameter("ecranorigine", InfoProduitTagOrigin.Selection.ToString());
            viewModel.AddParameter("ean", article.Ean);
            NavigationService.PushViewFromTabControl(viewModel);
            IsLoading = false;
            IsLoaded  = true;
        }

        /// <summary>
        /// forceServerData picks FetchAsync (server) over Get (cache); both branches then share the
        /// same grouping code.
        /// </summary>
        private async Task<bool> LoadAsync(bool forceServerData = false)
        {
            try
            {
                CRCCacheService cacheService = DependencyService.Get<CRCCacheService>();
                if (!forceServerData)
                {
                    MaSelectionInfo maSelectionInfo = await cacheService.Get<MaSelectionInfo>(ServiceDescriptor.MA_SELECTION, ViewModelCancellationToken);
                    // Returning false here leaves the current ListArticles and NoData untouched.
                    if (maSelectionInfo == null || (_currentMaSelection != null &&_currentMaSelection.IsEqualWith(maSelectionInfo)))
                    {
                        return false;
                    }

                    _currentMaSelection = maSelectionInfo;
                }
                else
                {
                    MaSelectionInfo maSelectionInfo = await cacheService.FetchAsync<MaSelectionInfo>(ServiceDescriptor.MA_SELECTION, ViewModelCancellationToken);
                    if (maSelectionInfo == null || (_currentMaSelection != null &&_currentMaSelection.IsEqualWith(maSelectionInfo)))
                    {
                        return false;
                    }
                    _currentMaSelection = maSelectionInfo;
                }
                ObservableCollection<Group> listArticles          = new ObservableCollection<Group>();
                // Featured title falls back to the localized default when the payload title is
                // null or empty.
                string                      libelleGroupCleProduitsPhares = string.IsNullOrEmpty(_currentMaSelection.ProduitsPhares.Titre) ? 
                    TextResources.Selection_General_TitrePhare :
                    _currentMaSelection.ProduitsPhares.Titre;

                if (_currentMaSelection.ProduitsPhares.HasArticles)
                {
                    // Keyed by sub-group key only, across all groups, so a key met again lands in
                    // the sub-group created first even if its article maps to another group.
                    Dictionary<string, SousGroupPhare> dicoGroup = new Dictionary<string, SousGroupPhare>();
                    foreach (ArticlePhare articlePhare in _currentMaSelection.ProduitsPhares.Articles)
                    {
                        articlePhare.GoToArticleCommand  = GoToArticleCommand;
                        articlePhare.AddArticleToMemoCommand = AddArticleToMemoCommand;
                        articlePhare.LibelleGroupCle     = libelleGroupCleProduitsPhares;
                        string groupKey = Group.GetGroupKey(articlePhare);
                        Group  group    = listArticles.FirstOrDefault(x => x.Key == groupKey);
                        if (group == null)
                        {
                            group = new Group(groupKey, libelleGroupCleProduitsPhares);
                            listArticles.Add(group);
                        }

                        string     keyGroup  = SousGroupBase.GetSousGroupKey(articlePhare);
                        SousGroupPhare sousGroup = null;
                        dicoGroup.TryGetValue(keyGroup, out sousGroup);
                        if (sousGroup == null)
                        {
                            sousGroup = new SousGroupPhare(keyGroup, new List<MaSelectionArticleBase>());
                            group.Add(sousGroup);
                            dicoGroup.Add(keyGroup, sousGroup);
                        }

                        sousGroup.Items.Add(articlePhare);
                    }
                }


                // Promo articles are sorted by Order1, then Order2, then Order3 before grouping,
                // so groups and sub-group lists are filled in that order.
                if (_currentMaSelection.ArticlesPromo?.Articles != null)
                {
                    Dictionary<string, List<MaSelectionArticleBase>> dicoCles = new Dictionary<string, List<MaSelectionArticleBase>>();
                    foreach (ArticlePromo articlePromo in _currentMaSelection.ArticlesPromo.Articles            
                                                                             .OrderBy(x => x.Order1)
                                                                             .ThenBy(x => x.Order2)
                                                                             .ThenBy(x => x.Order3))
                    {
                        articlePromo.GoToArticleCommand       = GoToArticleCommand;
                        articlePromo.AddArticleToMemoCommand = AddArticleToMemoCommand;
                        // The raw code is replaced by its localized title; codes other than ACHAT,
                        // DECOUVRIR and TOP become an empty string.
                        articlePromo.LibelleGroupCle = GetLibelle(articlePromo.LibelleGroupCle);
                        string groupKey = Group.GetGroupKey(articlePromo);
                        Group  group    = listArticles.FirstOrDefault(x => x.Key == groupKey);
                        if (group == null)
                        {
                            group = new Group(Group.GetGroupKey(articlePromo), articlePromo.LibelleGroupCle);
                            listArticles.Add(group);
                        }

                        // First pass only collects promo articles per sub-group key; sub-group
                        // objects are created after all articles are seen, once each list's size
                        // is known.
                        string keyGroup = SousGroupBase.GetSousGroupKey(articlePromo);
                        if (!dicoCles.ContainsKey(keyGroup))
                        {
                            dicoCles.Add(keyGroup, new List<MaSelectionArticleBase>());
                        }

                        dicoCles[keyGroup].Add(articlePromo);
                    }

                    // Example: three promo articles sharing a key give one SousGroupMultiple with
                    // three items; a key with one article gives a SousGroupSingle.
                    foreach (KeyValuePair<string, List<MaSelectionArticleBase>> kv in dicoCles)
                    {
                        string groupKey = Group.GetGroupKey(kv.Value.First());
                        // First cannot fail here: the first pass created a group for every article
                        // with this group key.
                        Group  group    = listArticles.First(x => x.Key == groupKey);
                        if (kv.Value.Count == 1)
                        {
                            MaSelectionArticleBase item = kv.Value.First();
                            group.Add(new SousGroupSingle(item));
                        }
                        else
                        {
                            List<MaSelectionArticleBase> items = kv.Value;
                            string                       key   = SousGroupBase.GetSousGroupKey(items.First());
                            group.Add(new SousGroupMultiple(key, items));
                        }
                    }
                }

                // The whole collection is swapped on the UI thread rather than filled in place.
                ThreadHelper.InvokeOnUIThread(() => {
                    ListArticles = listArticles;
                    OnPropertyChanged(nameof(HasArticles));  
                    // NoData is set only when the list is empty and the device is connected.
                    NoData = !ListArticles.Any() && IsNetworkConnected;
                });
            }
            catch (Exception)
            {
                // Any exception in loading or grouping ends here; the previous list stays, and
                // NoData is set only if the page was already loaded, the list is empty and the
                // network is up.
                ThreadHelper.InvokeOnUIThread(() =>
                {
                    NoData = IsLoaded && ListArticles.Count == 0 && IsNetworkConnected;
                });
            }
            // Server loads report true; cache loads report whether ListArticles is non-null,
            // including after a caught exception.
            return forceServerData || ListArticles != null;
        }
        /// <summary>
        /// Compares case-insensitively through ToUpper; a null code throws, which LoadAsync's catch
        /// absorbs.
        /// </summary>
        private string GetLibelle(string sCode)
        {
            switch (sCode.ToUpper())
            {
                case "ACHAT":
                    return TextResources.Selection_General_TitreAchat;
                case "DECOUVRIR":
                    return TextResources.Selection_General_TitreDecouvrir;
                case "TOP":
                    return TextResources.Selection_General_TitreTop;
            }
            return String.Empty;
        }

        public override Task<bool> LoadDataFromCache()
        {
            return LoadAsync();
        }

        public override Task<bool> LoadDataFromServer()
        {
            return LoadAsync(true);
        }

        /// <summary>
        /// Marks the current account as opted in, then forces a server reload so the selection
        /// reflects the new consent.
        /// </summary>
        private Task HasValidatedOptinAsync()
        {
            App.AppContext.CurrentAccount.OptinCom = true;
            return LoadAsync(true);
        }

        /// <summary>
        /// Adds the article to the shared memo list with its designation, EAN and price converted
        /// to double, then flags it as added on the UI thread once the add completes.
        /// </summary>
        private async Task AddArticleToMemoAsync(MaSelectionArticleBase article)
        {
            ExpMemoMetadata      expMemoMetadata = new ExpMemoMetadata("Ma sélection", 0, article.Ean, DateTime.MinValue, App.AppContext.CurrentMagasin.Name);
            ListeMemoManager manager         = ListeMemoManager.Shared;
            await manager.AddAsync(article.Designation, article.Ean, null, expMemoMetadata, (double) article.Prix);
            ThreadHelper.InvokeOnUIThread(() => { article.AddedToMemo = true; });
        }

        /// <summary>
        /// The service is unavailable while MA_SELECTION is in maintenance.
        /// </summary>
        public override bool CanAccessToService()
        {
            return !ServiceDescriptor.MA_SELECTION.IsInMaintenance();
        }
    }
}
