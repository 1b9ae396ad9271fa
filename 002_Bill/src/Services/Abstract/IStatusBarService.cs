/*
 * Platform contract that sets the status bar colour.
 */
using Xamarin.Forms;

namespace Bill.Business.Services.Abstract
{
    public interface IStatusBarService
    {
		void SetColor(Color color);
	}
}
