using System.CodeDom.Compiler;
using System.Collections.Immutable;
using Bill.Business.Models.ListeMemo;
using Bill.Business.Services;
using Bill.Controls.Navigation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CommunityToolkitExtensions = Xamarin.CommunityToolkit.Extensions.VisualElementExtensions;

namespace Bill.Views.ListeMemo;

[XamlFilePath("Views/ListeMemo/ListeMemoView.xaml")]
public partial class ListeMemoView : ContentPageBase
{
}
