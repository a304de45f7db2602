/*
 * Declares an empty assembly-level marker attribute with no data or behaviour.
 */
using System;

namespace System.Drawing
{
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    internal class BitmapSuffixInSatelliteAssemblyAttribute : System.Attribute
    {
        public BitmapSuffixInSatelliteAssemblyAttribute()
        {
        }
    }
}
