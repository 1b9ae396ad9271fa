using System.Runtime.CompilerServices;
using Bill.Business.Enums;
using Bill.Business.Enums.InfoProduit;
using Bill.Business.Resources;
using Bill.Business.Utilities;
using Bill.Controls.Navigation;
using Bill.Core.DependencyInjection;
using Bill.Services.Navigation;
using Bill.ViewModels.InfoProduit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.InfoProduit
{
    /// <summary>
    /// Display all PLU information.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoProduitPage : ContentPageBase
    {
    }
}
