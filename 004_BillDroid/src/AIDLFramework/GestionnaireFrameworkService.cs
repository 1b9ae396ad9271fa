using System;

using Android.App;
using Android.Content;
using Android.Runtime;

using Bill.Core;

using Com.Infomil.Terminauxmobiles.Proxy;

using Java.Lang;

using Xamarin.Essentials;

namespace Bill.Droid.AIDLFramework
{
    /// <summary>
    /// This class implements a singleton to access to Aidl framework Service
    /// </summary>
    public class GestionnaireFrameworkService : Java.Lang.Object, IRecepteurNotificationProxy
    {
        /// <summary>
        /// Static Singleton Instance
        /// </summary>
        static readonly GestionnaireFrameworkService instance;

        /// <summary>
        /// Only one listener is kept. Each AddNotificationListener call replaces the previous one.
        /// </summary>
        AidlListener _recepteurListener;

        static GestionnaireFrameworkService()
        {
            // The static constructor runs on first use of the class, so the first access to
            // Instance starts the connection.
            instance = new GestionnaireFrameworkService();
        }

        GestionnaireFrameworkService()
        {
            if (!IsConnectedToTheAIDLService())
            {
                ConnectToTheAIDLService();
            }
        }

        /// <summary>
        /// return static instance of this class
        /// </summary>
        public static GestionnaireFrameworkService Instance => instance;

        /// <summary>
        /// Connection the AIDL Framework Service
        /// </summary>
        public void ConnectToTheAIDLService()
        {
            try
            {
                // An existing connection is closed and reopened, so callbacks go to this object.
                if (Proxy.Instance.EstConnecteAuService())
                {
                    try
                    {
                        // If the service is already connected, just disconnect the service
                        Proxy.Instance.Deconnecter();
                    }
                    catch (System.Exception ex)
                    {
                        var errorMessage = ex.Message;
                    }
                }

                // Uses the application context. Any exception from connecting is discarded and not
                // rethrown.
                Proxy.Instance.Connecter(Xamarin.Essentials.Platform.AppContext, this);
            }
            catch (System.Exception ex)
            {
                var errorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Return state connection of the Instance to the AIDL Service
        /// </summary>
        /// <returns>{true|false}</returns>
        public bool IsConnectedToTheAIDLService()
        {
            return Proxy.Instance.EstConnecteAuService();
        }

        /// <summary>
        /// Suspend all notifications from the AIDL service
        /// </summary>
        public void SuspendNotification()
        {
            if (Proxy.Instance.EstConnecteAuService())
            {
                Proxy.Instance.CallbacksSuspendre();
            }
        }

        /// <summary>
        /// Resume all notifications from the AIDL service
        /// </summary>
        public void ResumeNotification()
        {
            if (Proxy.Instance.EstConnecteAuService())
            {
                Proxy.Instance.CallbacksReprendre();

                ProxyScanner proxySCanner = Proxy.Instance.ProxyScanner();
                // Requires the current activity to be a MainActivity with an AidlListener. Scanner
                // options are sent again after callbacks resume.
                proxySCanner.ScannerOptionsActualiser_obsolete((Xamarin.Essentials.Platform.CurrentActivity as MainActivity).AidlListener.OptionsScanner);
            }
        }

        /// <summary>
        /// Add a listener to receiving notification message for the scan and battery
        /// </summary>
        /// <param name="_listener">Listener to add</param>
        public void AddNotificationListener(AidlListener _listener)
        {
            _recepteurListener = _listener;

            // If the service is not yet connected, the listener is activated later, when the proxy
            // calls NotifierConnexionService.
            if (Proxy.Instance.EstConnecteAuService() && _listener != null)
            {
                NotifierConnexionService();
            }
        }

        /// <summary>
        /// Notification message connexion service
        /// </summary>
        public void NotifierConnexionService()
        {
            // Called by the proxy on connection and by AddNotificationListener. Does nothing
            // before a listener is added.
            if (_recepteurListener != null)
            {
                _recepteurListener.NotifierConnexionService();
            }
        }
    }
}
