/*
 * Static helpers for the coupon screen: they filter and sort coupons still active today, add a
 * coupon to the user's card through one of two HTTP endpoints chosen by coupon type, read the
 * coupon list from the cache service, and add a coupon to the memo list. A one-slot semaphore
 * makes the cache read in GetCouponData and the cache write in AddCouponIntoCard take turns.
 * NumberAddCoupon counts successful card additions so that the first three each fire their own
 * analytics event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bill.Models.Coupons;
using Bill.Business.Models.Liste;
using Bill.Business.Models.Services;
using Bill.Services;
using Bill.Business.Services;
using Bill.Business.Utils.Helpers;
using Bill.Business.Services.Http;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.UI.Coupons
{
    public static class CouponsManager
    {
        /// <summary>
        /// Static counter of successful card additions. Only the values 0 to 2 trigger an event;
        /// after the third success it stays at 3.
        /// </summary>
        public static int NumberAddCoupon { get; set; } = 0;

        /// <summary>
        /// Initial and maximum count of 1 make this a mutual-exclusion lock. It is awaited rather
        /// than blocked on, so the calling thread is not held while waiting.
        /// </summary>
        private static readonly SemaphoreSlim _couponsCacheSemaphore = new SemaphoreSlim(1, 1);

        #region INTERNALS

        /// <summary>
        /// Compares dates only, so a coupon ending at 08:00 today still passes at 20:00. Sorting by
        /// end date, then by id, keeps the order stable for equal dates. A null couponsInfo or
        /// CouponData gives an empty queryable, never null.
        /// </summary>
        internal static IQueryable<Coupon> GetValidOrderedCoupons(CouponsInfo couponsInfo)
        {
            try
            {
                return couponsInfo?.CouponData?.Where(coupon => coupon.ActivationEndDate.Date >= DateTime.Now.Date)
                                              .OrderBy(c => c.ActivationEndDate)
                                              .ThenBy(c => c.CouponId)
                                              .AsQueryable() ?? new List<Coupon>().AsQueryable();
            }
            catch
            {
                return new List<Coupon>().AsQueryable();
            }
        }

        /// <summary>
        /// BR coupons are posted to AJOUTER_BON_IXNELIA with their extra offer id, and all other
        /// types to AJOUTER_BON_FENMELIN.
        /// </summary>
        internal static async Task<bool> AddCouponIntoCard(CouponsInfo couponsInfo, Coupon coupon)
        {
            var payload = new CouponAddPayload()
            {
                Id = coupon.CouponId,
                Token = App.AppContext.Token
            };

            if (coupon.Type == Coupon.CouponType.BR)
            {
                payload.IxneliaOffreId = coupon.IxneliaOffreId;
            }

            var response = await DependencyService.Get<HttpService>().Post<GenericResponse<CouponAddResponse>>((coupon.Type == Coupon.CouponType.BR) ? 
                ServiceDescriptor.AJOUTER_BON_IXNELIA : ServiceDescriptor.AJOUTER_BON_FENMELIN, 
                payload);

            // On a null or failed response, the coupon and the cache are left untouched.
            if (response == null || ! response.IsSuccessfull())
                return false;

            // For example, the third success sees 2, tags AjoutTroisBonCarte and moves the counter
            // to 3. Later successes fall into default and tag nothing.
            switch (NumberAddCoupon)
            {
                case 0:
                    DependencyService.Get<BatchProxyService>().TagEvent(BatchProxyService.TrackEvent.AjoutBonCarte);
                    NumberAddCoupon++;
                    break;
                case 1:
                    DependencyService.Get<BatchProxyService>().TagEvent(BatchProxyService.TrackEvent.AjoutDeuxBonCarte);
                    NumberAddCoupon++;
                    break;
                case 2:
                    DependencyService.Get<BatchProxyService>().TagEvent(BatchProxyService.TrackEvent.AjoutTroisBonCarte);
                    NumberAddCoupon++;
                    break;
                default:
                    break;
            }

            coupon.IsCouponOnCard = true;

            // Non-BR coupons take the validation end date returned by the server, while BR coupons
            // keep their own date.
            if (coupon.Type != Coupon.CouponType.BR)
            {
                coupon.ActivationEndDate = response.Data.ValidationEndDate;
            }

            // Writes the whole couponsInfo back. The coupon shown may be an equal copy from an
            // earlier load (the screen keeps its list when a reload brings the same content), so it
            // takes the place of couponsInfo's coupon of the same id and the cache holds it added.
            var index = couponsInfo?.CouponData?.FindIndex(c => c.CouponId == coupon.CouponId) ?? -1;
            // When no coupon with this id is found, the list is cached as it was, without this
            // coupon's new state.
            if (index >= 0)
                couponsInfo.CouponData[index] = coupon;
            // The lock is held only around the write, so it cannot run while GetCouponData is
            // reading. The finally block releases it even if the insert throws.
            await _couponsCacheSemaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                // Insert cache
                await DependencyService.Get<CRCCacheService>().InsertAsync(ServiceDescriptor.LISTE_BONS, 0, couponsInfo, null).ConfigureAwait(false);
            }
            finally
            {
                _couponsCacheSemaphore.Release();
            }

            return true;
        }

        /// <summary>
        /// With useCache, FetchAsync is called with server exceptions thrown and maintenance mode
        /// not silent; otherwise Get is called. The lock is held for the whole awaited call, so a
        /// concurrent card addition waits for it.
        /// </summary>
        internal static async Task<CouponsInfo> GetCouponData(bool useCache, CancellationToken cancellationToken)
        {
            await _couponsCacheSemaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                return useCache
                    ? await DependencyService.Get<CRCCacheService>().FetchAsync<CouponsInfo>(
                        ServiceDescriptor.LISTE_BONS,
                        cancellationToken,
                        throwsOnServerException: true,
                        silentMaintenanceMode: false)
                    : await DependencyService.Get<CRCCacheService>()
                        .Get<CouponsInfo>(ServiceDescriptor.LISTE_BONS, cancellationToken, true);
            }
            finally
            {
                _couponsCacheSemaphore.Release();
            }
        }

        /// <summary>
        /// Does nothing when no current store is set. AddedToMemo is set on the UI thread, and only
        /// when AddAsync reports success.
        /// </summary>
        internal static async Task AddCouponToMemo(Coupon coupon)
        {
            if (App.AppContext.CurrentMagasin != null)
            {
                var metadata = new ExpMemoMetadata("Bon", coupon.CouponId, coupon.EanToShow, coupon.ActivationEndDate, App.AppContext.CurrentMagasin.Name);
                var result = await ListeMemoManager.Shared.AddAsync(coupon.TitleText, coupon.EanToShow, null, metadata);

                if (result)
                {
                    ThreadHelper.InvokeOnUIThread(() =>
                    {
                        coupon.AddedToMemo = true;
                    });
                }
            }
        }

        #endregion
    }
}
