/*
 * Turns Xamarin.Forms.GoogleMaps bitmap descriptors into native Android map icons by mapping the
 * descriptor Id to a drawable resource id.
 */
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.GoogleMaps.Android.Factories;

using A = Android;

namespace Bill.Droid
{
    public sealed class MapBitmapDescriptorFactory : IBitmapDescriptorFactory
    {
        public A.Gms.Maps.Model.BitmapDescriptor ToNative(BitmapDescriptor descriptor)
        {
            // Ids other than the two cases below fall back to the same resource as icone_adresse.
            var resourceId = 2131165656;

            switch (descriptor.Id)
            {
                case "icone_adresse":
                    resourceId = 2131165656;
                    break;

                case "icone_adresse_monmagasin":
                    resourceId = 2131165657;
                    break;
            }

            return A.Gms.Maps.Model.BitmapDescriptorFactory.FromResource(resourceId);
        }
    }
}
