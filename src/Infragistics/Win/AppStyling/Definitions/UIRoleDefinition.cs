using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// A role an assembly defines: its name, the role it derives its style from, the states it has
	/// appearances for and the role properties it supports.
	/// </summary>
	public class UIRoleDefinition
	{
		private string name;
		private string baseRole;
		private RoleState states;
		private SupportedRoleProperties supportedProperties;
		private string description;

		/// <summary>Creates the definition of a role.</summary>
		public UIRoleDefinition(string name, string baseRole, RoleState states, SupportedRoleProperties supportedProperties)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");
			this.name = name;
			this.baseRole = baseRole;
			this.states = states;
			this.supportedProperties = supportedProperties;
		}

		/// <summary>The name of the role.</summary>
		public string Name { get { return this.name; } }
		/// <summary>The name of the role this one derives from, or null.</summary>
		public string BaseRole { get { return this.baseRole; } }
		/// <summary>The states the role has appearances for.</summary>
		public RoleState States { get { return this.states; } }
		/// <summary>The role properties the role supports.</summary>
		public SupportedRoleProperties SupportedProperties { get { return this.supportedProperties; } }
		/// <summary>A description of the role, or null.</summary>
		public string Description { get { return this.description; } set { this.description = value; } }
	}
}
