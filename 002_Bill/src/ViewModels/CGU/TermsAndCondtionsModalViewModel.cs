/*
 * An empty subclass of the terms base view model; the title and HTML content are set by the
 * inherited OnAppearing.
 */
using Bill.Business.Core;
using Bill.Business.Resources;
using Xamarin.Forms;

namespace Bill.ViewModels.CGU
{
    public class TermsAndCondtionsModalViewModel : TermsAndCondtionsViewModelBase
    {
        #region Constructor

        public TermsAndCondtionsModalViewModel()
        {
        }

        #endregion
    }
}
