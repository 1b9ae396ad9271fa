/*
 * Shows the platform's store review prompt through a service resolved from DependencyService and
 * records when it was last requested. RequestReviewAction is a ready-made trigger that moves the
 * request onto the main thread, which RequestForReviewAsync requires. RequestForReviewAsync sets
 * bypassQuota to true on entry, so the four-month quota check it guards is skipped.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Services.DeviceInfo;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Bill.Business.Services.StoreReview
{
    public class StoreReviewClient
    {
        public static readonly Action RequestReviewAction = () =>
        {
            var storeServiceInstance = DependencyService.Get<StoreReviewClient>();

            // Switches to the main thread because RequestForReviewAsync returns false when called
            // from any other thread.
            Device.InvokeOnMainThreadAsync(async () =>
            {
                return await storeServiceInstance.RequestForReviewAsync();
            });
        };

        private const string StoreReviewStateKey = "StoreReviewStateKey";
        private readonly IStoreReviewService _storeReviewService;

        #region Constructor

        public StoreReviewClient()
        {
            _storeReviewService = DependencyService.Get<IStoreReviewService>();
        }
        #endregion

        public async Task<bool> RequestForReviewAsync(bool bypassQuota = false)
        {
            bypassQuota = true; // Le store à besoin d'avoir des avis pour fonctionner, il y a trop peu d'avis, on doit afficher la modale à chaque fois.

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

                // Réinitializing the state
                CacheService.Current.AddValueString(StoreReviewStateKey, DateTime.Now.ToString(CultureInfo.InvariantCulture));

                await _storeReviewService.RequestReviewAsync(false);

                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteLog(ex);

                return false;
            }
        }

        private bool CanAskReviewToUser()
        {
            if (DependencyService.Get<DeviceInfoService>().IsGalmetroDevice())
            {
                return true;
            }

            string lastReviewCached = CacheService.Current.GetStringValueIfExist(StoreReviewStateKey);
            if (string.IsNullOrEmpty(lastReviewCached))
            {
                return true;
            }

            // Allowed again four months after the stored time. For example, a value stored four
            // months and one day ago passes, while one stored three months ago does not.
            var lastReviewDate = DateTime.Parse(lastReviewCached, CultureInfo.InvariantCulture).AddMonths(4);
            return lastReviewDate <= DateTime.Now;
        }
    }
}
