/*
 * A Xamarin.Forms StackLayout whose child views are declared in its paired XAML.
 */
using Bill.ViewModels.PriseRendezVous.Prestations;
using Xamarin.Forms;

namespace Bill.Views.PriseRendezVous.Prestations
{
  public partial class PrestationCell : StackLayout
  {
    public PrestationCell()
    {
      // Loads the XAML layout; its named elements exist only after this call.
      InitializeComponent();
    }
  }
}
