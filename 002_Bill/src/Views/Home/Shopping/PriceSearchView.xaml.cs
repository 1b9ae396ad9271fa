/*
 * Code-behind for a Xamarin.Forms content view that only loads its XAML-defined layout.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Bill.Business.Resources;
using Bill.Core.Commands;
using Bill.ViewModels.Home;


namespace Bill.Views.Home.Shopping
{
	public partial class PriceSearchView : ContentView
	{
		public PriceSearchView ()
		{       
            // Builds the XAML elements, so named children exist only after this call.
            InitializeComponent();
        }
	}
}
