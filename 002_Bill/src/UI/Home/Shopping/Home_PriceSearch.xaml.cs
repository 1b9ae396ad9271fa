/*
 * Xamarin.Forms content view whose layout comes entirely from its paired XAML markup, loaded at
 * construction.
 */
using Xamarin.Forms;
using Bill.Core;
using Bill.Data;
using Bill.Tools;
using System.Runtime.CompilerServices;

namespace Bill.UI.Home.Shopping
{
    public partial class Home_PriceSearch : ContentView
    {
        public Home_PriceSearch()
        {
            InitializeComponent();
        }
    }
}
