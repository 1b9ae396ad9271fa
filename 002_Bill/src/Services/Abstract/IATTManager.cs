/*
 * Platform contract for asking app-tracking permission and sending the answer tag.
 */
namespace Bill.Business.Services.Abstract
{
    public interface IATTManager
    {
        void AskAppTrackingIfNeededAndSetSDK();
        void SendAppTrackingAnswerTag();
    }
}
