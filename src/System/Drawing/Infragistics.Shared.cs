/*
 * Declares an empty assembly-level attribute with no data, placed in the System.Drawing namespace.
 */
namespace System.Drawing
{
    using System;

    [AttributeUsage(AttributeTargets.Assembly)]
    internal class AssemblyMarkerAttribute : Attribute
    {
        public AssemblyMarkerAttribute()
        {
        }
    }
}
