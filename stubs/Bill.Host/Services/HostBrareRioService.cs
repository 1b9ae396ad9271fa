// Stands in for 004_BillDroid BrareRioServiceImplementation (the bot-protection SDK of
// 005_COBrarerioSdk): no bot protection runs here, so no response is a challenge.
using System.Collections.Generic;
using System.Threading.Tasks;
using Bill.Business.Services;

namespace Bill.Host.Services
{
    public class HostBrareRioService : IBrareRioService
    {
        public void Initialize(string brareRioApiKey) => DeviceLog.Log("bot protection started");

        public IDictionary<string, string> AddBrareRioHeaders(Dictionary<string, string> headers) => headers;

        public bool VerifyResponse(Dictionary<string, string> headers, int statusCode, string url) => false;

        public Task HandleResponse(Dictionary<string, string> headers, int statusCode, string responseContent, string url)
        {
            DeviceLog.Show("bot protection captcha for " + url);
            return Task.CompletedTask;
        }

        public void HandleTouchEvent(object motionEvent, object view)
        {
        }
    }
}
