/*
 * Authenticates against the configured endpoint, one caller at a time. The public method holds a
 * shared semaphore and calls a recursive private method that builds an encrypted payload and posts
 * it. On success it stores the token, refreshes referentials and records the outcome. On failure
 * it retries once; if that retry also fails, a static flag stops later calls from retrying until a
 * success sets it again.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Bill.Business.Core;
using Bill.Business.Models.Authentication;
using Bill.Business.Models.Referentials;
using Bill.Business.Services.Http;

namespace Bill.Business.Services
{
	public static class AuthenticationService
	{
		private const int MaxAuthenticationNewAttempts = 1;
		public static bool? IsLastAuthenticationSuccess { get; set; }

		private static bool _isAuthenticationNewAttemptRequired = true;

		public static async Task<AuthentificationResponse> AuthenticateAsync(string magasinId)
		{
			// Holding the semaphore keeps concurrent calls from interleaving their attempts and
			// their updates to the static flags; releasing it in finally means an exception does
			// not leave it held.
			await AppContext.AuthenticationSemaphore.WaitAsync();
			Logger.WriteLog("<!> ** START AuthenticationSemaphore ** ");
			try
			{
				return await AuthenticateAsync(magasinId, 0);
			}
			finally
			{
				AppContext.AuthenticationSemaphore.Release();
				Logger.WriteLog("<!> ** STOP AuthenticationSemaphore ** ");
			}
		}

		private static async Task<AuthentificationResponse> AuthenticateAsync(string magasinId, int attemptIndex)
		{
			// A null or empty id falls back to the cached IdPdv value; only if magasinId is still
			// null is the context's retro-compat id sent instead.
			if (string.IsNullOrEmpty(magasinId))
			{
				magasinId = await CacheService.Current.GetSecuredStringValueIfExist("IdPdv");
			}
			string idMagasinRetroCompat = null;
			if (magasinId == null)
			{
				idMagasinRetroCompat = AppContext.Context.IdMagasinRetroCompat;
			}
			AuthenticationEncryptedPayload authenticationPayload = AuthenticationEncryptedPayload.Create(magasinId, idMagasinRetroCompat);

			var authentificationResponse = await DependencyService
				.Get<HttpService>()
				.Post<AuthentificationResponse>(
					ConfigurationSettings.GetAuthenticationUrl(),
					authenticationPayload,
					null,
					false,
					true,
					null,
					false);


			if (authentificationResponse.IsSuccessful
				&& !authentificationResponse.HasTechnicalServerError())
			{
				Logger.WriteLog("Authentication success");
				await AppContext.Context.SetTokenAsync(authentificationResponse.Token);
				await ReferentialsUtils.UpdateReferentials(authentificationResponse);
				IsLastAuthenticationSuccess = true;
				_isAuthenticationNewAttemptRequired = true;
				return authentificationResponse;
			}
			else
			{
				Logger.WriteLog("Authentication failed");
				// Once an earlier call has used up its retry, later failures return at once.
				if (!_isAuthenticationNewAttemptRequired)
				{
					IsLastAuthenticationSuccess = false;
					return authentificationResponse;
				}
				// Example: the first attempt fails at index 0, and 0 < 1 so it recurses with 1; if
				// that fails too, 1 < 1 is false and the flag below is cleared.
				if (attemptIndex < MaxAuthenticationNewAttempts)
				{
					attemptIndex++;
					authentificationResponse = await AuthenticateAsync(magasinId, attemptIndex);
					return authentificationResponse;
				}
				_isAuthenticationNewAttemptRequired = false;
				IsLastAuthenticationSuccess = false;
				return authentificationResponse;
			}
		}
	}
}
