using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// The name under which a component is shown in the toolbox.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	internal sealed class ToolboxItemNameAttribute : Attribute
	{
		private string name;

		/// <summary>
		/// Names the component's toolbox item.
		/// </summary>
		public ToolboxItemNameAttribute( string name )
		{
			this.name = name;
		}

		/// <summary>
		/// The toolbox item's name.
		/// </summary>
		public string Name
		{
			get { return this.name; }
		}
	}
}
