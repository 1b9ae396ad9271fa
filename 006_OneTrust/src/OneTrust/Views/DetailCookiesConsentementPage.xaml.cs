/*
 * Builds a XAML-compiled Xamarin.Forms page bound to its own view model.
 */
using OneTrust.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OneTrust.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailCookiesConsentementPage : ContentPage
    {
        public DetailCookiesConsentementPage()
        {
            InitializeComponent();
            // Each page gets a new view model, which its XAML elements inherit as their binding
            // context.
            BindingContext = new DetailCookiesConsentementViewModel();
        }
    }
}
