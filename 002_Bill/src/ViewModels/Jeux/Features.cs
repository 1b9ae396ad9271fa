using System.Collections.Generic;

namespace Bill
{
    // In the namespace Bill that encloses every caller (Bill.ViewModels.Jeux.*, Bill.UI.*).
    /// <summary>
    /// The app's switchable features: a screen asks whether one is on before using it.
    /// </summary>
    public static class Features
    {
        public enum Feature
        {
            /// <summary>
            /// Games ask the player to accept their rules (JeuxReglementViewModel) before the first play.
            /// </summary>
            ReglementJeux
        }

        /// <summary>
        /// The features that are on in this build.
        /// </summary>
        private static readonly HashSet<Feature> ActiveFeatures = new HashSet<Feature> { Feature.ReglementJeux };

        public static bool IsFeatureActive(Feature feature) => ActiveFeatures.Contains(feature);
    }
}
