/*
 * Checks whether the user is near the current store before a service continues. VerifyLocation
 * requests location permission, reads the position and compares it with the store coordinates from
 * App.AppContext. Within 5 km it reports success at once. When farther, or when no position or
 * store coordinates are known, it shows a confirmation dialog. The outcome goes to the context's
 * callback, and the method waits for it unless cancellation is seen after the location read.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Bill.Data;
using Bill.Utils.Helpers;
using Xamarin.Essentials;

namespace Bill.Services
{
    public class GeolocationPopinContext
    {
        /// <summary>
        /// The first argument is the user's answer, or true when the user is near the store. The
        /// second is true only when the distance check passed without a dialog.
        /// </summary>
        public Action<bool, bool> Callback { get; }
        public string ServiceName { get; }
        /// <summary>
        /// Format string for the dialog shown when no distance can be computed; {0} receives the
        /// store name.
        /// </summary>
        public string MessageError { get; }
        public CancellationToken CancellationToken { get; }
        public GeolocationPopinContext(Action<bool, bool> callback, string serviceName, string messageError, CancellationToken cancellationToken)
        {
            Callback = callback;
            ServiceName = serviceName;
            MessageError = messageError;
            CancellationToken = cancellationToken;
        }
    }

    public class GeolocationPopinService
    {
        public async Task VerifyLocation(GeolocationPopinContext geolocationPopinContext)
        {
            // Completed by the dialog callback or by the near branch, and awaited at the end so
            // the method waits for the user's answer.
            TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();
            Location currentLocation = null;

            try
            {
                var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                if (status == PermissionStatus.Granted)
                {
                    var request = new GeolocationRequest
                    {
                        Timeout = TimeSpan.FromSeconds(30)
                    };
                    // Uses a 30 second timeout. Any permission or location exception is swallowed
                    // and leaves the location null, which leads to the error dialog.
                    currentLocation = await Geolocation.GetLocationAsync(request, geolocationPopinContext.CancellationToken);
                }
            }
            catch (Exception)
            {
                // Permission exception
            }

            // When cancelled, returns without showing a dialog or calling the callback.
            if (geolocationPopinContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Store coordinates equal to 0 count as unknown, so a store at exactly latitude 0 also
            // ends in the error dialog.
            if (currentLocation != null && App.AppContext.CurrentMagasin.Latitude != default(double) && App.AppContext.CurrentMagasin.Longitude != default(double))
            {
                // Distance in kilometers
                var distance = Location.CalculateDistance(
                    App.AppContext.CurrentMagasin.Latitude,
                    App.AppContext.CurrentMagasin.Longitude,
                    currentLocation.Latitude,
                    currentLocation.Longitude,
                    DistanceUnits.Kilometers
                );

                // 5 kilometers of security
                if (distance > 5)
                {
                    // Example: 7.2 km from the store shows this dialog, while 3 km or exactly 5 km
                    // takes the else branch.
                    MessageHelper.DisplayConfirmation(
                       geolocationPopinContext.ServiceName,
                       string.Format(TextResources.GeolocationPopin_Dialog_DistanceMessage, App.AppContext.CurrentMagasin.Name),
                       response =>
                       {
                           geolocationPopinContext.Callback.Invoke(response, false);
                           task.SetResult(response);
                       },
                       TextResources.GeolocationPopin_Dialog_Continuer,
                       TextResources.GeolocationPopin_Dialog_Quitter
                   );
                }
                else
                {
                    // No dialog is shown here, and the callback receives true for both arguments.
                    task.SetResult(true);
                    geolocationPopinContext.Callback.Invoke(true, true);
                }
            }
            else
            {
                MessageHelper.DisplayConfirmation(
                       geolocationPopinContext.ServiceName,
                       string.Format(geolocationPopinContext.MessageError, App.AppContext.CurrentMagasin.Name),
                       response =>
                       {
                           geolocationPopinContext.Callback.Invoke(response, false);
                           task.SetResult(response);
                       },
                       TextResources.GeolocationPopin_Dialog_Continuer,
                       TextResources.GeolocationPopin_Dialog_Quitter
                   );
            }

            await task.Task;
        }
    }
}
