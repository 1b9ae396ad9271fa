using Bill.Core.Services.Dependency;
using Bill.ViewModels.ListeMemo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.ListeMemo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListeMemoView
    {
    }
}
