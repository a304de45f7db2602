using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// A component an assembly defines for the styling: its name and type, the roles it uses, the
	/// editors, scroll bars and tool tips it shows (whose shared objects it then uses), the shared
	/// objects it names, its custom properties and the component properties it supports.
	/// </summary>
	public class ComponentRoleDefinition
	{
		/// <summary>The editor type that stands for every embeddable editor.</summary>
		public static readonly Type AllEditors = typeof(EmbeddableEditorBase);

		private string name;
		private Type componentType;
		private Type editorType;
		private string[] relatedRoles;
		private string[] sharedObjects;
		private AppStyleProperty[] customProperties;
		private SupportedComponentProperties supportedProperties;
		private bool usesScrollbars;
		private bool usesToolTips;

		/// <summary>Creates the definition of a component.</summary>
		public ComponentRoleDefinition(string name, Type componentType)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");
			this.name = name;
			this.componentType = componentType;
		}

		/// <summary>The name of the component.</summary>
		public string Name { get { return this.name; } }
		/// <summary>The type of the component.</summary>
		public Type ComponentType { get { return this.componentType; } }
		/// <summary>The editor the component shows (AllEditors for any), or null.</summary>
		public Type EditorType { get { return this.editorType; } set { this.editorType = value; } }
		/// <summary>The names of the roles the component uses.</summary>
		public string[] RelatedRoles { get { return this.relatedRoles; } set { this.relatedRoles = value; } }
		/// <summary>The names of the shared objects the component uses.</summary>
		public string[] SharedObjects { get { return this.sharedObjects; } set { this.sharedObjects = value; } }
		/// <summary>The component's custom properties.</summary>
		public AppStyleProperty[] CustomProperties { get { return this.customProperties; } set { this.customProperties = value; } }
		/// <summary>The component properties the component supports.</summary>
		public SupportedComponentProperties SupportedProperties { get { return this.supportedProperties; } set { this.supportedProperties = value; } }
		/// <summary>True if the component shows scroll bars.</summary>
		public bool UsesScrollbars { get { return this.usesScrollbars; } set { this.usesScrollbars = value; } }
		/// <summary>True if the component shows tool tips.</summary>
		public bool UsesToolTips { get { return this.usesToolTips; } set { this.usesToolTips = value; } }
	}
}
