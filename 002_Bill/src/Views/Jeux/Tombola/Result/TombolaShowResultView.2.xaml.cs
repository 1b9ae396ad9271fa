using Xamarin.Forms;

namespace Bill.Views.Jeux.Tombola.Result
{
    public partial class TombolaShowResultView
    {
        /// <summary>
        /// Base class comes from the XAML root, ContentPageBase, via the partial declaration.
        /// </summary>
        public TombolaShowResultView() : base()
        {
            InitializeComponent();
        }
    }
}
