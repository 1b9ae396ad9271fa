/*
 * Analytics contract that logs events with optional parameters and sets the user id and user
 * properties.
 */
namespace Bill.Business.Services.Abstract
{
	public interface IFirebaseAnalyticsService
	{
		void LogEvent(string eventId, object parameters = null);

		void SetUserId(string userId);

		void SetUserProperties(string key, string value);
	}
}
