/*
 * Backs a XAML-defined resource dictionary; construction loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Marche.Styles
{
    public partial class MarcheStyles : ResourceDictionary
    {
        public MarcheStyles()
        {
            // Without this call the dictionary holds none of its XAML-declared resources.
            InitializeComponent();
        }
    }
}
