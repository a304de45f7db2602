using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Names the component a class is, for the design-time and licence texts.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ComponentNameAttribute : Attribute
	{
		private string name;

		/// <summary>Creates the attribute with the component's name.</summary>
		public ComponentNameAttribute(string name)
		{
			this.name = name;
		}

		/// <summary>The component's name.</summary>
		public string Name
		{
			get { return this.name; }
		}
	}
}
