/*
 * Holds one shared in-memory memo list, saves it through CacheService and keeps it in step with a
 * remote memo API. Mutators edit ListMemo in place and end in ContentHasChangedAsync, which writes
 * the local copy and calls TrySynchronization; the sync diffs ListMemo and _removed against the
 * last server snapshot, posts the result, then stores the reply as both local and remote copy.
 * Syncing and suggestions need a token from ResetTokenAsync. RefreshAsync, through
 * InitializeCacheAsync or InitializeAsync, must run first, since ListMemo and _removed stay null
 * until it does.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Core.Messages.Msg;
using Bill.Business.Models.Services;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Services.StoreReview;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Business.Models.Liste
{
    public class ListeMemoManager
    {
        /// <summary>
        /// Cache key for the list as last written on this device; every WriteAsync stores here.
        /// </summary>
        static readonly string LOCAL_DATA_KEY_NAME = "ListeMemoLocalData";
        /// <summary>
        /// Cache key for the last list received from the server, written only by sync writes and
        /// read back by SynchronizeExpressionsAsync as the baseline for the diff.
        /// </summary>
        static readonly string REMOTE_DATA_KEY_NAME = "ListeMemoRemoteData";
        /// <summary>
        /// Serves both as the epoch for millisecond timestamps and as the "no pending local edit"
        /// marker in LastModifDate, set by sync and clear writes.
        /// </summary>
        internal static readonly DateTime UnixOriginDate = new DateTime(1970, 1, 1);
        private static readonly object _singletonLock = new object();
        /// <summary>
        /// Filter used by GetExpressions: SELECTED keeps marked entries, NOT_SELECTED unmarked
        /// ones, BOTH returns everything.
        /// </summary>
        public enum MemoSelectionState
        {
            SELECTED,
            NOT_SELECTED,
            BOTH
        }

        /// <summary>
        /// Outcome of SynchronizeAsync; ProcessSynchronizationAsync treats OK and EXPRESSION_MAX as
        /// success, reacts to INVALID_TOKEN, TOKEN_IS_MISSING and ID_OBJ_MEMO_INVALID, and
        /// otherwise just ends the attempt.
        /// </summary>
        private enum SynchronizationStatus
        {
            OK,
            EXPRESSION_MAX,
            NO_BASE_URL_DEFINED,
            TOKEN_IS_MISSING,
            INVALID_TOKEN,
            REQUEST_FAILED,
            RESPONSE_ERROR,
            BAD_RESPONSE_CONTENT,
            ID_OBJ_MEMO_INVALID
        }

        /// <summary>
        /// Set after the first RefreshAsync so InitializeCacheAsync reads storage only once.
        /// </summary>
        private bool _cacheIsInit;

        //syncro
        private int _countElementAdded;

        /// <summary>
        /// Deleted entries that already had a server id (0 or more), kept so the next sync can send
        /// them as deletions; a sync write replaces this with an empty list.
        /// </summary>
        private List<ExpMemo> _removed;

        /// <summary>
        /// UtcNow of the last user write, or UnixOriginDate after a sync or clear write;
        /// SynchronizeExpressionsAsync turns it into the DateModifClient stamp.
        /// </summary>
        private DateTime _lastModifDate;
        /// <summary>
        /// Base URL and token for the memo API; null makes SynchronizeAsync return TOKEN_IS_MISSING
        /// and makes RequestSuggestionsFor fetch a token first.
        /// </summary>
        private MemoToken _tokenInfo;
        /// <summary>
        /// Mutators edit this object in place; RefreshAsync and every WriteAsync replace it,
        /// WriteAsync with the clone it stored.
        /// </summary>
        public ListeMemo ListMemo { get; set; }

        //singleton
        private static volatile ListeMemoManager _shared;

        /// <summary>
        /// Creates the single instance lazily with double-checked locking on _singletonLock; the
        /// volatile field lets the unlocked first check see a fully built instance.
        /// </summary>
        public static ListeMemoManager Shared
        {
            get
            {
                if (_shared == null)
                    lock (_singletonLock)
                    {
                        if (_shared == null)
                            _shared = new ListeMemoManager();
                    }

                return _shared;
            }
        }

        /// <summary>
        /// Serializes cache reads and writes; ReadAsync and WriteAsync each hold it only around
        /// their own cache access.
        /// </summary>
        private readonly SemaphoreSlim _fileLock = new SemaphoreSlim(1);
        /// <summary>
        /// A set, so registering the same listener twice still notifies it once.
        /// </summary>
        private readonly HashSet<IListeMemoListener> _listeners = new HashSet<IListeMemoListener>();

        /// <summary>
        /// Suggestions keyed by trimmed, lower-cased input; entries are only ever added, so results
        /// stay for the instance's lifetime.
        /// </summary>
        private readonly Dictionary<string, string[]> _cacheSuggestions = new Dictionary<string, string[]>();
        /// <summary>
        /// Set when a change arrives during a sync; only a successful pass in
        /// ProcessSynchronizationAsync clears it, running one more pass, and while it is set
        /// TrySynchronization returns false without syncing.
        /// </summary>
        private volatile bool _resynchroNeeded;

        /// <summary>
        /// True only while a sync started by TrySynchronization runs; syncs started from
        /// AddListener, ResetTokenAsync or the message handlers leave it unset.
        /// </summary>
        private volatile bool _syncInProgress;

        private volatile bool _resetTokenInProgress;
        /// <summary>
        /// Quiet period for toggles: the save and sync run only once 2 seconds pass with no new
        /// toggle.
        /// </summary>
        private const int ToggleSynchroDelaySeconds = 2;
        /// <summary>
        /// The review prompt fires when the count of additions reaches exactly 4; the count is
        /// never reset, so it fires at most once per instance.
        /// </summary>
        private const int ThresholdElementAddedForNotation = 4;
        /// <summary>
        /// Lets only one ToggleExpressionsAsync call wait and sync; later toggles just set
        /// _toggleDelayAsked to extend that wait.
        /// </summary>
        private volatile bool _toggleSynchronitationPending = false;
        private volatile bool _toggleDelayAsked;

        /// <summary>
        /// Called after listeners are notified when the server answered with code 4, mapped to
        /// EXPRESSION_MAX.
        /// </summary>
        public Action OnSynchronizationConfirmationRequested;

        // normalement ça sert juste au preload sur splash screen
        public async Task<bool> InitializeCacheAsync()
        {
            // Returns true only on the call that loaded the data; later calls return false without
            // touching storage.
            if (_cacheIsInit == false)
            {
                await RefreshAsync();
                _cacheIsInit = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Private so instances come only from Shared.
        /// </summary>
        private ListeMemoManager()
        {
        }

        /// <summary>
        /// Loads storage, fetches a token and syncs with it, then subscribes to account messages;
        /// ResetTokenAsync(true) runs its own sync once a token with a base URL arrives.
        /// </summary>
        public async Task InitializeAsync()
        {
            await RefreshAsync();
            _cacheIsInit = true;
            await ResetTokenAsync(true);

            Messenger.Default.Register<CurrentAccountUpdatedMsg>(this, async msg =>
            {
                // Only reacts when a fidelity card number is set; otherwise the account change
                // leaves the list and token as they are.
                if (!string.IsNullOrEmpty(AppContext.Context.FidelityCardNumber))
                {
                    // Dropping the token makes the coming sync report TOKEN_IS_MISSING, so
                    // ProcessSynchronizationAsync fetches a fresh token through ResetTokenAsync,
                    // which then syncs.
                    _tokenInfo = null;
                    await ClearSynchroAsync();
                    await ProcessSynchronizationAsync();
                }
            }, false);

            Messenger.Default.Register<FidelityCardDeletedMsg>(this, async msg =>
            {
                _tokenInfo = null;
                // Writing as both sync and clear resets local and remote copies to an empty list
                // dated UnixOriginDate; sync writes don't notify listeners, hence the explicit
                // loop.
                await WriteAsync(new ListeMemo(true), new List<ExpMemo>(), true, true);
                foreach (var listener in _listeners) listener.ListSynchronized();
            }, false);
        }

        public void AddListener(IListeMemoListener listener)
        {
            // Each registration starts a background sync that isn't awaited; the listener hears
            // ListSynchronized when a sync succeeds.
            _listeners.Add(listener);
            Task.Factory.StartNew(async () => await ProcessSynchronizationAsync());
        }

        public void RemoveListener(IListeMemoListener listener)
        {
            _listeners.Remove(listener);
        }

        // récupère les infos nécessaires à la communication avec l'API (baseUrl + token)
        private async Task ResetTokenAsync(bool continueWithSync = true)
        {
            // Stops overlapping fetches. A call made while a fetch or the sync it starts is
            // running does nothing, not even a sync, so that sync is tried only once.
            if (_resetTokenInProgress == false)
            {
                _resetTokenInProgress = true;
                // Cleared before the await so a sync or suggestion request during the fetch sees
                // no token rather than the old one.
                _tokenInfo = null;
                var cts = new CancellationTokenSource();
                var tokenResponse = await DependencyService.Get<CRCCacheService>().GetOrFetchAsync<MemoToken>
                    (ServiceDescriptor.LISTE_MEMO, cts.Token);
                _resetTokenInProgress = false;

                // On a failed fetch _tokenInfo stays null from above and no sync runs.
                if (tokenResponse.IsSuccessful)
                {
                    _tokenInfo = tokenResponse;
                    // False from RequestSuggestionsFor, which only needs the token.
                    if (continueWithSync)
                        if (_tokenInfo?.BaseUrl != null && _tokenInfo.Token != null)
                        {
                            _resetTokenInProgress = true;
                            try
                            {
                                await ProcessSynchronizationAsync();
                            }
                            finally
                            {
                                _resetTokenInProgress = false;
                            }
                        }
                }
            }
        }

        private async Task ClearSynchroAsync()
        {
            // Captured before the first write, which replaces ListMemo with a new list.
            var expressionsBefore = ListMemo?.Memo?.Expressions ?? new List<ExpMemo>();
            // Sync plus clear write: resets both local and remote copies, so the server baseline
            // is gone.
            await WriteAsync(new ListeMemo(), new List<ExpMemo>(), true, true);
            // Puts the earlier entries back locally only, dated UnixOriginDate; with no server
            // baseline the next sync sends every entry as updated and no deletions.
            await WriteAsync(new ListeMemo(expressionsBefore, "", ""), new List<ExpMemo>(), false, true);
        }

        /// <summary>
        /// recharge depuis le stockage
        /// </summary>
        public async Task RefreshAsync()
        {
            // A null result means nothing is stored yet; a failed read yields an empty MemoData
            // instead.
            var data = await ReadAsync();
            
            if (data == null)
            {
                // The nested initializer sets Memo on the ListeMemo created by the MemoData
                // constructor; without that constructor List would be null here.
                data = new MemoData
                {
                    LastModifDate = UnixOriginDate,
                    List =
                    {
                        Memo = new ObjMemo(true)
                    }
                };
            }

            _removed = data.Removed;
            ListMemo = data.List;
            _lastModifDate = data.LastModifDate;
        }

        /// <summary>
        /// fromSync also stores the data as the server snapshot and skips listener notification;
        /// fromSync or fromClear dates it UnixOriginDate, otherwise UtcNow marks a pending local
        /// edit. A null removed becomes an empty list through MemoData's setter, so _removed is
        /// non-null after a successful write.
        /// </summary>
        private async Task WriteAsync(ListeMemo list, List<ExpMemo> removed = null, bool fromSync = false, bool fromClear = false)
        {
            try
            {
                // Cloned before taking the lock; after the write ListMemo points to this clone,
                // not to the object passed in.
                var listClone = list.Clone();
                await _fileLock.WaitAsync();

                var data = new MemoData{
                    LastModifDate = fromSync || fromClear ? UnixOriginDate : DateTime.UtcNow,
                    List = listClone,
                    Removed = removed
                };

                await CacheService.Current.AddDataAsync(LOCAL_DATA_KEY_NAME, data);

                if (fromSync)
                {
                    await CacheService.Current.AddDataAsync(REMOTE_DATA_KEY_NAME, data);
                }
                else
                {
                    foreach (var listener in _listeners) listener.ListSynchronized();
                }

                _lastModifDate = data.LastModifDate;
                _removed = data.Removed;
                ListMemo = data.List;
            }
            catch (Exception ex)
            {
                // Failures are only logged; if the cache write threw, the in-memory fields keep
                // their previous values.
                Logger.WriteLog(ex);
            }
            finally
            {
                _fileLock.Release();
            }
        }

        /// <summary>
        /// remote picks the server snapshot key instead of the local one.
        /// </summary>
        private async Task<MemoData> ReadAsync(bool remote = false)
        {
            try
            {
                await _fileLock.WaitAsync();
                var data = await CacheService.Current.GetDataIfExistAsync<MemoData>(
                    remote ? REMOTE_DATA_KEY_NAME : LOCAL_DATA_KEY_NAME
                );
                
                return data;
            }
            catch (Exception)
            {
                // Any read error yields an empty list dated UnixOriginDate rather than an
                // exception.
                return new MemoData();
            }
            finally
            {
                _fileLock.Release();
            }
        }

        public IEnumerable<IListeMemoEntry> GetExpressions(MemoSelectionState state = MemoSelectionState.BOTH)
        {
            // ToList copies the sequence but not the entries, so the EAN cleanup below also
            // changes the stored entries in ListMemo, unsaved until the next write.
            var expressions = ListMemo?.Memo?.Expressions?.ToList() ?? new List<ExpMemo>();
            
            // DÉBUT NVLLE REGLE: Supprimer les EAN non valides
            expressions.ForEach(expression =>
            {
                // Keeps empty and 13-character EANs; for example "12345" becomes null.
                if (string.IsNullOrEmpty(expression.Ean) == false && expression.Ean.Length != 13)
                {
                    expression.Ean = null;
                }
            });
            // FIN NVLLE REGLE
            
            if (state == MemoSelectionState.BOTH)
                return expressions;
            
            return expressions.Where(expression => 
                (state == MemoSelectionState.SELECTED ? expression.IsMarked : !expression.IsMarked))
                .ToList();
        }

        public IListeMemoEntry GetExpression(int index)
        {
            // Only the upper bound is checked: an index past the end returns null, a negative one
            // throws from the list indexer.
            if (index >= ListMemo.Memo.Expressions.Count())return null;
            return ListMemo.Memo.Expressions.ToList()[index];
        }

        public Task<bool> AddAsync(string label, string ean = null, long? idProduit = null, ExpMemoMetadata expressionMemoPayload = null, double price = 0)
        {
            // The analytics event is sent before any validation, so it fires even when the add is
            // refused; a null idProduit sends an empty string.
            DependencyService.Get<FirebaseStatisticService>().SendAddToMemoEvent(label, idProduit.ToString(), ean, expressionMemoPayload?.Origin, price);
            
            return AddNewAsync(label, ean, idProduit, expressionMemoPayload);
        }

        private async Task<bool> AddNewAsync(string label, string ean, long? idProduit, ExpMemoMetadata expressionMemoPayload = null)
        {
            DependencyService.Get<BatchProxyService>().TagEvent(BatchProxyService.TrackEvent.AjoutListeMemo);
            // No loaded list: shows a server error banner and refuses the add.
            if (ListMemo?.Memo?.Expressions == null)
            {
                var message = TextResources.Commun_Bandeau_ErreurServeur;
                Messenger.Default.Send(new DisplayStatusMessage(message, DisplayStatusMessage.Severity.Error));
                return false;
            }
            
            //si le memo max existant est atteint, impossible d'ajouter
            if (ListMemo.Memo.Expressions.Count() > 149)
            {
                MessageHelper.DisplayInformation("Attention", "Votre liste mémo a atteint le nombre maximal d'éléments, vous ne pouvez plus en ajouter de nouveaux.");
                return false;
            }

            if (string.IsNullOrWhiteSpace(label))
                return false;
            var trimmedLabel = label.Trim();

            if (trimmedLabel.Length == 0)
                return false;

            try
            {
                // serverId des nouveaux éléments modifiés localement 
                // : valeurs négatives décroissantes → -1, -2, -3, etc
                var serverId = (ListMemo.Memo.Expressions.Any())
                    ? ListMemo.Memo.Expressions.Min(e => e.ServerId)
                    : 0;
                // Examples: ids {5, 12} give min 5, so -1; ids {-1, -2, 7} give min -2, so -3; an
                // empty list gives -1. Local entries thus keep distinct ids, which the Single
                // lookups in the update, toggle and remove methods depend on.
                if (serverId < 0)
                    serverId--;
                else
                    serverId = -1;

                // On s'assure que l'EAN est bien valide
                if (string.IsNullOrEmpty(ean) == false && ean.Length != 13)
                {
                    // Same 13-character rule that GetExpressions applies to stored entries.
                    ean = null;
                }

                var newItem = new ExpMemo
                {
                    ServerId = serverId--, //local - id serveur attribuée lors de la synchro
                    Ordre = -1, //nouveau - place dans la liste
                    DateModifServer = null, //modif serveur
                    DateModifClient = null, //modif locale
                    ExpressionOrigine = trimmedLabel, //texte saisi brut
                    ExpressionRecherche = null, //texte pour le scan
                    ExpressionComplement = null, //ean complet en option
                    Ean = ean,
                    IdProduit = idProduit?.ToString(),
                    IsMarked = false
                };
                
                if (expressionMemoPayload != null)
                {
                    newItem.SetMetadata(expressionMemoPayload);
                }

                try
                {
                    ((BlockingCollection<ExpMemo>)ListMemo.Memo.Expressions).Add(newItem);
                    _countElementAdded++;
                    if (_countElementAdded == ThresholdElementAddedForNotation)
                    {
                        // Requested on the UI thread and not awaited, so the add does not wait for
                        // the review prompt.
                        ThreadHelper.InvokeOnUIThreadAsync(() =>
                            DependencyService.Get<StoreReviewClient>().RequestForReviewAsync())
                            .FireAndForget();
                    }
                }
                catch (Exception ex)
                {
                    // An error while adding is only logged; the method still goes on to save and
                    // sync.
                    Logger.WriteLog(ex);
                }
                
                // Saves locally and tries a sync; the returned flag is ignored, so a deferred sync
                // still counts as success.
                await ContentHasChangedAsync();
            }
            catch (Exception)
            {
                // Any exception from building the entry or from saving and syncing returns false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Matches the stored entry by ServerId; a blank label, an unknown id or an unchanged label
        /// returns without saving, and a new label also clears ExpressionComplement and
        /// ExpressionRecherche.
        /// </summary>
        public Task UpdateExpression(IListeMemoEntry entry, string newLabel)
        {
            var expression = (ExpMemo)entry;
            var trimmedLabel = newLabel.Trim();

            if (trimmedLabel.Length == 0 || !ListMemo.Memo.Expressions.Any(e => e.ServerId == expression.ServerId) ||
                expression.ExpressionOrigine == trimmedLabel)
                return Task.CompletedTask;

            ListMemo.Memo.Expressions.Single(e => e.ServerId == expression.ServerId).ExpressionOrigine = trimmedLabel;
            ListMemo.Memo.Expressions.Single(e => e.ServerId == expression.ServerId).ExpressionComplement = null;
            ListMemo.Memo.Expressions.Single(e => e.ServerId == expression.ServerId).ExpressionRecherche = null;

            return ContentHasChangedAsync();
        }

        public async Task RemoveExpression(IListeMemoEntry entry)
        {
            var expression = (ExpMemo)entry;

            if (!ListMemo.Memo.Expressions.Any(e => e.ServerId == expression.ServerId))
                return;

            // Replaces Expressions with a filtered sequence instead of removing in place.
            ListMemo.Memo.Expressions = ListMemo.Memo.Expressions.Where(e => !(e.ServerId == expression.ServerId));

            // Only entries with a server id are queued as deletions; local ones with negative ids
            // just disappear.
            if (expression.ServerId > -1) _removed.Add(expression);

            await ContentHasChangedAsync();
        }

        /// <summary>
        /// The entry already carries its new IsMarked value; it is copied onto the stored entry
        /// with the same ServerId, and the save and sync are debounced.
        /// </summary>
        public async Task ToggleExpressionsAsync(IListeMemoEntry entry)
        {
            // Set before the early return so even a toggle on an unknown entry extends a running
            // wait.
            _toggleDelayAsked = true;
            var expression = (ExpMemo)entry;
            if (!ListMemo.Memo.Expressions.Any(e => e.ServerId == expression.ServerId))
                return;

            try
            {
                ListMemo.Memo.Expressions.Single(e => e.ServerId == expression.ServerId).IsMarked =
                    expression.IsMarked;
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex.Message);
            }

            // Another call is already waiting; the flag set above makes it wait one more period.
            if (_toggleSynchronitationPending)
                return;

            // Trace: a toggle at 0 s clears the flag and waits until 2 s; a toggle at 1 s sets it
            // again, so the loop waits until 4 s; with no further toggle the save and sync run at
            // 4 s.
            _toggleSynchronitationPending = true;

            try
            {
                // Tant que l'action ( _toggleDelayAsked) a REDEMANDE à etre décalée , on bloque
                while (_toggleDelayAsked == true)
                {
                    // Reset du flag on va procéder à l'action...
                    _toggleDelayAsked = false;
                    // Pour autant, on demande un décalage dans l'action ( tout nouveau clique mettra _toggleDelayAsked à true 
                    await Task.Delay(TimeSpan.FromSeconds(ToggleSynchroDelaySeconds)); // DELAY
                }
                // si pas de nouveau clique (  _toggleDelayAsked == false ) > on relance
                await ContentHasChangedAsync();
            }
            finally
            {
                // Cleared even if saving fails, so later toggles can start a new wait.
                _toggleSynchronitationPending = false;
            }
        }

        public async Task SelectAllAsync()
        {
            await ChangeAllExpressionsSelectionStateAsync(true);
        }

        public async Task DeselectAllAsync()
        {
            await ChangeAllExpressionsSelectionStateAsync(false);
        }

        /// <summary>
        /// forLocalPurge changes the marks in memory only, with no save or sync; with no loaded
        /// list nothing happens.
        /// </summary>
        public Task ChangeAllExpressionsSelectionStateAsync(bool isSelected, bool forLocalPurge = false)
        {
            var indexes = new List<int>();
            var i = 0;
            if (ListMemo?.Memo?.Expressions != null)
            {
                foreach (var expression in ListMemo.Memo.Expressions)
                {
                    expression.IsMarked = isSelected;
                    indexes.Add(i);
                    i++;
                }

                if (!forLocalPurge)
                {
                    return ContentHasChangedAsync();
                }
            }
                    
            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes every marked entry and saves once; with nothing marked no write happens.
        /// </summary>
        public async Task RemoveSelectedExpressions()
        {
            var selectedIndexes = new List<int>();
            var i = 0;
            foreach (var expression in ListMemo.Memo.Expressions)
            {
                if (expression.IsMarked) selectedIndexes.Add(i);

                i++;
            }

            if (selectedIndexes.Count > 0)
            {
                // Handled from the last position to the first, so each removal shifts only
                // positions that are already done.
                selectedIndexes.Reverse();
                foreach (var memoIndex in selectedIndexes)
                {
                    var removed = ListMemo.Memo.Expressions.ToList()[memoIndex];
                    ((BlockingCollection<ExpMemo>)ListMemo.Memo.Expressions).Remove(removed);
                    // Same rule as RemoveExpression: only entries with a server id are queued as
                    // deletions.
                    if (removed.ServerId > -1) _removed.Add(removed);
                }

                await ContentHasChangedAsync();
            }
        }

        /// <summary>
        /// Common tail of every mutator: the local write stamps UtcNow and notifies listeners, then
        /// a sync is tried; false means the sync was skipped or deferred.
        /// </summary>
        public async Task<bool> ContentHasChangedAsync()
        {
            await WriteAsync(ListMemo, _removed);

            return await TrySynchronization();
        }
        
        /// <summary>
        /// Trace: call A syncs; call B during A sets _resynchroNeeded and returns false; call C,
        /// also during A, returns false at once. When A's pass succeeds it clears the flag and runs
        /// one more pass; A returns true once its pass ends, whatever the status.
        /// </summary>
        public async Task<bool> TrySynchronization()
        {
            if (_resynchroNeeded)
                return false;

            if (_syncInProgress)
            {
                _resynchroNeeded = true;
                return false;
            }

            try
            {
                _syncInProgress = true;
                await ProcessSynchronizationAsync();
            }
            finally
            {
                _syncInProgress = false;
            }

            return true;
        }

        /// <summary>
        /// needToRenewIdObjMemo is true only on the single retry after ID_OBJ_MEMO_INVALID, which
        /// stops further retries.
        /// </summary>
        private async Task ProcessSynchronizationAsync(bool needToRenewIdObjMemo = false)
        {
            var status = await SynchronizeAsync(needToRenewIdObjMemo);

            if (status != SynchronizationStatus.OK && status != SynchronizationStatus.EXPRESSION_MAX)
            {
                // ResetTokenAsync fetches a token and syncs again, unless a fetch or its sync is
                // already running.
                if (status == SynchronizationStatus.INVALID_TOKEN || status == SynchronizationStatus.TOKEN_IS_MISSING)
                {
                    _tokenInfo = null;
                    await ResetTokenAsync();
                }
                
                if (status == SynchronizationStatus.ID_OBJ_MEMO_INVALID && !needToRenewIdObjMemo)
                {
                    await ProcessSynchronizationAsync(true);
                }

                // Other failures end the attempt with the local copy as last saved.
                return;
            }

            // Pending changes get another pass first, so the refresh and notifications below
            // happen only after the final pass.
            if (_resynchroNeeded)
            {
                _resynchroNeeded = false;
                await ProcessSynchronizationAsync();
                return;
            }

            // Reloads what the sync wrote; on EXPRESSION_MAX nothing was written, so this reloads
            // the local copy.
            await RefreshAsync();

            foreach (var listener in _listeners) listener.ListSynchronized();

            if (status == SynchronizationStatus.EXPRESSION_MAX)
            {
                OnSynchronizationConfirmationRequested?.Invoke();
            }
        }

        private async Task<SynchronizationStatus> SynchronizeAsync(bool needToRenewIdObjMemo = false)
        {
            if (_tokenInfo?.Token == null) return SynchronizationStatus.TOKEN_IS_MISSING;

            if (_tokenInfo.BaseUrl == null) return SynchronizationStatus.NO_BASE_URL_DEFINED;
            
            MemoSyncResult result = null;
            // Working on a clone keeps the changes below off the list SynchronizeExpressionsAsync
            // returned.
            var listToSend = (await SynchronizeExpressionsAsync()).Clone();
            // Sends the list without its Id, IdExt and last modification date, for the retry after
            // ID_OBJ_MEMO_INVALID.
            if (needToRenewIdObjMemo)
            {
                listToSend.Id = null;
                listToSend.Memo.DateDerniereModif = "0";
                listToSend.Memo.IdExt = null;
            }
            
            foreach (var expressionMemo in listToSend.Memo.Expressions)
            {
                // Every negative local id is collapsed to -1; the text replacement below then
                // removes each "iIdExp":-1, pair from the serialized JSON.
                if (expressionMemo.ServerId < 0)
                {
                    expressionMemo.ServerId = -1;
                }
            }
            
            var content = JsonConvert.SerializeObject(listToSend).Replace("\"iIdExp\":-1,", "");

            result = await DependencyService.Get<HttpService>().PostExternalApi<MemoSyncResult>(_tokenInfo?.BaseUrl + "/Memo/Synchroniser", content);

            // A null or incomplete reply ends the attempt without writing anything.
            if (result?.Status == null || result.Id == null || result.Memo?.Expressions == null)
                return SynchronizationStatus.BAD_RESPONSE_CONTENT;

            // On a nonzero code nothing is written, so the local copy and _removed stay for the
            // next attempt.
            if (result.Status.Code != 0)
            {
                switch (result.Status.Code)
                {
                    case 2:
                        return SynchronizationStatus.INVALID_TOKEN;
                    case 3:
                        return SynchronizationStatus.ID_OBJ_MEMO_INVALID;
                    case 4:
                        return SynchronizationStatus.EXPRESSION_MAX;
                    default:
                        return SynchronizationStatus.RESPONSE_ERROR;
                }
            }

            // Stores the server's list as both local and remote copy: the date becomes
            // UnixOriginDate, _removed is emptied, and ProcessSynchronizationAsync notifies
            // listeners afterwards.
            await WriteAsync(new ListeMemo(result.Memo.Expressions, result.Memo.Nom, result.Memo.DateDerniereModif){Id = result.Id}, new List<ExpMemo>(), true);

            return SynchronizationStatus.OK;
        }

        /// <summary>
        /// Builds the list to send: local entries in Ordre order, each renumbered and stamped
        /// unless unchanged against the server snapshot, followed by snapshot copies of deleted
        /// entries flagged EstSupprime.
        /// </summary>
        private async Task<ListeMemo> SynchronizeExpressionsAsync()
        {
            var dataExpressionsOnRemote = await ReadAsync(true);
            // With no snapshot the baseline is empty, so every local entry counts as updated.
            var prevRemoteExpressions = dataExpressionsOnRemote?.List?.Memo?.Expressions ?? new List<ExpMemo>();
            var localExpressions = ListMemo?.Memo?.Expressions ?? new List<ExpMemo>();

            var prevRemoteExpressionsSortedByOrdre = prevRemoteExpressions.OrderBy(e => e.Ordre);
            // OrderBy keeps the same objects, so the Ordre and DateModifClient changes below also
            // apply to the entries in ListMemo. New entries have Ordre -1 and sort first.
            localExpressions = localExpressions.OrderBy(e => e.Ordre);

            var prevRemoteDictExpressions = new Dictionary<long, ExpMemo>();
            var updatedExpressions = new List<ExpMemo>();

            // Example: a last edit one and a half seconds after UnixOriginDate gives "1500"; after
            // a sync or clear write the stamp is "0".
            var nowTsStr = _lastModifDate == UnixOriginDate
                ? "0"
                : ((long)(_lastModifDate - UnixOriginDate).TotalMilliseconds).ToString();

            foreach (var expression in prevRemoteExpressionsSortedByOrdre)
            {
                // If two snapshot entries share an id, the later one in Ordre order wins.
                prevRemoteDictExpressions[expression.ServerId] = expression;
            }

            var order = 0;
            foreach (var expression in localExpressions)
            {
                var updated = true;
                var newExpression = expression;
                // Only entries with a server id can match; negative local ids are always sent as
                // updated.
                if (expression.ServerId > -1 && prevRemoteDictExpressions.ContainsKey(expression.ServerId))
                {
                    var prevRemoteExpression = prevRemoteDictExpressions[expression.ServerId];
                    // An entry counts as unchanged only if it is still at its previous position
                    // and ExpMemo.Equals matches; a new entry, sorting first with Ordre -1, shifts
                    // every existing position and so marks them all updated.
                    if (order == prevRemoteExpression.Ordre && expression.Equals(prevRemoteExpression))
                    {
                        updated = false;
                        newExpression = prevRemoteExpression;
                    }
                }

                if (updated)
                {
                    newExpression.DateModifClient = nowTsStr;
                    newExpression.Ordre = order;
                }

                updatedExpressions.Add(newExpression);

                order++;
            }

            if (_removed != null)
                foreach (var expression in _removed)
                    if (prevRemoteDictExpressions.ContainsKey(expression.ServerId))
                    {
                        var delExpression = prevRemoteDictExpressions[expression.ServerId];
                        delExpression.EstSupprime = true;
                        delExpression.DateModifClient = nowTsStr;
                        updatedExpressions.Add(delExpression);
                    }

            var alteredListeMemo = new ListeMemo(updatedExpressions, "", "");
            alteredListeMemo.Id = dataExpressionsOnRemote?.List?.Id;
            // DateDerniereModif carries the last local edit time, while DateLocale below carries
            // the current time.
            alteredListeMemo.Memo.DateDerniereModif = nowTsStr;
            alteredListeMemo.Memo.IdExt = dataExpressionsOnRemote?.List?.Id?.IdExt;
            // Falls back to "MonMémo" when the snapshot has no name.
            alteredListeMemo.Memo.Nom = dataExpressionsOnRemote?.List?.Memo?.Nom ?? "MonMémo";
            alteredListeMemo.Token = _tokenInfo?.Token;
            alteredListeMemo.DateLocale =
                ((long)(DateTime.UtcNow - UnixOriginDate).TotalMilliseconds).ToString();

            return alteredListeMemo;
        }

        /// <summary>
        /// Answers through listeners rather than a return value; no listener call happens when a
        /// token must be fetched first, on a token error, or when the reply has no Status.
        /// </summary>
        public async Task RequestSuggestionsFor(string expression)
        {
            var minExpr = expression.Trim().ToLower();

            // Blank input gets an empty list at once, with no request.
            if (string.IsNullOrEmpty(minExpr))
            {
                foreach (var listener in _listeners) listener.SuggestionsReceived(expression, new List<string>());
                return;
            }

            // Cached results are used only when Connectivity reports full Internet access, the
            // only NetworkAccess value above ConstrainedInternet; otherwise the request below
            // runs.
            if (_cacheSuggestions.ContainsKey(minExpr) && Connectivity.NetworkAccess > NetworkAccess.ConstrainedInternet)
            {
                foreach (var listener in _listeners)
                    listener.SuggestionsReceived(expression, _cacheSuggestions[minExpr]);
                return;
            }

            if (_tokenInfo?.Token == null || _tokenInfo.BaseUrl == null)
            {
                // Only fetches the token; this input gets no answer, so a later call must repeat
                // the request.
                await ResetTokenAsync(false);
                return;
            }

            // The untrimmed input is sent, while the cache key is the trimmed, lower-cased form.
            var content = JsonConvert.SerializeObject(new MemoSuggestionPayload(_tokenInfo.Token, expression));

            MemoSuggestionResult result = null;
            result = await DependencyService.Get<HttpService>().PostExternalApi<MemoSuggestionResult>(_tokenInfo.BaseUrl + "/Suggestion/Recuperer", content);

            if (result?.Status != null)
            {
                if (result.Status.Code == 2)
                {
                    // Code 2 is the same token error as in SynchronizeAsync: a new token is
                    // fetched and no suggestions are reported.
                    await ResetTokenAsync(false);
                }
                else if (result.Status.Code == 0 && result.Suggestions != null && result.Suggestions.Count > 0)
                {
                    var i = 0;
                    var suggestions = new string[result.Suggestions.Count];
                    foreach (var suggestion in result.Suggestions)
                    {
                        suggestions[i] = suggestion.Expression;
                        i++;
                    }

                    // Only non-empty successful results are cached.
                    _cacheSuggestions[minExpr] = suggestions;

                    foreach (var listener in _listeners) listener.SuggestionsReceived(expression, suggestions);
                }
                else
                {
                    foreach (var listener in _listeners)
                        listener.SuggestionsReceived(expression, new List<string>());
                }
            }
        }
    }
}
