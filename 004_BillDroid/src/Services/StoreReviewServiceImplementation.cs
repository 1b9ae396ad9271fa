/*
 * Opens an app's Play Store listing and runs the in-app review flow. RequestReviewAsync starts a
 * review-info request and awaits a TaskCompletionSource that OnComplete resolves. OnComplete
 * listens to both the request task and the launch task, using _forceReturn to tell which one
 * finished: after a successful request it launches the review flow, and when the launch task
 * completes it resolves true. A failed request or an exception resolves false.
 */
using Android.Content;
using Android.OS;
using Bill.Core;
using Bill.Services.Abstract.StoreReview;
using Com.Google.Android.Play.Core.Review;
using Com.Google.Android.Play.Core.Review.Testing;
using Com.Google.Android.Play.Core.Tasks;
using Java.Lang;
using System.Threading.Tasks;
using AndroidApp = Android.App.Application;
using AndroidIntent = Android.Content.Intent;
using PlayTask = Com.Google.Android.Play.Core.Tasks.Task;
using Task = System.Threading.Tasks.Task;

namespace Bill.Droid.Services
{
    public class StoreReviewServiceImplementation : Java.Lang.Object, IStoreReviewService, IOnCompleteListener
    {
        private IReviewManager _reviewManager;
        /// <summary>
        /// Completed by OnComplete; replaced on each RequestReviewAsync call.
        /// </summary>
        private TaskCompletionSource<bool> _taskCompletionSource;
        /// <summary>
        /// False while waiting for the request task, true once the launch task has been started.
        /// </summary>
        private bool _forceReturn;
        private PlayTask _launchTask;

        public void OpenStoreListing(string appId)
        {
            OpenStoreReviewPage(appId);
        }

        private AndroidIntent GetRateIntent(string url)
        {
            AndroidIntent intent = new AndroidIntent(AndroidIntent.ActionView, Android.Net.Uri.Parse(url));
            intent.AddFlags(ActivityFlags.NoHistory);
            intent.AddFlags(ActivityFlags.MultipleTask);
            if ((int)Build.VERSION.SdkInt >= 21)
            {
                intent.AddFlags(ActivityFlags.NewDocument);
            }
            else
            {
                intent.AddFlags(ActivityFlags.ClearWhenTaskReset);
            }
            intent.SetFlags(ActivityFlags.ClearTop);
            intent.SetFlags(ActivityFlags.NewTask);

            return intent;
        }

        public void OpenStoreReviewPage(string appId)
        {
            // The market scheme needs the Play Store app; if no activity handles it, StartActivity
            // throws and the https page is tried next, and a second failure is only logged.
            string url = "market://details?id=" + appId;
            try
            {
                AndroidIntent rateIntent = GetRateIntent(url);
                AndroidApp.Context.StartActivity(rateIntent);
            }
            catch (System.Exception e)
            {
                Logger.WriteLog("Unable to launch app store: " + e.Message);
                url = "https://play.google.com/store/apps/details?id=" + appId;
                try
                {
                    AndroidIntent rateIntent = GetRateIntent(url);
                    AndroidApp.Context.StartActivity(rateIntent);
                }
                catch (System.Exception f)
                {
                    Logger.WriteLog("Unable to launch app store: " + f.Message);
                }
            }
        }

        public async Task RequestReviewAsync(bool testMode)
        {
            // A pending earlier call is cancelled, so its await throws TaskCanceledException and
            // skips its disposal.
            _taskCompletionSource?.TrySetCanceled();

            _taskCompletionSource = new TaskCompletionSource<bool>();
            if (testMode)
            {
                _reviewManager = new FakeReviewManager(AndroidApp.Context);
            }
            else
            {
                _reviewManager = ReviewManagerFactory.Create(AndroidApp.Context);
            }

            // Reset so the first OnComplete is treated as the request task's completion.
            _forceReturn = false;
            PlayTask request = _reviewManager.RequestReviewFlow();
            request.AddOnCompleteListener(this);
            // Resumes only once OnComplete sets a result or a newer call cancels this source.
            await _taskCompletionSource.Task;
            _reviewManager.Dispose();
            request.Dispose();
        }

        public void OnComplete(PlayTask task)
        {
            // Covers two cases: a failed request (_forceReturn false, result false) or a finished
            // launch task (_forceReturn true, result true even if the launch itself failed).
            if (!task.IsSuccessful || _forceReturn)
            {
                _taskCompletionSource.TrySetResult(_forceReturn);
                _launchTask?.Dispose();
            }
            else
            {
                try
                {
                    ReviewInfo info = (ReviewInfo)task.GetResult(Class.FromType(typeof(ReviewInfo)));
                    // Set before launching so the launch task's completion takes the first branch
                    // and ends the flow.
                    _forceReturn = true;
                    // Needs a current activity to show the review dialog; any exception here is
                    // logged and the result becomes false.
                    _launchTask = _reviewManager.LaunchReviewFlow(Xamarin.Essentials.Platform.CurrentActivity, info);
                    _launchTask.AddOnCompleteListener(this);
                }
                catch (System.Exception e)
                {
                    Logger.WriteLog(e);
                    _taskCompletionSource.TrySetResult(false);
                }
            }
        }
    }
}
