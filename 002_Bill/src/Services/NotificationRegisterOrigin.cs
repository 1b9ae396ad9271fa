/*
 * Places a notification registration can come from; values are implicit from zero.
 */
namespace Bill.Business.Services
{
	public enum NotificationRegisterOrigin
	{
		Bons,
		Weko,
		Grattage,
		RGPD,
		FileAttente,
		HomePage,
	}
}
