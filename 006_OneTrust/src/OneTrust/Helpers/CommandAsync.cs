/*
 * Adapts Task-returning delegates to ICommand for bindings. The non-generic class wraps each
 * delegate in a Xamarin.Forms Command that starts the task without awaiting it, so Execute returns
 * once the delegate first yields. CommandAsync<T> implements ICommand directly: it casts the
 * parameter to T, offers ExecuteAsync for callers that want to await the work, and can pass the
 * exception from a faulted task to a handler.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace OneTrust.Helpers
{
    internal class CommandAsync : Command
    {
        public CommandAsync(Func<Task> execute) : base(execute: () => { execute(); })
        {

        }

        public CommandAsync(Func<object, Task> execute) : base(execute: (arg) => { execute(arg); })
        {

        }

        public CommandAsync(Func<object, Task> execute, Func<object, bool> canExecute) : base(execute: (arg) => { execute(arg); }, canExecute)
        {
        }

        public CommandAsync(Func<Task> execute, Func<bool> canExecute) : base(execute: () => { execute(); }, canExecute)
        {
        }
    }

    internal class CommandAsync<T> : ICommand
    {
        private readonly Func<T, Task> _executeFunc;
        private readonly Func<object, bool> _canExecuteFunc;
        private readonly Action<Exception> _onExceptionAction;
        private readonly bool _continueOnCapturedContext;

        /// <summary>
        /// Only executeFunc is required. With no canExecuteFunc the command is always executable,
        /// and with no onExceptionAction faults are not reported.
        /// </summary>
        public CommandAsync(
            Func<T, Task> executeFunc,
            Func<object, bool> canExecuteFunc = null,
            Action<Exception> onExceptionAction = null,
            bool continueOnCapturedContext = false)
        {
            _executeFunc = executeFunc ?? throw new ArgumentNullException(nameof(executeFunc));
            _canExecuteFunc = canExecuteFunc;
            _onExceptionAction = onExceptionAction;
            _continueOnCapturedContext = continueOnCapturedContext;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
            => _canExecuteFunc?.Invoke(parameter) ?? true;

        public Task ExecuteAsync(T parameter)
            => _executeFunc(parameter);

        /// <summary>
        /// Call this after the state behind canExecuteFunc changes, so bound controls query
        /// CanExecute again.
        /// </summary>
        public void RaiseCanExecuteChanged()
            => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// The cast to T requires a parameter of type T; null only works when T is a reference or
        /// nullable type. The continuation runs only on fault and hands over the inner exception
        /// when there is one, which unwraps the AggregateException of a single failure.
        /// </summary>
        void ICommand.Execute(object parameter)
        {
            var task = ExecuteAsync((T)parameter);
            if (_onExceptionAction != null && task != null)
            {
                task.ContinueWith(t => _onExceptionAction(t.Exception.InnerException ?? t.Exception),
                                  TaskContinuationOptions.OnlyOnFaulted);
            }
        }
    }
}
