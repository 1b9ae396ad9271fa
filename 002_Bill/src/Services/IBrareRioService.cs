/*
 * Contract that initializes with an API key, adds request headers, then verifies and
 * asynchronously handles responses by headers, status code and URL.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Bill.Business.Services
{
    public interface IBrareRioService
    {
        void Initialize(string brareRioApiKey);
        IDictionary<string, string> AddBrareRioHeaders(Dictionary<string, string> headers);
        bool VerifyResponse(Dictionary<string, string> headers, int statusCode, string url);
        Task HandleResponse(Dictionary<string, string> headers, int statusCode, string responseContent, string url);
        /// <summary>
        /// Takes untyped objects, so each implementation decides the motion event and view types.
        /// </summary>
        void HandleTouchEvent(object motionEvent, object view);
    }
}
