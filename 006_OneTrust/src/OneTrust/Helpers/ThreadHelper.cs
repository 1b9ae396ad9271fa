/*
 * Decides whether an action can run inline or must be posted to the main thread. It compares the
 * current managed thread id with the one recorded by Initialize, so Initialize has to run at
 * startup before IsOnMainThread can be relied on. With forceAsync, the action is always posted,
 * even on the main thread.
 */
using System;
using Xamarin.Forms;

namespace OneTrust.Helpers
{
    internal static class ThreadHelper
    {
        public static int MainThreadId { get; private set; }
        public static bool IsOnMainThread => Environment.CurrentManagedThreadId == MainThreadId;

        internal static void Initialize(int mainThreadId)
        {
            MainThreadId = mainThreadId;
        }

        internal static void InvokeOnUIThread(Action actionToPlay, bool forceAsync = false)
        {
            if (IsOnMainThread && !forceAsync)
            {
                actionToPlay();
			}
			else
			{
				Device.BeginInvokeOnMainThread(actionToPlay);
			}
        }
    }
}
