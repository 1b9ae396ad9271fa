/*
 * Gates the platform review prompt behind a cached timestamp. RequestForReviewAsync does nothing
 * off the main thread. Otherwise it consults CanAskReviewToUser unless bypassed, writes the
 * current time to the cache, then awaits the platform call and returns whether it completed.
 * RequestReviewAction resolves an instance through DependencyService and marshals the request onto
 * the main thread, discarding the result.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;


using Bill.Services.Abstract.StoreReview;
using Bill.Services.DeviceInfo;
using Xamarin.Essentials;

namespace Bill.Services.StoreReview
{
    /// <summary>
    /// This class requests a store rating through the platform review service. The stored timestamp
    /// limits requests to one every four months, unless the quota is bypassed or IsGalmetroDevice
    /// returns true.
    /// </summary>
    public class StoreReviewClient
    {
        private readonly IStoreReviewService _storeReviewService;
        private const string StoreReviewStateKey = "StoreReviewStateKey";

        public StoreReviewClient()
        {
            _storeReviewService = DependencyService.Get<IStoreReviewService>();
        }

        public async Task<bool> RequestForReviewAsync(bool bypassQuota = false)
        {
            if (!MainThread.IsMainThread)
            {
                return false;
            }

            try
            {
                if (!bypassQuota && !CanAskReviewToUser())
                {
                    return false;
                }

                // The timestamp is saved before the platform call, so a call that throws still
                // counts against the quota while the catch returns false. Invariant culture here
                // matches the Parse in CanAskReviewToUser.
                CacheService.Current.AddValueString(StoreReviewStateKey, DateTime.Now.ToString(CultureInfo.InvariantCulture));
                await _storeReviewService.RequestReviewAsync();
                return true;
            }
            catch (Exception e)
            {
                Core.Logger.WriteLog(e);
                return false;
            }
        }

        private bool CanAskReviewToUser()
        {
            if (DependencyService.Get<DeviceInfoService>().IsGalmetroDevice())
            {
                return true;
            }

            var lastVisitIndicatorSuccessRequestHour = CacheService.Current.GetStringValueIfExist(StoreReviewStateKey);
            if (string.IsNullOrEmpty(lastVisitIndicatorSuccessRequestHour))
            {
                return true;
            }

            // AddMonths clamps the day, so a request stored on the 31st of a month whose fourth
            // following month has 30 days is allowed again from the 30th.
            return DateTime.Parse(lastVisitIndicatorSuccessRequestHour, CultureInfo.InvariantCulture).AddMonths(4)
                   <= DateTime.Now;
        }

        public static readonly Action RequestReviewAction = delegate
        {
            var storeServiceInstance = DependencyService.Get<StoreReviewClient>();
            // The returned task is not awaited; RequestForReviewAsync logs its own exceptions.
            Device.InvokeOnMainThreadAsync(() => storeServiceInstance.RequestForReviewAsync());
        };
    }
}
