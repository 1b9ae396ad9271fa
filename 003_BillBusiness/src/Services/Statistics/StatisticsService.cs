/*
 * Records usage statistics and posts them to the ADD_STATS service in batches. Each AddStatistic
 * call starts a background task that loads saved states from the cache on first use and appends a
 * new Statistic. Unless the send is forced, only every fourth call posts all unsent statistics
 * together. States are marked sent when a post succeeds and are then written back to the cache,
 * where sent entries at least a day old are dropped. Apart from an unmapped module, all errors are
 * logged rather than thrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Services;
using Bill.Business.Models.Statistics;
using Bill.Business.Services.Http;
using Bill.Business.Utils.Extensions;

namespace Bill.Business.Services.Statistics
{
    public class StatisticsService
    {
        private const string StatisticsStateKey = "StatisticsState";
        private bool _initialized;
        private BlockingCollection<StatisticStateInfo> _statisticsStates;
        /// <summary>
        /// Counts down the unforced calls left before a post. For example, calls one to three leave
        /// it at 3, 2 and 1 and only save. Call four reaches 0, posts, and adds 4 back.
        /// </summary>
        private int _counterBeforeSend = 4;
        /// <summary>
        /// Cancelled and replaced before each post, so a new post cancels a previous post still in
        /// flight.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public bool StatisticsEnabled { get; set; }

        public void AddStatistic(StatisticsInfo.Modules module, bool forceSend = false)
        {
            if (!StatisticsEnabled || module == StatisticsInfo.Modules.None)
            {
                return;
            }

            // An unmapped module throws synchronously to the caller, unlike failures inside the
            // background task, which are only logged.
            if (!StatisticsInfo.ModuleKeysAssociations.ContainsKey(module))
            {
                throw new NotImplementedException($"Module {Enum.GetName(typeof(StatisticsInfo.Modules), module)} no associated to a key");
            }

            // The call is fire-and-forget: the caller returns at once and the task handles its own
            // exceptions.
            Task.Factory.StartNew(() => SendModuleStatisticsAsync(module, forceSend));
        }

        public void AddStatistic(string key)
        {
            if (!StatisticsEnabled)
            {
                return;
            }

            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            Task.Factory.StartNew(() => SendManualKeyStatisticsAsync(key));
        }

        private async Task<BlockingCollection<StatisticStateInfo>> InitializeAsync()
        {
            if (_statisticsStates == null)
            {
                // The cache is read only while the collection is null, so later calls reuse the
                // in-memory states.
                var statesFromCache = await CacheService.Current.GetDataIfExistAsync<List<StatisticStateInfo>>(StatisticsStateKey);

                var loadedStates = new BlockingCollection<StatisticStateInfo>();

                if (statesFromCache != null)
                {
                    foreach (var stateItem in statesFromCache)
                    {
                        loadedStates.Add(stateItem);
                    }
                }

                // If two tasks load concurrently, the first collection stored wins and the other
                // is discarded.
                Interlocked.CompareExchange(ref _statisticsStates, loadedStates, null);
            }

            _initialized = true;

            return _statisticsStates;
        }

        internal async Task ResetAsync()
        {
            try
            {
                await CacheService.Current.DeleteDataAsync(StatisticsStateKey);

                // The cache entry is deleted before the field is cleared, so InitializeAsync finds
                // nothing and starts an empty collection.
                _statisticsStates = null;

                await InitializeAsync();
            }
            catch (Exception ex)
            {
                Logger.WriteLog("Reset Statistics Problem:" + ex);
            }
        }

        private async Task SendModuleStatisticsAsync(StatisticsInfo.Modules? newStatModule = null, bool forceSend = false)
        {
            try
            {
                if (!_initialized)
                {
                    await InitializeAsync();
                }

                // A module whose server key is blank or whitespace records nothing.
                if (newStatModule != null && !string.IsNullOrWhiteSpace(StatisticsInfo.ModuleKeysAssociations[newStatModule.Value].ServerKey))
                {
                    var nStat = new Statistic { Date = DateTime.Now, ModuleName = StatisticsInfo.ModuleKeysAssociations[newStatModule.Value].ServerKey };
                    await SendStatisticsAsync(nStat, forceSend);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLog("Send Statistics Problem:" + ex);
            }
        }

        private async Task SendManualKeyStatisticsAsync(string manualKey)
        {
            try
            {
                if (!_initialized)
                {
                    await InitializeAsync();
                }

                var nStat = new Statistic { Date = DateTime.Now, ModuleName = manualKey };
                await SendStatisticsAsync(nStat);
            }
            catch (Exception ex)
            {
                Logger.WriteLog("Send Statistics Problem:" + ex);
            }
        }

        private async Task SendStatisticsAsync(Statistic statistic, bool forceSend = false)
        {
            try
            {
                // The new statistic is added before unsent states are selected, so it is part of
                // this batch.
                _statisticsStates.Add(new StatisticStateInfo { Statistic = statistic });

                var statisticsToSend = _statisticsStates.Where(statisticStateItem => !statisticStateItem.Sent).ToList();

                if (statisticsToSend.Any())
                {
                    var payload = new StatisticsPayload { Statistics = statisticsToSend.Select(statisticToSendItem => statisticToSendItem.Statistic).ToList() };

                    // If ADD_STATS is not activated, the method returns without saving, so new
                    // statistics stay only in memory until a later save.
                    if (!ServiceDescriptor.ADD_STATS.IsActivated())
                    {
                        return;
                    }

                    if (!forceSend)
                    {
                        Interlocked.Decrement(ref _counterBeforeSend);

                        if (_counterBeforeSend > 0)
                        {
                            // While counting down, the states are still persisted so unsent
                            // statistics survive an app restart.
                            await SaveStatisticStatesAsync(statisticsToSend.Any());
                            return;
                        }

                        Interlocked.Add(ref _counterBeforeSend, 4);
                    }

                    _cancellationTokenSource.Cancel();
                    _cancellationTokenSource = new CancellationTokenSource();

                    var result = await Xamarin.Forms.DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.ADD_STATS, payload, null, false, true, _cancellationTokenSource.Token, false);

                    // On success only the states in this batch are marked sent.
                    if (result is { IsSuccessful: true })
                    {
                        foreach (var statisticsState in statisticsToSend)
                        {
                            statisticsState.Sent = true;
                        }
                    }
                }

                // The cache is written whenever the batch had unsent statistics, whether or not
                // the post succeeded.
                await SaveStatisticStatesAsync(statisticsToSend.Any());
            }
            catch (Exception ex)
            {
                Logger.WriteLog("Send Statistics Problem:" + ex);
            }
        }

        private Task SaveStatisticStatesAsync(bool statisticSent)
        {
            // Only sent states at least a full day old are removed; unsent ones are kept at any
            // age. For example, a sent statistic from 25 hours ago is removed and one from 23
            // hours ago stays.
            var statisticsStatesToDelete = _statisticsStates.Where(statisticStateItem => statisticStateItem.Sent && (DateTime.Now - statisticStateItem.Statistic.Date).TotalDays >= 1).ToList();

            foreach (var statisticsStateToDelete in statisticsStatesToDelete)
            {
                _statisticsStates.Remove(statisticsStateToDelete);
            }

            // The cache is rewritten only when asked to or when something was pruned; otherwise no
            // write happens.
            if (statisticSent || statisticsStatesToDelete.Any())
            {
                return CacheService.Current.AddDataAsync(StatisticsStateKey, _statisticsStates);
            }

            return Task.CompletedTask;
        }
    }
}
