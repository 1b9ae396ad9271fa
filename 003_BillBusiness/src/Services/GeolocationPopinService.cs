/*
 * Checks whether the device is within 5 km of the current store and reports the result through the
 * context's callback. Location permission is requested first, then a position fix with a 30-second
 * timeout; the store coordinates come from the shared AppContext. When the device is near enough,
 * the callback fires at once with (true, true). When it is too far, or there is no fix or no store
 * coordinates, a confirmation dialog is shown and the callback gets the user's answer with false.
 * The method awaits a completion source that is completed alongside each callback.
 */
using System;
using System.Threading.Tasks;
using Bill.Business.Resources;
using Bill.Business.Utils.Helpers;
using Xamarin.Essentials;

namespace Bill.Business.Services
{
    public class GeolocationPopinService
    {
        #region Public methods

        public async Task VerifyLocation(GeolocationPopinContext geolocationPopinContext)
        {
            // Completed in each branch below, after the dialog answer or at once when near, so the
            // final await returns only once the callback has run.
            var task = new TaskCompletionSource<bool>();

            Location currentLocation = null;
            // Any exception from the permission request or the location call is swallowed. This
            // leaves currentLocation null, so the flow falls into the error dialog.
            try
            {
                var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                if (status == PermissionStatus.Granted)
                {
                    currentLocation = await Geolocation.GetLocationAsync(new GeolocationRequest { Timeout = new TimeSpan(0, 0, 30) },
                                                                         geolocationPopinContext.CancellationToken);
                }
            }
            catch (Exception)
            {
            }
            
            // On cancellation, neither the callback nor a dialog runs, and the completion source
            // is never awaited.
            if (geolocationPopinContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // A zero latitude or longitude on the store counts as missing coordinates and sends
            // the flow to the error dialog.
            if (currentLocation is object &&
                AppContext.Context.CurrentMagasin.Coordonnees.Latitude != 0 &&
                AppContext.Context.CurrentMagasin.Coordonnees.Longitude != 0)
            {
                var distance = Location.CalculateDistance(AppContext.Context.CurrentMagasin.Coordonnees.Latitude,
                                                          AppContext.Context.CurrentMagasin.Coordonnees.Longitude,
                                                          currentLocation.Latitude,
                                                          currentLocation.Longitude,
                                                          DistanceUnits.Kilometers);
                // For example, 5.2 km shows the distance dialog, while 4.8 km completes with
                // (true, true) and no dialog.
                if (distance > 5)
                {
                    MessageHelper.DisplayConfirmation(
                        geolocationPopinContext.ServiceName,
                        string.Format(TextResources.GeolocationPopin_Dialog_DistanceMessage, AppContext.Context.CurrentMagasin.Name),
                        (response) =>
                        {
                            geolocationPopinContext.Callback(response, false);
                            task.SetResult(response);
                        },
                        TextResources.GeolocationPopin_Dialog_Continuer,
                        TextResources.GeolocationPopin_Dialog_Quitter);
                }
                else
                {
                    task.SetResult(true);
                    geolocationPopinContext.Callback(true, true);
                }
            }
            else
            {
                MessageHelper.DisplayConfirmation(
                    geolocationPopinContext.ServiceName,
                    string.Format(geolocationPopinContext.MessageError, AppContext.Context.CurrentMagasin.Name),
                    (response) =>
                    {
                        geolocationPopinContext.Callback(response, false);
                        task.SetResult(response);
                    },
                    TextResources.GeolocationPopin_Dialog_Continuer,
                    TextResources.GeolocationPopin_Dialog_Quitter);
            }

            await task.Task;
        }

        #endregion
    }
}
