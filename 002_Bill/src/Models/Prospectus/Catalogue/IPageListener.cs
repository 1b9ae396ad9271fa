/*
 * Listener told when a numbered page image downloads, with an HD flag.
 */
using Xamarin.Forms;

namespace Bill.Business.Models.Prospectus.Catalogue
{
	public interface IPageListener
	{
		void PageDownloaded(int numero, string image, bool hd);
	}
}
