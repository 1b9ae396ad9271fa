/*
 * Code-behind for a modal Xamarin.Forms page whose layout is defined in XAML compiled at build
 * time.
 */
using Bill.Business.Resources;
using Bill.Controls.Navigation;
using Bill.ViewModels.Compte.CheckSecret;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Compte.CheckSecret
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckSecretFidelityCardPage : ContentPageBaseModal
    {
        public CheckSecretFidelityCardPage() : base(false, false)
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
