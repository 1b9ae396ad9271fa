using Android.Content;

using Bill.Core;
using Com.Infomil.Terminauxmobiles.Libaidl;
using Com.Infomil.Terminauxmobiles.Modeles;
using Com.Infomil.Terminauxmobiles.Proxy;

using Java.Lang;

using Newtonsoft.Json.Linq;

using System;

using Xamarin.Essentials;

namespace Bill.Droid.AIDLFramework
{
    /// <summary>
    /// Listen receiving data from the framework service
    /// </summary>
    public class AidlListener : Java.Lang.Object, IRecepteurNotificationScan, IRecepteurNotificationInfoBatterie
    {
        /// <summary>
        ///     Action Intent default
        /// </summary>
        private const string DEFAULT_PACKAGE_NAME = "com.infomil.terminauxmobiles.navigateur";


        /// <summary>
        /// Intent to open with current identifier on scan Event or battery
        /// </summary>
        private string IntentBack;

        /// <summary>
        /// Actual Options For a Scanner
        /// </summary>
        public string OptionsScanner { get; private set; }

        /// <summary>
        /// Current Scanner Options
        /// </summary>
        public OptionsScanner CurrentOptions { get; private set; }

        /// <summary>
        /// Set only by the service connect and disconnect callbacks. Scan and battery notifications
        /// are ignored while it is false.
        /// </summary>
        private bool _isNotificationActivated;

        /// <summary>
        /// Check if an Intent received is MC18
        /// </summary>
        /// <param name="data">Received Intent</param>
        /// <returns>{True|False}</returns>
        public static bool IntentIsMc18(Intent data)
        {
            string IntentParams = data.GetStringExtra("JsonParams");
            Logger.WriteLog($"IxneliaMC18, //** Contenus Extra JsonParams : {IntentParams} **//");

            // Only a missing extra returns false. A JsonParams value that is not valid JSON throws
            // from JObject.Parse.
            if (IntentParams == null)
            {
                return false;
            }

            JObject parsedJson = JObject.Parse(IntentParams);
            // The IsPda key decides by its presence alone, whatever its value, even a JSON null.
            return parsedJson["IsPda"] != null;
        }

        private readonly TimeSpan BroadCastDelay = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="data">Received Intent</param>
        /// <param name="_action">Callback to initialize MC18</param>
        public AidlListener(Intent data, Action<string, string> _action)
        {
            string magPda = null;
            string nofidPda = null;

            /// <summary>
            /// Extras contenus dans l'intention reçue
            /// </summary>
            string intentParams = data.GetStringExtra("JsonParams");
            JObject parsedJson = JObject.Parse(intentParams);

            // NumMagPda, NoFidPda and OptionsScanPda are required. A missing key makes the indexer
            // return null, and ToString then throws. Only IntentRepriseScanAchat is optional.
            magPda = parsedJson["NumMagPda"].ToString();
            nofidPda = parsedJson["NoFidPda"].ToString();
            OptionsScanner = parsedJson["OptionsScanPda"].ToString();

            // Without this key IntentBack stays null, and scans and battery events fall back to
            // the default package.
            if (parsedJson.TryGetValue("IntentRepriseScanAchat", out JToken _intentBack))
            {
                IntentBack = _intentBack.ToString();
            }

            Logger.WriteLog($"IxneliaMC18, Intent received: magasinMc18: {magPda}, cardMc18: {nofidPda},  _optionsScanner: {OptionsScanner}");

            if (CurrentOptions == null)
            {
                // A failed deserialization is only logged. CurrentOptions then stays null, while
                // OptionsScanner keeps the raw JSON that the scanner receives.
                try
                {
                    /// <summary>
                    /// Désérialisation
                    /// </summary>
                    CurrentOptions = (OptionsScanner)ModeleJson.FromJSON(OptionsScanner, Class.FromType(typeof(OptionsScanner)));
                }
                catch (System.Exception deserializationException)
                {
                    Logger.WriteLog($"IxneliaMC18, //** Deserialization Exception : {deserializationException.Message} **//");
                }
            }

            Logger.WriteLog($"IxneliaMC18, ///$$$ START FROM INTENT $$$///");
            // The callback runs before registration, because registering can call
            // NotifierConnexionService at once when the service is already connected.
            _action(magPda, nofidPda);

            try
            {
                //** Ajout du listener pour récupérer les nouvelles notifications **//
                GestionnaireFrameworkService.Instance.AddNotificationListener(this);
            }
            catch (System.Exception listenerEx)
            {
                Logger.WriteLog($"IxneliaMC18, //** Listener initialization Exception : {listenerEx.Message} **//");
            }
        }

        /// <summary>
        ///     Notification of service connection
        /// </summary>
        public void NotifierConnexionService()
        {
            try {
                //** Scanner **//
                ProxyScanner proxyScanner = Proxy.Instance.ProxyScanner();
                proxyScanner.SetRecepteurNotificationScan(this);
                proxyScanner.ScannerOptionsActualiser_obsolete(OptionsScanner);
                proxyScanner.ScannerActiver();

                //** Batterie **//
                ProxyBatterie proxyBattery = Proxy.Instance.ProxyBatterie();
                proxyBattery.SetRecepteurNotificationInfoBatterie(this);
            }
            catch (System.Exception notifConnectionEx)
            {
                Logger.WriteLog($"IxneliaMC18, //** NotifierConnexionService Exception : {notifConnectionEx.Message} **//");
            }
            finally
            {
                // Set in finally, so notifications are accepted even when the scanner or battery
                // setup threw.
                _isNotificationActivated = true;
            }
        }

        /// <summary>
        ///     Notification of service disconnection
        /// </summary>
        public void NotifierDeconnexionService()
        {
            // Stops handling of later callbacks. The scanner and battery receivers stay
            // registered.
            _isNotificationActivated = false;
        }

        /// <summary>
        ///     Notification of new battery information
        /// </summary>
        /// <param name="callbackBatterie">Battery information</param>
        public void NotifierInfoBatterie(InfoBatterie callbackBatterie)
        {
            if (!_isNotificationActivated) {return;}

            var ixneliaApp = (MainApplication)Xamarin.Essentials.Platform.CurrentActivity.Application;
            // The relaunch happens only while EstSurSupport() reports true and the app is in the
            // foreground.
            if (callbackBatterie.EstSurSupport() && App.AppContext.IsInForeground)
            {
                LaunchScanAchat();
            }
        }

        /// <summary>
        ///     Notification of a new scan
        /// </summary>
        /// <param name="calbackScan">Scan information</param>
        public void NotifierScan(InfoScan calbackScan)
        {
            if (!_isNotificationActivated) { return; }

            /// <summary>
            /// Broadcast the scan with the action "com.infomil.terminauxmobiles.navigateur.SCAN_RECU"
            /// unless another intent was received, with a json containing the scan informations
            /// </summary>

            string intentAction = IntentBack;
            // A null or empty IntentBack gives the action
            // com.infomil.terminauxmobiles.navigateur.SCAN_RECU.
            if (string.IsNullOrEmpty(intentAction))
            {
                intentAction = string.Format($"{DEFAULT_PACKAGE_NAME}.{"SCAN_RECU"}");
            }

            Logger.WriteLog($"Scan reçu : {calbackScan.Get_codeBarre()} à {calbackScan.Get_dateScan()}");

            Intent intent = new Intent(intentAction);
            intent.SetFlags(ActivityFlags.NoAnimation);

            /// <summary>
            /// We can retreive data from the intent by the json : infosScanJSON
            /// </summary>
            string json = ((ModeleJson)calbackScan).ToJSON();
            Logger.WriteLog($"Extra  infosScanJSON : {json}");
            // Receivers read the scan, serialized as JSON, from the infosScanJSON extra.
            intent.PutExtra("infosScanJSON", json);
            Logger.WriteLog($"Envois de l'intent {intentAction}");
            Xamarin.Essentials.Platform.CurrentActivity.SendBroadcast(intent);
        }

        /// <summary>
        /// Launch Intent ScanAchat
        /// </summary>
        public void LaunchScanAchat()
        {
            // With no IntentBack, the launch activity of the default package is started. Otherwise
            // IntentBack is sent as a broadcast, not as an activity start.
            if (string.IsNullOrEmpty(IntentBack))
            {
                var intent = Xamarin.Essentials.Platform.CurrentActivity.PackageManager.GetLaunchIntentForPackage(DEFAULT_PACKAGE_NAME);
                intent.SetFlags(ActivityFlags.NoAnimation);
                Xamarin.Essentials.Platform.CurrentActivity.StartActivity(intent);
            }
            else
            {
                Intent intent = new Intent(IntentBack);
                intent.SetFlags(ActivityFlags.NoAnimation);
                Xamarin.Essentials.Platform.CurrentActivity.SendBroadcast(intent);
            }
        }
    }
}
