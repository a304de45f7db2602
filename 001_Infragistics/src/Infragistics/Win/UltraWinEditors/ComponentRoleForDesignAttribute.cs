using System;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Names the styling component a control of the folder is shown as at design time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	internal sealed class ComponentRoleForDesignAttribute : Attribute
	{
		private readonly StyleUtils.ComponentType componentType;

		internal ComponentRoleForDesignAttribute(StyleUtils.ComponentType componentType)
		{
			this.componentType = componentType;
		}

		/// <summary>The component.</summary>
		internal StyleUtils.ComponentType ComponentType
		{
			get { return this.componentType; }
		}
	}
}
