using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// Marks a component for the toolbox under its component name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	internal sealed class LocalizedToolboxItemAttribute : ToolboxItemAttribute
	{
		private readonly string componentName;

		public LocalizedToolboxItemAttribute(string componentName) : base(true)
		{
			this.componentName = componentName;
		}

		/// <summary>The name of the component in the toolbox.</summary>
		public string ComponentName
		{
			get { return this.componentName; }
		}
	}
}
