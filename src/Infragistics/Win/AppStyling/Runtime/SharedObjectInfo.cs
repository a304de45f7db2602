using System;
using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A class that stores the results of a search for <see cref="DefaultRole.SharedObjectName"/>
	/// </summary>
	/// <seealso cref="SharedObjectInfoCollection"/>
	/// <seealso cref="SharedObjectInfoCollection.Sort"/>
	/// <seealso cref="SharedObjectInfoCollection.this"/>
	public class SharedObjectInfo
	{
		private Infragistics.Win.AppStyling.Definitions.SharedObjectDefinition sharedObject;
		private RoleNodeCollection relatedNodes;
		private ComponentRoleInfoCollection relatedComponents;

		internal SharedObjectInfo(Infragistics.Win.AppStyling.Definitions.SharedObjectDefinition sharedObject)
		{
			// Name and Type read the definition directly, so it must not be null.
			if (sharedObject == null)
				throw new ArgumentNullException();

			this.sharedObject = sharedObject;
			this.relatedNodes = new RoleNodeCollection();
			this.relatedComponents = new ComponentRoleInfoCollection();
		}

		internal  Infragistics.Win.AppStyling.Definitions.SharedObjectDefinition Info { get { return this.sharedObject; } }

		/// <summary>
		/// Returns the name of the shared object.
		/// </summary>
		public string Name { get { return this.sharedObject.Name; } }

		/// <summary>
		/// Returns the type of the shared object.
		/// </summary>
		public System.Type Type { get { return this.sharedObject.ObjectType; } }

		/// <summary>
		/// Returns the related role nodes.
		/// </summary>
		public RoleNodeCollection RelatedRoles
		{
			get { return this.relatedNodes; }
		}

		/// <summary>
		/// Returns the related component role info.
		/// </summary>
		public ComponentRoleInfoCollection RelatedComponents
		{
			get { return this.relatedComponents; }
		}
	}
	/// <summary>
	/// A collection of <see cref="SharedObjectInfo"/> instances.
	/// </summary>
	public class SharedObjectInfoCollection : Infragistics.Shared.DisposableObjectCollectionBase
	{
		internal SharedObjectInfoCollection() { }

		/// <summary>
		/// Initial capacity of the list on creation.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 3; }
		}

		/// <summary>
		/// Indicates whether this collection is Read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}


		/// <summary>
		/// Gets the <see cref="SharedObjectInfo"/> at the specified index.
		/// </summary>
		public SharedObjectInfo this[int index]
		{
			get { return this.GetItem(index) as SharedObjectInfo; }
		}


		/// <summary>
		/// Returns the <see cref="SharedObjectInfo"/> with the given name.
		/// </summary>
		public SharedObjectInfo this[string name]
		{
			get
			{
				for (int i=0;i<this.Count;i++)
				{
					// Returns the first match in list order, or null if no name matches.
					if (StyleUtilities.AreEqual(this[i].Name, name))
						return this[i];
				}

				return null;
			}
		}


		internal int Add(SharedObjectInfo info)
		{
			return this.List.Add(info);
		}

		internal void AddRange(System.Collections.ICollection infos)
		{
			if (infos != null)
			{
				IEnumerator enumerator = infos.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						// A null item is skipped. An item of any other type makes the cast throw,
						// leaving the items added so far in place.
						SharedObjectInfo nodeInfo = (SharedObjectInfo)enumerator.Current;

						if (nodeInfo != null)
							this.Add(nodeInfo);
					}
				}
				finally
				{
					// The enumerator is disposed whenever it supports IDisposable, even if the
					// loop throws.
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
						disposable.Dispose();
				}
			}
		}

		internal void Sort()
		{
			this.List.Sort(new SharedObjectInfoCollection.ItemComparer());
		}

		private class ItemComparer : System.Collections.IComparer
		{
			int IComparer.Compare(object x, object y)
			{
				SharedObjectInfo infoX = x as SharedObjectInfo;
				SharedObjectInfo infoY = y as SharedObjectInfo;

				// Orders by Name with the current culture's rules. A null name sorts before any
				// other name.
				return string.Compare(infoX.Name, infoY.Name);
			}
		}
	}
}
