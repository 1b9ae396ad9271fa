/*
 * Xamarin.Forms commands that run an action and then record a usage statistic for a module through
 * the registered StatisticsService. If the action throws, no statistic is added.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Services.Statistics;
using Xamarin.Forms;

namespace Bill.Core.Commands
{
    public class CommandWithLogging : Command
    {
        public CommandWithLogging(Action execute, StatisticsInfo.Modules statisticKey) : base(() => { execute(); 
            DependencyService.Get<StatisticsService>().AddStatistic(statisticKey);
        }) { }
    }
    
    public class CommandWithLoggingAsync : Command
    {
        public CommandWithLoggingAsync(Func<Task> execute, StatisticsInfo.Modules statisticKey) :
            base(() => { ExecuteAndLogStatistic(execute, statisticKey); })
        {
        }

        public CommandWithLoggingAsync(Func<Task> execute, Func<bool> canExecute, StatisticsInfo.Modules statisticKey) :
            base(() => { ExecuteAndLogStatistic(execute, statisticKey); }, canExecute)
        {
        }

        /// <summary>
        /// The async void method lets Execute return before the task ends. The statistic is added
        /// only after the awaited task completes without fault.
        /// </summary>
        private static async void ExecuteAndLogStatistic(Func<Task> execute, StatisticsInfo.Modules statisticKey)
        {
            await execute.Invoke();

            DependencyService.Get<StatisticsService>().AddStatistic(statisticKey);
        }
    }
}
