using System.Threading.Tasks;

namespace Bill.Business.Services.StoreReview
{
    /// <summary>
    /// The platform's in-app store review prompt.
    /// </summary>
    public interface IStoreReviewService
    {
        Task RequestReviewAsync(bool testMode);
    }
}
