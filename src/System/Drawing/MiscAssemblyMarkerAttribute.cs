/*
 * Declares an empty attribute that can only be applied to an assembly; it carries no data and only
 * marks the assembly.
 */
using Infragistics.Shared;
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Drawing2D;
using System.Reflection;

namespace System.Drawing
{
    [AttributeUsage( AttributeTargets.Assembly )]
    internal class MiscAssemblyMarkerAttribute : Attribute
    {
        public MiscAssemblyMarkerAttribute() { }
    }
}
