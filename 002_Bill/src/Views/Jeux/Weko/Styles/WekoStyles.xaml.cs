/*
 * Exposes the most recently constructed Weko resource dictionary through a static Current, from
 * which grid items read their circle colors.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Bill.Views.Jeux.Weko.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WekoStyles : ResourceDictionary
    {
        internal static WekoStyles Current { get; private set; }

        public WekoStyles()
        {
            InitializeComponent();
            Current = this;
        }
    }
}
