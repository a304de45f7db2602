using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Names the component whose default appearances a control takes.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = true )]
	internal sealed class ComponentAppearanceAttribute : Attribute
	{
		private readonly string componentName;

		/// <summary>
		/// Initializes a new instance with the name it carries.
		/// </summary>
		public ComponentAppearanceAttribute( string componentName )
		{
			this.componentName = componentName;
		}

		/// <summary>
		/// Returns the name the attribute carries.
		/// </summary>
		public string ComponentName
		{
			get { return this.componentName; }
		}
	}
}
