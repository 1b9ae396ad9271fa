using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Business.Utils.Helpers
{
    public static class ThreadHelper
    {
        #region Properties

        public static int MainThreadId { get; private set; }

        #endregion

        #region Initialisation

        /// <summary>
        /// Must be called at startup with the UI thread's managed id. Until then MainThreadId is 0,
        /// which matches no thread, so every InvokeOnUIThread call is queued.
        /// </summary>
        public static void Initialize(int mainThreadId)
        {
            MainThreadId = mainThreadId;
        }

        #region Communs helpers

        public static bool IsOnMainThread => Environment.CurrentManagedThreadId == MainThreadId;

        /// <summary>
        /// On the main thread the action runs synchronously before the method returns, unless
        /// forceAsync is set. Otherwise it is queued and the method returns before the action runs.
        /// </summary>
        public static void InvokeOnUIThread(Action actionToPlay, bool forceAsync = false)
        {
            if (IsOnMainThread && !forceAsync)
            {
                actionToPlay.Invoke();
                return;
            }

            Device.BeginInvokeOnMainThread(actionToPlay);
        }

        #endregion

        #endregion

        #region Asynchronous Methods

        #region Handlers

        #region Action

        /// <summary>
        /// Invoke on main thread using the action to play as an explicit parameter
        /// </summary>
        /// <param name="actionToPlay">Explicit action to play</param>
        /// <returns></returns>
        public static Task InvokeOnUIThreadAsync(Action actionToPlay)
        {
            // The task completes after the action has run on the main thread, and any exception
            // from the action surfaces through it.
            return MainThread.InvokeOnMainThreadAsync(actionToPlay);
        }
        #endregion

        #region Task

        /// <summary>
        /// Invoke on main thread using the action to play as an explicit parameter
        /// </summary>
        /// <param name="actionToPlayAsync">Explicit action to play</param>
        /// <returns></returns>
        public static Task InvokeOnUIThreadAsync(Func<Task> actionToPlayAsync)
        {
            return MainThread.InvokeOnMainThreadAsync(actionToPlayAsync);
        }
        #endregion

        #endregion

        #endregion
    }
}
