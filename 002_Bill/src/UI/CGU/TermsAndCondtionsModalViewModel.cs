/*
 * Adds nothing to the base class; all loading and titling is inherited.
 */
namespace Bill.UI.CGU
{
    public class TermsAndCondtionsModalViewModel : TermsAndCondtionsViewModelBase
    {
        public TermsAndCondtionsModalViewModel()
        {

        }
    }
}
