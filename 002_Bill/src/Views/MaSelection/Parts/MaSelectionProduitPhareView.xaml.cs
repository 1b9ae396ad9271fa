/*
 * Grid view built from its XAML, compiled at build time.
 */
using System.Reactive.Linq;
using Bill.Business.Models.MaSelection;
using FFImageLoading.Forms;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.MaSelection.Parts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MaSelectionProduitPhareView : Grid
    {
        public MaSelectionProduitPhareView()
        {
            // InitializeComponent creates the XAML-declared children and assigns any named fields,
            // so code that uses them must run after this call.
            InitializeComponent();
        }
    }
}
