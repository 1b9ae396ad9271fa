/*
 * Forwards header, response and touch calls to a platform IBrareRioService that is resolved
 * through the Xamarin.Forms DependencyService. Every forwarding method does nothing until
 * Initialize has received a non-null key. Until then the methods return null, false or a completed
 * task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Bill.Services
{
    public class BrareRioService
    {
        private readonly IBrareRioService _brarerioService;
        /// <summary>
        /// Set only by a successful Initialize, and checked by every forwarding method before it
        /// delegates.
        /// </summary>
        private bool _isEnabled = false;
        public bool IsCaptchaDisplayed { get; set; } = false;

        public BrareRioService()
        {
            // Resolved once per instance, but nothing is forwarded to it until Initialize has run
            // with a key.
            _brarerioService = DependencyService.Get<IBrareRioService>();
        }

        public void Initialize(string brareRioApiKey)
        {
            // A null key leaves the wrapper disabled, so later calls keep returning their neutral
            // values.
            if (brareRioApiKey == null)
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
