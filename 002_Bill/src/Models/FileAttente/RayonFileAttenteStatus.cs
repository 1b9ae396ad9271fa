/*
 * Queue status whose members have explicit integer values 0, 1 and 2.
 */
namespace Bill.Business.Models.FileAttente
{
	public enum RayonFileAttenteStatus
	{
		Closed = 0,
		Open = 1,
		NoTicketFile = 2
	}
}
