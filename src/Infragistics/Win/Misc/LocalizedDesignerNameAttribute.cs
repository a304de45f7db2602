using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Names the resource of a component's designer name.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = true )]
	internal sealed class LocalizedDesignerNameAttribute : Attribute
	{
		private readonly string name;

		/// <summary>
		/// Initializes a new instance with the name it carries.
		/// </summary>
		public LocalizedDesignerNameAttribute( string name )
		{
			this.name = name;
		}

		/// <summary>
		/// Returns the name the attribute carries.
		/// </summary>
		public string Name
		{
			get { return this.name; }
		}
	}
}
