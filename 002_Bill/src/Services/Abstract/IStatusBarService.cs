using Xamarin.Forms;

namespace Bill.Services.Abstract
{
    public interface IStatusBarService
    {
		void SetColor(Color color);
	}
}
