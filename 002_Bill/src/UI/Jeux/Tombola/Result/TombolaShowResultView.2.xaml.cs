using Bill.Controls.Navigation;
using Bill.Models.Jeux;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.UI.Jeux.Tombola.Result
{
    [XamlFilePath("UI/Jeux/Tombola/Result/TombolaShowResultView.xaml")]
    public partial class TombolaShowResultView : TabContentView
    {
        private global::Bill.Controls.Navigation.TabContentView RootTombolaResult;

        private void __InitComponentRuntime() {
            // Builds the element tree from the XAML file, so named elements exist only after this.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::Bill.UI.Jeux.Tombola.Result.TombolaShowResultView));
            // The name lookup must follow the load; until then this field stays null.
            RootTombolaResult = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Bill.Controls.Navigation.TabContentView>(
                (global::Xamarin.Forms.Element)this, "RootTombolaResult"
                );
        }
    }
}
