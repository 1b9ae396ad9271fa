namespace Bill.Services.Abstract
{
    public interface IATTManager
    {
        void AskAppTrackingIfNeededAndSetSDK();
        void SendAppTrackingAnswerTag();
    }
}
