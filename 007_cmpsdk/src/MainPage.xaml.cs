/*
 * Xamarin.Forms page whose content is declared entirely in its paired XAML.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace cmpsdk
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            // Builds the XAML-declared controls; they don't exist before this call.
            InitializeComponent();
        }
    }
}
