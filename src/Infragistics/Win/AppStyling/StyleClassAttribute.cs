using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Names the style class (the resource string of its name) an application style gives the objects of a class.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, Inherited = false )]
	public sealed class StyleClassAttribute : Attribute
	{
		private readonly string className;

		/// <summary>
		/// Names the style class.
		/// </summary>
		public StyleClassAttribute( string className )
		{
			this.className = className;
		}

		/// <summary>
		/// The name of the style class.
		/// </summary>
		public string ClassName
		{
			get { return this.className; }
		}
	}
}
