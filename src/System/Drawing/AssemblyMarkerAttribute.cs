using System;


namespace System.Drawing
{
	/// <summary>
	/// An attribute that is applied to the assembly as a marker.
	/// </summary>
	[AttributeUsage( AttributeTargets.Assembly )]
	internal class AssemblyMarkerAttribute : System.Attribute
	{
		/// <summary>
		/// Constructor for the AssemblyMarkerAttribute
		/// </summary>
		public AssemblyMarkerAttribute()
		{
		}
	}
}
