using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// An object several components share (a scroll bar, a tool tip, an editor): its name, its
	/// type, the roles it uses and its custom properties.
	/// </summary>
	public class SharedObjectDefinition
	{
		private string name;
		private Type objectType;
		private string[] relatedRoles;
		private AppStyleProperty[] customProperties;
		private string[] relatedComponentRoles;
		private string[] relatedSharedObjects;

		/// <summary>Creates the definition of a shared object.</summary>
		public SharedObjectDefinition(string name, Type objectType)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");
			this.name = name;
			this.objectType = objectType;
		}

		/// <summary>The name of the shared object.</summary>
		public string Name { get { return this.name; } }
		/// <summary>The type of the shared object.</summary>
		public Type ObjectType { get { return this.objectType; } }
		/// <summary>The names of the roles the object uses.</summary>
		public string[] RelatedRoles { get { return this.relatedRoles; } set { this.relatedRoles = value; } }
		/// <summary>The names of the components that use the object.</summary>
		public string[] RelatedComponentRoles { get { return this.relatedComponentRoles; } set { this.relatedComponentRoles = value; } }
		/// <summary>The names of the shared objects this one uses.</summary>
		public string[] RelatedSharedObjects { get { return this.relatedSharedObjects; } set { this.relatedSharedObjects = value; } }
		/// <summary>The object's custom properties.</summary>
		public AppStyleProperty[] CustomProperties { get { return this.customProperties; } set { this.customProperties = value; } }
	}
}
