using Bill.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Avantages.Activation.Item
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class AvantageActivableCell
  {
    /// <summary>
    /// Cell for one activable coupon; shows a faded overlay when hidden.
    /// </summary>
    public AvantageActivableCell() => InitializeComponent();
  }
}
