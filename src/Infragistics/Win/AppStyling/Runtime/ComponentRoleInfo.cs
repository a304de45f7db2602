using System;
using System.Collections;
using Infragistics.Shared;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A component as the registered style information shows it: its definition's name, type and
	/// supported properties, the role nodes it uses and the shared objects it uses.
	/// </summary>
	public class ComponentRoleInfo
	{
		private ComponentRoleDefinition definition;
		private RoleNodeCollection relatedRoles;
		private SharedObjectInfoCollection sharedObjects;

		internal ComponentRoleInfo(ComponentRoleDefinition definition)
		{
			if (definition == null)
				throw new ArgumentNullException("definition");
			this.definition = definition;
			this.relatedRoles = new RoleNodeCollection();
			this.sharedObjects = new SharedObjectInfoCollection();
		}

		internal ComponentRoleDefinition Definition { get { return this.definition; } }

		/// <summary>The name of the component.</summary>
		public string Name { get { return this.definition.Name; } }

		/// <summary>The type of the component.</summary>
		public Type Type { get { return this.definition.ComponentType; } }

		/// <summary>The role nodes the component uses.</summary>
		public RoleNodeCollection RelatedRoles { get { return this.relatedRoles; } }

		/// <summary>The shared objects the component uses.</summary>
		public SharedObjectInfoCollection SharedObjects { get { return this.sharedObjects; } }

		/// <summary>True if the component supports the component property.</summary>
		public bool IsPropertySupported(SupportedComponentProperties property)
		{
			return (this.definition.SupportedProperties & property) == property;
		}
	}

	/// <summary>
	/// The components of the registered style information, in name order once sorted.
	/// </summary>
	public class ComponentRoleInfoCollection : DisposableObjectCollectionBase
	{
		internal ComponentRoleInfoCollection()
		{
		}

		protected override int InitialCapacity
		{
			get { return 3; }
		}

		public override bool IsReadOnly
		{
			get { return true; }
		}

		public ComponentRoleInfo this[int index]
		{
			get { return this.GetItem(index) as ComponentRoleInfo; }
		}

		public ComponentRoleInfo this[string name]
		{
			get
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (StyleUtilities.AreEqual(this[i].Name, name))
						return this[i];
				}
				return null;
			}
		}

		internal int Add(ComponentRoleInfo info)
		{
			return this.List.Add(info);
		}

		internal bool Contains(ComponentRoleInfo info)
		{
			return this.List.Contains(info);
		}

		internal void Sort()
		{
			this.List.Sort(new ItemComparer());
		}

		private class ItemComparer : IComparer
		{
			int IComparer.Compare(object x, object y)
			{
				return string.Compare(((ComponentRoleInfo)x).Name, ((ComponentRoleInfo)y).Name);
			}
		}
	}
}
