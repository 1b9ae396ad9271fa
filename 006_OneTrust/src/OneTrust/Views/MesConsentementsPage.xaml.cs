/*
 * Code-behind that binds the page to a new view model, notifies it when the page is detached, and
 * routes the hardware back button to it.
 */
using OneTrust.Resources;
using OneTrust.ViewModels;
using Xamarin.Forms;

namespace OneTrust.Views
{
    public partial class MesConsentementsPage
    {
        private readonly MesConsentementsViewModel _mesConsentementsViewModel;

        public MesConsentementsPage()
        {
            InitializeComponent();
            BindingContext = _mesConsentementsViewModel = new MesConsentementsViewModel();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // A null parent means the page was removed, so the view model is notified.
            if (Parent is null)
            {
                _mesConsentementsViewModel?.OnPageRemoved();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            _mesConsentementsViewModel?.GoBack();
            // Returning true suppresses the default back navigation and leaves it to GoBack.
            return true;
        }
    }
}
