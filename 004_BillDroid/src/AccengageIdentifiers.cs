/*
 * Supplies the partner identifier and private key that the AccIdsContentProvider base class asks
 * for, returning fixed strings whatever context is passed.
 */
using Android.Content;
using Com.Ad4screen.Sdk;

namespace Bill.Droid
{
    public class AccengageIdentifiers : AccIdsContentProvider
    {
        protected override string GetPartnerId(Context p0)
        {
            return "YOUR_ACCENGAGE_PARTNER_ID";
        }

        protected override string GetPrivateKey(Context p0)
        {
            return "YOUR_ACCENGAGE_PRIVATE_KEY";
        }
    }
}
