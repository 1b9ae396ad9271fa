/*
 * A Xamarin.Forms Frame whose constructor only builds its layout from the paired XAML.
 */
using Bill.Business.Resources;
using Bill.ViewModels.Home;
using System.Resources;
using Xamarin.Forms;

namespace Bill.Views.Home
{
	public partial class NewAvantagesView : Frame
    {
        public NewAvantagesView()
        {
            InitializeComponent();
		}
	}
}
