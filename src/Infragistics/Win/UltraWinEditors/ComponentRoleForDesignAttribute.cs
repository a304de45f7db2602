using System;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Names the component type whose role the designer uses for a control.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	internal sealed class ComponentRoleForDesignAttribute : Attribute
	{
		private readonly StyleUtils.ComponentType componentType;

		public ComponentRoleForDesignAttribute(StyleUtils.ComponentType componentType)
		{
			this.componentType = componentType;
		}

		public StyleUtils.ComponentType ComponentType
		{
			get { return this.componentType; }
		}
	}
}
