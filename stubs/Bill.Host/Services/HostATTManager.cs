// Stands in for 004_BillDroid ATTManagerImplementation: Android asks no tracking permission and
// starts the tracking SDKs (Adjust, Facebook, Firebase) at once.
using Bill.Business.Services.Abstract;

namespace Bill.Host.Services
{
    public class HostATTManager : IATTManager
    {
        public void AskAppTrackingIfNeededAndSetSDK() => DeviceLog.Log("tracking SDKs started: Adjust, Facebook, Firebase");

        public void SendAppTrackingAnswerTag()
        {
        }
    }
}
