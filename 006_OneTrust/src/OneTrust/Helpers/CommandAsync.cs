using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace OneTrust.Helpers
{
    /// <summary>
    /// Command over a Task-returning delegate. The task is discarded, so Execute returns at the
    /// delegate's first incomplete await.
    /// </summary>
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
}
