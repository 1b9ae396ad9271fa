// Stands in for 004_BillDroid LoggingImplementation: release logging (logcat on staff devices).
using Bill.Business.Services.Abstract;

namespace Bill.Host.Services
{
    public class HostLogging : ILoggingRelease
    {
        public void Log(string message) => DeviceLog.Log("log: " + message);
    }
}
