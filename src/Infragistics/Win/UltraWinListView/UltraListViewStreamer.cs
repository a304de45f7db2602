/*
 * Carries an UltraListView's state through .NET runtime serialization, with two separate roles. A
 * streamer built around a live control forwards GetObjectData to that control, which writes the
 * entries itself. A streamer built by the formatter from a SerializationInfo reads each known
 * entry into one of the internal fields below and keeps it there for other code in the assembly to
 * read. The two roles share no state: a deserialized streamer has no control, and a control-backed
 * streamer leaves every value field at its initializer.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using System.Security.Permissions;

using System.Runtime.Serialization;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinListView;
namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Property streamer for the UltraListView control.
	/// </summary>
	[Serializable()]
	[EditorBrowsable( EditorBrowsableState.Advanced ) ]
	public sealed class UltraListViewStreamer : ISerializable
	{
		#region Private Vars

		/// <summary>
		/// Set only by the control-backed constructor; it stays null on a deserialized instance,
		/// and GetObjectData checks it for that reason.
		/// </summary>
		internal UltraListView		listView = null;

		internal AppearanceHolder	appearanceHolder = null;
		internal AppearancesCollection appearances = null;

		/// <summary>
		/// Keeps Transparent when the stream has no "ImageTransparentColor" entry.
		/// </summary>
		internal Color	imageTransparentColor = Color.Transparent;

		/// <summary>
		/// Has no initializer, so it keeps its enum's default value when the stream lacks
		/// "BorderStyle".
		/// </summary>
		internal UIElementBorderStyle borderStyle;
		
		internal AppearanceHolder	groupAppearanceHolder = null;

		/// <summary>
		/// Object-valued fields like these stay null unless a matching entry is read.
		/// </summary>
		internal UltraListViewGroupsCollection		groups = null;
		internal UltraListViewItemsCollection		items = null;

		internal UltraListViewItemSettings itemSettings = null;

		internal UltraListViewMainColumn	mainColumn = null;

		internal UltraListViewSubItemColumnsCollection subItemColumns = null;

		internal UltraListViewDetailsSettings	viewSettingsDetails = null;
		internal UltraListViewListSettings viewSettingsList = null;
		internal UltraListViewIconsSettings		viewSettingsIcons = null;
		internal UltraListViewTilesSettings		viewSettingsTiles = null;
		internal UltraListViewThumbnailsSettings		viewSettingsThumbnails = null;

		internal UltraWinScrollBar.ScrollBarLook scrollBarLook = null;

		/// <summary>
		/// Starts at the control's own default, so a stream without "ShowGroups" keeps that value.
		/// </summary>
		internal bool				showGroups = UltraListView.defaultShowGroups;

		internal UltraListViewStyle	view = UltraListViewStyle.Icons;
		/// <summary>
		/// Both small-change amounts start at the control's default scroll change and are replaced
		/// only by their own named entries.
		/// </summary>
		internal int	scrollbarSmallChangeVertical = UltraListView.defaultScrollbarChange;
		internal int	scrollbarSmallChangeHorizontal = UltraListView.defaultScrollbarChange;
		#region NAS 8.3

		/// <summary>
		/// Both fields have no initializer and keep their type defaults when their entries are
		/// absent.
		/// </summary>
		internal Margins groupHeaderMargins;
		internal DefaultableBoolean groupHeadersVisible;

		#endregion //NAS 8.3
		#region NAS 9.1 - Notifications
		internal Infragistics.Win.Notifications.NotificationBadgeSettings notificationBadgeSettings;
		internal Infragistics.Win.Notifications.NotificationBadgeSettings groupNotificationBadgeSettings; 
		#endregion //NAS 9.1 - Notifications
		#endregion // Private Vars

		#region Constructor

		internal UltraListViewStreamer(UltraListView listView)
		{
			this.listView = listView;
		}

		/// <summary>
		/// Runs when a formatter rebuilds the streamer. Entries are matched by exact,
		/// case-sensitive name, so their order in the stream does not matter; if a name occurs
		/// twice, the later entry overwrites the earlier one.
		/// </summary>
		internal UltraListViewStreamer(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator e = info.GetEnumerator();

			while(e.MoveNext())
			{
				SerializationEntry		 entry;

				entry = e.Current;

				string name = entry.Name;
				switch ( name )
				{
					case "Appearance":
					{
						// Entries that become objects pass null as the last argument, while
						// value-typed entries pass the field's current value.
						this.appearanceHolder = (AppearanceHolder) Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					}
					case "Appearances":
					{
						this.appearances = (AppearancesCollection) Utils.DeserializeProperty( entry, typeof(AppearancesCollection), null );
						break;
					}
					case "BorderStyle":
					{
						// The current value here is the field's default, since nothing assigns it
						// earlier in this constructor.
						this.borderStyle = (UIElementBorderStyle) Utils.DeserializeProperty( entry, typeof (UIElementBorderStyle), this.borderStyle );
						break;
					}
					case "GroupAppearance":
					{
						this.groupAppearanceHolder = (AppearanceHolder) Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					}
					case "Groups":
					{
						this.groups = (UltraListViewGroupsCollection) Utils.DeserializeProperty( entry, typeof(UltraListViewGroupsCollection), null );
						break;
					}
					case "GroupHeaderMargins":
					{
						this.groupHeaderMargins = (Margins) Utils.DeserializeProperty( entry, typeof(Margins), this.groupHeaderMargins );
						break;
					}
					case "GroupHeadersVisible":
					{
						this.groupHeadersVisible = (DefaultableBoolean) Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.groupHeadersVisible );
						break;
					}
					case "ImageTransparentColor":
					{
						this.imageTransparentColor = (Color) Utils.DeserializeProperty( entry, typeof(Color), this.imageTransparentColor );
						break;
					}
					case "Items":
					{
						this.items = (UltraListViewItemsCollection) Utils.DeserializeProperty( entry, typeof(UltraListViewItemsCollection), null );
						break;
					}
					case "ItemSettings":
					{
						this.itemSettings = (UltraListViewItemSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewItemSettings), null );
						break;
					}
					case "MainColumn":
					{
						this.mainColumn = (UltraListViewMainColumn) Utils.DeserializeProperty( entry, typeof(UltraListViewMainColumn), null );
						break;
					}
					case "NotificationBadgeSettings":
					{
						// Unlike the other object-valued entries, these two pass the field itself,
						// which is still null unless an entry with the same name came earlier.
						this.notificationBadgeSettings = (Infragistics.Win.Notifications.NotificationBadgeSettings) Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Notifications.NotificationBadgeSettings), notificationBadgeSettings );
						break;
					}
					case "GroupNotificationBadgeSettings":
					{
						this.groupNotificationBadgeSettings = (Infragistics.Win.Notifications.NotificationBadgeSettings) Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Notifications.NotificationBadgeSettings), groupNotificationBadgeSettings );
						break;
					}
					case "ScrollBarLook":
					{
						this.scrollBarLook = (UltraWinScrollBar.ScrollBarLook) Utils.DeserializeProperty( entry, typeof(UltraWinScrollBar.ScrollBarLook), null );
						break;
					}
					case "ScrollbarSmallChangeVertical":
					{
						// An entry missing from the stream leaves the initializer's value in
						// place.
						this.scrollbarSmallChangeVertical = (int) Utils.DeserializeProperty( entry, typeof(int), this.scrollbarSmallChangeVertical );
						break;
					}
					case "ScrollbarSmallChangeHorizontal":
					{
						this.scrollbarSmallChangeHorizontal = (int) Utils.DeserializeProperty( entry, typeof(int), this.scrollbarSmallChangeHorizontal );
						break;
					}
					case "ShowGroups":
					{
						this.showGroups = (bool) Utils.DeserializeProperty( entry, typeof(bool), this.showGroups );
						break;
					}
					case "SubItemColumns":
					{
						this.subItemColumns = (UltraListViewSubItemColumnsCollection) Utils.DeserializeProperty( entry, typeof(UltraListViewSubItemColumnsCollection), null );
						break;
					}
					case "View":
					{
						this.view = (UltraListViewStyle) Utils.DeserializeProperty( entry, typeof(UltraListViewStyle), this.view );
						break;
					}
					case "ViewSettingsDetails":
					{
						this.viewSettingsDetails = (UltraListViewDetailsSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewDetailsSettings), null );
						break;
					}
					case "ViewSettingsIcons":
					{
						this.viewSettingsIcons = (UltraListViewIconsSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewIconsSettings), null );
						break;
					}
					case "ViewSettingsList":
					{
						this.viewSettingsList = (UltraListViewListSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewListSettings), null );
						break;
					}
					case "ViewSettingsTiles":
					{
						this.viewSettingsTiles = (UltraListViewTilesSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewTilesSettings), null );
						break;
					}
					case "ViewSettingsThumbnails":
					{
						this.viewSettingsThumbnails = (UltraListViewThumbnailsSettings)Utils.DeserializeProperty( entry, typeof(UltraListViewThumbnailsSettings), null );
						break;
					}
					// Unrecognized names are skipped without error, so a stream carrying extra
					// entries still loads.
					default:
					{
						break;
					}
				}
			}
		}

		#endregion // Constructor

		#region GetObjectData
		/// <summary>
		/// Callers must hold the SerializationFormatter permission before any state is written.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// A deserialized streamer has no control, so serializing it again writes no entries at
			// all.
			if (this.listView == null)
				return;

			// The control writes its own entries into info; the streamer only forwards the call
			// and adds nothing.
			this.listView.SerializationHelper( info, context );
		}


		#endregion // GetObjectData
    }
}
