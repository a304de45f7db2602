using System;

namespace System.Drawing
{
	/// <summary>
	/// Marks an assembly whose toolbox bitmaps are stored in the same assembly.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	internal class BitmapSuffixInSameAssemblyAttribute : Attribute
	{
	}
}
