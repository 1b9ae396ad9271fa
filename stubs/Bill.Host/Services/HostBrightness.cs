// Stands in for 004_BillDroid BrightnessManagement: full screen brightness while a card is shown.
using Bill.Business.Services.Abstract;

namespace Bill.Host.Services
{
    public class HostBrightness : IBrightnessManagement
    {
        public void ForceBrightnessFull() => DeviceLog.Show("screen brightness: full");

        public void ForceBrightnessNormal() => DeviceLog.Show("screen brightness: back to the system's");
    }
}
