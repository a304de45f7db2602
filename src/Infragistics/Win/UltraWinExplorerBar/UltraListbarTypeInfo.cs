/*
 * Reads properties of listbar, group and item objects through reflection, without a compile-time
 * reference to their types. Each static Get* method goes through one lazily created shared
 * instance. That instance resolves a Type by full name on first use, then a PropertyInfo on that
 * Type, and caches both in fields. Callers pass the live object and get the property value cast to
 * the expected type. The types are found only among assemblies already loaded into the current
 * AppDomain, so that assembly must be loaded before any Get* call.
 */
namespace Infragistics.Win.UltraWinExplorerBar 
{
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Windows.Forms;
	using Infragistics.Win;

	/// <summary>
	/// Reads listbar, group and item properties by reflection.
	/// </summary>
	internal class UltraListbarTypeInfo
	{
		/// <summary>
		/// Shared instance, created on the first read of TypeInfo; all cached Type and PropertyInfo
		/// fields live on it.
		/// </summary>
		private static UltraListbarTypeInfo typeInfo;

		/// <summary>
		/// Resolved lazily by ListbarType, GroupType and ItemType. A null here means the type is
		/// not yet found, so a failed lookup is tried again on the next access.
		/// </summary>
		private Type listbarType;
		private Type groupType;
		private Type itemType;

		/// <summary>
		/// Each PropertyInfo is looked up once on its owning Type and reused for every later
		/// GetValue call.
		/// </summary>
		private PropertyInfo listbarNameProperty;
		private PropertyInfo listbarLargeImageListProperty;
		private PropertyInfo listbarSmallImageListProperty;
		private PropertyInfo groupsProperty;
		private PropertyInfo itemsProperty;
		private PropertyInfo groupIndexProperty;
		private PropertyInfo groupKeyProperty;
		private PropertyInfo groupTextProperty;
		private PropertyInfo groupStyleProperty;
		private PropertyInfo itemAppearanceProperty;
		private PropertyInfo itemIndexProperty;
		private PropertyInfo itemKeyProperty;
		private PropertyInfo itemLargeImageIndexProperty;
		private PropertyInfo itemSmallImageIndexProperty;
		private PropertyInfo itemTextProperty;
		private PropertyInfo orientationProperty;

		/// <summary>
		/// Private, so the only instance is the one that TypeInfo creates.
		/// </summary>
		private UltraListbarTypeInfo()
		{
		}

		/// <summary>
		/// Created on first access with no locking; later reads return the same instance.
		/// </summary>
		private static UltraListbarTypeInfo TypeInfo
		{
			get
			{
				if (typeInfo == null)
				{
					typeInfo = new UltraListbarTypeInfo();
				}
				return typeInfo;
			}
		}

		private Type ListbarType
		{
			get
			{
				if (listbarType == null) 
				{
					// The name must equal the type's FullName exactly, since GetType(string)
					// compares with plain string equality.
					listbarType = this.GetType("Infragistics.Win.UltraWinListBar.UltraListBar");
				}
				return listbarType;
			}
		}

		private Type GroupType
		{
			get
			{
				if (groupType == null)
				{
					groupType = this.GetType("Infragistics.Win.UltraWinListBar.Group");
				}
				return groupType;
			}
		}

		private Type ItemType
		{
			get
			{
				if (itemType == null)
				{
					itemType = this.GetType("Infragistics.Win.UltraWinListBar.Item");
				}
				return itemType;
			}
		}

		private PropertyInfo GroupIndexProperty
		{
			get
			{
				if (groupIndexProperty == null)
				{
					// Type.GetProperty returns null when no public property has this name. In that
					// case the field stays null and the lookup runs again next time.
					groupIndexProperty = this.GroupType.GetProperty("Index");
				}
				return groupIndexProperty;
			}
		}

		private PropertyInfo GroupKeyProperty
		{
			get
			{
				if (groupKeyProperty == null)
				{
					groupKeyProperty = this.GroupType.GetProperty("Key");
				}
				return groupKeyProperty;
			}
		}

		private PropertyInfo GroupsProperty
		{
			get
			{
				if (groupsProperty == null)
				{
					// Groups is read on the listbar type, while Items in ItemsProperty is read on
					// the group type.
					groupsProperty = this.ListbarType.GetProperty("Groups");
				}
				return groupsProperty;
			}
		}

		private PropertyInfo GroupStyleProperty
		{
			get
			{
				if (groupStyleProperty == null)
				{
					groupStyleProperty = this.GroupType.GetProperty("Style");
				}
				return groupStyleProperty;
			}
		}

		private PropertyInfo GroupTextProperty
		{
			get
			{
				if (groupTextProperty == null)
				{
					groupTextProperty = this.GroupType.GetProperty("Text");
				}
				return groupTextProperty;
			}
		}

		private PropertyInfo ItemAppearanceProperty
		{
			get
			{
				if (itemAppearanceProperty == null)
				{
					itemAppearanceProperty = this.ItemType.GetProperty("Appearance");
				}
				return itemAppearanceProperty;
			}
		}

		private PropertyInfo ItemIndexProperty
		{
			get
			{
				if (itemIndexProperty == null)
				{
					itemIndexProperty = this.ItemType.GetProperty("Index");
				}
				return itemIndexProperty;
			}
		}

		private PropertyInfo ItemLargeImageIndexProperty
		{
			get
			{
				if (itemLargeImageIndexProperty == null)
				{
					itemLargeImageIndexProperty = this.ItemType.GetProperty("LargeImageIndex");
				}
				return itemLargeImageIndexProperty;
			}
		}

		private PropertyInfo ItemSmallImageIndexProperty
		{
			get
			{
				if (itemSmallImageIndexProperty == null)
				{
					itemSmallImageIndexProperty = this.ItemType.GetProperty("SmallImageIndex");
				}
				return itemSmallImageIndexProperty;
			}
		}

		private PropertyInfo ItemsProperty
		{
			get
			{
				if (itemsProperty == null)
				{
					itemsProperty = this.GroupType.GetProperty("Items");
				}
				return itemsProperty;
			}
		}

		private PropertyInfo ItemTextProperty
		{
			get
			{
				if (itemTextProperty == null)
				{
					itemTextProperty = this.ItemType.GetProperty("Text");
				}
				return itemTextProperty;
			}
		}

		private PropertyInfo ItemKeyProperty
		{
			get
			{
				if (itemKeyProperty == null)
				{
					itemKeyProperty = this.ItemType.GetProperty("Key");
				}
				return itemKeyProperty;
			}
		}

		private PropertyInfo ListbarLargeImageListProperty
		{
			get
			{
				if (listbarLargeImageListProperty == null)
				{
					listbarLargeImageListProperty = this.ListbarType.GetProperty("LargeImageList");
				}
				return listbarLargeImageListProperty;
			}
		}

		private PropertyInfo ListbarNameProperty
		{
			get
			{
				if (listbarNameProperty == null)
				{
					listbarNameProperty = this.ListbarType.GetProperty("Name");
				}
				return listbarNameProperty;
			}
		}

		private PropertyInfo ListbarSmallImageListProperty
		{
			get
			{
				if (listbarSmallImageListProperty == null)
				{
					listbarSmallImageListProperty = this.ListbarType.GetProperty("SmallImageList");
				}
				return listbarSmallImageListProperty;
			}
		}

		private PropertyInfo OrientationProperty
		{
			get
			{
				if (orientationProperty == null)
				{
					orientationProperty = this.ListbarType.GetProperty("Orientation");
				}
				return orientationProperty;
			}
		}

		internal static int GetGroupIndex(object group)
		{
			// The null second argument means the property takes no index. The boxed result is
			// unboxed to int, so the property's run-time value must be exactly that type.
			return (int) TypeInfo.GroupIndexProperty.GetValue(group, null);
		}

		internal static string GetGroupKey(object group)
		{
			return (string) TypeInfo.GroupKeyProperty.GetValue(group, null);
		}

		/// <summary>
		/// Returns the listbar's own Groups value viewed as an ICollection, which gives Count and
		/// enumeration without the concrete collection type.
		/// </summary>
		internal static ICollection GetGroups(object listbar)
		{
			return (ICollection) TypeInfo.GroupsProperty.GetValue(listbar, null);
		}

		internal static string GetGroupText(object group)
		{
			return (string) TypeInfo.GroupTextProperty.GetValue(group, null);
		}

		internal static int GetGroupStyle(object group)
		{
			// Style is returned as an int rather than a listbar type, so callers compare numeric
			// values.
			return (int) TypeInfo.GroupStyleProperty.GetValue(group, null);
		}

		internal static AppearanceBase GetItemAppearance(object item)
		{
			return (AppearanceBase) TypeInfo.ItemAppearanceProperty.GetValue(item, null);
		}

		internal static int GetItemIndex(object item)
		{
			return (int) TypeInfo.ItemIndexProperty.GetValue(item, null);
		}

		internal static int GetItemLargeImageIndex(object item)
		{
			return (int) TypeInfo.ItemLargeImageIndexProperty.GetValue(item, null);
		}

		internal static string GetItemKey(object item)
		{
			return (string) TypeInfo.ItemKeyProperty.GetValue(item, null);
		}

		/// <summary>
		/// Items are read one group at a time, so a full walk calls GetGroups first and then this
		/// method for each group.
		/// </summary>
		internal static ICollection GetItems(object group)
		{
			return (ICollection) TypeInfo.ItemsProperty.GetValue(group, null);
		}

		internal static int GetItemSmallImageIndex(object item)
		{
			return (int) TypeInfo.ItemSmallImageIndexProperty.GetValue(item, null);
		}

		internal static string GetItemText(object item)
		{
			return (string) TypeInfo.ItemTextProperty.GetValue(item, null);
		}

		internal static ImageList GetListbarLargeImageList(object listbar)
		{
			// The value is cast to the Windows Forms ImageList, so the property must hold an
			// ImageList or null.
			return (ImageList) TypeInfo.ListbarLargeImageListProperty.GetValue(listbar, null);
		}

		internal static string GetListbarName(object listbar)
		{
			return (string) TypeInfo.ListbarNameProperty.GetValue(listbar, null);
		}

		internal static ImageList GetListbarSmallImageList(object listbar)
		{
			return (ImageList) TypeInfo.ListbarSmallImageListProperty.GetValue(listbar, null);
		}

		internal static int GetOrientation(object listbar)
		{
			// Like GetGroupStyle, orientation comes back as an int and not as a listbar type.
			return (int) TypeInfo.OrientationProperty.GetValue(listbar, null);
		}

		/// <summary>
		/// Overloads object.GetType() by taking a name. Scans every assembly in the current
		/// AppDomain and returns the first exported type whose FullName equals typename, or null if
		/// none matches.
		/// </summary>
		private Type GetType(string typename)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				// GetExportedTypes throws NotSupportedException for dynamic assemblies. Those
				// assemblies are skipped and the scan goes on with the next one.
				try
				{
					// Only public exported types are searched, so a non-public type with the same
					// name is never returned.
					foreach (Type t in assembly.GetExportedTypes())
					{
						if (t.FullName == typename)
							return t;
					}
				}
				catch (NotSupportedException)
				{
				}
			}

			// Reached when no loaded assembly exports the name. The calling property leaves its
			// field null, so the full scan repeats on the next access.
			return null;
		}
	}
}
