/*
 * Connects the app's analytics service to the Accengage Android SDK. Screen displays, device info
 * and events are forwarded straight to the SDK. The mobinaute ID lookup is asynchronous: this
 * object is passed as the SDK callback and relays the result to the stored caller.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Bill.Services;
using Com.Ad4screen.Sdk;
using Java.Lang;

namespace Bill.Droid.Services
{
    public class AccengageImplementation : Java.Lang.Object, IAccengageService, A4S.ICallback
    {
        /// <summary>
        /// Holds the caller's callback from GetMobinauteID until OnResult; a second request made
        /// before a result arrives replaces the first.
        /// </summary>
        Action<string> _onGetMobinauteCompleted;

        /// <summary>
        /// Starts the SDK for this activity and sets it as the context used by the static Accengage
        /// calls.
        /// </summary>
        public static void Initialize(Activity activity)
        {
            A4S.Get(activity).StartActivity(activity);
            AccengageSDK.Accengage.SetContext(activity);
        }

        public void OnError(int p0, string p1)
        {
            var error = p1;
        }

        public void OnResult(Java.Lang.Object p0)
        {
            var mobinauteID = (string)p0;
            _onGetMobinauteCompleted?.Invoke(mobinauteID);
            // Cleared after use, so a later result without a new request reaches no one.
            _onGetMobinauteCompleted = null;
        }

        public void TrackViewAppear(string nameView)
        {
            AccengageSDK.Accengage.TrackScreenDisplay(nameView);
        }

        public void TrackViewDisappear(string nameView)
        {
        }

        public void SendDeviceInfo(List<KeyValuePair<string, string>> values)
        {
            AccengageSDK.Accengage.UpdateDeviceInfo(values);
        }

        public void GetMobinauteID(Action<string> onGetMobinauteCompleted)
        {
            _onGetMobinauteCompleted = onGetMobinauteCompleted;
            A4S.Get(Xamarin.Essentials.Platform.CurrentActivity).GetA4SId(this);
        }

        public void TrackEvent(long idEvent)
        {
            A4S.Get(Xamarin.Essentials.Platform.CurrentActivity).TrackEvent(idEvent);
        }
    }
}
