using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Bill
{
    // In the namespace Bill that encloses every caller: the view models name it under Bill.Core
    // or under Bill.Core.Commands.
    /// <summary>
    /// Wraps async delegates in Command without awaiting them, so exceptions from the returned task
    /// are not observed here.
    /// </summary>
    public class CommandAsync : Command
    {
        public CommandAsync(Func<Task> execute) : base(() => { execute(); }) { }
        public CommandAsync(Func<object, Task> execute) : base((arg) => { execute(arg); }) { }
        public CommandAsync(Func<object, Task> execute, Func<object, bool> canExecute) : base((arg) => { execute(arg); }, canExecute) { }
        public CommandAsync(Func<Task> execute, Func<bool> canExecute) : base(() => { execute(); }, canExecute) { }
    }

    /// <summary>
    /// Generic command whose ExecuteAsync returns the task, so callers and tests can await it. The
    /// ICommand path does not await.
    /// </summary>
    public class CommandAsync<T> : ICommand
    {

        /// <summary>
        /// The function to be executed on command.
        /// </summary>
        private readonly Func<T, Task> _executeFunc;
        /// <summary>
        /// The Func for check if the command can be executed.
        /// </summary>
        private readonly Func<object, bool> _canExecuteFunc;
        /// <summary>
        /// The Action invoked when the executed task faults.
        /// </summary>
        private readonly Action<Exception> _onExceptionAction;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="executeFunc">Function to be executed on command.</param>
        /// <param name="canExecuteFunc">Function to be executed for validate commnand status.</param>
        public CommandAsync(Func<T, Task> executeFunc,
                            Func<object, bool> canExecuteFunc = null,
                            Action<Exception> onExceptionAction = null,
                            bool continueOnCapturedContext = false)
        {
            _executeFunc = executeFunc ?? throw new ArgumentNullException(nameof(executeFunc));
            // A null predicate means the command can always execute.
            _canExecuteFunc = canExecuteFunc;
            _onExceptionAction = onExceptionAction;
        }

        /// <summary>
        /// Event for the command status change.
        /// </summary>
        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// Checks whether the command can be executed.
        /// </summary>
        /// <param name="parameter">Command parameter.</param>
        /// <returns>True if can be executed.</returns>
        public bool CanExecute(object parameter)
        {
            // Must be raised by hand through RaiseCanExecuteChanged, because nothing re-evaluates
            // it on its own.
            return _canExecuteFunc?.Invoke(parameter) ?? true;
        }


        /// <summary>
        /// Execute the command asynchronously.
        /// </summary>
        /// <param name="parameter">Generic type command parameter.</param>
        /// <returns>Task.</returns>
        public Task ExecuteAsync(T parameter)
        {
            return _executeFunc(parameter);
        }

        /// <summary>
        /// Raises CanExecuteChanged event.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        void ICommand.Execute(object parameter)
        {
            // The cast throws when the parameter is of another type. A null parameter becomes
            // default(T) for value types only when T is nullable.
            var task = ExecuteAsync((T)parameter);
            if (_onExceptionAction != null && task != null)
            {
                task.ContinueWith(t => _onExceptionAction(t.Exception.InnerException ?? t.Exception),
                                  TaskContinuationOptions.OnlyOnFaulted);
            }
        }
    }
}
