/*
 * Turns typed address text into a list of postal points from an address search and reports the
 * point the user picks. Each change of GeopointInput is pushed into a subject throttled by 250 ms,
 * so only the text left after a pause reaches UpdateList. Non-empty text starts
 * InputToGeoPointListAsync, which queries the address API. That method then publishes either the
 * result list or a single label-only no-result entry through the UI thread. Picking an entry with
 * an Id raises GeoPointSelected, BackCommand raises it with null, and the throttle subscription is
 * released when the page disappears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Bill.Business.Core;
using Bill.Business.Models.Compte.FidelityCardCreation;
using Bill.Business.Resources;
using Bill.Business.Services;
using Bill.Business.Services.Http;
using Bill.Business.Services.Statistics;
using Bill.Business.Utils.Extensions;
using Bill.Business.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.ViewModels.CreationFid
{
    public class GeopostalInputViewModel : PageViewModelBase
    {
        // service
        private readonly IDisposable _subscription;
        /// <summary>
        /// Carries each changed GeopointInput value to the throttled subscription built in the
        /// constructor.
        /// </summary>
        private readonly Subject<string> _searchSubject = new Subject<string>();
        
        // properties
        public string GeopointInput
        {
            get => _geoPointInput;
            set
            {
                // Only a real change is pushed, so setting the same text twice does not queue a
                // second search.
                if (SetDataBoundProperty(ref _geoPointInput, value))
                    _searchSubject.OnNext(value);
            }
        }
        private string _geoPointInput;

        public List<GeoPostalPoint> GeoPostalPoints
        {
            get => _geoPostalPoints;
            set
            {
               // HasGeoPostalPoints is computed from this list, so its change notification is
               // raised here by hand.
               if(SetDataBoundProperty(ref  _geoPostalPoints, value))
                   OnPropertyChanged(nameof(HasGeoPostalPoints));
            }
        }
        private List<GeoPostalPoint> _geoPostalPoints;

        public GeoPostalPoint SelectedGeoPoint
        {
            get => _selectedGeoPoint;
            set
            {
                // Assigning the same point again raises nothing. A null point, or one with an
                // empty Id, is stored but raises no GeoPointSelected.
                if (!SetDataBoundProperty(ref _selectedGeoPoint, value))
                    return;
                if(value != null && !string.IsNullOrEmpty(value.Id))
                    GeoPointSelected?.Invoke(this, value);
            }
        }
        private GeoPostalPoint _selectedGeoPoint;

        /// <summary>
        /// True once any list has been set, including the single-entry no-result list. It is false
        /// only before the first list arrives.
        /// </summary>
        public bool HasGeoPostalPoints => GeoPostalPoints != null;
        
        public Command BackCommand => new Command(BackContinue);

        // event
        public event EventHandler<GeoPostalPoint> GeoPointSelected; 

        /// <summary>
        /// For example, typing "1", "12" and "12 r" less than 250 ms apart makes the throttle emit
        /// only "12 r", 250 ms after the last keystroke.
        /// </summary>
        public GeopostalInputViewModel() : base(StatisticsInfo.Modules.CreationFid)
        {
            // Throttle emits on a timer thread, so UpdateList does not run on the UI thread; the
            // property updates it triggers are marshalled there.
            _subscription = _searchSubject.Throttle(TimeSpan.FromMilliseconds(250))
                .Subscribe(UpdateList);
        }

        private void UpdateList(string input)
        {
            // Null or empty text skips the request and shows the no-result entry at once.
            if (!string.IsNullOrEmpty(input))
            {
                // Not awaited: the throttle callback returns at once and the search task runs on
                // by itself.
                InputToGeoPointListAsync(input).FireAndForget();
            }else
            {
                // The placeholder carries only a Label, so it shows as a row with no Id.
                var noResultPoints = new List<GeoPostalPoint>()
                {
                    new GeoPostalPoint
                    {
                        Label = TextResources.CreationFid_GeoPostal_PasDeResultat
                    }
                };
                ThreadHelper.InvokeOnUIThread(() => { GeoPostalPoints = noResultPoints; });
            }
        }

        private async Task InputToGeoPointListAsync(string input)
        {
            try
            {
                // Turned on before the request. The finally block turns it off however the call
                // ends.
                ThreadHelper.InvokeOnUIThread(() => { IsLoading = true; });
                
                // On this machine's stand-in configuration (MOCK_LOCAL) the address search is served by its server.
                var addressApiUrl = ConfigurationSettings.CurrentConfig == ConfigurationSettings.MOCK_LOCAL_CONFIG ? ConfigurationSettings.Current.BaseUrl : "https://api-adresse.data.gouv.fr/";
                // The text is escaped so that spaces or an '&' stay inside the q value; for
                // example "12 rue" becomes "12%20rue".
                var response = await DependencyService.Get<HttpService>()
                    .GetExternalApi<GeoPostalResponse>(
                        $"{addressApiUrl}search/?q={Uri.EscapeDataString(input)}&type=housenumber&autocomplete=1");
                
                // An empty feature list shows the same no-result entry that UpdateList uses for
                // empty text.
                if (!response.Features.Any())
                {
                    var noResultPoints = new List<GeoPostalPoint>
                    {
                        new GeoPostalPoint
                        {
                            Label = TextResources.CreationFid_GeoPostal_PasDeResultat
                        }
                    };
                    ThreadHelper.InvokeOnUIThread(() => { GeoPostalPoints = noResultPoints; });
                    return;
                }   

                // Each feature's Properties object becomes one selectable point in the list.
                var points = response.Features.Select(point => point.Properties).ToList();
                ThreadHelper.InvokeOnUIThread(() => { GeoPostalPoints = points; });
            }
            finally
            {
                ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
            }
        }
        
        private void BackContinue()
        {
            // Raises GeoPointSelected with null, the only path in this class that does so.
            GeoPointSelected?.Invoke(this, null);
        }
        
        protected override void OnDisappearing()
        {
            // Stops throttled input from reaching UpdateList once the page is gone.
            _subscription?.Dispose();
            base.OnDisappearing();
        }
    }
}
