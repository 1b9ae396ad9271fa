using Bill.Converters.Visibility;
using Bill.UI.Jeux.Tombola.Resources;
using Xamarin.Forms;

namespace Bill.UI.Jeux.Tombola.Result
{
    public partial class TombolaShowResultView
    {
        #region Constructors
        /// <summary>
        /// InitializeComponent loads the XAML layout; bindings resolve against
        /// TombolaShowResultViewModel.
        /// </summary>
        public TombolaShowResultView() => InitializeComponent();
        #endregion
    }
}
