using Bill.Controls.Navigation;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Marche;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MarcheDetailView : ContentPageBase
{
    /// <summary>
    /// Loads the XAML, which binds Position to CarouselPosition and ItemsSource to ProductList.
    /// </summary>
    public MarcheDetailView()
    {
        InitializeComponent();
    }
}
