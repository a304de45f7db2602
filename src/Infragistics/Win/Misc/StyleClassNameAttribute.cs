using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Names the application styling class of a control.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = true )]
	internal sealed class StyleClassNameAttribute : Attribute
	{
		private readonly string className;

		/// <summary>
		/// Initializes a new instance with the name it carries.
		/// </summary>
		public StyleClassNameAttribute( string className )
		{
			this.className = className;
		}

		/// <summary>
		/// Returns the name the attribute carries.
		/// </summary>
		public string ClassName
		{
			get { return this.className; }
		}
	}
}
