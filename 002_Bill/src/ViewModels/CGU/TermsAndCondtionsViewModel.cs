/*
 * Adds no members, so the page title and HTML content come entirely from the base class's
 * OnAppearing.
 */
using Bill.Business.Core;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.ViewModels.CGU
{
    public class TermsAndCondtionsViewModel : TermsAndCondtionsViewModelBase
    {
        #region Constructor

        public TermsAndCondtionsViewModel()
        {
        }

        #endregion
    }
}
