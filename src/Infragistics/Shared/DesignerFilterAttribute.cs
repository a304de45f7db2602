using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Names the component a design-time designer filters the class's members for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class DesignerFilterAttribute : Attribute
	{
		private readonly string componentName;

		/// <summary>
		/// Initializes the attribute with the name of the component.
		/// </summary>
		public DesignerFilterAttribute(string componentName)
		{
			this.componentName = componentName;
		}

		/// <summary>
		/// The name of the component.
		/// </summary>
		public string ComponentName
		{
			get { return this.componentName; }
		}
	}
}
