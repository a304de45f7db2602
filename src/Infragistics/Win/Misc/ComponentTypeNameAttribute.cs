using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Names the type of a component.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = false )]
	internal sealed class ComponentTypeNameAttribute : Attribute
	{
		private readonly string typeName;

		/// <summary>
		/// Initializes a new instance with the name it carries.
		/// </summary>
		public ComponentTypeNameAttribute( string typeName )
		{
			this.typeName = typeName;
		}

		/// <summary>
		/// Returns the name the attribute carries.
		/// </summary>
		public string TypeName
		{
			get { return this.typeName; }
		}
	}
}
