#region Using directives

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Represents a UIRole Definition for UltraListView.
	/// </summary>
	public class UltraListViewRole : AppStyling.UltraControlRole
	{
		internal const string ultraListViewRoleName = "UltraListView";
		private UltraListView control = null;
		private string[] cachedRoleNames = null;

		/// <summary>
		/// Shared across all instances and built lazily on first access; the lazy checks are not
		/// locked, so two threads could each build a collection, with the last write winning.
		/// </summary>
		private static UltraListViewRoleInfoCollection roles = null;
		private static UltraListViewCustomPropertyInfoCollection customProperties = null;

		/// <summary>
		/// Class Constructor
		/// </summary>
		/// <param name="control">UltraListView control instance</param>
		public UltraListViewRole(UltraListView control)
			: base(control, ultraListViewRoleName)
		{
			this.control = control;

			// Sizes the per-role property cache to the number of custom properties, which is also
			// the count of values in the custom property enum.
			this.PropertiesCacheCount = UltraListViewRole.CustomProperties.Count;
		}

		#region Properties


		/// <summary>
		/// Gets a reference to the UltraListView control instance that is associated with this role.
		/// </summary>
		public UltraListView Control
		{
			get { return this.control; }
		}

		internal static UltraListViewRoleInfoCollection Roles
		{
			get
			{
				if (roles == null)
				{
					roles = new UltraListViewRoleInfoCollection();
				}

				return roles;
			}
		}

		internal static UltraListViewCustomPropertyInfoCollection CustomProperties
		{
			get
			{
				if (customProperties == null)
				{
					customProperties = new UltraListViewCustomPropertyInfoCollection();
				}

				return customProperties;
			}
		}
		

		#endregion //Properties

		#region Methods

		#region OnStyleChanged

		/// <summary>
		/// Called when the application style changes; notifies the associated control.
		/// </summary>
		protected override void OnStyleChanged()
		{
			base.OnStyleChanged();
			// Base handling runs first so the style state is already refreshed when the control
			// reacts.
			this.control.OnApplicationStyleChanged();
		}

		#endregion //OnStyleChanged

		#region GetRoleNames

		/// <summary>
		/// Returns a depth ordered array of role names. This order is derived from the base roles
		/// that apply to this role.
		/// </summary>
		/// <returns>An ordered array of role names as strings.</returns>
		protected override string[] GetRoleNames()
		{
			// The array is cached per instance and shared with callers; modifying the returned
			// array would change later results.
			if (cachedRoleNames == null)
			{
				cachedRoleNames = UltraListViewRole.Roles.RoleNames;
			}

			return cachedRoleNames;
		}

		#endregion //GetRoleNames

		#region GetPropertyValue

		/// <summary>
		/// Returns an object representing the current value of the custom role property.
		/// </summary>
		/// <param name="property">A UltraListViewApplicationStylingCustomProperty object.</param>
		/// <param name="actualPropertyValue"></param>
		/// <returns></returns>
		internal object GetPropertyValue(UltraListViewApplicationStylingCustomProperty property,
			object actualPropertyValue)
		{
			object cachedPropertyValue = null;
			// The cache slot index is the enum's integer value, which matches the collection order
			// only while enum values run 0, 1, 2 with no gaps.
			bool hasCachedProperty = this.GetCachedProperty(
				UltraListViewCustomPropertyInfo.ToInteger(property),
				out cachedPropertyValue);

			if (hasCachedProperty)
			{
				return cachedPropertyValue;
			}

			// At this point, we know there's no cached property value,
			// which means that there's neither a custom property value nor
			// a resolved style property in its cache. In this case, we retrieve
			// the actual property information, and fill the property value cache
			// with the actual property value.
			UltraListViewCustomPropertyInfo info = CustomProperties[property];
			// On a cache miss the value is resolved through the component role and stored, so the
			// next call for the same property takes the cached branch.
			return info.CacheProperty(this.control, actualPropertyValue);
		}

		#endregion //GetPropertyValue

		#endregion //Methods
	}


	/// <summary>
	/// Contains UltraListView style information for assembly-level classification.
	/// </summary>
	public class UltraWinListViewAssemblyStyleInfo : AssemblyStyleInfo
	{
		#region GetRoles

		/// <summary>
		/// Returns an array of AppStyling UIRoleDefinitions.
		/// </summary>
		/// <returns></returns>
		public override AppStyling.Definitions.UIRoleDefinition[] GetRoles()
		{
			return UltraListViewRole.Roles.UIRoleDefinitions;
		}

		#endregion //GetRoles

		#region GetComponents

		/// <summary>
		/// Returns an array of AppStyling ComponentRoleDefinitions.
		/// </summary>
		/// <returns></returns>
		public override AppStyling.Definitions.ComponentRoleDefinition[] GetComponents()
		{
			ComponentRoleDefinition listViewDefinition = new ComponentRoleDefinition(
				UltraListViewRole.ultraListViewRoleName,
				typeof(UltraListView));
			listViewDefinition.EditorType = ComponentRoleDefinition.AllEditors;
			// Role names come from the sorted collection, so related roles are listed in ascending
			// identifier order.
			listViewDefinition.RelatedRoles = UltraListViewRole.Roles.RoleNames;
			listViewDefinition.UsesScrollbars = true;
			listViewDefinition.UsesToolTips = true;
			listViewDefinition.CustomProperties =
				UltraListViewRole.CustomProperties.AppStyleProperties;
			listViewDefinition.SupportedProperties =
				SupportedComponentProperties.HeaderStyle |
				SupportedComponentProperties.ButtonStyle |
				SupportedComponentProperties.UseOsThemes |
				SupportedComponentProperties.UseFlatMode |
				SupportedComponentProperties.ResolutionOrder |
				SupportedComponentProperties.CheckBoxGlyphInfo;

			// This assembly exposes exactly one component definition, for UltraListView.
			return new ComponentRoleDefinition[] { listViewDefinition };
		}


		#endregion //GetComponents
	}

	internal sealed class ApplicationStylingUtilities
	{
		private ApplicationStylingUtilities()
		{
		}

		/// <summary>
		/// Resolves the Appearance of the specified role for the specified state.
		/// </summary>
		/// <param name="role">UIRole object whose appearance needs to be resolved</param>
		/// <param name="state">RoleState for which the appearance needs to be resolved</param>
		/// <param name="appData">AppearanceData object to which the property values must be merged</param>
		/// <param name="flags">The flags indicating which properties are set on the AppearanceData object</param>
		internal static void ResolveAppearance(UIRole role, RoleState state,
			ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			// A null role leaves appData and flags untouched rather than throwing.
			if (role != null)
				role.ResolveAppearance(ref appData, ref flags, state);
		}


		/// <summary>
		/// Returns a bool indicating whether the specified UIRole has an Appearance set for the
		/// specified state or not.
		/// </summary>
		/// <param name="role">UIRole</param>
		/// <param name="state">State</param>
		/// <returns>True if the specified UIRole has an Appearance for the specified state else false.</returns>
		internal static bool HasAppearance(UIRole role, RoleState state)
		{
			// A null role reports no appearance.
			if (role != null)
				return role.HasAppearance(state);

			return false;
		}

		public static AppearancePropFlags BackgroundPropFlags
		{
			// ThemedElementAlpha is added to every flag group below so alpha for themed elements
			// follows whichever group is being resolved.
			get { return UltraListViewItemAppearanceManager.BackgroundProperties | Infragistics.Win.AppearancePropFlags.ThemedElementAlpha; }
		}
		public static AppearancePropFlags ForegroundPropFlags
		{
			get { return Infragistics.Win.AppearancePropFlags.ForeColor | Infragistics.Win.AppearancePropFlags.ForegroundAlpha | AppearancePropFlags.ForeColorDisabled | Infragistics.Win.AppearancePropFlags.ThemedElementAlpha; }
		}
		public static AppearancePropFlags ImageBackgroundPropFlags
		{
			get { return UltraListViewItemAppearanceManager.ImageBackgroundProperties | Infragistics.Win.AppearancePropFlags.ThemedElementAlpha; }
		}
		public static AppearancePropFlags ImagePropFlags
		{
			get { return UltraListViewItemAppearanceManager.ImageProperties | Infragistics.Win.AppearancePropFlags.ThemedElementAlpha; }
		}
		public static AppearancePropFlags TextPropFlags
		{
			get	{ return Infragistics.Win.AppearancePropFlags.TextHAlign | Infragistics.Win.AppearancePropFlags.TextVAlign 
				| Infragistics.Win.AppearancePropFlags.TextTrimming | Infragistics.Win.AppearancePropFlags.ThemedElementAlpha; }
		}
		public static AppearancePropFlags BorderPropFlags
		{
			get { return UltraListViewItemAppearanceManager.BorderProperties | Infragistics.Win.AppearancePropFlags.ThemedElementAlpha; }
		}
	}

	#region UltraListViewRoleInfo class

	internal class UltraListViewRoleInfo : IComparable
	{
		#region Private Variables

		private string roleName = string.Empty;
		private string baseRoleName = string.Empty;
		private UltraListViewApplicationStylingRole identifier;
		private RoleState[] roleStates;
		private SupportedRoleProperties supportedRoleProperties;
		private UIRoleDefinition uiRoleDefinition;
		#endregion //Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraListViewRoleInfo"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="roleName">Name of the role.</param>
		/// <param name="baseRoleName">Name of the base role.</param>
		/// <param name="roleStates">The role states.</param>
		/// <param name="supportedRoleProperties">The supported role properties.</param>
		public UltraListViewRoleInfo(
			UltraListViewApplicationStylingRole identifier,
			string roleName,
			string baseRoleName,
			RoleState[] roleStates,
			SupportedRoleProperties supportedRoleProperties)
		{
			this.identifier = identifier;
			this.roleName = roleName;
			this.baseRoleName = baseRoleName;
			this.roleStates = roleStates;
			this.supportedRoleProperties = supportedRoleProperties;
		}

		#endregion //Constructor

		#region Public Properties

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public UltraListViewApplicationStylingRole Identifier
		{
			get { return this.identifier; }
		}


		public string Name
		{
			get { return this.roleName; }
		}

		public string BaseName
		{
			get { return this.baseRoleName; }
		}

		/// <summary>
		/// Gets the role states.
		/// </summary>
		/// <value>The role states.</value>
		public RoleState[] States
		{
			get { return this.roleStates; }
		}

		/// <summary>
		/// Gets the UI role definition.
		/// </summary>
		/// <value>The UI role definition.</value>
		public UIRoleDefinition UIRoleDefinition
		{
			get
			{
				if (this.uiRoleDefinition == null)
				{
					this.uiRoleDefinition =
						new UIRoleDefinition(this.Name,
						this.BaseName,
						ToRoleState(this.States),
						this.SupportedRoleProperties);
				}

				return this.uiRoleDefinition;
			}
		}

		/// <summary>
		/// Supported Properties
		/// </summary>
		public SupportedRoleProperties SupportedRoleProperties
		{
			get { return this.supportedRoleProperties; }
		}

		#endregion //Public Properties

		#region Methods

		#region Private/Internal Methods

		/// <summary>
		/// To the name.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static string ToName(UltraListViewApplicationStylingRole value)
		{
			return value.ToString();
		}

		/// <summary>
		/// To the integer.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static int ToInteger(UltraListViewApplicationStylingRole value)
		{
			return (int)value;
		}


		/// <summary>
		/// Converts a set of RoleStates to a combined RoleState.
		/// </summary>
		/// <param name="roleStates">The role states.</param>
		/// <returns>Returns a RoleState.</returns>
		public static RoleState ToRoleState(RoleState[] roleStates)
		{
			if (roleStates == null)
				throw new ArgumentNullException();

			// Starts from no bits set; an empty array therefore yields a state with no flags
			// rather than Normal.
			RoleState combinedStates = 0L;

			for (int i = 0; i < roleStates.Length; i++)
				combinedStates = combinedStates | roleStates[i];

			return combinedStates;
		}

		#endregion //Private/Internal Methods

		#region IComparable Members

		int IComparable.CompareTo(object value)
		{
			UltraListViewRoleInfo info = value as UltraListViewRoleInfo;

			if (info == null)
				throw new ArgumentException("UltraListViewRoleInfo's IComparable.CompareTo method called with an invalid object");

			// Reference equality short-circuits; distinct objects with equal identifiers still
			// compare as 1, never 0.
			if (value == this)
				return 0;

			int compareId = ToInteger(info.Identifier);
			int thisId = ToInteger(this.Identifier);

			// Ordering is by the enum's integer value, which is what lets the indexer use that
			// value as a list position.
			if (thisId >= compareId)
				return 1;
			else
				return -1;
		}

		#endregion

		#endregion //Methods
	} // UltraListViewRoleInfo class

	#endregion //UltraListViewRoleInfo class

	#region UltraListViewRoleInfoCollection class

	internal class UltraListViewRoleInfoCollection : CollectionBase, IComparer
	{
		#region Constructor

		public UltraListViewRoleInfoCollection()
		{
			Populate();
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Indexing by the enum's integer value relies on Populate having added one entry per enum
		/// value and sorted by identifier, and on the values being contiguous from zero.
		/// </summary>
		public UltraListViewRoleInfo this[UltraListViewApplicationStylingRole role]
		{
			get
			{
				int ordinalValue = UltraListViewRoleInfo.ToInteger(role);
				return this.InnerList[ordinalValue] as UltraListViewRoleInfo;
			}
		}

		public UltraListViewRoleInfo this[int index]
		{
			get { return this.InnerList[index] as UltraListViewRoleInfo; }
		}



		#endregion //Properties

		#region Methods

		#region Private Methods

		private void Sort()
		{
			// Sorts by identifier through this collection's IComparer implementation.
			this.InnerList.Sort(this);
		}

		private void Populate()
		{
			// Create new instance of each UltraListView role identifier
			//
			Array roleIdentifiers = Enum.GetValues(typeof(UltraListViewApplicationStylingRole));
			int length = roleIdentifiers.Length;
			this.InnerList.Clear();

			for (int i = 0; i < length; i++)
			{
				UltraListViewApplicationStylingRole identifier =
					(UltraListViewApplicationStylingRole)roleIdentifiers.GetValue(i);

				string roleName = UltraListViewRoleInfo.ToName(identifier);
				// Roles not matched below keep base "Base", null states and no supported
				// properties; null states would make ToRoleState throw when the UI role definition
				// is first requested.
				string baseRoleName = "Base";
				RoleState[] roleStates = null;
				SupportedRoleProperties supportedRoleProperties = SupportedRoleProperties.None;

				switch (identifier)
				{
					case UltraListViewApplicationStylingRole.ListViewItem:
						baseRoleName = "Base";
						roleStates = new RoleState[]
					{
						RoleState.Normal,
						RoleState.EditMode,
						RoleState.HotTracked,
						RoleState.Active,
						RoleState.Selected,
					};
						supportedRoleProperties = 
							SupportedRoleProperties.BorderStyle;
						break;
					case UltraListViewApplicationStylingRole.ListViewSubItem:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal };
						break;
					case UltraListViewApplicationStylingRole.ListViewColumnHeader:
						baseRoleName = "Header";
						roleStates = new RoleState[] { RoleState.Normal };
						supportedRoleProperties = 
							SupportedRoleProperties.BorderStyle;
						break;
					case UltraListViewApplicationStylingRole.ListViewGroupHeader:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal };
						break;
					case UltraListViewApplicationStylingRole.ListViewGroupItemArea:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal };
						break;
					case UltraListViewApplicationStylingRole.ListViewControlArea:
						baseRoleName = "ControlArea";
						roleStates = new RoleState[] { RoleState.Normal };
						supportedRoleProperties = 
							SupportedRoleProperties.BorderStyle;
						break;
					case UltraListViewApplicationStylingRole.ListViewLassoSelectionRectangle:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal };
						supportedRoleProperties =
							SupportedRoleProperties.BorderStyle;
						break;
					case UltraListViewApplicationStylingRole.ListViewGroupHeaderLine:
						baseRoleName = "Base";
						roleStates = new RoleState[] { RoleState.Normal };
						break;
					case UltraListViewApplicationStylingRole.ListViewNotificationBadge:
						baseRoleName = "NotificationBadge";
						roleStates = new RoleState[] { RoleState.Normal };
						supportedRoleProperties = 
							SupportedRoleProperties.BorderStyle;
						break;
					case UltraListViewApplicationStylingRole.ListViewGroupNotificationBadge:
						// Both badge variants derive from ListViewNotificationBadge, so they
						// inherit its styling; their name is produced from the enum so a rename
						// stays consistent.
						baseRoleName = UltraListViewRoleInfo.ToName(UltraListViewApplicationStylingRole.ListViewNotificationBadge);
						roleStates = new RoleState[] { RoleState.Normal };
						supportedRoleProperties = 
							SupportedRoleProperties.BorderStyle;
						break;
					case UltraListViewApplicationStylingRole.ListViewItemNotificationBadge:
						baseRoleName = UltraListViewRoleInfo.ToName(UltraListViewApplicationStylingRole.ListViewNotificationBadge);
						roleStates = new RoleState[] { RoleState.Normal };
						supportedRoleProperties =
							SupportedRoleProperties.BorderStyle;
						break;
				} //switch

				UltraListViewRoleInfo info = new UltraListViewRoleInfo(
					identifier,
					roleName,
					baseRoleName,
					roleStates,
					supportedRoleProperties);

				this.InnerList.Add(info);
			} // For

			// Enum.GetValues already returns values in ascending order, so this sort mainly guards
			// the index-by-value rule.
			Sort();
		} // Populate

		#endregion //Private Methods

		#endregion //Methods

		#region Overriden Properties

		/// <summary>
		/// Builds a new array on every access; GetRoleNames caches its own copy per role instance.
		/// </summary>
		public string[] RoleNames
		{
			get
			{
				int count = this.Count;
				string[] roleNames = new string[count];

				for (int i = 0; i < count; i++)
					roleNames[i] = this[i].Name;

				return roleNames;
			}
		}

		public UIRoleDefinition[] UIRoleDefinitions
		{
			get
			{
				int count = this.Count;
				UIRoleDefinition[] uiRoleDefinitions = new UIRoleDefinition[count];

				for (int i = 0; i < count; i++)
					uiRoleDefinitions[i] = this[i].UIRoleDefinition;

				return uiRoleDefinitions;
			}
		}

		#endregion //Overriden Properties

		#region IComparer Members

		int IComparer.Compare(object x, object y)
		{
			IComparable c1 = x as UltraListViewRoleInfo;
			IComparable c2 = y as UltraListViewRoleInfo;

			// Non-info items compare as equal, leaving their relative order to the sort.
			if (c1 == null || c2 == null)
				return 0;

			return c1.CompareTo(c2);
		}

		#endregion
	}
	#endregion //UltraListViewRoleInfoCollection class

	#region UltraListViewCustomPropertyInfo class

	internal class UltraListViewCustomPropertyInfo : IComparable
	{
		#region Private Variables

		private string name = string.Empty;
		private Type type;
		private object unresolvedDefaultValue;
		private object ultimateDefaultValue;
		private UltraListViewApplicationStylingCustomProperty identifier;
		private AppStyleProperty appStyleProperty;
		private PropertyIds propertyId = PropertyIds.DefaultImage;
		private string description = string.Empty;
		#endregion //Private Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraListViewCustomPropertyInfo"/> class.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="name">The name.</param>
		/// <param name="type">The type.</param>
		/// <param name="unresolvedDefaultValue">The unresolved default value.</param>
		/// <param name="ultimateDefaultValue">The ultimate default value.</param>
		/// <param name="propertyId">The property id.</param>
		/// <param name="description">The description.</param>
		public UltraListViewCustomPropertyInfo (
			UltraListViewApplicationStylingCustomProperty identifier,
			string name,
			Type type,
			object unresolvedDefaultValue,
			object ultimateDefaultValue,
			PropertyIds propertyId,
			string description)
		{
			this.identifier = identifier;
			this.name = name;
			this.type = type;
			this.unresolvedDefaultValue = unresolvedDefaultValue;
			this.ultimateDefaultValue = ultimateDefaultValue;
			this.propertyId = propertyId;
			this.description = description;
		}

		#endregion //Constructor

		#region Public Properties
		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public UltraListViewApplicationStylingCustomProperty Identifier
		{
			get { return this.identifier; }
		}

		public string Name
		{
			get { return this.name; }
		}

		public string Description
		{
			get { return this.description; }
		}

		public Type Type
		{
			get { return this.type; }
		}

		public object UnresolvedDefaultValue
		{
			get { return this.unresolvedDefaultValue; }
		}

		public object UltimateDefaultValue
		{
			get { return this.ultimateDefaultValue; }
		}

		public AppStyleProperty AppStyleProperty
		{
			get
			{
				if (this.appStyleProperty == null)
				{
					AppStylePropertyConverter converter = null;

					// Created once and reused, so changing the name, type or description after
					// first access does not update it.
					this.appStyleProperty = new AppStyleProperty(
						this.Name,
						this.Type,
						converter);

					// The unresolved default, not the ultimate one, is published as the style
					// property's default; ImageTransparentColor therefore advertises Color.Empty.
					this.appStyleProperty.DefaultValue = this.unresolvedDefaultValue;
					this.appStyleProperty.Description = this.description;
				}

				return this.appStyleProperty;
			}
		}

		public PropertyIds PropertyId
		{
			get { return this.propertyId; }
		}

		#endregion //Public Properties

		#region Methods

		#region GetProperty

		/// <summary>
		/// To the name.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static string ToName(UltraListViewApplicationStylingCustomProperty value)
		{
			return value.ToString();
		}

		/// <summary>
		/// To the integer.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static int ToInteger(UltraListViewApplicationStylingCustomProperty value)
		{
			return (int)value;
		}

		#endregion //GetProperty

		#region CacheProperty

		/// <summary>
		/// Caches this property value for the specified treeControl
		/// </summary>
		/// <param name="treeControl"></param>
		/// <returns>An object representing the cached property value.</returns>
		public object CacheProperty(UltraListView treeControl,
			object actualPropertyValue)
		{
			object cachedPropertyValue = null;
			ComponentRole role = treeControl.ComponentRole;

			// Get the property...via the component role.
			object property = role.HasProperty(Name) ?
				role.GetProperty(Name) : null;

			// We want the component role to cache the value
			cachedPropertyValue = role.CachePropertyValue(property,
				actualPropertyValue,
				this.UnresolvedDefaultValue,
				this.UltimateDefaultValue,
				UltraListViewCustomPropertyInfo.ToInteger(this.Identifier));

			return cachedPropertyValue;
		}

		#endregion //CacheProperty

		#region IComparable Members

		int IComparable.CompareTo(object value)
		{
			UltraListViewCustomPropertyInfo info = value as UltraListViewCustomPropertyInfo;

			if (info == null)
				throw new ArgumentException("UltraListViewCustomPropertyInfo's IComparable.CompareTo method called with an invalid object");

			if (value == this)
				return 0;

			int compareId = ToInteger(info.Identifier);
			int thisId = ToInteger(this.Identifier);

			if (thisId >= compareId)
				return 1;
			else
				return -1;
		}

		#endregion

		#endregion //Methods
	} // UltraListViewCustomPropertyInfo class

	#endregion //UltraListViewCustomPropertyInfo class

	#region UltraListViewCustomPropertyInfoCollection class

	internal class UltraListViewCustomPropertyInfoCollection : CollectionBase, IComparer
	{
		#region Constructor

		public UltraListViewCustomPropertyInfoCollection()
		{
			Populate();
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Same positional rule as the role indexer: the enum's value must equal the list position
		/// after sorting.
		/// </summary>
		public UltraListViewCustomPropertyInfo this[UltraListViewApplicationStylingCustomProperty property]
		{
			get
			{
				int ordinalValue = UltraListViewCustomPropertyInfo.ToInteger(property);
				return this.InnerList[ordinalValue] as UltraListViewCustomPropertyInfo;
			}
		}

		public UltraListViewCustomPropertyInfo this[int index]
		{
			get { return this.InnerList[index] as UltraListViewCustomPropertyInfo; }
		}

		/// <summary>
		/// Linear search; returns null when no entry has the given id.
		/// </summary>
		public UltraListViewCustomPropertyInfo this[PropertyIds property]
		{
			get
			{
				ArrayList infos = this.InnerList;
				int count = infos.Count;

				for (int i = 0; i < count; i++)
				{
					UltraListViewCustomPropertyInfo info = infos[i] as UltraListViewCustomPropertyInfo;

					if (info.PropertyId == property)
						return info;
				}

				return null;
			}
		}

		#endregion //Properties

		#region Methods

		#region Private Methods

		private void Sort()
		{
			this.InnerList.Sort(this);
		}

		private void Populate()
		{
			// Create new instance of each UltraListView custom property identifier
			//
			Array propertyIdentifiers = 
				Enum.GetValues(typeof(UltraListViewApplicationStylingCustomProperty));

			int length = propertyIdentifiers.Length;
			this.InnerList.Clear();

			for (int i = 0; i < length; i++)
			{
				UltraListViewApplicationStylingCustomProperty identifier =
					(UltraListViewApplicationStylingCustomProperty)propertyIdentifiers.GetValue(i);
				string propertyName = UltraListViewCustomPropertyInfo.ToName(identifier);
				Type type = null;
				object unresolvedDefaultValue = null;
				object ultimateDefaultValue = null;
				// Identifiers not handled in the switch keep a null type and the DefaultImage id,
				// so the PropertyIds lookup would find the DefaultImage entry first.
				PropertyIds propertyId = PropertyIds.DefaultImage;
				string propertyDescription = string.Empty;

				switch (identifier)
				{
					case UltraListViewApplicationStylingCustomProperty.DefaultImage:
						type = typeof(System.Drawing.Image);
						unresolvedDefaultValue = null;
						ultimateDefaultValue = null;
						propertyId = PropertyIds.DefaultImage;
						propertyDescription = Infragistics.Shared.SR.GetString("UltraListViewItemSettings_P_DefaultImage"); //UltraLisViewItemSettings DefaultImage Property
						break;
					case UltraListViewApplicationStylingCustomProperty.ImageTransparentColor:
						type = typeof(System.Drawing.Color);
						unresolvedDefaultValue = Color.Empty;
						// Color.Empty marks the value as unset; the control's own default is used
						// as the final fallback.
						ultimateDefaultValue = UltraListView.defaultImageTransparentColor;
						propertyId = PropertyIds.ImageTransparentColor;
						propertyDescription = Infragistics.Shared.SR.GetString("UltraListView_P_ImageTransparentColor"); //UltraListView ImageTransparentColor Property
						break;

				}//switch

				UltraListViewCustomPropertyInfo info = new UltraListViewCustomPropertyInfo(
					identifier,
					propertyName,
					type,
					unresolvedDefaultValue,
					ultimateDefaultValue,
					propertyId,
					propertyDescription);

				this.InnerList.Add(info);
			} // For

			Sort();
		} // Populate

		#endregion //Private Methods

		#endregion //Methods

		#region Overriden Properties

		public string[] PropertyNames
		{
			get
			{
				int count = this.Count;
				string[] propNames = new string[count];

				for (int i = 0; i < count; i++)
					propNames[i] = this[i].Name;

				return propNames;
			}
		}

		/// <summary>
		/// Each entry's AppStyleProperty is built once and reused, so repeated calls return the
		/// same objects in new arrays.
		/// </summary>
		public AppStyleProperty[] AppStyleProperties
		{
			get
			{
				int count = this.Count;
				AppStyleProperty[] props = new AppStyleProperty[count];

				for (int i = 0; i < count; i++)
					props[i] = this[i].AppStyleProperty;

				return props;
			}
		}

		#endregion //Overriden Properties

		#region IComparer Members

		int IComparer.Compare(object x, object y)
		{
			IComparable c1 = x as UltraListViewCustomPropertyInfo;
			IComparable c2 = y as UltraListViewCustomPropertyInfo;


			if (c1 == null || c2 == null)
				return 0;

			return c1.CompareTo(c2);
		}

		#endregion
	}
	#endregion //UltraListViewCustomPropertyInfoCollection class
}
