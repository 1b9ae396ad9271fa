// Stands in for 004_BillDroid MediaServiceImplementation: sets up the phone's media player.
using Bill.Business.Services.Abstract;

namespace Bill.Host.Services
{
    public class HostMediaService : IMediaService
    {
        public void Initialize() => DeviceLog.Log("media player ready");
    }
}
