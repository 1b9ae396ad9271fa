/*
 * Display wrapper for one game entry built from a JeuResponse, with one choice made about which
 * image to show.
 */
using Bill.Business.Resources;

namespace Bill.Business.Models.Jeux
{
    public class JeuAccessItemViewModel
    {
        public JeuResponse.JeuType Type { get; }
        public string NationalAccessUrl { get; }
        public string UrlImage { get; }
        public string Label { get; }
        public string NationalTitle { get; }
        public string FirebaseKey { get; }
        public string InternStatKey { get; }

        public JeuAccessItemViewModel(JeuResponse jeuAccess)
        {
            Type = jeuAccess.Type;
            NationalAccessUrl = jeuAccess.NationalAccessUrl;
            // A non-null server image always wins, even when it is an empty string. Otherwise
            // LocalImageFromType gives a bundled image name for Tombola, Grattage and Weko. For
            // any other type it returns NationalImageUrl again, so UrlImage stays null.
            if (jeuAccess.NationalImageUrl != null)
            {
                UrlImage = jeuAccess.NationalImageUrl;
            }
            else
            {
                UrlImage = jeuAccess.LocalImageFromType;
            }
            Label = jeuAccess.Label;
            NationalTitle = jeuAccess.NationalTitle;
            FirebaseKey = jeuAccess.FirebaseKey;
            InternStatKey = jeuAccess.InternStatKey;
        }
    }
}
