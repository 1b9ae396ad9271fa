// Stands in for 004_BillDroid StoreReviewServiceImplementation: the store's in-app review prompt.
using System.Threading.Tasks;
using Bill.Business.Services.StoreReview;

namespace Bill.Host.Services
{
    public class HostStoreReviewService : IStoreReviewService
    {
        public Task RequestReviewAsync(bool testMode)
        {
            DeviceLog.Show("store review prompt" + (testMode ? " (test)" : ""));
            return Task.CompletedTask;
        }
    }
}
