/*
 * Authenticates the device against the server. The public entry point holds the application's
 * authentication semaphore while a private recursive method does the work: it builds a payload
 * from device info, serializes and encrypts it, and posts it to the authentication URL. On success
 * it stores the returned token and updates referentials from the response. On failure it retries,
 * and IsLastAuthenticationSuccess records the outcome once the attempts end.
 */
using Bill.Core;
using Bill.Models.Authentication;
using Bill.Models.Referentials;
using Bill.Services.DeviceInfo;
using Bill.Services.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Bill.Services
{
    public static class AuthenticationService
    {
        /// <summary>
        /// Retries run while the attempt index is below this value; since the first call uses index
        /// 0, at most six requests are sent (indices 0 to 5).
        /// </summary>
        private const int MaxAuthenticationAttempts = 5;

        private const string AesEncryptKey = "<AES_ENCRYPT_KEY>";

        /// <summary>
        /// Stays null until an authentication finishes; set true on success and false only after
        /// the last retry fails.
        /// </summary>
        internal static bool? IsLastAuthenticationSuccess { get; set; }

        public static async Task<AuthenticationResponse> Authenticate(string magasinId = "", bool forceUpdateReferentials = false)
        {
            try
            {
                // The semaphore stays held for the whole retry sequence, because the recursion
                // happens inside this awaited call.
                await App.AuthenticationSemaphore.WaitAsync();

                Logger.WriteLog("<!> ** START AuthenticationSemaphore ** ");

                return await Authenticate(magasinId, forceUpdateReferentials, 0);
            }
            finally
            {
                App.AuthenticationSemaphore.Release();
                Logger.WriteLog("<!> ** STOP AuthenticationSemaphore ** ");
            }
        }

        private static async Task<AuthenticationResponse> Authenticate(string magasinId, bool forceUpdateReferentials, int attemptIndex)
        {
            var deviceInfoService = Xamarin.Forms.DependencyService.Get<DeviceInfoService>();
            // Referentials are requested when no token is stored yet or when the caller forces it;
            // the payload's referentials are later passed to UpdateReferentials.
            var fetchReferentialsFromServer = App.AppContext.Token == null || forceUpdateReferentials;
            var payload = await AuthenticationPayload.Create(deviceInfoService, fetchReferentialsFromServer);
            payload.FidelityCardNumber = null;
            payload.MagasinId = magasinId;
            var serializedObject = JsonConvert.SerializeObject(payload);
            Logger.WriteLog(serializedObject);

            var authenticationEncrytedPayload = AuthenticationEncryptedPayload.EncryptPayload(serializedObject, AesEncryptKey);
            var service = Xamarin.Forms.DependencyService.Get<HttpService>();
            var response = await service.Post<AuthenticationResponse>(ConfigurationSettings.AUTH_URL(), authenticationEncrytedPayload);
            if (response != null && response.IsSuccessfull())
            {
                Logger.WriteLog("Autehntification success");
                await App.AppContext.SetTokenAsync(response.Token);
                await ReferentialsUtils.UpdateReferentials(payload.Referentials, response.Data);
                IsLastAuthenticationSuccess = true;
            }
            else
            {
                Logger.WriteLog("Autehntification failed");
                if (response == null)
                {
                    Logger.WriteLog("Autehntification failed response null");
                }
                else
                {
                    Logger.WriteLog("Autehntification failed code : " + response.Code);
                }
                // Each failure recurses with the next index and returns whatever the deepest
                // attempt returned, which may be null.
                if (attemptIndex < MaxAuthenticationAttempts)
                {
                    ++attemptIndex;
                    response = await Authenticate(magasinId, forceUpdateReferentials, attemptIndex);
                }
                else
                {
                    IsLastAuthenticationSuccess = false;
                }
            }

            return response;
        }
    }
}
