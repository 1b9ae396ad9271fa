// Stand-in for Xamarin.Essentials.MainThread: hands on to the main thread of the Xamarin.Forms
// platform (Device.IsInvokeRequired, Device.BeginInvokeOnMainThread, Device.InvokeOnMainThreadAsync).
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static bool IsMainThread => !Device.IsInvokeRequired;

        // Runs at once when already on the main thread, else queues it there.
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread)
                action();
            else
                Device.BeginInvokeOnMainThread(action);
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            if (!IsMainThread)
                return Device.InvokeOnMainThreadAsync(action);
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception exception)
            {
                return Task.FromException(exception);
            }
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) =>
            IsMainThread ? funcTask() : Device.InvokeOnMainThreadAsync(funcTask);

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) =>
            IsMainThread ? funcTask() : Device.InvokeOnMainThreadAsync(funcTask);
    }
}
