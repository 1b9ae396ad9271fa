/*
 * Forwards header, response-check, challenge and touch calls from shared code to one SDK builder
 * created in Initialize.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Bill.Services;
using CO.Brarerio.Sdk;
using Java.Lang;
using Java.Util.Concurrent.Atomic;
using Xamarin.Essentials;

namespace Bill.Droid.Services
{
    /// <summary>
    /// Wraps the BrareRio SDK for bot protection. Initialize must run before the header and verify
    /// calls, which otherwise throw on a null builder.
    /// </summary>
    public class BrareRioServiceImplementation : IBrareRioService
    {
        private readonly AtomicInteger _brarerioCaptchaId = new AtomicInteger(0);
        private TormeNex.Builder _tormeNex;

        public void Initialize(string brareRioApiKey)
        {
            // The builder is bound to the application context, the API key and the current app
            // version. The accept header bypass is turned on and the back button is blocked.
            _tormeNex = TormeNex.With((Android.App.Application)((Android.App.Activity)Xamarin.Essentials.Platform.CurrentActivity).ApplicationContext, brareRioApiKey, VersionTracking.CurrentVersion)
                 .BypassAcceptHeader(new Java.Lang.Boolean(true))
                 .BackBehaviour(TormeNex.BackBehaviour.Blocked);
        }

        public IDictionary<string, string> AddBrareRioHeaders(Dictionary<string, string> headers)
        {
            return _tormeNex.AddBrareRioHeaders(headers);
        }

        public bool VerifyResponse(Dictionary<string, string> headers, int statusCode, string url)
        {
            return _tormeNex.VerifyResponse(url, headers, statusCode).BooleanValue();
        }

        public Task HandleResponse(Dictionary<string, string> headers, int statusCode, string jsonData, string url)
        {
            // Each handled response gets a fresh id from the atomic counter, starting at 1, so
            // concurrent calls never share an id.
            var captchaId = _brarerioCaptchaId.IncrementAndGet();
            _tormeNex.HandleResponse(new Integer(captchaId), headers, statusCode, jsonData);
            // The SDK call is not awaited, and the returned task is already complete.
            return Task.CompletedTask;
        }

        public void HandleTouchEvent(object motionEvent, object view)
        {
            // Touches before Initialize are ignored. motionEvent must be an Android MotionEvent or
            // the cast throws.
            _tormeNex?.HandleTouchEvent((Android.Views.MotionEvent)motionEvent);
        }
    }
}
