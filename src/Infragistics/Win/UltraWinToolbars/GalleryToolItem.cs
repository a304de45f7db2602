using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using System.Runtime.Serialization;
using System.ComponentModel;
using Infragistics.Shared.Serialization;
using System.Drawing.Design;

using System.Windows.Automation.Provider;
using System.Windows.Automation;
using Infragistics.Win.UIAutomation.Stubs;


namespace Infragistics.Win.UltraWinToolbars
{
    #region GalleryToolItem

    /// <summary>
    /// An item displayed in a <see cref="PopupGalleryTool"/>.
    /// </summary>
    /// <remarks>
    /// <para class="body">As with all Infragistics classes, this class can have two different life cycles: design time &amp; runtime. During each of these life cycles, different properties can safely be set. During design time, any property can safely be set. However, during runtime, only a limited number of properties can safely be set. These properties are flagged with the 'Runtime' keyword in the NetAdvantage Help file, and they include all properties that are mentioned in the runtime code samples. Also included are several events and methods that are also used in the code samples.</para>
    /// <para class="body">Other properties, not listed as runtime properties, can sometimes be changed, but this may cause errors and/or NullReference exceptions to be thrown.</para>
    /// <para class="body">Note that this note does not apply to sub objects, which have their own lifecycle specifications.</para>
    /// </remarks>
    [TypeConverter(typeof(GalleryToolItem.GalleryToolItemConverter))]
    [Serializable()]
    [DebuggerDisplay("Gallery Item: {Key}")]
    public class GalleryToolItem : KeyedSubObjectBase, ISerializable, IDeserializationCallback, Infragistics.Win.Notifications.INotificationBadgeProvider, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        private string accessibleName;
        private string accessibleDescription;
        private const int defaultColumnSpan = 1;
        private const string defaultDescription = "";
        private bool isActive;
        private bool isSelected;
        private GalleryToolItemSettings settings;
        private string title;
        private string toolTipText = "";
        private string toolTipTextFormatted = "";
        private string toolTipTitle = "";

        private int cachedIndex = -1; 

        private const string defaultAccessibleName = null;
        private int columnSpan = defaultColumnSpan;
        private string description = defaultDescription;
        private const string defaultAccessibleDescription = null;
        private const string defaultTitle = null;
        private const string defaultToolTipText = "";
        private const string defaultToolTipTextFormatted = "";
        private const string defaultToolTipTitle = "";
        private ParsedFormattedTextValue formattedDescription;
		private GalleryToolItemAccessibleObjectDictionary accessibleObjects;

        private ToolNotificationBadgeSettings notificationBadgeSettings;
        private string notificationBadgeText;
        private ToolNotificationBadgeSettingsResolved notificationBadgeSettingsResolved;        

        internal const int IMAGEAREA_BORDERWIDTH = 2;
        internal const int ITEM_BORDERWIDTH = 2;

        internal GalleryToolItem()
        {
        }

        /// <summary>
        /// Initializes a new <see cref="GalleryToolItem"/>.
        /// </summary>
        /// <param name="key">The <see cref="KeyedSubObjectBase.Key"/> value of this item.</param>
        public GalleryToolItem(string key)
            : this(key, key)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="GalleryToolItem"/>.
        /// </summary>
        /// <param name="key">The <see cref="KeyedSubObjectBase.Key"/> value of this item.</param>
        /// <param name="title">The <see cref="Title"/> of this item.</param>
        public GalleryToolItem(string key, string title)
            : base(key)
        {
            this.title = title;
        }

        /// <summary>
        /// Initializes a new <see cref="GalleryToolItem"/>.
        /// </summary>
        /// <param name="info">A <see cref="System.Runtime.Serialization.SerializationInfo"/>, which contains the serialized object.</param>
        /// <param name="context">A <see cref="System.Runtime.Serialization.StreamingContext"/>, which contains the source of the serialized stream.</param>
        protected GalleryToolItem(SerializationInfo info, StreamingContext context)
        {
            // Only the entries that GetObjectData wrote are present, because it writes just the
            // properties that differ from their defaults. Unknown names are ignored.
            SerializationInfoEnumerator en = info.GetEnumerator();

            while (en.MoveNext())
            {
                SerializationEntry entry = en.Current;
				string propName = entry.Name;

                switch (propName)
                {
						#region DeserializeProperty Code
						
						case "AccessibleDescription":
							accessibleDescription = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), default(string)); 
                            break;

                        case "AccessibleName":
							accessibleName = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), default(string)); 
                            break;

                        case "ColumnSpan":
							// Entries are matched by name, so each property may appear or be
							// absent in any order. An absent entry leaves its field at the
							// field-initializer value.
							columnSpan = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), defaultColumnSpan); 
                            break;

                        case "Description":
							string newDescription = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), defaultDescription);
							// The description and its parsed form are set together so
							// FormattedDescription always matches Description after loading. The
							// parse here passes false, whereas the Description setter passes true.
							this.description = description = newDescription;
							this.formattedDescription = ToolbarsManagerUtilities.ParseFormattedText(description, false);
							break;
						
						case "Key":
							Key = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), Key); 
                            break;

                        case "Settings":
							settings = (GalleryToolItemSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(GalleryToolItemSettings), null); 
                            break;

                        case TagSerializationName:
                            DeserializeTag(entry);
							break;

                        case "Title":
							title = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), title); 
                            break;

                        case "ToolTipText":
							toolTipText = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), toolTipText); 
                            break;

                        case "ToolTipTextFormatted":
							toolTipTextFormatted = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), toolTipTextFormatted); 
                            break;

                        case "ToolTipTitle":
							toolTipTitle = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), toolTipTitle); 
                            break;

                        case "NotificationBadgeSettings":
                            notificationBadgeSettings = (ToolNotificationBadgeSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(ToolNotificationBadgeSettings), notificationBadgeSettings);
                            break;

						case "NotificationBadgeText":
                            notificationBadgeText = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), notificationBadgeText);
                            break;						
						#endregion //DeserializeProperty Code
				}
			}
		}

        #region Infrastructure

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        /// <summary>
        /// Sub-objects are rebuilt without an owner or event hookup while deserializing. They are
        /// hooked up here, after the whole graph exists, so their changes reach this item through
        /// OnSubObjectPropChanged.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (this.settings != null)
            {
                this.settings.Initialize(this);
                this.settings.SubObjectPropChanged += SubObjectPropChangeHandler;
            }

			if (this.notificationBadgeSettings != null)
            {
                this.notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
            }

            // The virtual hook runs last so that overrides see settings that are already
            // initialized and hooked.
            this.OnDeserialization(sender);
        }

        /// <summary>
        /// See <see cref="SubObjectBase.OnDispose"/> for details.
        /// </summary>
        protected override void OnDispose()
        {
            // Every handler is unhooked before its sub-object is disposed, so a disposed child
            // cannot notify this item.
            if (this.settings != null)
            {
                this.settings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                this.settings.Dispose();
                this.settings = null;
            }

			if (this.notificationBadgeSettings != null)
            {
                this.notificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                this.notificationBadgeSettings.Dispose();
                this.notificationBadgeSettings = null;
            }

            // The resolved badge settings are created lazily by the INotificationBadgeProvider
            // getter, so they may not exist yet.
            if (this.notificationBadgeSettingsResolved != null)
            {
                this.notificationBadgeSettingsResolved.Dispose();
                this.notificationBadgeSettingsResolved = null;
            }

            base.OnDispose();
        }

        /// <summary>
        /// Called when the property change of a contained sub object has changed.
        /// </summary>
        /// <param name="propChange">PropChange info for the notification.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // A change to a sub-object is re-raised as a change of the owning property so that
            // listeners see which property of this item changed. Sources that are not recognised
            // are dropped.
            if (this.settings == propChange.Source)
            {
                this.NotifyPropChange(PropertyIds.Settings, propChange);
                return;
            }

			// The field is compared directly because the NotificationBadgeSettings
			// getter would otherwise create an empty settings object just to make this comparison.
			if (this.notificationBadgeSettings != null && this.notificationBadgeSettings == propChange.Source)
            {
                this.NotifyPropChange(PropertyIds.NotificationBadgeSettings, propChange);
                return;
            }
        }

        /// <summary>
        /// Returns false to indicate that the <see cref="Key"/> property should not be serialized.
        /// </summary>
        /// <returns>Returns always false.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShouldSerializeKey()
        {
            // The key is supplied to the constructor through GalleryToolItemConverter's
            // InstanceDescriptor, so it is not written as a separate property.
            return false;
        }
		#endregion //Infrastructure

		#region General

		/// <summary>
        /// Returns a string representation of the object.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool titleDefined = false;

            // The format is "Title - [Key]", "Title", "[Key]", or "Title " / " " when there is no
            // key. The single space keeps the result non-empty when neither title nor key is set.
            if (this.title != null && this.title.Length > 0)
            {
                sb.Append(this.title);
                titleDefined = true;
            }

            string key = this.Key;

            if (key != null && key.Length > 0)
            {
                if (titleDefined)
                    sb.Append(" - [");
                else
                    sb.Append("[");

                sb.Append(this.Key);
                sb.Append("]");
            }
            else
            {
                sb.Append(" ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Scrolls the group with the specified location into view.
        /// </summary>
        /// <param name="galleryInstance">The PopupGalleryTool instance that contains the specified GalleryToolItem.</param>
        /// <param name="owningGroup">
        /// The GalleryToolItemGroup that contains the specified item if it is located in the drop-down gallery, 
        /// or null if the item is being brought into view in the gallery preview.
        /// </param>
        /// <param name="itemLocation">Indicates where the GalleryToolItem is located.</param>
        /// <exception cref="InvalidOperationException">Occurs if the drop-down gallery is closed and the GalleryToolItem is being searched for in the
        /// drop-down gallery, or if the gallery preview is hidden and the GalleryToolItem is being search for in the gallery preview area.</exception>
        /// <exception cref="ArgumentException">Occurs if the itemLocation parameter is not <b>GalleryArea.DropDown</b> or <b>GalleryArea.Preview</b>.</exception>
        /// <exception cref="ArgumentNullException">Occurs if the PopupGalleryTool instance is not present in the specified GalleryToolItemGroup object and the gallery contains multiple groups.</exception>
        public void BringIntoView(PopupGalleryTool galleryInstance, GalleryToolItemGroup owningGroup, GalleryArea itemLocation)
        {
            switch (itemLocation)
            {
                case GalleryArea.DropDown:
                    this.BringIntoViewInDropDown(galleryInstance, owningGroup);
                    break;
                case GalleryArea.Preview:
                    this.BringIntoViewInPreview(galleryInstance);
                    break;
                default:
                    throw new ArgumentException(SR.GetString("InvalidGalleryArea"), "itemLocation");
            }
        }

        /// <summary>
        /// Returns the UIElement that is associated with the specified item.
        /// </summary>
        /// <param name="galleryInstance">The PopupGalleryTool instance that contains the specified GalleryToolItem.</param>
        /// <param name="owningGroup">
        /// The GalleryToolItemGroup that contains the specified item if it is located in the drop-down gallery, 
        /// or null if the item is being search for in the gallery preview.
        /// </param>
        /// <param name="itemLocation">Indicates where the GalleryToolItem is located.</param>
        /// <returns>
        /// The UIElement associated with this item. If the itemLocation parameter is <b>GalleryArea.DropDown</b> and 
        /// drop-down gallery is not open or if the itemLocation parameter is <b>GalleryArea.Preview</b> and the gallery preview
        /// is not visible or if the UIElement is scrolled out of view, then <b>null</b> is returned.
        /// </returns>
        /// <exception cref="ArgumentException">Occurs if the itemLocation parameter is not <b>GalleryArea.DropDown</b> or <b>GalleryArea.Preview</b>.</exception>
        /// <exception cref="ArgumentNullException">Occurs of the PopupGalleryTool instance is not present in the specified GalleryToolItemGroup object and the gallery contains multiple groups.</exception>
        public UIElement GetUIElement(PopupGalleryTool galleryInstance, GalleryToolItemGroup owningGroup, GalleryArea itemLocation)
        {
            switch (itemLocation)
            {
                case GalleryArea.DropDown:
                    return this.GetUIElementInDropDown(galleryInstance, owningGroup);
                case GalleryArea.Preview:
                    return this.GetUIElementInPreview(galleryInstance);
                default:
                    throw new ArgumentException(SR.GetString("InvalidGalleryArea"), "itemLocation");
            }
        }

        #endregion //General

        #region Private/Internal Methods

        internal System.Drawing.Size CalculateCellSizeRequired(GalleryToolItemGroup owningGroup, bool showText)
        {
            // Get the size of the item.
            //
            System.Drawing.Size itemSize = this.CalculateItemSizeRequired(owningGroup, showText);

            // If there is only one column being spanned, then it is the same as the cell
            // size, so just return now.
            //
            if (this.columnSpan == 1)
                return itemSize;

            // Subtract out the extra horizontal padding between the cells since the cells
            // are being spanned.
            //
            int cellWidth = itemSize.Width;
            // The item spans columnSpan cells with columnSpan - 1 padding gaps between them, and
            // those gaps count toward its width.
            cellWidth -= GalleryTool.ItemPadding.Width * (this.columnSpan - 1);

            // Although it can't really be expected, account for items whose sizes may be smaller 
            // than the padding. This would make the size of the cell 0 or less since we've 
            // removed the padding first. Since the cell size calculated could be really small,
            // it may be better to have a little too much padding than not enough. The
            // following algorithm works well.
            //
            cellWidth = (cellWidth - 1) / this.columnSpan + 1;

            // Now return the cell size.
            return new System.Drawing.Size(cellWidth, itemSize.Height);
        }

        internal void GetStateFlags(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation, bool mouseDownAndHasntLeft, out bool active, out bool pressed, out bool selected)
        {
            // Being active only counts in the group and area that actually hold the active item
            // (see IsActive). It is then suppressed where hot-tracking is not allowed.
            active = this.IsActive(galleryInstance, group, itemLocation);

            // Don't allow tracking while customizing.
            UltraToolbarsManager manager = galleryInstance.ToolbarsManager;

            // A missing manager, customize mode, or a gallery that cannot hot-track turns off
            // active, and with it pressed.
            if ( manager == null || manager.Customizing || galleryInstance.CanHotTrackItems == false )
                active = false;

            // In a ribbon group's preview area, the group's own hot-track setting also applies.
            if (active == true && itemLocation == GalleryArea.Preview && galleryInstance.OwnerIsRibbonGroup && galleryInstance.OwningRibbonGroup.CanHotTrack == false)
                active = false;

            // An item is only shown pressed while it is also active, so pressing the mouse and
            // dragging it off the item clears the pressed look.
            pressed = active && mouseDownAndHasntLeft;

            selected = this.IsSelected;
        }

        #region ResolveAppearance Methods

        /// <summary>
        /// Resolves the appearance when an item is drawn normally.
        /// </summary>
        /// <param name="appearance">The cumulative appearance.</param>
        /// <param name="requestedProps">The bitflags to be resolved.</param>
        /// <param name="itemUIRole">The UI role of the item being drawn.</param>
        /// <param name="owningGroup">The group that owns this item.</param>
        /// <param name="drawAsSelected">True if the item is to be drawn as if it is selected, making it draw using the selected or hot tracked selected appearance.</param>
        /// <param name="drawAsPressed">True if the item is to be drawn as if it the tool is pressed, making it draw using the pressed appearance.</param>
        /// <param name="drawAsActive">True if the item is to be drawn as active, making it draw using the hot tracked or hot tracked selected appearance.</param>
        protected internal virtual void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Infragistics.Win.AppStyling.UIRole itemUIRole, GalleryToolItemGroup owningGroup, bool drawAsSelected, bool drawAsPressed, bool drawAsActive)
        {
            // States are merged from most specific to least specific. Each merge fills only the
            // props still requested, so hot-tracked selected wins over pressed, pressed over
            // selected, selected over hot-tracked, and the normal appearance fills whatever is
            // left.
            Infragistics.Win.AppStyling.ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.GalleryTool.ToolbarsManager);

            if (drawAsActive && drawAsSelected)
                this.ResolveHotTrackSelectedAppearance(ref appearance, ref requestedProps, itemUIRole, owningGroup, ref roi);

            if (drawAsPressed)
                this.ResolvePressedAppearance(ref appearance, ref requestedProps, itemUIRole, owningGroup, ref roi);

            if (drawAsSelected)
                this.ResolveSelectedAppearance(ref appearance, ref requestedProps, itemUIRole, owningGroup, ref roi);

            if (drawAsActive)
                this.ResolveHotTrackAppearance(ref appearance, ref requestedProps, itemUIRole, owningGroup, ref roi);

            // The normal pass always runs last so that every requested prop ends up with a value,
            // including the fallback defaults.
            this.ResolveAppearance(ref appearance, ref requestedProps, itemUIRole, owningGroup, ref roi);
        }

        internal void ResolveImageHighlightAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Infragistics.Win.AppStyling.UIRole imageHightlightRole, GalleryToolItemGroup owningGroup, bool drawAsSelected)
        {
            // Style-before, then control settings (item, group, gallery), then style-after. Any
            // colors still unresolved get the fixed image-highlight colors. Only the Office2007
            // table is used here, whatever the button style.
            if ( drawAsSelected ) 
            {
                Infragistics.Win.AppStyling.ResolutionOrderInfo roi = StyleUtils.GetResolutionOrder(this.GalleryTool.ToolbarsManager);

                if (roi.UseStyleBefore && imageHightlightRole != null)
                    imageHightlightRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

                if (roi.UseControlInfo)
                {
                    if (this.Settings.HasImageHighlightAppearance)
                        this.Settings.ImageHighlightAppearance.MergeData(ref appearance, ref requestedProps);

                    if (owningGroup != null && owningGroup.ItemSettings.HasImageHighlightAppearance)
                        owningGroup.ItemSettings.ImageHighlightAppearance.MergeData(ref appearance, ref requestedProps);

                    if (this.GalleryTool.ItemSettings.HasImageHighlightAppearance)
                        this.GalleryTool.ItemSettings.ImageHighlightAppearance.MergeData(ref appearance, ref requestedProps);
                }

                if (roi.UseStyleAfter && imageHightlightRole != null)
                    imageHightlightRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

                if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
                {
                    appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryItemImageHighlightBackColor;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
                {
                    appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryItemImageHighlightBorderColor;
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }
            }
            else
            {
                // If the image is not selected reset the back color and border color. That's the
                // border around the image we draw. We want the image to show through that.
                // 
                if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ) )
                {
                    appearance.BackColor = Color.Transparent;
                    requestedProps &= ~AppearancePropFlags.BackColor;
                }

                if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ) )
                {
                    appearance.BorderColor = Color.Transparent;
                    requestedProps &= ~AppearancePropFlags.BorderColor;
                }
            }
        }

        #endregion //ResolveAppearance Methods

        internal void SetIsActiveInternal(bool value)
        {
            this.isActive = value;
        }

        internal void SetIsSelectedInternal(bool value)
        {
            this.isSelected = value;
        }

        internal void VerifyNotOwned()
        {
            if (this.ParentCollection != null)
                throw new InvalidOperationException("This item is already owned by another collection.");
        }

        #endregion //Private/Internal Methods

        #region Protected Methods

        /// <summary>
        /// Returns a copy of this GalleryToolItem.
        /// </summary>
        /// <returns>The GalleryToolItem that is the copy of the specified GalleryToolItem.</returns>
        /// <remarks>The GalleryToolItem returned by this method is unowned and has the same properties as the specified GalleryToolItem.</remarks>
        protected internal virtual GalleryToolItem Clone()
        {
            // The copy takes the key and title through the constructor. InitializeFrom then copies
            // the rest, and the copy has no parent collection.
            GalleryToolItem item = new GalleryToolItem(this.Key, this.title);
            item.InitializeFrom(this);
            return item;
        }

        /// <summary>
        /// Returns the AccessibleObject that corresponds to this item.
        /// </summary>
        /// <param name="galleryInstance">The PopupGalleryTool instance associated with the AccessibleObject that is returned.</param>
        /// <param name="group">The GalleryToolItemGroup associated with the AccessibleObject that is returned.</param>
        /// <param name="itemLocation">Specifies the UI area that is associated with the AccessibleObject that is returned.</param>
        /// <returns>An AccessibleObject for this GalleryToolItem.</returns>
        protected virtual AccessibleObject CreateAccessibleObject(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation)
        {
            // The wrapper's AccessibleObject is returned, not the wrapper itself. Callers cache it
            // per gallery and group in GalleryToolItemAccessibleObjectDictionary.
            return (new GalleryToolItemAccessibleObject(this, galleryInstance, group, itemLocation)).AccessibleObject;
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only non-default values are written. The deserialization constructor depends on
            // absent entries falling back to the field defaults.
            if (this.ShouldSerializeAccessibleDescription())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AccessibleDescription", this.accessibleDescription);

            if (this.ShouldSerializeAccessibleName())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "AccessibleName", this.accessibleName);

            if (this.ShouldSerializeColumnSpan())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ColumnSpan", this.columnSpan);

            if (this.ShouldSerializeDescription())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Description", this.description);

            // This calls the base ShouldSerializeKey on purpose, because this class's override
            // always returns false and the key would otherwise never be serialized.
            if (base.ShouldSerializeKey())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Key", this.Key);

            // The settings field is read directly so that saving never creates an empty settings
            // object.
            if (this.settings != null && this.settings.ShouldSerialize())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Settings", this.settings);

            this.SerializeTag(info);

            if (this.ShouldSerializeTitle())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Title", this.title);

            if (this.ShouldSerializeToolTipText())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ToolTipText", this.toolTipText);

            if (this.ShouldSerializeToolTipTextFormatted())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ToolTipTextFormatted", this.toolTipTextFormatted);

            if (this.ShouldSerializeToolTipTitle())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ToolTipTitle", this.toolTipTitle);

            if (this.ShouldSerializeNotificationBadgeSettings())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "NotificationBadgeSettings", this.notificationBadgeSettings);
            
            if (this.ShouldSerializeNotificationBadgeText())
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "NotificationBadgeText", this.notificationBadgeText);
        }

        /// <summary>
        /// Settings objects are cloned rather than shared, and the clones are hooked to this item,
        /// so changes to the copy do not show up in the source. isActive and cachedIndex are not
        /// copied, because they depend on the owning collection and on UI state.
        /// </summary>
        protected virtual void InitializeFrom(GalleryToolItem item)
        {
			this.accessibleDescription = item.accessibleDescription;
			this.accessibleName = item.accessibleName;
			this.columnSpan = item.columnSpan;
			this.description = item.description;
			// The parsed description is shared by reference with the source item.
			this.formattedDescription = item.formattedDescription;
			
			this.isSelected = item.isSelected;

			if (item.settings != null)
			{
				this.settings = item.settings.Clone(this);
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			this.title = item.title;
			this.toolTipText = item.toolTipText;
			this.toolTipTextFormatted = item.toolTipTextFormatted;
			this.toolTipTitle = item.toolTipTitle;

            // ShouldSerializeNotificationBadgeSettings is true only when the field is not null, so
            // the Clone call below cannot run on a null reference.
            if (item.ShouldSerializeNotificationBadgeSettings())
            {
                this.notificationBadgeSettings = (ToolNotificationBadgeSettings)item.notificationBadgeSettings.Clone();
                this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }

            this.notificationBadgeText = item.notificationBadgeText;
        }

        protected virtual void OnDeserialization(object sender)
        {
        }

        #endregion //Protected Methods

        #region Private Methods

        private void BringIntoViewInPreview(PopupGalleryTool galleryInstance)
        {
            // The gallery is brought into view before the preview scrolls to the item.
            if (!galleryInstance.IsPreviewVisible)
                throw new InvalidOperationException(SR.GetString("CantBringIntoViewIfPreviewHidden"));

            galleryInstance.BringIntoView();
            galleryInstance.PreviewInfo.BringIntoView(this);
        }

        private void BringIntoViewInDropDown(PopupGalleryTool galleryInstance, GalleryToolItemGroup owningGroup)
        {
            if (!galleryInstance.IsOpen)
                throw new InvalidOperationException(SR.GetString("CantBringIntoViewIfDropDownClosed"));

            // A null group is only accepted when the gallery has no explicit groups. In that case
            // the default group is used.
            if (owningGroup == null)
            {
                if (galleryInstance.Groups.Count > 0)
                    throw new ArgumentException(SR.GetString("OwningGroupNeededWhenGalleryHasGroups"), "owningGroup");
                else
                    owningGroup = galleryInstance.DefaultGroup;
            }

            // Ensure that the item area is expanded
            UIElement itemArea = galleryInstance.DropDownItemAreaUIElement;

            // If the item area or group area has not been created, nothing happens and no error is
            // raised.
            if (itemArea == null)
                return;

            PopupGalleryGroupAreaUIElement groupArea = (PopupGalleryGroupAreaUIElement)itemArea.GetDescendant(typeof(PopupGalleryGroupAreaUIElement));

            if (groupArea == null)
                return;

            // The item area menu item is activated before scrolling to the item's virtual Y
            // position within its group.
            galleryInstance.MenuAgent.ActivateMenuItem(galleryInstance.ItemAreaMenuItem);
            groupArea.ScrollIntoView(owningGroup, owningGroup.GetVirtualLocation(this).Y);
        }

        private AccessibleObject GetNextItem(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation)
        {
            return this.GetRelativeItem(galleryInstance, group, itemLocation, true);
        }

        private AccessibleObject GetPreviousItem(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation)
        {
            return this.GetRelativeItem(galleryInstance, group, itemLocation, false);
        }

        private AccessibleObject GetRelativeItem(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation, bool forward)
        {
            switch (itemLocation)
            {
                case GalleryArea.DropDown:
                    return GetRelativeItemInDropDown(galleryInstance, group, forward);
                case GalleryArea.Preview:
                    return GetRelativeItemInPreview(galleryInstance, forward);
                default:
                    Debug.Assert(false, "Unknown GalleryArea");
                    return null;
            }
        }

        private AccessibleObject GetRelativeItemInDropDown(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, bool forward)
        {
            if (!galleryInstance.IsOpen)
                return null;

            int direction = forward ? 1 : -1;

            // When the item is not in the group, IndexOf returns -1. The new index then becomes 0
            // going forward or -2 going back.
            int newItemIndex = group.Items.IndexOf(this) + direction;

            GalleryToolItem newItem = null;

            if (0 <= newItemIndex && newItemIndex < group.Items.Count)
            {
                newItem = group.Items[newItemIndex];
            }
            else
            {
                List<GalleryToolItemGroup> visibleGroups = galleryInstance.GetAllVisibleGroups();
                int newGroupIndex = visibleGroups.IndexOf(group) + direction;

				// Find a visible group with items
				while (newGroupIndex >= 0 && newGroupIndex < visibleGroups.Count &&
					visibleGroups[newGroupIndex].Items.Count == 0 )
				newGroupIndex += direction;

				// When there is no such group at either end, the result is null instead of
				// wrapping around.
				if ( newGroupIndex < 0 || newGroupIndex >= visibleGroups.Count )
                    return null;

                group = visibleGroups[newGroupIndex];
                newItem = group.Items[forward ? 0 : group.Items.Count - 1];
            }

            return newItem.AccessibleObjects.GetAccessibleObject(galleryInstance, group, GalleryArea.DropDown);
        }

        private AccessibleObject GetRelativeItemInPreview(PopupGalleryTool galleryInstance, bool forward)
        {
            // The preview area returns null while the preview is not visible.
            if (!galleryInstance.IsPreviewVisible)
                return null;

            int newItemIndex = galleryInstance.PreviewInfo.Items.IndexOf(this) + (forward ? 1 : -1);

            if (newItemIndex < 0 || newItemIndex >= galleryInstance.PreviewInfo.Items.Count)
                return null;

            GalleryToolItem newItem = galleryInstance.PreviewInfo.Items[newItemIndex];

            return newItem.AccessibleObjects.GetAccessibleObject(galleryInstance, null, GalleryArea.Preview);
        }

        private UIElement GetUIElementInPreview(PopupGalleryTool galleryInstance)
        {
            UIElement galleryPreviewArea = galleryInstance.PreviewUIElement;

            if (galleryPreviewArea == null)
                return null;

            return galleryPreviewArea.GetDescendant(typeof(GalleryPreviewItemUIElement), this);
        }

        private UIElement GetUIElementInDropDown(PopupGalleryTool galleryInstance, GalleryToolItemGroup owningGroup)
        {
            UIElement galleryArea = galleryInstance.DropDownItemAreaUIElement;

            if (galleryArea == null)
                return null;

            if (owningGroup != null)
            {
                // When no group is given, the whole item area is searched for the item's element.
                galleryArea = galleryArea.GetDescendant(typeof(PopupGalleryGroupUIElement), owningGroup);

                if (galleryArea == null)
                    return null;
            }

            return galleryArea.GetDescendant(typeof(PopupGalleryItemUIElement), this);
        }

		#region CalculateImageAreaSizeRequired
        
		private Size CalculateImageAreaSizeRequired(GalleryToolItemGroup owningGroup, ref AppearanceData appearance)
		{
			Size imageSize = GalleryToolItemSettings.ResolveImageAreaSize(this.GalleryTool, owningGroup, this);
			// A configured image area size always takes precedence. The image is measured only
			// when no size is set, and it then gets 2 pixels of border on each side; a 16x16 image
			// gives 20x20.
			if ( appearance.Image != null )
			{
				if (imageSize.IsEmpty)
				{
					Image image = null;

					// The image list has to match the one used for drawing, or the measured size
					// and the painted size will differ.
					if (GalleryTool.UseLargeImagesInItems)
						image = appearance.GetImage(GalleryTool.ToolbarsManager.ImageListLargeResolved);
					else
						image = appearance.GetImage(GalleryTool.ToolbarsManager.ImageListSmallResolved);

					if ( image != null )
					{
						imageSize = image.Size;
						imageSize.Width = imageSize.Width + 4;
						imageSize.Height = imageSize.Height + 4;
					}
				}

				return imageSize;
			}

			// No image, return the set image area size.
			return imageSize;
		}
        #endregion //CalculateImageAreaSizeRequired

        private Size CalculateItemSizeRequired(GalleryToolItemGroup owningGroup, bool showText)
        {
            #region Determine Appearance
            AppearanceData appearance = new AppearanceData();
            // Only font and image properties are requested, since these are the only ones that
            // affect the size.
            AppearancePropFlags requestedProps = AppearancePropFlags.FontName | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign |
                AppearancePropFlags.Image | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline |
                AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;

            // Get the appearance to be drawn colors.  We only need the FontName and 
            // ImageAlign properties, so we don't really have to get the cumulative 
            // Appearance.
            //
            this.ResolveAppearance(ref appearance,
                ref requestedProps,
                owningGroup != null ? this.DropDownUIRole : this.PreviewUIRole,
                owningGroup,
                false, false, false);

            #endregion // Determine Appearance			       

			Size newImageSize = this.CalculateImageAreaSizeRequired(owningGroup, ref appearance);

			// The size of the region where an item is painted depends on the location
			// of the text and the image when the ImageAndText setting is used (to 
			// make the gallery more compact) or depends on the located of the item
			// image (e.g. when the TextOnly setting is used).
			Size textSize;
			if ( showText )
				textSize = this.CalculateTextSizeRequired(ref appearance);
			else
				textSize = Size.Empty;

			TextPlacement textPlacement = GalleryToolItemSettings.ResolveTextPlacement(this.GalleryTool, owningGroup, this);

			Size size = new Size();
			// Example with an image of 20x20 and text of 50x15: Above or Below gives 50x35, while
			// Left, Right or the default gives 70x20.
			switch ( textPlacement )
			{
				case TextPlacement.AboveImage:
				case TextPlacement.BelowImage:
					// Arrange the image and the text for the item in a vertical column.
					// Find the max width and add up the heights for the image and the text.
					size.Width = Math.Max(newImageSize.Width, textSize.Width);
					size.Height = newImageSize.Height + textSize.Height;
					break;
				case TextPlacement.LeftOfImage:
				case TextPlacement.RightOfImage:
				default:
					// Arrange the image and the text for the item in a horizontal row.
					// Find the max height and add up the widths for the image and the text.
					size.Width = newImageSize.Width + textSize.Width;
					size.Height = Math.Max(newImageSize.Height, textSize.Height);
					break;
			}

			// Make sure the size is at least one pixel by one pixel.
			if (size.Width < 1)
				size.Width = 1;
			if (size.Height < 1)
				size.Height = 1;

			// Get the image size based on the gallery tool's setting rather than the
			// control who owns the tool since the tool could be shared
			UltraToolbarsManager tlbManager = this.ToolbarsManager;
			if ( tlbManager != null )
				size = tlbManager.AdjustSizeForTouchMode(size, this.GalleryTool.UseLargeImagesInItems);

            // The 4 pixels make up the ITEM_BORDERWIDTH of 2 on each side. They are added after
            // the touch-mode adjustment, so touch scaling does not change them.
            size.Width += 4;
            size.Height += 4;

            return size;
        }

        private Size CalculateTextSizeRequired(ref AppearanceData appearance)
        {
            UltraToolbarsManager tools = this.ToolbarsManager;
            Size textSize = tools.MeasureString(ref appearance, null, this.Title);
            // "Wj" covers both the ascent and the descent, so a title without descenders gets the
            // same height as every other title.
            Size heightCheckTextSize = tools.MeasureString(ref appearance, null, "Wj");   
            int textHeight = heightCheckTextSize.Height;
            textSize.Height = Math.Max(textSize.Height, textHeight);

            // An empty title takes up no space, but it is still measured first, as the height
            // check above requires.
            if (this.Title == null || this.Title.Length == 0)
                textSize = Size.Empty;

            if (formattedDescription != null)
            {
                // The formatted description needs a control to measure against. The top dock area
                // is tried first, then the container.
                Control dockArea = tools.GetValidDockArea(DockedPosition.Top);
                if (dockArea == null)
                    dockArea = tools.DockWithinContainer;
                AppearanceData newAp = appearance.Clone();
                // The description is measured as not bold, because the normal appearance defaults
                // the title font to bold.
                newAp.FontData.Bold = DefaultableBoolean.False;
                Size fmtTextSize = formattedDescription.CalcSize(dockArea, ref newAp, 0);
                textSize.Width = Math.Max(textSize.Width, fmtTextSize.Width);
                // The description sits beneath the title, so the heights are added together and
                // the wider of the two widths is kept.
                textSize.Height += fmtTextSize.Height;
            }
            
            return textSize;
        }

		#region MergeItemSettings...Appearance Helper Methods

		private static void MergeItemSettingsAppearance(GalleryToolItemSettings itemSettings, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (itemSettings.HasAppearance)
				itemSettings.Appearance.MergeData(
					ref appearance, ref requestedProps);
		}

		private static void MergeItemSettingsHotTrackAppearance(GalleryToolItemSettings itemSettings, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (itemSettings.HasHotTrackAppearance)
				itemSettings.HotTrackAppearance.MergeData(
					ref appearance, ref requestedProps);
		}

		private static void MergeItemSettingsHotTrackSelectedAppearance(GalleryToolItemSettings itemSettings, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (itemSettings.HasHotTrackSelectedAppearance)
				itemSettings.HotTrackSelectedAppearance.MergeData(
					ref appearance, ref requestedProps);
		}

		private static void MergeItemSettingsPressedAppearance(GalleryToolItemSettings itemSettings, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (itemSettings.HasPressedAppearance)
				itemSettings.PressedAppearance.MergeData(
					ref appearance, ref requestedProps);
		}

		private static void MergeItemSettingsSelectedAppearance(GalleryToolItemSettings itemSettings, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (itemSettings.HasSelectedAppearance)
				itemSettings.SelectedAppearance.MergeData(
					ref appearance, ref requestedProps);
		}

		#endregion //MergeItemSettings...Appearance Helper Methods

		private void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Infragistics.Win.AppStyling.UIRole itemUIRole, GalleryToolItemGroup owningGroup, ref Infragistics.Win.AppStyling.ResolutionOrderInfo roi)
        {
            if (roi.UseStyleBefore && itemUIRole != null)
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

            if (roi.UseControlInfo)
            {
                MergeItemSettingsAppearance(this.Settings, ref appearance, ref requestedProps);

                if (owningGroup != null)
                    MergeItemSettingsAppearance(owningGroup.ItemSettings, ref appearance, ref requestedProps);

                MergeItemSettingsAppearance(this.GalleryTool.ItemSettings, ref appearance, ref requestedProps);
            }

            if (roi.UseStyleAfter && itemUIRole != null)
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);

            UIElementButtonStyle uielementButtonStyle = this.GalleryTool.ButtonStyle;

            // Set defaults for normal appearance.
            if (0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                appearance.BackColor = System.Drawing.Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackGradientStyle))
            {
                appearance.BackGradientStyle = GradientStyle.None;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }

            if (0 != (requestedProps & AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = System.Drawing.Color.Transparent;
                requestedProps &= ~AppearancePropFlags.BorderColor;
            }

            if (0 != (requestedProps & AppearancePropFlags.FontBold))
            {
                // Titles are bold by default.
                appearance.FontData.Bold = DefaultableBoolean.True;
                requestedProps &= ~AppearancePropFlags.FontBold;
            }

			if (0 != (requestedProps & AppearancePropFlags.ForeColor))
			{
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.ForeColor = ScenicRibbonColorTable.Colors.PopupGalleryItemForeColor;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.ForeColor = Office2010ColorTable.Colors.PopupGalleryItemForeColor;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.ForeColor = Office2013ColorTable.Colors.PopupGalleryItemForeColor;
				else
					appearance.ForeColor = Office2007ColorTable.Colors.PopupGalleryItemForeColor;

				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

            if (0 != (requestedProps & AppearancePropFlags.ImageHAlign))
            {
                // Center the image so it doesn't draw outside the item boundaries.
                //
                appearance.ImageHAlign = HAlign.Center;
                requestedProps &= ~AppearancePropFlags.ImageHAlign;
            }

            if (0 != (requestedProps & AppearancePropFlags.ImageVAlign))
            {
                appearance.ImageVAlign = VAlign.Middle;
                requestedProps &= ~AppearancePropFlags.ImageVAlign;
            }

			if (0 != (requestedProps & AppearancePropFlags.TextTrimming))
			{
				appearance.TextTrimming = TextTrimming.EllipsisCharacterWithLineLimit;
				requestedProps &= ~AppearancePropFlags.TextTrimming;
			}
        }

        private void ResolveHotTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Infragistics.Win.AppStyling.UIRole itemUIRole, GalleryToolItemGroup owningGroup, ref Infragistics.Win.AppStyling.ResolutionOrderInfo roi)
        {
            if (roi.UseStyleBefore && itemUIRole != null)
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked);

            if (roi.UseControlInfo)
            {
                MergeItemSettingsHotTrackAppearance(this.Settings, ref appearance, ref requestedProps);

                if (owningGroup != null)
                    MergeItemSettingsHotTrackAppearance(owningGroup.ItemSettings, ref appearance, ref requestedProps);

                MergeItemSettingsHotTrackAppearance(this.GalleryTool.ItemSettings, ref appearance, ref requestedProps);
            }

            if (roi.UseStyleAfter && itemUIRole != null)
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked);

            UIElementButtonStyle uielementButtonStyle = this.GalleryTool.ButtonStyle;

            // Set defaults for HotTrack appearance.
            if (0 != (requestedProps & AppearancePropFlags.BackColor))
            {
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryItemHotTrackedGradientDark;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryItemHotTrackedGradientDark;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryItemHotTrackedGradientDark;
				else
					appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryItemHotTrackedGradientDark;

                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackColor2))
            {
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupGalleryItemHotTrackedGradientLight;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BackColor2 = Office2010ColorTable.Colors.PopupGalleryItemHotTrackedGradientLight;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackColor2 = Office2013ColorTable.Colors.PopupGalleryItemHotTrackedGradientLight;
				else
					appearance.BackColor2 = Office2007ColorTable.Colors.PopupGalleryItemHotTrackedGradientLight;

				requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackGradientStyle))
            {
				if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackGradientStyle = GradientStyle.None;
				else
					appearance.BackGradientStyle = GradientStyle.GlassTop50Bright;

				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }

            if (0 != (requestedProps & AppearancePropFlags.BorderColor))
            {
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryItemHotTrackedBorderColor;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryItemHotTrackedBorderColor;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BorderColor = Office2013ColorTable.Colors.PopupGalleryItemHotTrackedBorderColor;
				else
					appearance.BorderColor = Office2007ColorTable.Colors.PopupGalleryItemHotTrackedBorderColor;

				requestedProps &= ~AppearancePropFlags.BorderColor;
            }
        }

        private void ResolveHotTrackSelectedAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Infragistics.Win.AppStyling.UIRole itemUIRole, GalleryToolItemGroup owningGroup, ref Infragistics.Win.AppStyling.ResolutionOrderInfo roi)
        {
            if (roi.UseStyleBefore && itemUIRole != null)
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTrackSelected);

            if (roi.UseControlInfo)
            {
				MergeItemSettingsHotTrackSelectedAppearance(this.Settings, ref appearance, ref requestedProps);

				if (owningGroup != null)
					MergeItemSettingsHotTrackSelectedAppearance(owningGroup.ItemSettings, ref appearance, ref requestedProps);

				MergeItemSettingsHotTrackSelectedAppearance(this.GalleryTool.ItemSettings, ref appearance, ref requestedProps);
			}

            if (roi.UseStyleAfter && itemUIRole != null)
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTrackSelected);

            UIElementButtonStyle uielementButtonStyle = this.GalleryTool.ButtonStyle;

            // Set defaults for HotTrackSelected appearance.
            if (0 != (requestedProps & AppearancePropFlags.BackColor))
            {
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryItemHotTrackedSelectedGradientDark;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryItemHotTrackedSelectedGradientDark;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryItemHotTrackedSelectedGradientDark;
				else
					appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryItemHotTrackedSelectedGradientDark;
				
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackColor2))
            {
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupGalleryItemHotTrackedSelectedGradientLight;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BackColor2 = Office2010ColorTable.Colors.PopupGalleryItemHotTrackedSelectedGradientLight;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackColor2 = Office2013ColorTable.Colors.PopupGalleryItemHotTrackedSelectedGradientLight;
				else
					appearance.BackColor2 = Office2007ColorTable.Colors.PopupGalleryItemHotTrackedSelectedGradientLight;

				requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackGradientStyle))
            {
				// Unlike the other state resolvers, the hot-tracked selected state uses a Vertical
				// gradient under Office2010.
				if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BackGradientStyle = GradientStyle.Vertical;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackGradientStyle = GradientStyle.None;
				else
					appearance.BackGradientStyle = GradientStyle.GlassTop50;

				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }

            if (0 != (requestedProps & AppearancePropFlags.BorderColor))
            {
				// Under Office2007 the border flag is left set. The normal pass then fills it in
				// with Transparent.
				switch( uielementButtonStyle )
				{
					case UIElementButtonStyle.ScenicRibbonButton:
						appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryItemHotTrackedSelectedBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case UIElementButtonStyle.Office2010Button:
						appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryItemHotTrackedSelectedBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case UIElementButtonStyle.Office2013Button:
						appearance.BorderColor = Office2013ColorTable.Colors.PopupGalleryItemHotTrackedSelectedBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
				}
            }
        }

        private void ResolvePressedAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Infragistics.Win.AppStyling.UIRole itemUIRole, GalleryToolItemGroup owningGroup, ref Infragistics.Win.AppStyling.ResolutionOrderInfo roi)
        {
            if (roi.UseStyleBefore && itemUIRole != null )
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Pressed);

            if (roi.UseControlInfo)
            {
                MergeItemSettingsPressedAppearance(this.Settings, ref appearance, ref requestedProps);

                if (owningGroup != null)
                    MergeItemSettingsPressedAppearance(owningGroup.ItemSettings, ref appearance, ref requestedProps);

                MergeItemSettingsPressedAppearance(this.GalleryTool.ItemSettings, ref appearance, ref requestedProps);
            }

            if (roi.UseStyleAfter && itemUIRole != null)
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Pressed);

            UIElementButtonStyle uielementButtonStyle = this.GalleryTool.ButtonStyle;

            // Set defaults for Pressed appearance.
            if (0 != (requestedProps & AppearancePropFlags.BackColor))
            {
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryItemPressedGradientDark;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryItemPressedGradientDark;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryItemPressedGradientDark;
				else
					appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryItemPressedGradientDark;

				requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackColor2))
            {
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupGalleryItemPressedGradientLight;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BackColor2 = Office2010ColorTable.Colors.PopupGalleryItemPressedGradientLight;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackColor2 = Office2013ColorTable.Colors.PopupGalleryItemPressedGradientLight;
				else
					appearance.BackColor2 = Office2007ColorTable.Colors.PopupGalleryItemPressedGradientLight;

				requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackGradientStyle))
            {
				if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackGradientStyle = GradientStyle.None;
				else
					appearance.BackGradientStyle = GradientStyle.GlassTop50;

				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }

            if (0 != (requestedProps & AppearancePropFlags.BorderColor))
            {
				// Under Office2007 the border flag is left set here as well, so a later pass in
				// the chain fills it in.
				switch( uielementButtonStyle )
				{
					case UIElementButtonStyle.ScenicRibbonButton:
						appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryItemPressedBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case UIElementButtonStyle.Office2010Button:
						appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryItemPressedBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case UIElementButtonStyle.Office2013Button:
						appearance.BorderColor = System.Drawing.Color.Transparent;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
				}
            }
        }

        private void ResolveSelectedAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Infragistics.Win.AppStyling.UIRole itemUIRole, GalleryToolItemGroup owningGroup, ref Infragistics.Win.AppStyling.ResolutionOrderInfo roi)
        {
            if (roi.UseStyleBefore && itemUIRole != null)
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Selected);

            if (roi.UseControlInfo)
            {
                MergeItemSettingsSelectedAppearance(this.Settings, ref appearance, ref requestedProps);

                if (owningGroup != null)
                    MergeItemSettingsSelectedAppearance(owningGroup.ItemSettings, ref appearance, ref requestedProps);

                MergeItemSettingsSelectedAppearance(this.GalleryTool.ItemSettings, ref appearance, ref requestedProps);
            }

            if (roi.UseStyleAfter && itemUIRole != null)
                itemUIRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Selected);

            UIElementButtonStyle uielementButtonStyle = this.GalleryTool.ButtonStyle;

            // Set defaults for Selected appearance.
            if (0 != (requestedProps & AppearancePropFlags.BackColor))
            {
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.BackColor = ScenicRibbonColorTable.Colors.PopupGalleryItemSelectedGradientDark;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BackColor = Office2010ColorTable.Colors.PopupGalleryItemSelectedGradientDark;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackColor = Office2013ColorTable.Colors.PopupGalleryItemSelectedGradientDark;
				else
					appearance.BackColor = Office2007ColorTable.Colors.PopupGalleryItemSelectedGradientDark;

				requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackColor2))
            {
				if (uielementButtonStyle == UIElementButtonStyle.ScenicRibbonButton)
					appearance.BackColor2 = ScenicRibbonColorTable.Colors.PopupGalleryItemSelectedGradientLight;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2010Button)
					appearance.BackColor2 = Office2010ColorTable.Colors.PopupGalleryItemSelectedGradientLight;
				else if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackColor2 = Office2013ColorTable.Colors.PopupGalleryItemSelectedGradientLight;
				else
					appearance.BackColor2 = Office2007ColorTable.Colors.PopupGalleryItemSelectedGradientLight;

				requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            if (0 != (requestedProps & AppearancePropFlags.BackGradientStyle))
            {
				if (uielementButtonStyle == UIElementButtonStyle.Office2013Button)
					appearance.BackGradientStyle = GradientStyle.None;
				else
					appearance.BackGradientStyle = GradientStyle.GlassTop50;

				requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }

            if (0 != (requestedProps & AppearancePropFlags.BorderColor))
            {
				// Under Office2007 the border flag is left set here too, so the normal pass fills
				// it in.
				switch( uielementButtonStyle )
				{
					case UIElementButtonStyle.ScenicRibbonButton:
						appearance.BorderColor = ScenicRibbonColorTable.Colors.PopupGalleryItemSelectedBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case UIElementButtonStyle.Office2010Button:
						appearance.BorderColor = Office2010ColorTable.Colors.PopupGalleryItemSelectedBorderColor;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
					case UIElementButtonStyle.Office2013Button:
						appearance.BorderColor = System.Drawing.Color.Transparent;
						requestedProps &= ~AppearancePropFlags.BorderColor;
						break;
				}
            }
        }

        #endregion //Private Methods

        #region Public Properties

        #region AccessibleDescription

        /// <summary>
        /// Returns/sets the text that is associated with this item when it is accessed by an accessibility application.
        /// </summary>
        /// <value>
        /// Returns a string representing the accessible description of this item. The default value is the <see cref="ToolTipText"/> if 
        /// the ToolTipText has been specified; otherwise it is an empty string ("").
        /// </value>
        [LocalizedCategory("LC_Accessibility"), LocalizedDescription("LD_GalleryToolItem_P_AccessibleDescription")]
        public string AccessibleDescription
        {
            get 
            {
                return this.accessibleDescription;
            }
            set
            {
                // Setting the same value again does nothing and raises no notification.
                if ( this.accessibleDescription != value ) 
                {
                    this.accessibleDescription = value;
                    this.NotifyPropChange( PropertyIds.AccessibleDescription );
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="AccessibleDescription"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeAccessibleDescription()
        {
            return this.AccessibleDescription != null;
        }

        /// <summary>
        /// Resets the <see cref="AccessibleDescription"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleDescription()
        {
            this.AccessibleDescription = null; 
        }

        #endregion // AccessibleDescription

        #region AccessibleName

        /// <summary>
        /// Determines the text that is associated with this item when it is accessed by an accessibility application.
        /// </summary>
        /// <value>
        /// A string representing the accessible name of this item. The default value is the <see cref="Title"/> of this item.
        /// </value>
        [LocalizedCategory("LC_Accessibility"), LocalizedDescription("LD_GalleryToolItem_P_AccessibleName")]
        public string AccessibleName
        {
            get 
            {
                return this.accessibleName;
            }
            set
            {
                if ( this.accessibleName != value ) 
                {
                    this.accessibleName = value;
                    this.NotifyPropChange( PropertyIds.AccessibleName );
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="AccessibleName"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeAccessibleName()
        {
            return this.AccessibleName != null;
        }

        /// <summary>
        /// Resets the <see cref="AccessibleName"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleName()
        {
            this.AccessibleName = null; 
        }

        #endregion // AccessibleName

        #region ColumnSpan

        /// <summary>
        /// Indicates the number of columns this item will span in a gallery with many columns.
        /// </summary>
        /// <value>
        /// <para>Returns an integer value indicating the number of columns this item spans. </para>
        /// <para>The default value for this property is 1.</para>
        /// </value>
        /// <exception cref="ArgumentOutOfRangeException">Occurs when the ColumnSpan is set to a value which is less than 1.</exception>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_GalleryToolItem_P_ColumnSpan")]
        public int ColumnSpan
        {
            get 
            {
                return this.columnSpan;
            }
            set
            {
                if ( this.columnSpan != value ) 
                {
                    // The value is checked only when it differs from the current one, so values
                    // below 1 never get stored, and CalculateCellSizeRequired can divide by the
                    // span.
                    if ( value < 1 )
                        throw new ArgumentOutOfRangeException("value", value, SR.GetString("ColumnSpanMustBePositive"));
                    
                    this.columnSpan = value;
                    this.NotifyPropChange( PropertyIds.ColumnSpan );
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="ColumnSpan"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeColumnSpan()
        {
            return this.ColumnSpan != defaultColumnSpan;
        }

        /// <summary>
        /// Resets the <see cref="ColumnSpan"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnSpan()
        {
            this.ColumnSpan = defaultColumnSpan; 
        }

        #endregion // ColumnSpan

        #region Description

        /// <summary>
        /// Returns/sets a description for the item. (Not supported)
        /// </summary>
        /// <value>
        /// Returns a string representing the item’s description. The default value is an empty string (&quot;&quot;).
        /// </value>
        [LocalizedCategory("LC_Data"), LocalizedDescription("LD_GalleryToolItem_P_Description")]
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [Localizable(true)]
        public string Description
        {
            get 
            {
                return this.description;
            }
            set
            {
                if (this.description != value)
                {
                    // The value is parsed before it is stored. If parsing throws, both the old
                    // description and the old parsed form stay in place.
                    this.formattedDescription = ToolbarsManagerUtilities.ParseFormattedText(value, true);
                    this.description = value;
                    this.NotifyPropChange( PropertyIds.Description );
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="Description"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeDescription()
        {
            // A null description is written out, because it differs from the "" default.
            return this.Description != "";
        }

        /// <summary>
        /// Resets the <see cref="Description"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDescription()
        {
            this.Description = GalleryToolItem.defaultDescription; 
        }

        #endregion // Description

        /// <summary>
        /// Returns the location of this item in the owning GalleryToolItemCollection.
        /// </summary>
        internal int Index
        {
            get
            {
                GalleryToolItemCollection items = this.ParentCollection;

                if (items == null)
                    return -1;

                // if the cached index is invalid, reset it from the beginning
                // of the collection
                if (this.cachedIndex < 0 || this.cachedIndex >= items.Count || this != items[this.cachedIndex])
                {
                    // use the collection's index of since they can remembers
                    // it for future items as well so we don't have to always 
                    // enum them
                    this.cachedIndex = items.IndexOf(this);
                }

                return this.cachedIndex;
            }
        }

        #region IsSelected

        /// <summary>
        /// Returns true if it is the selected item in the owning GalleryToolItemGroup. (Read-only)
        /// </summary>
        /// <value>
        /// <para>Returns true if the item is the selected item in its owning GalleryToolItemGroup; Otherwise, it returns false.</para>
        /// <para>The default value for this property is <i>false</i>.</para>
        /// </value>
        /// <remarks>
        /// <para>The IsSelected property of the GalleryToolItem returns true, if the gallery item is the selected item within its <see cref="GalleryToolItemGroup"></see>. (i.e. it displays in the Preview area.) Alternatively, the IsSelected property of the GalleryToolItemGroup returns false if one of its GalleryToolItems is currently selected. You can also use the SelectedItem property of the GalleryToolItemGroup to return the group’s selected gallery item.</para>
        /// </remarks>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        public bool IsSelected
        {
            get{ return this.isSelected; }
        }

        #endregion //IsSelected

        #region ParentCollection

        /// <summary>
        /// Returns the GalleryToolItemCollection this item is a member of? (Read-only)
        /// </summary>
        /// <value>
        /// <para>Returns the GalleryToolItemCollection that owns this item.</para>
        /// </value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GalleryToolItemCollection ParentCollection
        {
            get { return base.PrimaryCollection as GalleryToolItemCollection; }
        }

        #endregion //ParentCollection

        #region Settings

        /// <summary>
        /// Returns a <see cref="GalleryToolItemSettings"/> object that contain GalleryToolItem settings.
        /// </summary>
        /// <value>
        /// <para>Returns a settings object that contain GalleryToolItem settings.</para>
        /// </value>
        [LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_GalleryToolItem_P_Settings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GalleryToolItemSettings Settings
        {
            get
            {
                // The settings are created on first access. Because of that, code that only needs
                // to check them reads the field instead of this getter.
                if (this.settings == null)
                {
                    this.settings = new GalleryToolItemSettings(this);
                    this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.settings;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="Settings"/> property should be persisted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeSettings()
        {
            return this.settings == null ? false : this.settings.ShouldSerialize();
        }

        /// <summary>
        /// Resets the <see cref="Settings"/> to its default value.
        /// </summary>
        public void ResetSettings()
        {
            if (this.settings != null)
                this.settings.Reset();
        }

        #endregion //Settings

        #region Title

        /// <summary>
        /// Returns/sets the text that is displayed in the Preview Area.
        /// </summary>
        /// <value>
        /// <para>Returns/sets a string representing the item text. The default value is an empty string ("").</para>
        /// </value>
        [LocalizedCategory("LC_Data"), LocalizedDescription("LD_GalleryToolItem_P_Title")]
		[Localizable(true)]
        public string Title
        {
            get 
            {
                return this.title;
            }
            set
            {
                if (this.title != value)
                {
                    this.title = value;
                    this.NotifyPropChange( PropertyIds.Title );
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="Title"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeTitle()
        {
            // The default title is null, so an empty string is still written out.
            return this.Title != null;
        }

        /// <summary>
        /// Resets the <see cref="Title"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTitle()
        {
            this.Title = GalleryToolItem.defaultTitle; 
        }

        #endregion // Title

        #region ToolTipText

        /// <summary>
        /// Returns/sets the tooltip that is displayed when the user hovers over the item in the drop down gallery.
        /// </summary>
        /// <value>
        /// <para>Returns a string representing the item tooltip. The default value is an empty string ("").</para>
        /// </value>
        [LocalizedCategory("LC_Data"), LocalizedDescription("LD_GalleryToolItem_P_ToolTipText")]
		[Localizable(true)]
        public string ToolTipText
        {
            get 
            {
                return this.toolTipText;
            }
            set
            {
                if (this.toolTipText != value)
                {
                    this.toolTipText = value;
                    this.NotifyPropChange( PropertyIds.ToolTipText );
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="ToolTipText"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeToolTipText()
        {
            return this.ToolTipText != "";
        }

        /// <summary>
        /// Resets the <see cref="ToolTipText"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipText()
        {
            this.ToolTipText = GalleryToolItem.defaultToolTipText; 
        }

        #endregion // ToolTipText

        #region ToolTipTextFormatted

        /// <summary>
        /// Returns/sets a formatted tooltip text that is displayed when the user hovers over the item in the drop down gallery. (col, row and animation tags are not supported)
        /// </summary>
        /// <value>
        /// <para>Returns a string representing the item’s formatted tooltip text. The default value is an empty string (&quot;&quot;).</para>
        /// <para>see remarks section for more details.</para>
        /// </value>
        /// <remarks>
        /// <para class="body">See the Formatting Area for a description of supported formatting tags.</para>
        /// </remarks>
        [LocalizedCategory("LC_Data"), LocalizedDescription("LD_GalleryToolItem_P_ToolTipTextFormatted")]
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[Localizable(true)]
        public string ToolTipTextFormatted
        {
            get 
            {
                return this.toolTipTextFormatted;
            }
            set
            {
                if (this.toolTipTextFormatted != value)
                {
                    this.toolTipTextFormatted = value;
                    this.NotifyPropChange( PropertyIds.ToolTipTextFormatted );
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="ToolTipTextFormatted"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeToolTipTextFormatted()
        {
            return this.ToolTipTextFormatted != "";
        }

        /// <summary>
        /// Resets the <see cref="ToolTipTextFormatted"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipTextFormatted()
        {
            this.ToolTipTextFormatted = GalleryToolItem.defaultToolTipTextFormatted; 
        }

        #endregion // ToolTipTextFormatted

        #region ToolTipTitle

        /// <summary>
        /// Returns/sets a tooltip title that will be displayed in a bold italic font above the ToolTipText. (Not supported)
        /// </summary>
        /// <value>
        /// <para>Returns a string representing the tooltip title. The default value is an empty string (&quot;&quot;).</para>
        /// </value>
        [LocalizedCategory("LC_Data"), LocalizedDescription("LD_GalleryToolItem_P_ToolTipTitle")]
		[Localizable(true)]
        public string ToolTipTitle
        {
            get 
            {
                return this.toolTipTitle;
            }
            set
            {
                if (this.toolTipTitle != value)
                {
                    this.toolTipTitle = value;
                    this.NotifyPropChange( PropertyIds.ToolTipTitle );
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="ToolTipTitle"/> property should be persisted.
        /// </summary>
        protected bool ShouldSerializeToolTipTitle()
        {
            return this.ToolTipTitle != "";
        }

        /// <summary>
        /// Resets the <see cref="ToolTipTitle"/> to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipTitle()
        {
            this.ToolTipTitle = GalleryToolItem.defaultToolTipTitle; 
        }

        #endregion // ToolTipTitle

        #region NotificationBadgeSettings

		/// <summary>
		/// Returns the <see cref="ToolNotificationBadgeSettings"/> object.
		/// </summary>
		/// <value>
		/// <para>Returns the ToolNotificationBadgeSettings object</para>
		/// </value>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_GalleryToolItem_P_NotificationBadgeSettings")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ToolNotificationBadgeSettings NotificationBadgeSettings
		{
			get
			{
				if (this.notificationBadgeSettings == null)
				{
					this.notificationBadgeSettings = new ToolNotificationBadgeSettings();
					this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.notificationBadgeSettings;
			}
			// Handlers move with the object, so only the current settings object forwards its
			// changes to this item.
			set
			{
				// If the new value doesn't equal the old value.
				if (this.notificationBadgeSettings != value)
				{
					// Unhook from the old value.
					if (notificationBadgeSettings != null)
						notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					// Store the new value.
					this.notificationBadgeSettings = value;

					// Hook up the new value.
					if (notificationBadgeSettings != null)
						notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					// Notify that the element changed
					this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
				}
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="NotificationBadgeSettings"/> property should be persisted.
		/// </summary>
		public bool ShouldSerializeNotificationBadgeSettings()
		{
			return this.notificationBadgeSettings == null ? false : this.notificationBadgeSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="NotificationBadgeSettings"/> to its default value.
		/// </summary>
		public void ResetNotificationBadgeSettings()
		{
			// The field is cleared, so the next read creates a new default settings object.
			this.NotificationBadgeSettings = null;
		}

		#endregion //NotificationBadgeSettings	
    
		#region NotificationBadgeText

        /// <summary>
        /// Returns/sets the text that the notification badge on the item displays.
        /// </summary>
        /// <value>
        /// <para>Returns a string representing the text which the notification badge will display on the item. The default value is a null string.(&quot;&quot;).</para>
        /// </value>
        /// <remarks>
        /// <para class="body"> NotificationBadgeText indicates the text which the notification badge on the item displays. If this value is Null or an empty string, then the notification badge will not display.</para>
        /// </remarks>
        [Localizable(true), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_GalleryToolItem_P_NotificationBadgeText")]
        public string NotificationBadgeText
        {
            get
            {
                return this.notificationBadgeText;
            }
            set
            {
                if (this.NotificationBadgeText != value)
                {
                    this.notificationBadgeText = value;
                    this.NotifyPropChange(PropertyIds.NotificationBadgeText);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal bool ShouldSerializeNotificationBadgeText()
        {
            // Null and "" both mean no badge, and neither one is written out.
            return !ToolbarsManagerUtilities.IsNullOrEmpty(this.NotificationBadgeText);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNotificationBadgeText()
        {
            this.NotificationBadgeText = null;
        }

		#endregion //NotificationBadgeText

        #endregion //Public Properties

        #region Internal Properties

        internal string AccessibleNameResolved
        {
            get
            {
                string accessibleName = this.AccessibleName;

                // An empty accessible name falls back to the title, just as null does.
                if (accessibleName != null && accessibleName.Length > 0)
                    return accessibleName;

                return this.Title;
            }
        }

        internal GalleryToolItemAccessibleObjectDictionary AccessibleObjects
        {
            get
            {
                if (this.accessibleObjects == null)
                    this.accessibleObjects = new GalleryToolItemAccessibleObjectDictionary(this);

                return this.accessibleObjects;
            }
        }

        internal Infragistics.Win.AppStyling.UIRole DropDownUIRole
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager != null)
                    return StyleUtils.GetRole(manager, StyleUtils.Role.PopupGalleryItem);

                return null;
            }
        }

        internal ParsedFormattedTextValue FormattedDescription
        {
            get { return this.formattedDescription; }
        }

        internal bool IsActive(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation)
        {
            // The flag alone is not enough. In the drop-down, the item is active only in the group
            // that the gallery reports as holding the active item.
            if (isActive == false)
                return false;

            switch (itemLocation)
            {
                case GalleryArea.DropDown:
                    return galleryInstance.GroupWithActiveItem == group;
                case GalleryArea.Preview:
                    return true;
                default:
                    return isActive;
            }
        }

        internal PopupGalleryTool GalleryTool
        {
            // This throws a NullReferenceException when the item has no parent collection, and so
            // do ToolbarsManager and the ResolveAppearance paths that use it.
            get { return this.ParentCollection.GalleryTool; }
        }

        internal Infragistics.Win.AppStyling.UIRole PreviewUIRole
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager != null)
                    return StyleUtils.GetRole(manager, StyleUtils.Role.PopupGalleryItemPreview);

                return null;
            }
        }

        private UltraToolbarsManager ToolbarsManager
        {
            get { return this.GalleryTool.ToolbarsManager; }
        }

        #endregion // Internal Properties

        #region INotificationBadgeProvider Members

        /// <summary>
        /// Gets the bounds of the notification badge.
        /// </summary>
        Rectangle Notifications.INotificationBadgeProvider.GetNotificationBadgeBounds()
        {
            return Rectangle.Empty;
        }

        /// <summary>
        /// Returns the <see cref="Infragistics.Win.Notifications.INotificationBadgeSettingsOwner"/> object
        /// which is used to determine the appearance of the notification badge.
        /// </summary>
        Infragistics.Win.Notifications.INotificationBadgeSettingsOwner Infragistics.Win.Notifications.INotificationBadgeProvider.NotificationBadgeOwner
        {
            get { return this; }
        }

        /// <summary>
        /// Gets a <see cref="NotificationBadgeSettingsResolved"/> object which contains resolved notification badge appearance.
        /// </summary>
        Infragistics.Win.Notifications.NotificationBadgeSettingsResolved Infragistics.Win.Notifications.INotificationBadgeProvider.NotificationBadgeSettingsResolved
        {
            get
            {
                if ( this.notificationBadgeSettingsResolved == null )
                    this.notificationBadgeSettingsResolved = new ToolNotificationBadgeSettingsResolved( this );

                return this.notificationBadgeSettingsResolved;
            }
        }	

        /// <summary>
        /// Gets <see cref="Infragistics.Win.AppStyling.ComponentRole"/> object associated with this element.
        /// </summary>
        Infragistics.Win.AppStyling.ComponentRole Infragistics.Win.Notifications.INotificationBadgeProvider.ComponentRole
        {
            get
            {
                return StyleUtils.GetComponentRole(this.ToolbarsManager);
            }
        }
		#endregion //INotificationBadgeProvider Members

		#region INotificationBadgeSettingsOwner Members

        bool Infragistics.Win.Notifications.INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
        {
            get { return this.ShouldSerializeNotificationBadgeSettings(); }
        }

        Infragistics.Win.Notifications.NotificationBadgeSettings Infragistics.Win.Notifications.INotificationBadgeSettingsOwner.NotificationBadgeSettings
        {
            get { return this.notificationBadgeSettings; }
        }

        Infragistics.Win.Notifications.INotificationBadgeSettingsOwner Infragistics.Win.Notifications.INotificationBadgeSettingsOwner.Parent
        {
            // Badge settings that this item does not set are inherited from the gallery tool.
            get { return this.GalleryTool; }
        }
        #endregion //INotificationBadgeSettingsOwner Members
        
        #region GalleryToolItemUiaProviderStub

        internal class GalleryToolItemUiaProviderStub : FragmentUIAProviderStubWithParent, IInvokeProvider, IScrollItemProvider
        {
            bool previewOnRibbon = false;

            internal GalleryToolItemUiaProviderStub(GalleryToolItem item, bool previewOnRibbon, FragmentUIAProviderStub parent)
                : base(item, parent)
            {
                this.previewOnRibbon = previewOnRibbon;

            }

            protected override string CreateAutomationId()
            {
                // The index is the item's position within its parent collection, which keeps IDs
                // distinct even when keys repeat.
                return string.Format("GalleryTool Item : {0} - Index : {1} ", this.Item.Key, this.Index);
            }

            public override Rectangle GetBoundingRectangle()
            {
                UIElement uiElement = this.UIElement;
                if (uiElement != null)
                    return uiElement.Control.RectangleToScreen(uiElement.Rect);

                return Rectangle.Empty;
            }

            public override ControlType GetControlType()
            {
                return ControlType.MenuItem;
            }

            internal protected override string GetDefaultName()
            {
                return this.Item.Title;
            }

            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                IRawElementProviderFragment parent = this.GetParent();
                if (parent != null)
                    return parent.FragmentRoot;

                return null;
            }

            protected override bool GetIsEnabled()
            {
                return true;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                return false;
            }

            protected override bool GetIsOffscreen(out bool isOffScreen)
            {
                UIElement uiElement = this.UIElement;

                // The return value true means the offscreen state has been decided. The item
                // counts as offscreen whenever no UI element exists for it, such as when it has
                // been scrolled out of view or the gallery is closed.
                isOffScreen = uiElement == null;

                return true;
            }

            protected override Control GetMarshallingControl()
            {
                return Infragistics.Win.UIAutomation.Utilities.GetMarshallingControl(this.GetParent());
            }

            internal int Index
            {
                get
                {
                    return this.Item.Index;
                }
            }

            internal GalleryToolItem Item
            {
                get
                {
                    return this.Context as GalleryToolItem;
                }
            }

            private UIElement UIElement
            {
                get
                {
                    // Items in the ribbon preview are looked up through the preview-area stub,
                    // while other items go through their group's stub.
                    if (previewOnRibbon)
                        return (this.GetParentStub() as PopupGalleryTool.PopupGalleryToolUiaProviderStub.RibbonGalleryPreviewAreaUiaProviderStub).GetItemUIElement(this.Item);

                    return ((this.GetParentStub() as GalleryToolItemGroup.GalleryToolItemGroupUiaProviderStub).GetItemUIElement(this.Item));
                }
            }

            #region IInvokeProvider Members

            void IInvokeProvider.Invoke()
            {
                PopupGalleryTool galleryTool = this.UIElement.GetContext(typeof(PopupGalleryTool)) as PopupGalleryTool;
                if (galleryTool != null)
                    galleryTool.ClickItem(this.Item, null, previewOnRibbon ? GalleryArea.Preview : GalleryArea.DropDown);
            }

            #endregion

            #region IScrollItemProvider Members

            void IScrollItemProvider.ScrollIntoView()
            {
                FragmentUIAProviderStub parentStub = this.GetParentStub();

                PopupGalleryTool galleryTool = null;
                GalleryToolItemGroup group = null;
                if (previewOnRibbon)
                {
                    // For preview items, the gallery tool's stub sits one level above the
                    // preview-area parent. For drop-down items, the menu item stub sits two levels
                    // above the group stub.
                    PopupGalleryTool.PopupGalleryToolUiaProviderStub gfpStub = Infragistics.Win.UIAutomation.Utilities.GetStub(parentStub.GetParent()) as PopupGalleryTool.PopupGalleryToolUiaProviderStub;
                    galleryTool = gfpStub.PopupGalleryTool;
                }
                else
                {
                    group = (parentStub as GalleryToolItemGroup.GalleryToolItemGroupUiaProviderStub).Group;

                    GalleryToolMenuItem.GalleryToolMenuItemUiaProviderStub menuStub = Infragistics.Win.UIAutomation.Utilities.GetStub(Infragistics.Win.UIAutomation.Utilities.GetStub(parentStub.GetParent()).GetParent()) as GalleryToolMenuItem.GalleryToolMenuItemUiaProviderStub;

                    galleryTool = menuStub.PopupGalleryToolInstance;
                }

                if (galleryTool != null)
                    this.Item.BringIntoView(galleryTool, group, previewOnRibbon ? GalleryArea.Preview : GalleryArea.DropDown);
            }

            #endregion
        }
        #endregion //GalleryToolItemUiaProviderStub

        #region GalleryToolItemAccessibleObject

        /// <summary>
        /// AccessibleObject implementation for the GalleryToolItem object.
        /// </summary>
        public class GalleryToolItemAccessibleObject : AccessibleObjectWrapper
        {
            private GalleryToolItem item;
            private PopupGalleryTool galleryInstance;
            private GalleryToolItemGroup group;
            private GalleryArea itemLocation;

            /// <summary>
            /// Initializes a new <see cref="GalleryToolItemAccessibleObject"/> 
            /// </summary>
            /// <param name="item">The GalleryToolItem object to use for this accessible object.</param>
            /// <param name="galleryInstance">The PopupGalleryTool object to use for this accessible object.</param>
            /// <param name="group">The GalleryToolItemGroup object the GalleryToolItem is contained in.</param>
            /// <param name="itemLocation">The GalleryArea (Preview or Dropdown) the item is in.</param>
            public GalleryToolItemAccessibleObject(GalleryToolItem item, PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation)
            {
                this.item = item;
                this.galleryInstance = galleryInstance;
                this.group = group;
                this.itemLocation = itemLocation;
            }

            /// <summary>
            /// Gets the location and size of the accessible object.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    UIElement itemElem = this.item.GetUIElement(this.galleryInstance, this.group, this.itemLocation);
                    if (itemElem == null || itemElem.Control == null)
                        return Rectangle.Empty;

                    return itemElem.Control.RectangleToScreen(itemElem.Rect);
                }
            }

            /// <summary>
            /// See <see cref="AccessibleObjectWrapper.CanPerformDefaultAction"/> for details.
            /// </summary>
            protected override bool CanPerformDefaultAction
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Returns a string that describes the default action of the accessible object.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    ItemStyle style = this.galleryInstance.ItemStyle;
                    switch (style)
                    {
                        case ItemStyle.Button:
                            return SR.GetString("GalleryItemButtonDefaultAction");
                        case ItemStyle.StateButton:
                            return SR.GetString("GalleryItemStateButtonDefaultAction");
                        default:
                            return null;
                    }
                }
            }

            /// <summary>
            /// Gets a description of the accessible object's visual appearance.
            /// </summary>
            public override string Description
            {
                get
                {
                    // The stated behavior is for the AccessibleDescription to be returned if there is one. Otherwise
                    // we should return the ToolTipText of the item if there is one. Otherwise we should return the title
                    // of the item.
                    string description = this.item.AccessibleDescription;
                    // The order is the accessible description, then the tooltip, then the title.
                    // Empty strings are skipped.
                    if (description != null && description.Length > 0)
                        return description;

                    description = this.item.ToolTipText;
                    if (description != null && description.Length > 0)
                        return description;

                    return this.item.Title;
                }
            }

            /// <summary>
            /// Performs the default action associated with this accessible object.
            /// </summary>
            public override void DoDefaultAction()
            {
                this.galleryInstance.ClickItem(this.item, this.group, this.itemLocation);
            }

            /// <summary>
            /// Returns the child accessible object based on the specified index.
            /// </summary>
            /// <param name="index">The zero-based index of the child accessible object.</param>
            /// <returns>Always null, since a gallery item has no children.</returns>
            public override AccessibleObject GetChild(int index)
            {
                return null;
            }

            /// <summary>
            /// Returns the number of children belonging to an accessible object.
            /// </summary>
            /// <returns>
            /// An Int32 indicating the number of child controls beneath the accessible object.
            /// </returns>
            public override int GetChildCount()
            {
                return 0;
            }

            /// <summary>
            /// Returns the object that has the keyboard focus.
            /// </summary>
            /// <returns>An AccessibleObject that specifies the currently focused child.</returns>
            public override AccessibleObject GetFocused()
            {
                // The item reports itself as focused exactly when GetStateFlags says it is active.
                if ((this.State & AccessibleStates.Focused) != 0)
                    return this.AccessibleObject;

                return null;
            }

            /// <summary>
            /// Returns the currently selected accessible object.
            /// </summary>
            /// <returns>This accessible object if it has the focus; otherwise null.</returns>
            public override AccessibleObject GetSelected()
            {
                return this.GetFocused();
            }

            /// <summary>
            /// See <see cref="AccessibleObjectWrapper.GetMarshallingControl"/>
            /// </summary>
            protected override Control GetMarshallingControl()
            {
                UltraToolbarsManager manager = this.galleryInstance.ToolbarsManagerInControl;
                if (manager == null)
                    return null;

                return manager.DockWithinContainer;
            }

            /// <summary>
            /// Gets the name of the accessible object.
            /// </summary>
            public override string Name
            {
                get
                {
                    string name = base.Name;

                    // A name set explicitly on the accessible object takes priority over the
                    // item's resolved name.
                    if (name != null && name.Length > 0)
                        return name;

                    return this.item.AccessibleNameResolved;
                }
                set
                {
                    base.Name = value;
                }
            }

            /// <summary>
            /// Navigate to another accessible object.
            /// </summary>
            /// <param name="navdir">A flag specifying the direction to navigate. </param>
            /// <returns>
            /// An AccessibleObject that is only non-null if it was able to navigate to
            /// another object.
            /// </returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // A closed drop-down has no layout to navigate.
                if (this.itemLocation == GalleryArea.DropDown
                    && this.galleryInstance.IsOpen == false)
                {
                    return null;
                }

                NavigationAction direction;

                switch (navdir)
                {
                    case AccessibleNavigation.Up:
                        direction = NavigationAction.Up;
                        break;
                    case AccessibleNavigation.Down:
                        direction = NavigationAction.Down;
                        break;
                    case AccessibleNavigation.Left:
                        direction = NavigationAction.Left;
                        break;
                    case AccessibleNavigation.Right:
                        direction = NavigationAction.Right;
                        break;
                    case AccessibleNavigation.Next:
                        return this.item.GetNextItem(this.galleryInstance, this.group, this.itemLocation);
                    case AccessibleNavigation.Previous:
                        // Moving back from the first item goes to the filter bar when one is
                        // shown.
                        AccessibleObject prevItemAccObj = this.item.GetPreviousItem(this.galleryInstance, this.group, this.itemLocation);

                        if (prevItemAccObj != null)
                            return prevItemAccObj;
                        else if (this.galleryInstance.ShowFilterBarResolved)
                            return this.galleryInstance.FilterBarAccessibleObject;
                        else
                            return null;
                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                    default:
                        Debug.Assert(false, "Unknown AccessibleNavigation");
                        return null;
                }

                object newElement = this.galleryInstance.TryNavigate(
                    new ItemLocationInfo(this.item, this.galleryInstance, this.group, this.itemLocation),
                    direction, false);

                // When there is no target in that direction, focus stays on this item instead of
                // returning null.
                if (newElement == null)
                    return this.AccessibleObject;

                if (newElement is GalleryToolItemGroupFilter)
                    return this.galleryInstance.FilterBarAccessibleObject;

                ItemLocationInfo locInfo = newElement as ItemLocationInfo;

                if (locInfo != null)
                    return locInfo.Item.AccessibleObjects.GetAccessibleObject(locInfo.GalleryInstance, locInfo.Group, locInfo.ItemLocation);
                else
                    return null;
            }

            /// <summary>
            /// Gets the parent container object of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    return this.galleryInstance.GetAccessibleObject(this.itemLocation);
                }
            }

            /// <summary>
            /// Gets the accessible role of the accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get
                {
                    return AccessibleRole.ListItem;
                }
            }

            /// <summary>
            /// Modifies the selection or moves the keyboard focus of the accessible object.
            /// </summary>
            /// <param name="flags">One of the <see cref="AccessibleSelection"/> values.</param>
            public override void Select(AccessibleSelection flags)
            {
                // Any flag that gives focus or selection activates the item. RemoveSelection
                // clears the active item only when none of those flags is set.
                if ((flags & (AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection |
                    AccessibleSelection.ExtendSelection | AccessibleSelection.AddSelection)) != 0)
                {
                    switch (this.itemLocation)
                    {
                        case GalleryArea.DropDown:
                            {
                                if (this.galleryInstance.IsOpen == false)
                                    return;

                                this.galleryInstance.MenuAgent.CloseOpenSubmenuTools(null, false);

                                bool allowSelection = this.galleryInstance.CanActivateItem(this.item, this.group, this.itemLocation);

                                if (allowSelection)
                                {
                                    // Child elements are dirtied so that the new active item is
                                    // repainted.
                                    this.group.SetActiveItem(this.item, this.galleryInstance, this.itemLocation);

                                    this.galleryInstance.DropDownItemAreaUIElement.DirtyChildElements();
                                }
                                break;
                            }
                        case GalleryArea.Preview:
                            {
                                bool allowSelection = this.galleryInstance.CanActivateItem(this.item, this.group, this.itemLocation);

                                if (allowSelection)
                                {
                                    // A preview item's accessible object has no group, so the item is
                                    // activated on the gallery itself, as the preview item element does.
                                    this.galleryInstance.SetActiveItemInternal(this.item, this.itemLocation);

                                    this.galleryInstance.PreviewUIElement.DirtyChildElements();
                                }
                                break;
                            }
                    }
                }
                else if ((flags & AccessibleSelection.RemoveSelection) != 0)
                {
                    this.galleryInstance.ClearActiveItem(false, this.itemLocation);
                }
            }

            /// <summary>
            /// Gets the state of the accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates states = AccessibleStates.None;

                    states |= AccessibleStates.Focusable;

                    bool focused, pressed, selected;

                    this.item.GetStateFlags(this.galleryInstance, this.group, this.itemLocation, false, out focused, out pressed, out selected);

                    if (focused)
                        states |= AccessibleStates.Focused;

                    if (pressed)
                        states |= AccessibleStates.Pressed;

                    // Selection is reported as Checked, because Selected on the accessible object
                    // follows focus through GetSelected.
                    if (selected)
                        states |= AccessibleStates.Checked;

                    return states;
                }
            }
        }
        #endregion //GalleryToolItemAccessibleObject

        #region GalleryToolItemConverter

        /// <summary>
        /// Type converter that allows a GalleryToolItem to be described by its key.
        /// </summary>
        public class GalleryToolItemConverter : ExpandableObjectConverter
        {
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                {
                    // Design-time code recreates the item through the key-only constructor, which
                    // also uses the key as the title. Other properties are written separately.
                    System.Reflection.ConstructorInfo ctor = typeof(GalleryToolItem).GetConstructor(new Type[] { typeof(string) });
                    GalleryToolItem item = (GalleryToolItem)value;
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[] { item.Key }, false);
                }


                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
        #endregion //GalleryToolItemConverter

        #region GalleryToolItemAccessibleObjectDictionary


        internal class GalleryToolItemAccessibleObjectDictionary
        {
            private GalleryToolItem item;

            private System.Collections.Hashtable previewItems;
            private System.Collections.Hashtable dropDownItems;

            public GalleryToolItemAccessibleObjectDictionary(GalleryToolItem item)
            {
                this.item = item;
            }

            /// <summary>
            /// One accessible object is cached for each gallery and group in the drop-down, and one
            /// for each gallery in the preview, so repeated queries return the same object.
            /// </summary>
            public AccessibleObject GetAccessibleObject(PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation)
            {
                switch (itemLocation)
                {
                    case GalleryArea.DropDown:
                        {
                            System.Collections.Hashtable instances = this.GetDropDownItems(galleryInstance);

                            if (instances.ContainsKey(group))
                                return (AccessibleObject)instances[group];

                            AccessibleObject obj = this.item.CreateAccessibleObject(galleryInstance, group, itemLocation);

                            // Hashtable does not accept null keys, so drop-down lookups need a
                            // non-null group.
                            instances.Add(group, obj);

                            return obj;
                        }
                    case GalleryArea.Preview:
                        {
                            if (this.PreviewItems.ContainsKey(galleryInstance))
                                return (AccessibleObject)this.PreviewItems[galleryInstance];

                            AccessibleObject obj = this.item.CreateAccessibleObject(galleryInstance, null, itemLocation);

                            this.PreviewItems.Add(galleryInstance, obj);
                            return obj;
                        }
                    default:
                        return null;
                }
            }

            private System.Collections.Hashtable GetDropDownItems(PopupGalleryTool galleryInstance)
            {
                if (this.DropDownItems.ContainsKey(galleryInstance))
                    return (System.Collections.Hashtable)this.DropDownItems[galleryInstance];

                System.Collections.Hashtable newTable = new System.Collections.Hashtable();
                this.DropDownItems.Add(galleryInstance, newTable);

                return newTable;
            }

            private System.Collections.Hashtable DropDownItems
            {
                get
                {
                    if (this.dropDownItems == null)
                        this.dropDownItems = new System.Collections.Hashtable();

                    return this.dropDownItems;
                }
            }

            private System.Collections.Hashtable PreviewItems
            {
                get
                {
                    if (this.previewItems == null)
                        this.previewItems = new System.Collections.Hashtable();

                    return this.previewItems;
                }
            }
        }
        #endregion //GalleryToolItemAccessibleObjectDictionary

        #region ItemLocationInfo


        /// <summary>
        /// This records where an item lives, which is what gallery navigation results refer to.
        /// </summary>
        internal class ItemLocationInfo
        {
            private GalleryToolItem item;
            private PopupGalleryTool galleryInstance;
            private GalleryToolItemGroup group;
            private GalleryArea itemLocation;

            public ItemLocationInfo(GalleryToolItem item, PopupGalleryTool galleryInstance, GalleryToolItemGroup group, GalleryArea itemLocation)
            {
                this.item = item;
                this.galleryInstance = galleryInstance;
                this.group = group;
                this.itemLocation = itemLocation;
            }

            public PopupGalleryTool GalleryInstance
            {
                get
                {
                    return this.galleryInstance;
                }
            }

            public GalleryToolItemGroup Group
            {
                get
                {
                    return this.group;
                }
            }

            public GalleryToolItem Item
            {
                get
                {
                    return this.item;
                }
            }

            public GalleryArea ItemLocation
            {
                get
                {
                    return this.itemLocation;
                }
            }
        }
        #endregion //ItemLocationInfo
        
    }
    #endregion //GalleryToolItem
}
