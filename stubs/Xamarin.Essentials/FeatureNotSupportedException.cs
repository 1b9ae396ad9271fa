// Stand-in for Xamarin.Essentials.FeatureNotSupportedException, the error a device feature gives where
// the device lacks it.
using System;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException()
        {
        }

        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }
}
