// Stand-in for the Xamarin.Essentials package (its served build throws on every device call
// here): the exception a device call throws where the device lacks the feature.
using System;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}
