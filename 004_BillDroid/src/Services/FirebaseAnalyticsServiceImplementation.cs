/*
 * Forwards analytics calls to Firebase Analytics only while a cached flag holds "True", re-reading
 * it on every call so a change takes effect without recreating the service. LogEvent turns a
 * Dictionary<string, object> of parameters into an Android Bundle: the four item keys go into one
 * nested bundle stored under "items", all other keys stay at the top level. InsertNativeIntoBundle
 * picks the Bundle setter from each value's runtime type and recurses into JSON arrays of objects.
 */
using Android.OS;
using Bill.Services;
using Bill.Services.Abstract;
using Firebase.Analytics;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;

namespace Bill.Droid.Services
{
    public class FirebaseAnalyticsServiceImplementation : IFirebaseAnalyticsService
    {
        private readonly FirebaseAnalytics _firebaseInstance;
        /// <summary>
        /// The comparison is exact and case-sensitive against "True"; a missing entry or any other
        /// text disables all three public methods.
        /// </summary>
        private bool _isEnabled
        {
            get
            {
                string oneTrustCache = CacheService.Current.GetStringValueIfExist("OneTrustCache2");
                return oneTrustCache != null && oneTrustCache == bool.TrueString;
            }
        }

        public FirebaseAnalyticsServiceImplementation()
        {
            // Platform.CurrentActivity must already be set when this service is constructed, or
            // this line throws.
            _firebaseInstance = FirebaseAnalytics.GetInstance(Platform.CurrentActivity.ApplicationContext);
        }

        public void LogEvent(string eventId, object parameters)
        {
            if (!_isEnabled)
            {
                return;
            }

            if (parameters == null)
            {
                _firebaseInstance.LogEvent(eventId, null);
                return;
            }

            // Parameters of any other type, such as an anonymous object, fail this cast and the
            // event is dropped without logging.
            var parametersDictionary = parameters as Dictionary<string, object>;
            if (parametersDictionary != null)
            {
                var bundle = new Bundle();
                var bundleItems = new Bundle();
                foreach ((string key, object value) in parametersDictionary)
                {
                    // For example {item_id:"7", price:2.5, currency:"EUR"} gives currency at the
                    // top level and items = [{item_id:"7", price:2.5}].
                    if (key == "item_id" || key == "item_name" || key == "price" || key == "quantity")
                    {
                        InsertNativeIntoBundle(bundleItems, key, value);
                        continue;
                    }

                    InsertNativeIntoBundle(bundle, key, value);
                }

                // The items array is added only when at least one item key appeared, so plain
                // events carry no empty items entry.
                if (bundleItems.Size() > 0)
                {
                    bundle.PutParcelableArray("items", new[] { bundleItems });
                }

                _firebaseInstance.LogEvent(eventId, bundle);
            }
        }

        private void InsertNativeIntoBundle(Bundle bundle, string key, object value)
        {
            // Values from JSON properties arrive as JToken, so nested numbers fall through to the
            // default case and are stored as strings; a null value is stored as a null string.
            switch (value)
            {
                case double doubleValue:
                    bundle.PutDouble(key, doubleValue);
                    break;
                case long longValue:
                    bundle.PutLong(key, longValue);
                    break;
                case float floatValue:
                    bundle.PutFloat(key, floatValue);
                    break;
                case int intValue:
                    bundle.PutInt(key, intValue);
                    break;
                case JArray jArray:
                    {
                        var objects = new List<Bundle>();
                        // Only object elements are converted; primitive elements of the array are
                        // skipped.
                        foreach (var jObject in jArray.Children<JObject>())
                        {
                            var obj = new Bundle();
                            foreach (var jProperty in jObject.Properties())
                            {
                                InsertNativeIntoBundle(obj, jProperty.Name, jProperty.Value);
                            }

                            objects.Add(obj);
                        }

                        bundle.PutParcelableArray(key, objects.ToArray());
                        break;
                    }
                default:
                    bundle.PutString(key, value?.ToString());
                    break;
            }
        }

        public void SetUserId(string userId)
        {
            // Like LogEvent, the call is silently dropped while the cached flag is not "True".
            if (!_isEnabled)
            {
                return;
            }

            _firebaseInstance.SetUserId(userId);
        }

        public void SetUserProperties(string key, string value)
        {
            if (!_isEnabled)
            {
                return;
            }

            _firebaseInstance.SetUserProperty(key, value);
        }
    }
}
