/*
 * Converts an explorer bar's settings to and from a SerializationInfo property bag. On the writing
 * side, the internal constructor stores the explorer bar and GetObjectData hands the whole
 * SerializationInfo to that bar's SerializationHelper. On the reading side, the private
 * constructor walks the entries and copies each recognised name into the matching internal field.
 * The fields start at the initial values below, so a setting missing from the stream keeps that
 * value. Because the fields are internal, code elsewhere in the assembly can read the restored
 * values. SelectedGroupSerializer captures a group's index and key for the selected-group entry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Streams the serialization of an UltraExplorerBar using the SerializationInfo property bag.
	/// </summary>
	[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
	[Serializable()]
	public sealed class UltraExplorerBarStreamer : System.Runtime.Serialization.ISerializable
	{
		#region Private Vars

		// Serialized properties
		//
		private UltraExplorerBar					explorerBar;
		/// <summary>
		/// Object-valued settings start as null, so each stays null unless the stream holds its
		/// entry; enum and bool fields declared without an initializer hold their type's default
		/// value in the same case.
		/// </summary>
		internal AppearanceHolder					appearanceHolder				 = null;
		internal AppearancesCollection				appearances						 = null;
		internal UIElementBorderStyle				borderStyle;
		internal UltraExplorerBarGroupsCollection	groups							 = null;
		internal UltraExplorerBarGroupSettings		groupSettings					 = null;
		internal UltraExplorerBarItemSettings		itemSettings					 = null;
		internal Margins							margins							 = null;
		internal ScrollbarStyle						scrollbars;
		internal StateButtonCheckStyle				stateButtonCheckStyle;
		internal UltraExplorerBarStyle				style;
		internal DefaultableBoolean					useLargeGroupHeaderImages;
		internal UltraExplorerBarViewStyle			viewStyle;
		internal AppearanceHolder					navigationSplitterAppearanceHolder		 = null;
		internal AppearanceHolder					navigationOverflowButtonAreaAppearanceHolder = null;
		internal DefaultableBoolean					acceptsFocus;
		internal Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook		 = null;
		internal bool								useLargeNavigationOverflowButtonImages;
        internal AutoScrollStyle autoScrollStyle;
		/// <summary>
		/// Filled only by a "SelectedGroup" entry; a stream without one leaves it null.
		/// </summary>
		internal SelectedGroupSerializer			selectedGroup					 = null;
		internal bool								animationEnabled				 = true;
		internal AnimationSpeed						animationSpeed					 = AnimationSpeed.Medium;
		/// <summary>
		/// These initial values, such as one column, a column spacing of 5 and a group spacing of
		/// 15, remain in place whenever the stream has no entry for them.
		/// </summary>
		internal int columnCount					 = 1;
		internal int columnSpacing					 = 5;
		internal int groupSpacing					 = 15;
		internal Size imageSizeLarge				 = new Size( 32, 32 );
		internal Size imageSizeSmall				 = new Size( 16, 16 );
		internal Color imageTransparentColor		 = Color.Transparent;
		internal bool showDefaultContextMenu		 = true;
		internal int maxNavigationGroupHeaders		 = -1;
		internal int navigationCurrentGroupAreaMinHeight = UltraExplorerBar.DEFAULT_NAVIGATION_CURRENT_GROUP_AREA_MIN_HEIGHT;
		internal bool navigationCurrentGroupAreaHeaderVisible = true;
		internal bool navigationAllowGroupReorder	 = true;
		internal NavigationPaneExpandedState navigationPaneExpandedState     = UltraExplorerBar.defaultNavigationPaneExpandedState;
		internal NavigationPaneExpansionMode navigationPaneExpansionMode     = UltraExplorerBar.defaultNavigationPaneExpansionMode;
		internal int navigationPaneExpansionThreshold = UltraExplorerBar.defaultNavigationPaneExpansionThreshold;
		/// <summary>
		/// Size.Empty is kept for the three flyout sizes when their entries are absent.
		/// </summary>
		internal Size navigationPaneFlyoutMinimumSize = Size.Empty;
		internal Size navigationPaneFlyoutMaximumSize = Size.Empty;
		internal Size navigationPaneFlyoutSize		= Size.Empty;
		internal bool navigationOverflowButtonAreaVisible	 = true;
		/// <summary>
		/// Stays null unless a "NotificationBadgeSettings" entry is read.
		/// </summary>
		internal Infragistics.Win.Notifications.NotificationBadgeSettings notificationBadgeSettings = null;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Used for the writing direction; it sets only explorerBar, so every other field keeps its
		/// initial value and is not used by GetObjectData.
		/// </summary>
		internal UltraExplorerBarStreamer( UltraExplorerBar explorerBar )
		{
			this.explorerBar = explorerBar;
		}

		#endregion Constructor

		/// <summary>
		/// Only used for deserialization, and is used to deserialize the object.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		private UltraExplorerBarStreamer(SerializationInfo info, StreamingContext context)
		{
			// Enumerating the SerializationInfo visits every stored entry once in stream order. If
			// a name appeared twice, the later entry would overwrite the earlier field value.
			foreach (SerializationEntry entry in info)
			{
				string name = entry.Name;

				// The switch has no default case, so an entry whose name matches no label is
				// skipped without error.
				switch (name)
				{
					// Other properties
					//
					case "AnimationEnabled":
						// Each case passes the entry, the target type and the field's current
						// value to Utils.DeserializeProperty, then casts the returned object back
						// to the field's type.
						this.animationEnabled = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.animationEnabled);
						break;

					case "AnimationSpeed":
						this.animationSpeed = (AnimationSpeed)Utils.DeserializeProperty(entry, typeof(AnimationSpeed), this.animationSpeed);
						break;

					// The Appearance entry fills appearanceHolder rather than a field named after
					// the entry, and the two navigation appearance entries below follow the same
					// pattern.
					case "Appearance":
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.appearanceHolder);
						break;

					case "Appearances":
						this.appearances = (AppearancesCollection)Utils.DeserializeProperty(entry, typeof(AppearancesCollection), this.appearances);
						break;

                    case "AutoScrollStyle":
                        this.autoScrollStyle = (AutoScrollStyle)Utils.DeserializeProperty(entry, typeof(AutoScrollStyle), this.autoScrollStyle);
                        break;

					case "BorderStyle":
						this.borderStyle = (UIElementBorderStyle)Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.borderStyle);
						break;

					case "ColumnCount":
						this.columnCount = (int)Utils.DeserializeProperty(entry, typeof(int), this.columnCount);
						break;

					case "ColumnSpacing":
						this.columnSpacing = (int)Utils.DeserializeProperty(entry, typeof(int), this.columnSpacing);
						break;

					// The groups collection is restored as one value, so group order and contents
					// come from whatever that single entry holds.
					case "Groups":
						this.groups = (UltraExplorerBarGroupsCollection)Utils.DeserializeProperty(entry, typeof(UltraExplorerBarGroupsCollection), this.groups);
						break;

					case "GroupSettings":
						this.groupSettings = (UltraExplorerBarGroupSettings)Utils.DeserializeProperty(entry, typeof(UltraExplorerBarGroupSettings), this.groupSettings);
						break;

					case "GroupSpacing":
						this.groupSpacing = (int)Utils.DeserializeProperty(entry, typeof(int), this.groupSpacing);
						break;

					case "ImageSizeLarge":
						this.imageSizeLarge = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.imageSizeLarge);
						break;

					case "ImageSizeSmall":
						this.imageSizeSmall = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.imageSizeSmall);
						break;

					case "ImageTransparentColor":
						this.imageTransparentColor = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.imageTransparentColor);
						break;

					case "ItemSettings":
						this.itemSettings = (UltraExplorerBarItemSettings)Utils.DeserializeProperty(entry, typeof(UltraExplorerBarItemSettings), this.itemSettings);
						break;

					case "Margins":
						this.margins = (Margins)Utils.DeserializeProperty(entry, typeof(Margins), this.margins);
						break;

					case "NavigationAllowGroupReorder":
						this.navigationAllowGroupReorder = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.navigationAllowGroupReorder);
						break;

					// The entry name here differs in word order from the field it fills,
					// maxNavigationGroupHeaders, so searching by the field name will not find this
					// label.
					case "NavigationMaxGroupHeaders":
						this.maxNavigationGroupHeaders = (int)Utils.DeserializeProperty(entry, typeof(int), this.maxNavigationGroupHeaders);
						break;

					case "NavigationCurrentGroupAreaHeaderVisible":
						this.navigationCurrentGroupAreaHeaderVisible = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.navigationCurrentGroupAreaHeaderVisible);
						break;

					case "NavigationCurrentGroupAreaMinHeight":
						this.navigationCurrentGroupAreaMinHeight = (int)Utils.DeserializeProperty(entry, typeof(int), this.navigationCurrentGroupAreaMinHeight);
						break;

					case "NavigationSplitterAppearance":
						this.navigationSplitterAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.navigationSplitterAppearanceHolder);
						break;

					case "NavigationOverflowButtonAreaAppearance":
						this.navigationOverflowButtonAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.navigationOverflowButtonAreaAppearanceHolder);
						break;

					case "NotificationBadgeSettings":
						this.notificationBadgeSettings = (Infragistics.Win.Notifications.NotificationBadgeSettings)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.Notifications.NotificationBadgeSettings), this.notificationBadgeSettings);
						break;

					case "ScrollBarLook":
						this.scrollBarLook = (Infragistics.Win.UltraWinScrollBar.ScrollBarLook)Utils.DeserializeProperty(entry, typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarLook), this.scrollBarLook);
						break;

					case "Scrollbars":
						this.scrollbars = (ScrollbarStyle)Utils.DeserializeProperty(entry, typeof(ScrollbarStyle), this.scrollbars);
						break;

					case "ShowDefaultContextMenu":
						this.showDefaultContextMenu = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.showDefaultContextMenu);
						break;

					case "StateButtonCheckStyle":
						this.stateButtonCheckStyle = (StateButtonCheckStyle)Utils.DeserializeProperty(entry, typeof(StateButtonCheckStyle), this.stateButtonCheckStyle);
						break;

					case "Style":
						this.style = (UltraExplorerBarStyle)Utils.DeserializeProperty(entry, typeof(UltraExplorerBarStyle), this.style);
						break;

					case "UseLargeGroupHeaderImages":
						this.useLargeGroupHeaderImages = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.useLargeGroupHeaderImages);
						break;

					case "UseLargeNavigationOverflowButtonImages":
						this.useLargeNavigationOverflowButtonImages = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.useLargeNavigationOverflowButtonImages);
						break;

					case "ViewStyle":
						this.viewStyle = (UltraExplorerBarViewStyle)Utils.DeserializeProperty(entry, typeof(UltraExplorerBarViewStyle), this.viewStyle);
						break;

					case "NavigationPaneExpandedState":
						this.navigationPaneExpandedState = (NavigationPaneExpandedState)Utils.DeserializeProperty(entry, typeof(NavigationPaneExpandedState), this.navigationPaneExpandedState);
						break;

					case "NavigationPaneExpansionMode":
						this.navigationPaneExpansionMode = (NavigationPaneExpansionMode)Utils.DeserializeProperty(entry, typeof(NavigationPaneExpansionMode), this.navigationPaneExpansionMode);
						break;

					case "NavigationPaneExpansionThreshold":
						this.navigationPaneExpansionThreshold = (int)Utils.DeserializeProperty(entry, typeof(int), this.navigationPaneExpansionThreshold);
						break;

					// The maximum and minimum flyout sizes are read independently; nothing here
					// checks that the minimum does not exceed the maximum.
					case "NavigationPaneFlyoutMaximumSize":
                        this.navigationPaneFlyoutMaximumSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.navigationPaneFlyoutMaximumSize);
						break;

					case "NavigationPaneFlyoutMinimumSize":
                        this.navigationPaneFlyoutMinimumSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.navigationPaneFlyoutMinimumSize);
						break;

					case "NavigationOverflowButtonAreaVisible":
						this.navigationOverflowButtonAreaVisible = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.navigationOverflowButtonAreaVisible);
						break;

					// Unlike the other cases, this passes null as the third argument and uses "as"
					// instead of a cast. A returned object of any other type therefore leaves
					// selectedGroup null instead of throwing an InvalidCastException.
					case "SelectedGroup":
						this.selectedGroup = Utils.DeserializeProperty(entry, typeof(SelectedGroupSerializer), null) as SelectedGroupSerializer;
						break;

					// The flyout size is read separately from the maximum and minimum flyout
					// sizes, with no clamping between them at this point.
					case "NavigationPaneFlyoutSize":
						this.navigationPaneFlyoutSize = (Size)Utils.DeserializeProperty(entry, typeof(Size), this.navigationPaneFlyoutSize);
						break;
					// Reading AcceptsFocus into a DefaultableBoolean keeps the three-state value,
					// including the default state, instead of reducing it to a plain bool.
					case "AcceptsFocus":
						this.acceptsFocus = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.acceptsFocus);
						break;
						
				}
			}
		}

		#region ISerializable Implementation

		/// <summary>
		/// The LinkDemand requires the immediate caller to hold the SerializationFormatter
		/// permission before this method can be linked.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// An instance made by the deserializing constructor never sets explorerBar, so calling
			// GetObjectData on it writes nothing to info.
			if (null == this.explorerBar)
				return;

			// All entry names and values come from the explorer bar. For a value written there to
			// be restored, its name must match one of the case labels in the deserializing
			// constructor.
			this.explorerBar.SerializationHelper( info, context );
		}

		#endregion // ISerializable Implementation

		#region SelectedGroupSerializer class

		/// <summary>
		/// Marked Serializable so it can be stored as the value of the "SelectedGroup" entry.
		/// </summary>
		[Serializable]
		internal class SelectedGroupSerializer
		{
			internal string key;
			/// <summary>
			/// The -1 initializer is always replaced by the constructor with the group's own Index.
			/// </summary>
			internal int index = -1;

			/// <summary>
			/// The group is dereferenced straight away, so passing null throws a
			/// NullReferenceException; both the index and the key are kept so that either one can
			/// be used to identify the group.
			/// </summary>
			internal SelectedGroupSerializer( UltraExplorerBarGroup group )
			{
				this.index = group.Index;
				this.key = group.Key;
			}
		}
        #endregion
    }


}
