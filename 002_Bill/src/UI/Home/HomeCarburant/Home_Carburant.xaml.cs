/*
 * Xamarin.Forms code-behind whose constructor builds the view declared in its linked XAML file.
 */
namespace Bill.UI.Home.HomeCarburant
{
    using System.CodeDom.Compiler;

    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;

    [XamlFilePath("UI/Home/HomeCarburant/Home_Carburant.xaml")]
    public partial class Home_Carburant
    {
        public Home_Carburant()
        {
            // Named XAML elements stay null until this call creates them, so any later setup must
            // follow it.
            InitializeComponent();
        }
    }
}
