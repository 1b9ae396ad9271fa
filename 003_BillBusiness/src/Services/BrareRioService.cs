using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.Business.Services
{
    /// <summary>
    /// Disabled until Initialize gets a non-null key. While disabled every call does nothing,
    /// AddBrareRioHeaders returns null rather than the given headers, and VerifyResponse returns
    /// false.
    /// </summary>
    public class BrareRioService
    {
        private readonly IBrareRioService _brarerioService;
        private bool _isEnabled;
        public bool IsCaptchaDisplayed { get; set; }

        public BrareRioService()
        {
            _brarerioService = DependencyService.Get<IBrareRioService>();
        }

        public void Initialize(string brareRioApiKey)
        {
            // Only null keeps the service disabled; any other string, even an empty one, enables
            // it.
            if (brareRioApiKey is null)
            {
                return;
            }

            _brarerioService.Initialize(brareRioApiKey);
            _isEnabled = true;
        }

        public IDictionary<string, string> AddBrareRioHeaders(Dictionary<string, string> headers)
        {
            if (!_isEnabled)
            {
                return null;
            }

            return _brarerioService.AddBrareRioHeaders(headers);
        }

        public bool VerifyResponse(Dictionary<string, string> headers, int statusCode, string url)
        {
            if (!_isEnabled)
            {
                return false;
            }

            return _brarerioService.VerifyResponse(headers, statusCode, url);
        }

        public Task HandleResponse(Dictionary<string, string> headers, int statusCode, string responseContent, string url)
        {
            if (!_isEnabled)
            {
                return Task.CompletedTask;
            }

            return _brarerioService.HandleResponse(headers, statusCode, responseContent, url);
        }

        /// <summary>
        /// Handle the touch event inside WebViews, usefull to generate the signal JSON for BrareRio checks
        /// </summary>
        /// <param name="motionEvent"></param>
        /// <param name="view"></param>
        public void HandleTouchEvent(object motionEvent, object view)
        {
            if (!_isEnabled)
            {
                return;
            }

            _brarerioService.HandleTouchEvent(motionEvent, view);
        }
    }
}
