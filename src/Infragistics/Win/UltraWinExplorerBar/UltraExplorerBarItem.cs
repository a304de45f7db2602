/*
 * Models one entry inside a group of the explorer bar control. It stores the entry's own state
 * (checked flag, text, tooltip, visibility, key, tag and badge text) and persists it through
 * ISerializable and ShouldSerialize/Reset pairs. It reaches its group and control only through the
 * collection it was initialized into, so most members fall back to false, zero, empty or null
 * while detached. Layout values such as index, height, virtual row, column and rectangle are
 * cached here, but the group's and control's managers verify them before they are read. Appearance
 * is resolved through a fixed chain of phases, each filling only the properties still requested;
 * nested types expose the item to accessibility clients and UI Automation, and a type converter
 * lets designers recreate it.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using System.Runtime.Serialization;

using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.Notifications;
using Infragistics.Win.AppStyling;


namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// A class that represents an item in an <see cref="UltraExplorerBarGroup"/> of an <see cref="UltraExplorerBar"/> control.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// An item can be any of several types by setting the value of the <see cref="ItemSettings.Style"/>. The item type determines how the item can be selected and activated; 
    /// whether it can be checked and how it will appear. The following is the list of possible types that an item can be:
    /// </para>
    /// <para class="body">
    /// <table style="FONT-SIZE: smaller; FONT-FAMILY: Verdana; BACKGROUND-COLOR: ghostwhite" cellSpacing="0" cellPadding="3" width="100%" border="2">
    ///    <tr valign="top">
    ///        <th width="15%"><see cref="ItemStyle"/>.</th>
    ///        <th width="85%">Description</th>
    ///    </tr>
    ///    <tr valign=top>
    ///        <td style="FONT-WEIGHT: bold" bordercolor="gainsboro">Button</td>
    ///        <td bordercolor="gainsboro">The standard type for an item. When pressed, it does not remain pressed and it does not respond to being checked by clicking <c>Checked</c> nor 
    /// through use of the <see cref="ItemSettings.AllowCheck"/> property.</td>
    ///    </tr>
    ///    <tr valign=top>
    ///        <td style="FONT-WEIGHT: bold" bordercolor="gainsboro">StateButton</td>
    ///        <td bordercolor="gainsboro">An item type similar to a button, except that when pressed down it remains in the pressed position. This state is remembered by the <see cref="Checked"/> property.
    ///        This item type supports the <see cref="ItemSettings.AllowCheck"/> property.</td>
    ///    </tr>
    ///    <tr valign=top>
    ///        <td style="FONT-WEIGHT: bold" bordercolor="gainsboro">Label</td>
    ///        <td bordercolor="gainsboro">An item type that cannot be selected or activated by clicking. This item type does not support the <see cref="Checked"/> property.
    ///        An item of this type is usually used to display text only.</td>
    ///    </tr>
    ///    <tr valign=top>
    ///        <td style="FONT-WEIGHT: bold" bordercolor="gainsboro">Separator</td>
    ///        <td bordercolor="gainsboro">A horizontal or vertical dividing line depending on the setting of the <see cref="ItemSettings.SeparatorStyle"/>. This item type cannot be selected
    /// or activated by clicking. This item type does not support the <see cref="Checked"/> property.</td>
    ///    </tr>
    /// </table>
    /// </para>
    /// </remarks>
    /// <seealso cref="UltraExplorerBarGroup"/>
    /// <seealso cref="UltraExplorerBar"/>
    /// <seealso cref="ItemHotTrackStyle"/>
    /// <seealso cref="ItemStyle"/>
    /// <seealso cref="ItemSettings"/>
    /// <seealso cref="ItemSettingsResolved"/>
    /// <seealso cref="ItemSettings.AllowCheck"/>
    /// <seealso cref="ItemSettings.AllowDragCopy"/>
    /// <seealso cref="ItemSettings.AllowDragMove"/>
    /// <seealso cref="ItemSettings.HotTracking"/>
    /// <seealso cref="ItemSettings.ReserveImageSpace"/>
    /// <seealso cref="ItemSettings.UseDefaultImage"/>
    /// <seealso cref="ItemSettings.ShowToolTips"/>
    /// <seealso cref="UltraExplorerBarItemSettingsResolved.ShowInfoIcon"/>
    /// <seealso cref="ItemSettings.UsingCustomSortKey"/>
    /// <seealso cref="ItemSettings.SortKey"/>
    /// <seealso cref="SeparatorStyle"/>
    [Serializable]
    [TypeConverter(typeof(UltraExplorerBarItem.UltraExplorerBarItemTypeConverter))]
    [DesignerSerializer("Infragistics.Win.Design.SubObjectCodeDomSerializer`1" +
        "[Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem], " + "Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
        "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public class UltraExplorerBarItem : Infragistics.Shared.KeyedSubObjectBase, ISerializable, Infragistics.Shared.ISelectableItem, INotificationBadgeProvider
    {
        /// <summary>
        /// True only when the item is attached to both a group and a control and an ink provider is
        /// registered for that control. The resolved editor then decides, given the provider, the
        /// control's editor owner and this item as the owner context.
        /// </summary>
        internal bool IsDisplayingInkButton
        {
            get
            {
                if (this.ExplorerBar == null || this.Group == null)
                    return false;

                IInkProvider inkProvider = InkProviderManager.GetInkProvider(this.ExplorerBar);
                if (inkProvider == null)
                    return false;

                // The editor is read from SettingsResolved, not Settings, so it reflects whatever
                // the resolved settings pick for this item rather than only a value set directly
                // on it.
                EmbeddableEditorBase embeddableEditor = this.SettingsResolved.Editor;
                return embeddableEditor.ResolveShowInkButton(inkProvider, this.ExplorerBar.EditorOwner, this);                
            }
        }
        #region Resource Related

        /// <summary>
        /// Starts true so the first read of Height always computes. Height clears it; after that,
        /// only a change in the control's ItemHeightVersion makes Height recompute.
        /// </summary>
        private bool cachedHeightDirty = true;

        #endregion  Resource Related

        /// <summary>
        /// Null until Settings is first read, a stream supplies one, or Clone or
        /// InternalSetSettings assigns one. ShouldSerializeSettings treats null as nothing to
        /// persist, and ResetSettings leaves null alone rather than creating an object.
        /// </summary>
        private UltraExplorerBarItemSettings settings;
        /// <summary>
        /// Created on first read of SettingsResolved and never replaced. It computes values from
        /// this item's settings together with its group and control.
        /// </summary>
        private UltraExplorerBarItemSettingsResolved settingsResolved;
        /// <summary>
        /// Last computed value of Height, already adjusted for touch mode. It is valid only while
        /// cachedHeightVersion equals the control's ItemHeightVersion.
        /// </summary>
        private int cachedHeight;
        private uint cachedHeightVersion;

        /// <summary>
        /// Raw checked flag. CheckedResolved combines it with the StateButton style.
        /// Deserialization, Clone and InternalSetChecked write it directly without any change
        /// notification.
        /// </summary>
        private bool isChecked;
        /// <summary>
        /// Defaults to the localized "DefaultItemName" resource, the same string ResetText
        /// restores. ShouldSerializeText returns true regardless, so the text is always persisted.
        /// </summary>
        private string text = Infragistics.Shared.SR.GetString("DefaultItemName");
        /// <summary>
        /// The ToolTipText getter maps a null stored here to an empty string, so readers never see
        /// null.
        /// </summary>
        private string toolTipText = string.Empty;
        private bool visible = true;

        /// <summary>
        /// Minus one means the position is unknown. Index checks this value against the parent
        /// collection before trusting it, so a stale value is corrected on the next read.
        /// </summary>
        private int cachedIndex = -1;

        /// <summary>
        /// The setter of VirtualRect assigns this layout rectangle. The getter verifies the
        /// control's visible groups first, so Empty means the item has not been laid out.
        /// </summary>
        private Rectangle virtualRect = Rectangle.Empty;
        /// <summary>
        /// Like the other minus-one layout fields below, this is assigned through its internal
        /// setter and read only after the matching manager has verified its layout.
        /// </summary>
        private int visibleIndex = -1;
        private int activateableIndex = -1;
        private int virtualRow = -1;
        private int virtualColumn = -1;

        /// <summary>
        /// Nullable so that null means not yet computed. ImagePaddingSmall fills it on first read,
        /// and ResetImagePaddingSmall clears it so the next read recomputes.
        /// </summary>
        private Padding? imagePaddingSmall;
        /// <summary>
        /// Set only for the duration of the remove-and-add sequence inside the Reposition
        /// overloads, and read through the IsBeingRepositioned property.
        /// </summary>
        private bool isBeingRepositioned;
        /// <summary>
        /// Reentrancy guard for ResolveAppearanceHelper. The Final phase reads IsDisplayingImage,
        /// which itself resolves appearance for this item. The nested call sees this flag and
        /// returns without filling anything, so IsDisplayingImage then falls back to its
        /// non-appearance checks.
        /// </summary>
        private bool isInResolveAppearanceHelper;
        /// <summary>
        /// Created lazily by the control the first time AccessibilityObject is read while attached,
        /// then kept for the item's lifetime.
        /// </summary>
        private AccessibleObject accessibilityObject;
        /// <summary>
        /// Built once from the resolved editor by EditorAccessibilityObject and kept even if the
        /// editor later changes.
        /// </summary>
        private AccessibleObject editorAccessibilityObject;
        /// <summary>
        /// Null by default. ShouldSerializeNotificationBadgeText persists it only when it is
        /// neither null nor empty.
        /// </summary>
        private string notificationBadgeText;



        /// <summary>
        /// Cached UI Automation stub. VerifyItemUiaProviderStub discards it when its automation id
        /// no longer matches the item's current index, so a moved item gets a fresh stub.
        /// </summary>
        private ItemUiaProviderStub itemUiaProviderStub;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UltraExplorerBarItem()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="key"></param>
        public UltraExplorerBarItem(string key)
            : base()
        {
            // The Key setter calls VerifyCanBeModified, but a newly constructed item has no parent
            // collection and therefore no group, so the check does nothing here.
            this.Key = key;
        }

        /// <summary>
        /// Constructor for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UltraExplorerBarItem(SerializationInfo info, StreamingContext context)
        {
            // Walks every entry in the stream by name instead of asking for specific values.
            // Entries missing from the stream leave the field initializers in place, and unknown
            // names are skipped without error.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                string name = entry.Name;

                switch (name)
                {
                    case "Checked":
                        // Each DeserializeProperty call receives the current field value as its
                        // fallback, so the field keeps its default when an entry cannot be
                        // converted.
                        this.isChecked = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.isChecked);
                        break;
                    case "Key":
                        // Assigned through the Key property rather than a field; with no parent
                        // collection yet, VerifyCanBeModified has nothing to check.
                        this.Key = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.Key);
                        break;
                    case "Settings":
                        // The deserialized settings object is not hooked to
                        // SubObjectPropChangeHandler here. Initialize hooks it when the item is
                        // placed into a collection.
                        this.settings = (UltraExplorerBarItemSettings)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(UltraExplorerBarItemSettings), this.settings);
                        break;
                    case "Text":
                        this.text = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.text);
                        break;
                    case "ToolTipText":
                        this.toolTipText = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.toolTipText);
                        break;
                    // The tag entry name is a constant inherited from the base class.
                    // DeserializeTag on the base class restores the tag in the same form that
                    // SerializeTag writes it.
                    case TagSerializationName:
                        this.DeserializeTag(entry);
                        break;
                    case "Visible":
                        this.visible = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), this.visible);
                        break;
                    case "NotificationBadgeText":
                        this.notificationBadgeText = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.notificationBadgeText);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes only values that differ from their defaults, as decided by the ShouldSerialize
        /// methods. Text is the exception, since ShouldSerializeText always returns true. The tag
        /// is written last among the built-in values.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter = true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (this.ShouldSerializeChecked())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Checked", this.isChecked);

            if (this.ShouldSerializeSettings())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Settings", this.settings);

            if (this.ShouldSerializeText())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Text", this.text);

            if (this.ShouldSerializeToolTipText())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ToolTipText", this.toolTipText);

            if (this.ShouldSerializeVisible())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Visible", this.visible);

            if (this.ShouldSerializeKey())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "Key", this.Key);

            if (this.ShouldSerializeNotificationBadgeText())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "NotificationBadgeText", this.NotificationBadgeText);

            this.SerializeTag(info);

            // Calls the protected virtual overload, which is empty here, so a derived class can
            // add its own entries after the item's built-in values.
            this.GetObjectData(info, context);
        }

        /// <summary>
        /// Returns or sets the active item. This value can always be true when the <see cref="Group"/> is collapsed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Active
        {
            // No field backs Active: the item is active exactly when the control's ActiveItem
            // refers to it. A detached item always reports false.
            get
            {
                if (this.ExplorerBar != null)
                    return this == this.ExplorerBar.ActiveItem;

                return false;
            }

            // The setter acts only when the requested state differs from the current one, and a
            // detached item ignores it. Each real change raises the Active notification after
            // ActiveItem has been updated.
            set
            {
                if (this.ExplorerBar != null)
                {
                    if (this == this.ExplorerBar.ActiveItem && !value)
                    {
                        // The control's ActiveItem is cleared only when this item is the active
                        // one, so setting false on an inactive item never deactivates some other
                        // item.
                        this.ExplorerBar.ActiveItem = null;
                        this.NotifyPropChange(PropertyIds.Active);
                    }
                    else if (this != this.ExplorerBar.ActiveItem && value)
                    {
                        this.ExplorerBar.ActiveItem = this;
                        this.NotifyPropChange(PropertyIds.Active);
                    }
                }
            }
        }

        /// <summary>
        /// Returns or sets whether an item is active (clicked, selected, etc.)
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If an item's <see cref="ItemSettings.Style"/> is <b>StateButton</b>, then when the value of the item's <b>Checked</b> property is <c>True</c>, the item will appear as 
        /// if "pushed in" or selected as a means to let the user see the on/off status of the control. You may also use this mechanism when the item is not StateButtons type in order 
        /// to alter its appearance to promote some other type of action. For example, the item represents a tool and checked indicates if the tool is currently one-shot or sticky 
        /// (ie:fill bucket in some image manipulation program).
        /// </para>
        /// </remarks>
        /// <seealso cref="ItemSettings.Style"/>
        /// <seealso cref="ItemStyle"/>
        /// <seealso cref="ItemSettings.AllowCheck"/>
        /// <seealso cref="ResetChecked"/>
        [LocalizedDescription("LD_UltraExplorerBarItem_P_Checked")]
        [LocalizedCategory("LC_Data")]
        public bool Checked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                // When the item is in a group, this delegates to the group's own check. That check
                // is documented to throw InvalidOperationException when the object sits in a
                // Reserved collection.
                this.VerifyCanBeModified();

                // Assigning the current value returns early, so no notification and no CheckItem
                // call occur.
                if (value == this.isChecked)
                    return;

                // When attached, the change is handed entirely to the control's CheckItem with
                // true as its third argument. In that case this setter neither writes the field
                // nor raises a notification itself.
                if (this.ExplorerBar != null)
                    this.ExplorerBar.CheckItem(this, value, true);
                else
                {
                    // A detached item has no control to coordinate with, so the field is written
                    // and the Checked notification is raised directly.
                    this.isChecked = value;
                    this.NotifyPropChange(PropertyIds.Checked);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether the <see cref="Checked"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeChecked()
        {
            // The default is false, so only a checked item persists the value.
            return
                this.isChecked;
        }

        /// <summary>
        /// Resets the <see cref="Checked"/> property to its default value (false)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetChecked()
        {
            // Goes through the Checked setter, so an attached item is unchecked via the control's
            // CheckItem and a detached item notifies directly.
            this.Checked = false;
        }

        /// <summary>
        /// Returns the instance of the <see cref="UltraExplorerBar"/> control that the group is a child of.
        /// </summary>
        /// <seealso cref="Group"/>
        [Browsable(false)]
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                // The item reaches its control only through item, parent collection, group and
                // control in turn; a null at any step yields null. Most members below test this
                // first and return a default when detached.
                if (this.Group != null)
                    return this.Group.ExplorerBar;

                return null;
            }
        }

        /// <summary>
        /// Returns the <see cref="UltraExplorerBarGroup"/> object that the item belongs to.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraExplorerBarGroup Group
        {
            get
            {
                // The group comes from the parent collection, so an item that has not been
                // initialized into a collection has no group.
                if (this.ParentCollection != null)
                    return this.ParentCollection.Group;

                return null;
            }
        }

        /// <summary>
        /// Returns the index of this item within the collection that it belongs to.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index
        {
            get
            {
                if (this.ParentCollection != null)
                {
                    // The cached position is trusted only if it is in range and the collection
                    // still holds this item there. Example: cached 3, then the item at 1 is
                    // removed; collection[3] is now another item, so IndexOf rescans, returns 2
                    // and re-caches it. The range check keeps the indexer from being called past
                    // the end after the collection shrinks.
                    if ((this.cachedIndex == -1) ||
                        (this.cachedIndex > this.ParentCollection.Count - 1) ||
                        (this.ParentCollection[this.cachedIndex] != this))
                    {
                        this.cachedIndex = this.ParentCollection.IndexOf(this);
                        return this.cachedIndex;
                    }

                    return this.cachedIndex;
                }

                // A detached item always reports minus one.
                return -1;
            }
        }

        /// <summary>
        /// Determines whether the item object is in view based on the current scroll position of the group.
        /// </summary>
        /// <seealso cref="UltraExplorerBarGroup.ItemScrollPosition"/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInView
        {
            get
            {
                if (this.Group == null ||
                    this.ExplorerBar == null)
                    return false;

                // Looks among the control's descendant elements for an ItemUIElement whose context
                // is this item. When no such element exists, for example because the item is not
                // laid out, the item counts as not in view.
                ItemUIElement item = this.ExplorerBar.UIElement.GetDescendant(typeof(ItemUIElement), this) as ItemUIElement;

                if (item == null)
                    return false;

                // Despite the variable name, the rectangle tested is the control's main element.
                // An item therefore counts as in view when any part of it overlaps that element,
                // even partially.
                UIElement groupAreaElement = this.ExplorerBar.UIElement;

                Rectangle itemRect = item.Rect;

                if (!itemRect.IntersectsWith(groupAreaElement.Rect))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Returns the associated <see cref="UltraExplorerBarItemsCollection"/> object that 
        /// contains this item object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraExplorerBarItemsCollection ParentCollection
        {
            get
            {
                // PrimaryCollection is kept by the base class. An item whose primary collection is
                // of another type reports null here, and therefore also has no group and no
                // control.
                return this.PrimaryCollection as UltraExplorerBarItemsCollection;
            }
        }

        /// <summary>
        /// Provides access to an object that controls the behavior and appearance of the item.
        /// </summary>
        /// <seealso cref="Checked"/>
        [LocalizedDescription("LD_UltraExplorerBarItem_P_Settings")]
        [LocalizedCategory("LC_Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UltraExplorerBarItemSettings Settings
        {
            get
            {
                // Created on first access and immediately hooked to SubObjectPropChangeHandler.
                // Changes made through the settings then reach OnSubObjectPropChanged, which
                // invalidates layout and re-raises them as a Settings change.
                if (this.settings == null)
                {
                    this.settings = new UltraExplorerBarItemSettings(this);
                    this.settings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }
                return this.settings;
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether the <see cref="Settings"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeSettings()
        {
            // An item whose settings were never touched has nothing to persist; otherwise the
            // settings object decides for itself.
            if (this.settings != null)
                return this.settings.ShouldSerialize();

            return false;
        }

        /// <summary>
        /// Resets the item settings back to default values
        /// </summary>
        /// <seealso cref="Settings"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSettings()
        {
            // Only an existing settings object is reset, so resetting never allocates one.
            if (this.settings != null)
                this.settings.Reset();
        }

        /// <summary>
        /// Returns an object which contains read-only values based on the <see cref="Settings"/> in 
        /// addition to values that are influenced by other objects.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraExplorerBarItemSettingsResolved SettingsResolved
        {
            get
            {
                // Unlike Settings, the resolved object is not hooked to any change event; it is
                // created once and reused.
                if (this.settingsResolved == null)
                    this.settingsResolved = new UltraExplorerBarItemSettingsResolved(this);

                return this.settingsResolved;
            }
        }

        /// <summary>
        /// Returns or sets the display text associated with the item. 
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If an item has no <see cref="Text"/> property setting and it has no image, it will still show an icon 
        /// indicating that there is a context-sensitive tooltip. Also, the item must be wide enough to show this 
        /// icon. This means that it will usually be the case that a group will be displayed 
        /// wider than you think it should be, even with a totally empty label or button. This is a by-product of 
        /// the way context-sensitive tooltips are determined--according to whether there is a property setting for 
        /// tooltip.
        /// </para>
        /// </remarks>
        /// <seealso cref="Settings"/>
        /// <seealso cref="ToolTipText"/>
        [LocalizedDescription("LD_UltraExplorerBarItem_P_Text")]
        [LocalizedCategory("LC_Data")]
        [Localizable(true)]
        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.VerifyCanBeModified();

                // Only a different value is stored and announced. Null is accepted and stored as
                // given.
                if (value != this.text)
                {
                    this.text = value;
                    this.NotifyPropChange(PropertyIds.Text);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether the <see cref="Text"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeText()
        {
            // Always true, so Text is persisted even when it equals the default resource string.
            // As a consequence ShouldSerialize always returns true as well.
            return true;
        }

        /// <summary>
        /// Resets the <see cref="Text"/> property to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetText()
        {
            // Uses the setter, so the change is checked by VerifyCanBeModified and raises a Text
            // notification when the value differs.
            this.Text = Infragistics.Shared.SR.GetString("DefaultItemName");
        }

        /// <summary>
        /// Returns or sets the text shown on a tooltip. This will only be shown when the 
        /// <see cref="UltraExplorerBarItemSettingsResolved.ShowInfoIcon"/> object is true and the <see cref="UltraExplorerBarSettingsResolved.ShowToolTips"/> object is set to true.
        /// </summary>
        /// <remarks>
        /// <para class="note">
        /// <b>Note:</b>For an item to have a ToolTip shown for it, there must be a text setting for the <see cref="Text"/> property. For more information, please see <see cref="Text"/>.
        /// </para>
        /// </remarks>
        /// <seealso cref="Text"/>
        /// <seealso cref="Settings"/>
        /// <seealso cref="UltraExplorerBarItemSettingsResolved.ShowInfoIcon"/>
        [LocalizedDescription("LD_UltraExplorerBarItem_P_ToolTipText")]
        [LocalizedCategory("LC_Data")]
        [Localizable(true)]
        public string ToolTipText
        {
            get
            {
                // A null field is reported as an empty string, so ShouldSerializeToolTipText and
                // ToolTipTextResolved can call Length and compare without a null check.
                if (this.toolTipText != null)
                    return this.toolTipText;

                return string.Empty;
            }

            set
            {
                this.VerifyCanBeModified();

                // Compares against the raw field, so assigning an empty string over a null field
                // counts as a change and raises a notification even though the getter returns
                // empty both times.
                if (this.toolTipText != value)
                {
                    this.toolTipText = value;
                    this.NotifyPropChange(PropertyIds.ToolTipText);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether the <see cref="ToolTipText"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeToolTipText()
        {
            // Reads through the getter, so a null field yields length zero and is not persisted.
            return this.ToolTipText.Length > 0;
        }

        /// <summary>
        /// Resets the <see cref="ToolTipText"/> property to its default value (string.Empty)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipText()
        {
            this.ToolTipText = string.Empty;
        }

        /// <summary>
        /// Returns the base object for element based UI classes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ItemUIElementBase UIElement
        {
            get
            {
                // Searches the control's main element when the navigation pane is expanded. While
                // it is collapsed, the search happens inside the flyout container element of the
                // expansion manager instead. The result is null when detached, when either element
                // is missing, or when no element has this item as its context.
                UltraExplorerBar exb = this.ExplorerBar;
                UltraExplorerBarUIElement uiElem = exb == null ? null : exb.UIElement;

                if (uiElem == null)
                    return null;

                UIElement navPaneElem = null;
                if (exb.IsNavigationPaneCollapsed)
                    navPaneElem = exb.NavigationPaneExpansionManager.FlyoutContainerControlElement;
                else
                    navPaneElem = uiElem;

                if (navPaneElem == null)
                    return null;

                // Matches any ItemUIElementBase-derived element whose context is this item, unlike
                // IsInView, which matches only ItemUIElement.
                return navPaneElem.GetDescendant(typeof(ItemUIElementBase), this) as ItemUIElementBase;
            }
        }

        /// <summary>
        /// Returns or sets whether an item is visible. If <b>false</b>, the item will not be rendered.
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBarItem_P_Visible")]
        [LocalizedCategory("LC_Behavior")]
        public bool Visible
        {
            get
            {
                return this.visible;
            }

            set
            {
                this.VerifyCanBeModified();

                // Only a real change is stored and raises the Visible notification.
                if (value != this.visible)
                {
                    this.visible = value;
                    this.NotifyPropChange(PropertyIds.Visible);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether the <see cref="Visible"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeVisible()
        {
            // The default is visible, so only a hidden item persists the value.
            return !this.visible;
        }

        /// <summary>
        /// Resets the <see cref="Visible"/> property to its default value (True)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisible()
        {
            this.Visible = true;
        }

        internal int ActivateableIndex
        {
            get
            {
                // Asks the group's visible items manager to bring activateable item indexes up to
                // date before returning the stored one. The group is read without a null check, so
                // this property must only be read for an item that belongs to a group.
                this.Group.VisibleItemsManager.VerifyActivateableItems();

                return this.activateableIndex;
            }

            set
            {
                this.activateableIndex = value;
            }
        }

        internal int Height
        {
            get
            {
                // A detached item has no height.
                if (this.ExplorerBar == null)
                    return 0;

                // Returns the cache only when it is not dirty and was computed under the control's
                // current ItemHeightVersion. Bumping that version, as OnSubObjectPropChanged does,
                // invalidates every item's cached height at once.
                if (!this.cachedHeightDirty &&
                    this.cachedHeightVersion == this.ExplorerBar.ItemHeightVersion)
                {
                    return this.cachedHeight;
                }

                this.cachedHeightDirty = false;

                // The raw height comes from the resolved settings and is then passed through the
                // control's touch-mode adjustment, so the cached value is the adjusted one.
                this.cachedHeight = this.SettingsResolved.Height;

                this.cachedHeight = this.ExplorerBar.AdjustForTouchMode(this.cachedHeight, false, 0);
                
                // Records the version this value was computed for, so the next read can tell
                // whether it is stale.
                if (this.cachedHeightVersion != this.ExplorerBar.ItemHeightVersion)
                    this.cachedHeightVersion = this.ExplorerBar.ItemHeightVersion;

                

                return this.cachedHeight;
            }
        }

        internal Size ImageSize
        {
            get
            {
                // Large or small is decided by the group. A detached item reports an empty size
                // for either.
                if (this.IsDisplayingLargeImages)
                {
                    return this.ExplorerBar != null ?
                        this.ExplorerBar.ImageSizeLarge : new Size(0, 0);
                }
                else
                {
                    return this.ExplorerBar != null ?
                        this.ExplorerBar.ImageSizeSmall : new Size(0, 0);
                }
            }
        }

        /// <summary>
        /// Large images take padding from the control's item metrics, or zero when detached. Small
        /// images use the lazily cached ImagePaddingSmall.
        /// </summary>
        internal Padding ImagePadding
        {
            get
            {
                if (this.IsDisplayingLargeImages)
                {
                    return this.ExplorerBar != null ?
                        this.ExplorerBar.Metrics.Item.ImagePaddingLarge : new Padding(0, 0, 0, 0);
                }
                else
                    return this.ImagePaddingSmall;
            }
        }


        internal bool IsActivateable
        {
            get
            {
                // A detached item is never activateable. Outside design mode, labels and
                // separators are excluded; in design mode they stay eligible.
                if (this.ExplorerBar == null)
                    return false;

                if (!this.ExplorerBar.IsDesignMode)
                {
                    if (this.SettingsResolved.Style == ItemStyle.Label ||
                        this.SettingsResolved.Style == ItemStyle.Separator)
                        return false;
                }

                // Every style requires the item to be enabled. Explorer-bar styles also require
                // the group to be expanded; the VS2005 toolbox style requires a visible group and
                // a visible item; every other style requires the group to be selected.
                if (this.ExplorerBar.IsExplorerBarStyle)
                {
                    return this.SettingsResolved.Enabled &&
                        this.Group.Expanded;
                }
                else if (this.ExplorerBar.IsVisualStudio2005ToolboxStyle)
                {
                    return this.SettingsResolved.Enabled &&
                        this.Group.GetVisibleResolved(true) && this.Visible;
                }
                else
                    return this.SettingsResolved.Enabled &&
                        this.Group.Selected;
            }
        }

        /// <summary>
        /// Like IsLabelStyle, IsSeparatorStyle and IsStateButtonStyle, this is a direct comparison
        /// against the resolved style.
        /// </summary>
        internal bool IsButtonStyle
        {
            get
            {
                return (this.SettingsResolved.Style == ItemStyle.Button);
            }
        }

        internal bool IsDisplayingLargeImages
        {
            get
            {
                return this.Group != null ? this.Group.IsDisplayingLargeImages : false;
            }
        }

        /// <summary>
        /// A detached item never hot tracks. Edit mode, an item drag operation or design mode also
        /// suppress hot tracking for every item.
        /// </summary>
        internal bool IsHotTracking
        {
            get
            {
                if (this.ExplorerBar == null || this.Group == null)
                    return false;

                if (this.ExplorerBar.IsInEditMode ||
                    this.ExplorerBar.isInDragOperation ||
                    this.ExplorerBar.IsDesignMode)
                    return false;

                // A disabled item, or one whose resolved settings turn HotTracking off, never
                // reports hot tracking.
                if (!this.SettingsResolved.Enabled)
                    return false;

                if (!this.SettingsResolved.HotTracking)
                    return false;

                // Requires the item to have an element on screen, so an item that is not laid out
                // never reports hot tracking even if it is still recorded as the last hot-tracked
                // item.
                ItemUIElementBase item = this.UIElement;

                if (item == null)
                    return false;

                // The final answer depends only on whether the control recorded this item as the
                // last one under the mouse.
                if (this.ExplorerBar.LastHotTrackItem == this)
                    return true;

                return false;
            }
        }

        internal bool IsLabelStyle
        {
            get
            {
                return (this.SettingsResolved.Style == ItemStyle.Label);
            }
        }

        internal bool IsInEditMode
        {
            get
            {
                // True only for the single item the control records as being in edit mode.
                if (this.ExplorerBar == null)
                    return false;

                UltraExplorerBarItem item = this.ExplorerBar.ItemInEditMode;

                if (item != null)
                    return item == this;

                return false;
            }
        }

        internal bool IsSeparatorStyle
        {
            get
            {
                return (this.SettingsResolved.Style == ItemStyle.Separator);
            }
        }

        internal bool IsStateButtonStyle
        {
            get
            {
                return (this.SettingsResolved.Style == ItemStyle.StateButton);
            }
        }

        internal Rectangle VirtualRect
        {
            get
            {
                // Verifies the control's visible groups before returning, so the rectangle
                // reflects current layout. The control is read without a null check, so this must
                // only be read while attached.
                this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();
                return this.virtualRect;
            }

            set
            {
                this.virtualRect = value;
            }
        }

        internal int RowHeight
        {
            get
            {
                // A detached item takes no row height, and neither does an item in a
                // ControlContainer group.
                if (this.ExplorerBar == null || this.Group == null)
                    return 0;

                if (Group.SettingsResolved.Style == GroupStyle.ControlContainer)
                    return 0;

                // When the group shows item text, the row is the item's Height plus the spacing
                // constant. Otherwise the row is the image width plus the left and right image
                // padding plus the same constant; for example, a 32-pixel image with 3-pixel
                // padding on each side gives 38 plus the spacing.
                if (this.Group.IsDisplayingItemText)
                {
                    return this.Height + UltraExplorerBarGroup.VERTICAL_SPACING_BETWEEN_ITEM_ICONS;
                }
                else
                {
                    Size size = this.ImageSize;

                    return size.Width + ImagePadding.Left + ImagePadding.Right +
                        UltraExplorerBarGroup.VERTICAL_SPACING_BETWEEN_ITEM_ICONS;
                }
            }
        }

        internal int VirtualRow
        {
            get
            {
                // Verifies the control's visible groups before returning, so the row reflects
                // current layout. The control is read without a null check.
                this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();

                return this.virtualRow;
            }

            set
            {
                this.virtualRow = value;
            }
        }

        internal int VirtualColumn
        {
            get
            {
                this.ExplorerBar.VisibleGroupsManager.VerifyVisibleGroups();
                return this.virtualColumn;
            }

            set
            {
                this.virtualColumn = value;
            }
        }

        internal int VisibleIndex
        {
            get
            {
                // The group's visible items manager verifies visible items before the stored index
                // is returned. Navigation in the accessible object depends on this index.
                this.Group.VisibleItemsManager.VerifyVisibleItems();

                return this.visibleIndex;
            }

            set
            {
                this.visibleIndex = value;
            }
        }

        internal bool IsDisplayingImagesOnly
        {
            get
            {
                // Labels always show their text. Otherwise only LargeImages and SmallImages groups
                // show images alone; groups that show text beside or below an image do not count.
                if (this.Group == null)
                    return false;

                if (this.SettingsResolved.Style == ItemStyle.Label)
                    return false;

                return this.Group.SettingsResolved.Style == GroupStyle.LargeImages ||
                    this.Group.SettingsResolved.Style == GroupStyle.SmallImages;
            }
        }

        internal bool IsDisplayingImage
        {
            get
            {
                // Separators never show an image. Non-label items in LargeImages, SmallImages or
                // LargeImagesWithTextBelow groups always do.
                if (this.SettingsResolved.Style == ItemStyle.Separator)
                    return false;

                if (this.Group != null && !this.IsLabel)
                {
                    if (this.Group.SettingsResolved.Style == GroupStyle.LargeImages ||
                        this.Group.SettingsResolved.Style == GroupStyle.SmallImages ||
                        this.Group.SettingsResolved.Style == GroupStyle.LargeImagesWithTextBelow)
                        return true;
                }

                // Reserving image space or using the default image counts as showing an image even
                // when no image is set.
                if (this.SettingsResolved.ReserveImageSpace)
                    return true;

                if (this.SettingsResolved.UseDefaultImage)
                    return true;

                // As a last resort, only the Image property is resolved through the full
                // appearance chain. If this runs while the same item is already resolving
                // appearance, the reentrancy guard leaves Image unset and the answer is false.
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.Image;

                this.ResolveAppearance(ref appData, ref requestedProps);

                if (appData.HasPropertyBeenSet(AppearancePropFlags.Image))
                    return true;

                return false;
            }
        }

        internal bool IsHorizontalSeparator
        {
            get
            {
                if (this.SettingsResolved.Style == ItemStyle.Separator)
                    return (this.SettingsResolved.SeparatorStyle == SeparatorStyle.Horizontal);

                return false;
            }
        }

        internal bool IsVerticalSeparator
        {
            get
            {
                if (this.SettingsResolved.Style == ItemStyle.Separator)
                    return (this.SettingsResolved.SeparatorStyle == SeparatorStyle.Vertical);

                return false;
            }
        }

        internal bool IsLabel
        {
            get
            {
                return (this.SettingsResolved.Style == ItemStyle.Label);
            }
        }

        internal bool IsDropHighlightItem
        {
            get
            {
                // Applies only during a drag operation whose drop info allows a drop; then the
                // item is highlighted exactly when it is the drop target.
                if (this.ExplorerBar != null && this.ExplorerBar.isInDragOperation && this.ExplorerBar.ItemDragDropInfo.AllowDrop)
                    return this.ExplorerBar.ItemDragDropInfo.DropItem == this;

                return false;
            }
        }

        internal String ToolTipTextResolved
        {
            get
            {
                // No tooltip is offered while the control is dragging.
                if (this.ExplorerBar != null && this.ExplorerBar.IsDragging)
                {
                    return string.Empty;
                }

                // Turned-off tooltips, a disabled item or an item in edit mode also give an empty
                // tooltip.
                if (!this.SettingsResolved.ShowToolTips ||
                    !this.SettingsResolved.Enabled ||
                    this.IsInEditMode)
                    return string.Empty;

                // An explicit tooltip wins; otherwise the item's text is used. Example:
                // ToolTipText empty and Text "Inbox" gives "Inbox".
                if (this.ToolTipText != null && this.ToolTipText != string.Empty)
                    return this.ToolTipText;

                return this.Text;
            }
        }

        internal UIElementBorderStyle BorderStyleItemArea
        {
            get
            {
                // In Office2003 and Office2007 view styles a label always gets a solid border.
                // This test reads the control without a null check, so it assumes the item is
                // attached.
                if (this.IsLabel)
                    if (this.ExplorerBar.IsViewStyleOffice2003 ||
                        this.ExplorerBar.IsViewStyleOffice2007)
                        return UIElementBorderStyle.Solid;

                // In the VS2005 view style, a hot-tracked item takes the configured hot-track
                // border only when HotTrackStyle is HighlightEntireItem and gets no border
                // otherwise. A checked state button that is not hot tracked gets a solid border.
                if (this.ExplorerBar != null && this.ExplorerBar.IsViewStyleVisualStudio2005)
                {
                    if (this.CheckedResolved || this.IsHotTracking)
                    {
                        if (this.IsHotTracking)
                        {
                            if (this.SettingsResolved.HotTrackStyle !=
                                ItemHotTrackStyle.HighlightEntireItem)
                            {
                                return UIElementBorderStyle.None;
                            }

                            return this.SettingsResolved.HotTrackBorderStyle;
                        }
                        else
                            return UIElementBorderStyle.Solid;
                    }
                }

                // In other view styles a checked state button gets a solid border in XP,
                // Office2003 and Office2007, and an inset border elsewhere.
                if (this.CheckedResolved && this.IsStateButtonStyle)
                {
                    if (this.ExplorerBar.IsViewStyleXP ||
                        this.ExplorerBar.IsViewStyleOffice2003 ||
                        this.ExplorerBar.IsViewStyleOffice2007)
                        return UIElementBorderStyle.Solid;
                    else
                        return UIElementBorderStyle.InsetSoft;
                }

                // Whole-item hot tracking keeps the configured hot-track border even when the item
                // is not currently hot. This applies to every view style that reaches this point.
                if (this.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightEntireItem)
                    return this.SettingsResolved.HotTrackBorderStyle;

                return UIElementBorderStyle.None;
            }
        }

        internal UIElementBorderStyle BorderStyleItemTextArea
        {
            get
            {
                // An item being edited always gets a solid text border.
                if (this.IsInEditMode)
                    return UIElementBorderStyle.Solid;

                // Otherwise only the HighlightText hot-track style gives the text area a border.
                if (this.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightText)
                    return this.SettingsResolved.HotTrackBorderStyle;

                return UIElementBorderStyle.None;
            }
        }

        internal UIElementBorderStyle BorderStyleItemImageArea
        {
            get
            {
                // Only the HighlightImage hot-track style borders the image area.
                if (this.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightImage)
                    return this.SettingsResolved.HotTrackBorderStyle;

                return UIElementBorderStyle.None;
            }
        }

        internal bool CheckedResolved
        {
            get
            {
                // Checked counts only for state buttons, so a Button-style item whose Checked flag
                // is true still resolves as unchecked.
                return this.Checked && this.IsStateButtonStyle;
            }
        }

        internal Padding ImagePaddingSmall
        {
            get
            {
                // Computed once and cached. Images-only display takes precedence over the XP view
                // style, which takes precedence over the default padding. ResetImagePaddingSmall
                // must be called when those inputs change, or the cached value stays in use.
                if (this.imagePaddingSmall == null)
                {
                    if (this.IsDisplayingImagesOnly)
                    {
                        this.imagePaddingSmall = ItemMetrics.ItemSmallImagePaddingFive;
                    }
                    else if (this.ExplorerBar != null && this.ExplorerBar.IsViewStyleXP)
                    {
                        this.imagePaddingSmall = ItemMetrics.ItemSmallImagePaddingThree;
                    }
                    else
                    {
                        this.imagePaddingSmall = ItemMetrics.ItemSmallImagePaddingTwo;
                    }
                }
                return this.imagePaddingSmall;
            }
        }

        internal void ResetImagePaddingSmall()
        {
            this.imagePaddingSmall = null;
        }

        internal bool VisibleResolved
        {
            get
            {
                // A detached item is never visible. In design mode every attached item is treated
                // as visible regardless of its own or its group's Visible setting.
                if (this.ExplorerBar == null || this.Group == null)
                    return false;

                if (this.ExplorerBar.IsDesignMode)
                    return true;

                // Outside design mode a hidden group hides all its items; otherwise the item's own
                // Visible decides.
                if (Group.Visible)
                    return this.Visible;

                return false;
            }
        }

        internal bool TextRequiresMultipleLines
        {
            get
            {
                AppearanceData appData = new AppearanceData();
                // Resolves the font, alignment and image properties that affect text measurement,
                // so the width calculations below use the same appearance the item will be drawn
                // with.
                AppearancePropFlags requestedProps =
                    AppearancePropFlags.FontName |
                    AppearancePropFlags.TextHAlign |
                    AppearancePropFlags.TextVAlign |
                    AppearancePropFlags.ImageHAlign |
                    AppearancePropFlags.ImageVAlign |
                    AppearancePropFlags.Image |
                    AppearancePropFlags.FontBold |
                    AppearancePropFlags.FontItalic |
                    AppearancePropFlags.FontUnderline |
                    AppearancePropFlags.FontStrikeout |
                    AppearancePropFlags.FontSize;
                this.ResolveAppearance(ref appData, ref requestedProps);

                int availableWidth = UltraExplorerBarUtility.GetWidthAvailableForItemText(this, ref appData);
                Size singleLine = UltraExplorerBarUtility.GetSingleLineItemTextSize(this, ref appData);
                int maxWidth = singleLine.Width;

                return maxWidth > availableWidth;
            }
        }

        internal bool IsBeingRepositioned
        {
            get
            {
                return this.isBeingRepositioned;
            }

            set
            {
                this.isBeingRepositioned = value;
            }
        }

        internal bool HasCustomEditor
        {
            get
            {
                EmbeddableEditorBase editor = this.SettingsResolved.Editor;

                // A custom editor is any resolved editor other than the control's default editor.
                // A detached item reports false.
                return this.ExplorerBar != null ? editor != this.ExplorerBar.DefaultEditor : false;
            }
        }


		/// <summary>
		/// Scrolls the items collection so that this item is in view.
		/// </summary>
        public void EnsureItemInView()
        {
            // Defaults to expanding a collapsed group so the item can actually be brought into
            // view.
            this.EnsureItemInView(true);
        }

        /// <summary>
        /// Scrolls the items collection so that this item is in view.
        /// </summary>
        /// <param name="expandGroup">Boolean value indicating if the item's containing group should be expanded if it's not.</param>
        /// <remarks>
        /// <para class="note"><b>Note</b>: In XP, Office2003, and Office2007 styles, if the item is in a collapsed group, and <paramref name="expandGroup"/> is false, nothing will happen.</para>
        /// </remarks>
        public void EnsureItemInView(bool expandGroup)
        {
            // A detached item cannot be scrolled into view, so the call does nothing.
            if (this.ExplorerBar == null || this.Group == null)
                return;

            UltraExplorerBarUIElement exbUIElem = this.ExplorerBar.UIElement;

            // Child elements are verified first so that VirtualRow, VirtualRect and the row
            // heights used below match the current layout.
            if (exbUIElem != null)
                exbUIElem.VerifyChildElements();

            int row;
            // Listbar, toolbox and Outlook navigation pane styles scroll a group's items row by
            // row. All other styles scroll the whole control in pixels.
            if (this.ExplorerBar.IsListbarStyle ||
                this.ExplorerBar.IsToolboxStyle ||
                this.ExplorerBar.IsOutlookNavigationPaneStyle)
            {
                // Already fully visible at the current row position, so nothing moves.
                if (this.IsFullyVisible(this.Group.ItemScrollPosition))
                    return;

                // The group is selected first; the row position is then changed on that group.
                if (!this.Group.Selected)
                    this.Group.Selected = true;

                // When the item lies below the top row, the loop finds the smallest row position
                // at which it is fully visible, which brings it just into view at the bottom.
                // Example: five 20-pixel rows above it in a 50-pixel area places it at position 4.
                // After the change the control's elements are dirtied and re-verified at once.
                if (this.VirtualRow > this.Group.ItemScrollPosition)
                {
                    for (row = 0; row < this.Group.VisibleItemsManager.RowHeights.Count; row++)
                    {
                        if (this.IsFullyVisible(row))
                        {
                            this.Group.ItemScrollPosition = row;

                            this.ExplorerBar.UIElement.DirtyChildElements(false);
                            this.ExplorerBar.UIElement.VerifyChildElements(true);
                            return;
                        }
                    }
                }

                // Reached when the item lies above the current position or no row position fits
                // it, such as a row taller than the item area. The item's own row becomes the top
                // row.
                this.Group.ItemScrollPosition = this.VirtualRow;
            }
            else
            {
                // Pixel-scrolling styles need both the control's element and a laid-out item
                // rectangle; without either there is nothing to scroll to.
                if (this.ExplorerBar.UIElement == null)
                    return;

                if (this.VirtualRect == Rectangle.Empty)
                    return;

                // The group is expanded only when the caller asked for it. The scroll calculation
                // below runs either way.
                if (expandGroup &&
                    this.Group != null && !this.Group.Expanded)
                    this.Group.Expanded = true;

                Rectangle insideBorders = this.ExplorerBar.UIElement.RectInsideBorders;

                GroupAreaUIElement groupAreaElement =
                    this.ExplorerBar.UIElement.GetDescendant(typeof(GroupAreaUIElement)) as GroupAreaUIElement;

                if (groupAreaElement == null)
                    return;

                // The visible band is the group area inside its borders, shifted down by the
                // control's top margin.
                Rectangle groupRectInsideBorders = groupAreaElement.RectInsideBorders;
                groupRectInsideBorders.Offset(0, this.ExplorerBar.MarginsResolved.Top);

                // The group's layout rectangle is shifted into the same coordinates as that band,
                // adding the group area's top and the control's top margin.
                Rectangle groupRect = this.Group.VirtualRect;
                groupRect.Offset(0, groupRectInsideBorders.Top + this.ExplorerBar.MarginsResolved.Top);

                Rectangle itemRect = this.virtualRect;
                // The item's absolute top is the group's shifted top, plus the group header
                // height, plus the top inner margin of the item area.
                int offsetTop = groupRect.Top + this.Group.HeaderHeight +
                    this.Group.SettingsResolved.ItemAreaInnerMargins.Top;
                itemRect.Offset(0, offsetTop);

                // If the item's top, after subtracting the scroll position and the top margin,
                // lies above the band, the control scrolls so the item's top meets the band's top.
                // Example: item top 50, scroll 100, margin 5, band top 10 gives -55, which is
                // above the band, so the new scroll position is 50 - 10 = 40.
                if (itemRect.Top - this.ExplorerBar.ScrollPosition -
                    this.ExplorerBar.MarginsResolved.Top < groupRectInsideBorders.Top)
                {
                    // Scrollbar metrics are reset before each assignment, so the new scroll
                    // position is applied against freshly computed metrics.
                    this.ExplorerBar.ResetScrollbarMetrics();
                    this.ExplorerBar.ScrollPosition = itemRect.Top - groupRectInsideBorders.Top;
                }
                else if (itemRect.Bottom - this.ExplorerBar.ScrollPosition -
                    this.ExplorerBar.MarginsResolved.Top > insideBorders.Bottom)
                {
                    this.ExplorerBar.ResetScrollbarMetrics();
                    this.ExplorerBar.ScrollPosition = itemRect.Bottom - groupRectInsideBorders.Bottom;
                }
            }
        }

        /// <summary>
        /// Returns a copy of the item.
        /// </summary>
        public UltraExplorerBarItem Clone()
        {
            // Builds a new, detached item with the same key. The copy belongs to no collection
            // until it is added to one.
            UltraExplorerBarItem item = new UltraExplorerBarItem(this.Key);

            item.isChecked = this.isChecked;

            if (this.settings != null)
            {
                // The settings are cloned rather than shared, and the clone is hooked to the new
                // item's own change handler. Later changes to either item's settings do not affect
                // the other.
                item.settings = this.settings.Clone();
                item.settings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(item.SubObjectPropChangeHandler);
            }

            // Text, tooltip and visibility are copied field by field, bypassing the setters, so
            // the copy raises no change notifications.
            item.text = this.text;
            item.toolTipText = this.toolTipText;
            item.visible = this.visible;

            item.tagValue = this.tagValue;

            return item;
        }

        /// <summary>
        /// Puts the item into edit mode so that its text can be changed.
        /// </summary>
        public void Rename()
        {
            // Only an attached, activateable item can be renamed, and separators are excluded as
            // well.
            if (this.ExplorerBar == null || !this.IsActivateable)
                return;

            if (this.SettingsResolved.Style == ItemStyle.Separator)
                return;

            // Any edit already in progress on the control is ended before this item starts
            // editing.
            if (this.ExplorerBar.IsInEditMode)
                this.ExplorerBar.ExitEditMode();

            // In toolbox style, a group showing images only has no text to edit. Its style is
            // switched to the matching with-text variant and the control is updated before editing
            // starts. This change is made on the group's Settings and stays in place afterwards.
            if (this.ExplorerBar.IsToolboxStyle)
            {
                if (this.SettingsResolved.Style != ItemStyle.Label)
                {
                    if (this.Group.SettingsResolved.Style == GroupStyle.LargeImages || this.Group.SettingsResolved.Style == GroupStyle.SmallImages)
                    {
                        GroupStyle newStyle = this.Group.SettingsResolved.Style;
                        if (newStyle == GroupStyle.LargeImages)
                            this.Group.Settings.Style = GroupStyle.LargeImagesWithText;
                        else if (newStyle == GroupStyle.SmallImages)
                            this.Group.Settings.Style = GroupStyle.SmallImagesWithText;

                        this.ExplorerBar.Update();
                    }
                }
            }

            // The editor is fetched before scrolling, then the item is brought into view so that
            // its element exists for the editor.
            EmbeddableEditorBase editor = this.SettingsResolved.Editor;
            this.EnsureItemInView();

            if (this.UIElement == null)
                return;

            // The editor enters edit mode on the embeddable element inside the item's element.
            // Without one, renaming stops before the item is made active.
            EmbeddableUIElementBase elem =
                this.UIElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

            if (elem == null)
                return;

            // The item is made active and the control is hooked to the editor's events before
            // editing starts.
            this.ExplorerBar.ActiveItem = this;

            this.ExplorerBar.HookIntoEditorEvents(editor);

            editor.EnterEditMode(elem);

            // The item's element is dirtied and verified again so its child elements reflect the
            // edit state right away.
            if (this.UIElement != null)
            {
                this.UIElement.DirtyChildElements(false);
                this.UIElement.VerifyChildElements(true);
            }
        }

        /// <summary>
        /// Moves the item to the specified group.
        /// </summary>
        /// <param name="group">The group to which to move the item</param>
        public void Reposition(UltraExplorerBarGroup group)
        {
            // Moving requires the item to be in a group and a target group. The item is appended
            // at the end of the target, even when the target is its current group.
            if (this.Group == null || group == null)
                return;

            try
            {
                // The flag is set around the remove and add and cleared in finally, so it is reset
                // even if either collection call throws.
                this.IsBeingRepositioned = true;
                this.Group.Items.Remove(this);
                group.Items.Add(this);
            }
            finally
            {
                this.IsBeingRepositioned = false;
            }
        }

        /// <summary>
        /// Moves the item to the specified position in another group.
        /// </summary>
        /// <param name="targetItem">The item relative to which the item will be moved</param>
        /// <param name="relativePosition">Specifies where to move the item relative to the <paramref name="targetItem"/></param>
        /// <example>
        /// <code>
        /// exbPage.ExplorerBarOutlook.Groups[0].Items[99].Reposition(
        ///		ExplorerBarOutlook.Groups[2].Items[0],
        ///		ItemPosition.First);
        /// </code>
        /// </example>
        public void Reposition(UltraExplorerBarItem targetItem, ItemPosition relativePosition)
        {
            // The flag is raised before any return, so the finally clears it on every path.
            try
            {
                this.IsBeingRepositioned = true;
                UltraExplorerBarGroup newGroup = targetItem.Group;

                // A target item that is not in a group aborts the move before this item is removed
                // from its current group.
                if (newGroup == null)
                    return;

                // The item is removed before the target's index is read, so the index reflects the
                // collection without this item. Example: A,B,C,D with A moved Next to C; after
                // removal C is at 1, so A is inserted at 2, giving B,C,A,D.
                if (this.Group != null)
                    this.Group.Items.Remove(this);

                if (relativePosition == ItemPosition.First ||
                    relativePosition == ItemPosition.Last)
                {
                    // First and Last ignore the target's position and only use its group.
                    if (relativePosition == ItemPosition.First)
                        newGroup.Items.Insert(0, this);
                    else
                        newGroup.Items.Add(this);

                    return;
                }

                int targetIndex = targetItem.Index;

                if (relativePosition == ItemPosition.Next)
                {
                    // Next after the last item appends; otherwise the item is inserted just after
                    // the target.
                    if (targetIndex == newGroup.Items.Count - 1)
                        newGroup.Items.Add(this);
                    else
                        newGroup.Items.Insert(targetIndex + 1, this);
                }
                else if (relativePosition == ItemPosition.Previous)
                    newGroup.Items.Insert(targetIndex, this);
            }
            finally
            {
                this.IsBeingRepositioned = false;
            }
        }

        /// <summary>
        /// Returns the resolved appearance based on specified states.
        /// </summary>
        /// <param name="appearance">
        /// An <b>AppearanceData</b> object which data will be resolved.
        /// </param>
        /// <param name="requestedProps">
        /// The set of constants represening the group of properties to resolve.
        /// </param>
        /// <param name="isEditing">
        /// Boolean value indicating whether in the editing state.
        /// </param>
        /// <param name="isHotTracking">
        /// Boolean value indicating whether in the hotTracking state.
        /// </param>
        /// <param name="isActive">
        /// Boolean value indicating whether in the active state.
        /// </param>
        /// <param name="isChecked">
        /// Boolean value indicating whether in the checked state.
        /// </param>
        /// <param name="largeImages">
        /// Boolean value indicating whether item is displaying large images.
        /// </param>
        public void ResolveAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            bool isEditing,
            bool isHotTracking,
            bool isActive,
            bool isChecked,
            bool largeImages)
        {
            // Every caller-supplied state is used as given, including largeImages, so a caller can
            // resolve the large or small appearance set regardless of how the group displays
            // images.
            this.ResolveAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, isChecked, largeImages);
        }

        /// <summary>
        /// Returns the resolved appearance based on specified states.
        /// </summary>
        /// <param name="appearance">
        /// An <b>AppearanceData</b> object which data will be resolved.
        /// </param>
        /// <param name="requestedProps">
        /// The set of constants represening the group of properties to resolve.
        /// </param>
        /// <param name="isEditing">
        /// Boolean value indicating whether in the editing state.
        /// </param>
        /// <param name="isHotTracking">
        /// Boolean value indicating whether in the hotTracking state.
        /// </param>
        /// <param name="isActive">
        /// Boolean value indicating whether in the active state.
        /// </param>
        /// <param name="isChecked">
        /// Boolean value indicating whether in the checked state.
        /// </param>
        public void ResolveAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            bool isEditing,
            bool isHotTracking,
            bool isActive,
            bool isChecked)
        {
            // Fills in large-image display from the group. The overloads below fill progressively
            // more of the remaining states from the item's current ones.
            this.ResolveAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, isChecked, this.IsDisplayingLargeImages);
        }

        /// <summary>
        /// Returns the resolved appearance based on specified states.
        /// </summary>
        /// <param name="appearance">
        /// An <b>AppearanceData</b> object which data will be resolved.
        /// </param>
        /// <param name="requestedProps">
        /// The set of constants represening the group of properties to resolve.
        /// </param>
        /// <param name="isEditing">
        /// Boolean value indicating whether in the editing state.
        /// </param>
        /// <param name="isHotTracking">
        /// Boolean value indicating whether in the hotTracking state.
        /// </param>
        /// <param name="isActive">
        /// Boolean value indicating whether in the active state.
        /// </param>
        public void ResolveAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            bool isEditing,
            bool isHotTracking,
            bool isActive)
        {
            // The checked state comes from CheckedResolved, so only a checked state button
            // resolves its checked appearance.
            this.ResolveAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, this.CheckedResolved, this.IsDisplayingLargeImages);
        }

        /// <summary>
        /// Returns the resolved appearance based on specified states.
        /// </summary>
        /// <param name="appearance">
        /// An <b>AppearanceData</b> object which data will be resolved.
        /// </param>
        /// <param name="requestedProps">
        /// The set of constants represening the group of properties to resolve.
        /// </param>
        /// <param name="isEditing">
        /// Boolean value indicating whether in the editing state.
        /// </param>
        /// <param name="isHotTracking">
        /// Boolean value indicating whether in the hotTracking state.
        /// </param>
        public void ResolveAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            bool isEditing,
            bool isHotTracking)
        {
            // The active state comes from whether the control's ActiveItem is this item.
            this.ResolveAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, this.Active, this.CheckedResolved, this.IsDisplayingLargeImages);
        }

        /// <summary>
        /// Returns the resolved appearance based on specified states.
        /// </summary>
        /// <param name="appearance">
        /// An <b>AppearanceData</b> object which data will be resolved.
        /// </param>
        /// <param name="requestedProps">
        /// The set of constants represening the group of properties to resolve.
        /// </param>
        /// <param name="isEditing">
        /// Boolean value indicating whether in the editing state.
        /// </param>
        public void ResolveAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            bool isEditing)
        {
            // Hot tracking comes from IsHotTracking, with its suppression during editing, dragging
            // and design mode.
            this.ResolveAppearanceHelper(ref appearance, ref requestedProps, isEditing, this.IsHotTracking, this.Active, this.CheckedResolved, this.IsDisplayingLargeImages);
        }

        /// <summary>
        /// Returns the resolved appearance based on specified states.
        /// </summary>
        /// <param name="appearance">
        /// An <b>AppearanceData</b> object which data will be resolved.
        /// </param>
        /// <param name="requestedProps">
        /// The set of constants represening the group of properties to resolve.
        /// </param>
        public void ResolveAppearance(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            // Resolves using every current state of the item, which is what IsDisplayingImage and
            // TextRequiresMultipleLines rely on.
            this.ResolveAppearanceHelper(ref appearance, ref requestedProps, this.IsInEditMode, this.IsHotTracking, this.Active, this.CheckedResolved, this.IsDisplayingLargeImages);
        }

        /// <summary>
        /// Reads the control and group without null checks, so it must only be called for an
        /// attached item.
        /// </summary>
        internal int GetWidth(int defaultWidth)
        {
            UltraExplorerBar exb = this.ExplorerBar;
            int retWidth;
            Size size;
            // The same metrics padding is used for both image sizes.
            Padding imagePadding = exb.Metrics.Item.GetImagePadding(this);

            switch (this.Group.SettingsResolved.Style)
            {
                case GroupStyle.SmallImages:
                    // In images-only groups, horizontal separators and labels span the default
                    // width, while other items are as wide as one image plus its horizontal
                    // padding. Example: a 16-pixel small image with 2 pixels each side gives 20
                    // before the touch adjustment.
                    if (this.IsHorizontalSeparator || this.IsLabel)
                        retWidth = defaultWidth;
                    else
                    {
                        size = exb.ImageSizeSmall;
                        retWidth = size.Width + imagePadding.Left + imagePadding.Right;
                    }
                    break;

                case GroupStyle.SmallImagesWithText:
                case GroupStyle.SmallImagesWithTextOnRight:
                    {
                        // Styles that show text keep the caller's default width.
                        retWidth = defaultWidth;
                        break;
                    }

                case GroupStyle.LargeImages:
                    if (this.IsHorizontalSeparator || this.IsLabel)
                        retWidth = defaultWidth;
                    else
                    {
                        size = exb.ImageSizeLarge;
                        retWidth = size.Width + imagePadding.Left + imagePadding.Right;
                    }
                    break;
                case GroupStyle.LargeImagesWithText:
                case GroupStyle.LargeImagesWithTextBelow:
                    {
                        retWidth = defaultWidth;
                        break;
                    }

                default:
                    retWidth = defaultWidth;
                    break;
            }

            // Every branch passes through the control's touch-mode adjustment, so the returned
            // width is already adjusted.
            retWidth = exb.AdjustForTouchMode(retWidth);

            return retWidth;
        }

        internal void Initialize(UltraExplorerBarItemsCollection items)
        {
            // Once the primary collection is set, Group and ExplorerBar resolve through it and the
            // item counts as attached.
            this.PrimaryCollection = items;

            if (this.settings != null)
            {
                // Existing settings, such as ones restored from a stream, are re-initialized with
                // this item as owner and hooked to the change handler. Items without settings
                // still create them lazily later.
                this.settings.Initialize(this);
                this.settings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
            }
        }

        internal void InternalSetSettings(UltraExplorerBarItemSettings settings)
        {
            // Stores a clone, so later changes to the argument do not affect this item. No change
            // handler is attached here.
            this.settings = settings.Clone();
        }

        internal void Reset()
        {
            // Each value is reset through its public reset method, so setter checks and change
            // notifications run as usual. Key and tag use the base class's reset methods.
            this.ResetChecked();
            this.ResetKey();
            this.ResetNotificationBadgeText();
            this.ResetSettings();
            this.ResetTag();
            this.ResetText();
            this.ResetToolTipText();
            this.ResetVisible();
        }

        internal bool ShouldSerialize()
        {
            // Because ShouldSerializeText always returns true, this expression is always true.
            return
                this.ShouldSerializeChecked() ||
                this.ShouldSerializeKey() ||
                this.ShouldSerializeNotificationBadgeText() ||
                this.ShouldSerializeSettings() ||
                this.ShouldSerializeTag() ||
                this.ShouldSerializeText() ||
                this.ShouldSerializeToolTipText() ||
                this.ShouldSerializeVisible();
        }

        /// <summary>
        /// Resolves appearance from most specific to most general: edit, hot track, active,
        /// checked, the item's own settings, the group's item settings, the control's item
        /// settings, then view-style defaults. Each later phase runs only while some requested flag
        /// remains, and a property set by an earlier phase is not overwritten. Example: an active
        /// appearance with red ForeColor and an item appearance with blue ForeColor and white
        /// BackColor give red text on white for an active item.
        /// </summary>
        internal void ResolveAppearanceHelper(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            bool isEditing,
            bool isHotTracking,
            bool isActive,
            bool isChecked,
            bool largeImages)
        {
            // Returns immediately while this item is already resolving appearance, leaving the
            // caller's data and flags untouched.
            if (this.isInResolveAppearanceHelper)
                return;

            try
            {
                this.isInResolveAppearanceHelper = true;

                // Items in LargeImagesWithTextBelow groups always get a top image and bottom text.
                // The flags are removed at once, so no appearance at any level can override this
                // layout.
                if (this.Group != null && this.Group.SettingsResolved.Style == GroupStyle.LargeImagesWithTextBelow)
                {
                    if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0)
                    {
                        requestedProps &= ~AppearancePropFlags.ImageVAlign;
                        appearance.ImageVAlign = VAlign.Top;
                    }

                    if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
                    {
                        requestedProps &= ~AppearancePropFlags.TextVAlign;
                        appearance.TextVAlign = VAlign.Bottom;
                    }
                }

                // The application styling's resolution order decides whether style settings are
                // merged before or after the control's own appearances, and whether control
                // appearances are consulted at all.
                Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this.ExplorerBar);
                if (0 != requestedProps)
                {
                    if (isEditing)
                    {
                        // Every control-level phase passes this.Settings, which the getter creates
                        // if needed, so the phase always has a settings object to read.
                        this.ResolveAppearancePhase(
                            ItemAppearanceResolutionPhase.Edit,
                            ref appearance,
                            ref requestedProps,
                            this.Settings,
                            isEditing,
                            isHotTracking,
                            isActive,
                            isChecked,
                            largeImages,
                            resolutionOrder);
                    }
                }

                if (0 != requestedProps)
                {
                    if (isHotTracking)
                    {
                        this.ResolveAppearancePhase(
                            ItemAppearanceResolutionPhase.HotTrack,
                            ref appearance,
                            ref requestedProps,
                            this.Settings,
                            isEditing,
                            isHotTracking,
                            isActive,
                            isChecked,
                            largeImages,
                            resolutionOrder);
                    }
                }

                if (0 != requestedProps)
                {
                    if (isActive)
                    {
                        this.ResolveAppearancePhase(
                            ItemAppearanceResolutionPhase.Active,
                            ref appearance,
                            ref requestedProps,
                            this.Settings,
                            isEditing,
                            isHotTracking,
                            isActive,
                            isChecked,
                            largeImages,
                            resolutionOrder);
                    }
                }

                if (0 != requestedProps)
                {
                    if (isChecked)
                    {
                        this.ResolveAppearancePhase(
                            ItemAppearanceResolutionPhase.Checked,
                            ref appearance,
                            ref requestedProps,
                            this.Settings,
                            isEditing,
                            isHotTracking,
                            isActive,
                            isChecked,
                            largeImages,
                            resolutionOrder);
                    }
                }

                // The item's base appearance runs regardless of state, after every state-specific
                // appearance of the item itself.
                if (0 != requestedProps)
                {
                    this.ResolveAppearancePhase(
                        ItemAppearanceResolutionPhase.Item,
                        ref appearance,
                        ref requestedProps,
                        this.Settings,
                        isEditing,
                        isHotTracking,
                        isActive,
                        isChecked,
                        largeImages,
                        resolutionOrder);
                }

                if (0 != requestedProps)
                {
                    if (this.Group != null)
                    {
                        // The group level receives the group's item settings; the phase itself
                        // re-checks each state against those settings.
                        this.ResolveAppearancePhase(
                            ItemAppearanceResolutionPhase.Group,
                            ref appearance,
                            ref requestedProps,
                            this.Group.ItemSettings,
                            isEditing,
                            isHotTracking,
                            isActive,
                            isChecked,
                            largeImages,
                            resolutionOrder);
                    }
                }

                if (0 != requestedProps)
                {
                    if (this.ExplorerBar != null)
                    {
                        // The control level receives the control's item settings, the last source
                        // of explicitly set values before the built-in defaults.
                        this.ResolveAppearancePhase(
                            ItemAppearanceResolutionPhase.Control,
                            ref appearance,
                            ref requestedProps,
                            this.ExplorerBar.ItemSettings,
                            isEditing,
                            isHotTracking,
                            isActive,
                            isChecked,
                            largeImages,
                            resolutionOrder);
                    }
                }

                if (0 != requestedProps)
                {
                    // The Final phase passes no settings, because it only applies built-in
                    // defaults for whatever is still requested.
                    this.ResolveAppearancePhase(
                        ItemAppearanceResolutionPhase.Final,
                        ref appearance,
                        ref requestedProps,
                        null,
                        isEditing,
                        isHotTracking,
                        isActive,
                        isChecked,
                        largeImages,
                        resolutionOrder);
                }
            }
            finally
            {
                // The guard is cleared in finally, so an exception during resolution does not
                // block later resolution for this item.
                this.isInResolveAppearanceHelper = false;
            }
        }

        internal void ResolveAppearanceHelper(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            bool isEditing,
            bool isHotTracking,
            bool isActive,
            bool isChecked,
            bool largeImages,
            bool resolveBackgroundAndBorderAsHotTracking)
        {
            // When the item is not hot tracking, or the caller wants background and border
            // resolved as hot tracked too, this is a single ordinary resolution.
            if (!isHotTracking || resolveBackgroundAndBorderAsHotTracking)
            {
                this.ResolveAppearanceHelper(ref appearance, ref requestedProps, isEditing, isHotTracking, isActive, isChecked, largeImages);
                return;
            }

            // Background and border properties are resolved as if the item were not hot tracking.
            AppearancePropFlags flatBackPropIDs = AppearancePropFlags.BackColor
                | AppearancePropFlags.BorderColor
                | AppearancePropFlags.BackColorAlpha
                | AppearancePropFlags.BorderAlpha
                | AppearancePropFlags.BackColorDisabled
                | AppearancePropFlags.BackColor2
                | AppearancePropFlags.BackColorDisabled2
                | AppearancePropFlags.BackGradientStyle
                | AppearancePropFlags.BackHatchStyle;

            // Only the background and border flags the caller actually requested are split off.
            AppearancePropFlags currentFlags = flatBackPropIDs & requestedProps;

            // The first pass resolves those flags with hot tracking off.
            this.ResolveAppearanceHelper(ref appearance, ref currentFlags, isEditing, false, isActive, isChecked, largeImages);

            // Remove flags resolved for non-hot tracking.
            requestedProps &= ~currentFlags;

            // The second pass resolves everything else with hot tracking on. Example: a request
            // for ForeColor and BackColor on a hot item gives BackColor from the normal state and
            // ForeColor from the hot-track state.
            this.ResolveAppearanceHelper(ref appearance, ref requestedProps, isEditing, true, isActive, isChecked, largeImages);
        }

        internal void ResolveAppearancePhase(ItemAppearanceResolutionPhase phase,
            ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps,
            UltraExplorerBarItemSettings settings,
            bool isEditing, bool isHotTracking, bool isActive, bool isChecked, bool largeImages,
            Infragistics.Win.AppStyling.ResolutionOrderInfo roi)
        {
            // Starts as the inverse of largeImages and becomes true when a small-image fallback
            // pass runs. The Final phase applies its defaults only when it is true.
            bool hasLargeImages = !largeImages;

            UltraExplorerBarItemAppearances appearances = null;

            if (settings != null)
            {
                // Picks the large or small appearance set from the given settings. It stays null
                // when no settings are passed, as in the Final phase.
                appearances = largeImages ? settings.AppearancesLarge : settings.AppearancesSmall;
            }

            // True for the edit, hot-track, active, checked and item phases. Only these phases
            // merge application style settings before and after the control's own appearances.
            bool ignoreDisabledAppearance = phase == ItemAppearanceResolutionPhase.Active
                || phase == ItemAppearanceResolutionPhase.HotTrack
                || phase == ItemAppearanceResolutionPhase.Edit
                || phase == ItemAppearanceResolutionPhase.Checked
                || phase == ItemAppearanceResolutionPhase.Item;

            // Maps each of those phases to its styling role state; the item phase, and any other
            // phase, uses Normal.
            Infragistics.Win.AppStyling.RoleState roleState = phase == ItemAppearanceResolutionPhase.Active ? Infragistics.Win.AppStyling.RoleState.Selected :
                phase == ItemAppearanceResolutionPhase.HotTrack ? Infragistics.Win.AppStyling.RoleState.HotTracked :
                phase == ItemAppearanceResolutionPhase.Edit ? Infragistics.Win.AppStyling.RoleState.EditMode :
                phase == ItemAppearanceResolutionPhase.Checked ? RoleState.Checked :
                phase == ItemAppearanceResolutionPhase.Item ? Infragistics.Win.AppStyling.RoleState.Normal : Infragistics.Win.AppStyling.RoleState.Normal;

            // When styles take precedence, the style's role-state appearance is merged first, so
            // control appearances fill only what the style left unset.
            if (roi.UseStyleBefore && ignoreDisabledAppearance)
                StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar,
                    ref appearance, ref requestedProps, StyleUtils.Role.Item, roleState);

            switch (phase)
            {
                case ItemAppearanceResolutionPhase.Edit:
                    {
                        if (roi.UseControlInfo)
                        {
                            // Each state phase merges its state's appearance only when that state
                            // is active and the appearance object exists.
                            if (isEditing && appearances.HasEditAppearance && 0 != requestedProps)
                            {
                                appearances.EditAppearance.MergeData(ref appearance, ref requestedProps);
                            }
                        }
                        break;
                    }

                case ItemAppearanceResolutionPhase.HotTrack:
                    {
                        if (roi.UseControlInfo)
                        {
                            if (isHotTracking && appearances.HasHotTrackAppearance && 0 != requestedProps)
                            {
                                appearances.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                            }
                        }
                        break;
                    }

                case ItemAppearanceResolutionPhase.Active:
                    {
                        if (roi.UseControlInfo)
                        {
                            if (isActive && appearances.HasActiveAppearance && 0 != requestedProps)
                            {
                                appearances.ActiveAppearance.MergeData(ref appearance, ref requestedProps);
                            }
                        }
                        break;
                    }

                case ItemAppearanceResolutionPhase.Checked:
                    {
                        if (roi.UseControlInfo)
                        {
                            if (isChecked && appearances.HasCheckedAppearance && 0 != requestedProps)
                            {
                                appearances.CheckedAppearance.MergeData(ref appearance, ref requestedProps);
                            }
                        }
                        break;
                    }

                case ItemAppearanceResolutionPhase.Item:
                    {
                        // The item's base appearance is merged whenever control information is
                        // used, independent of any state.
                        if (roi.UseControlInfo && 0 != requestedProps && appearances.HasAppearance)
                        {
                            appearances.Appearance.MergeData(ref appearance, ref requestedProps);
                        }
                        break;
                    }

                case ItemAppearanceResolutionPhase.Group:
                case ItemAppearanceResolutionPhase.Control:
                    {
                        if (roi.UseControlInfo)
                        {
                            // Group and control levels check every state in turn at their own
                            // level, followed by the base appearance, instead of being spread
                            // across separate phases.
                            UltraExplorerBarItemSettings itemSettings = phase == ItemAppearanceResolutionPhase.Group ? this.Group.ItemSettings : this.ExplorerBar.ItemSettings;

                            if (settings != null)
                            {
                                appearances = largeImages ? settings.AppearancesLarge : settings.AppearancesSmall;
                            }

                            if (isEditing)
                            {
                                if (appearances.HasEditAppearance && 0 != requestedProps)
                                {
                                    appearances.EditAppearance.MergeData(ref appearance, ref requestedProps);
                                }

                                // After each state, when large images are displayed and flags
                                // remain, the same phase is run again for small images. A large
                                // appearance therefore falls back to its small counterpart at the
                                // same level before the next state is checked.
                                if (largeImages && 0 != requestedProps)
                                {
                                    hasLargeImages = true;
                                    this.ResolveAppearancePhase(phase, ref appearance, ref requestedProps, itemSettings, isEditing, isHotTracking, isActive, isChecked, false, roi);
                                }
                            }

                            if (isHotTracking)
                            {
                                if (appearances.HasHotTrackAppearance && 0 != requestedProps)
                                {
                                    appearances.HotTrackAppearance.MergeData(ref appearance, ref requestedProps);
                                }

                                if (largeImages && 0 != requestedProps)
                                {
                                    hasLargeImages = true;
                                    this.ResolveAppearancePhase(phase, ref appearance, ref requestedProps, itemSettings, isEditing, isHotTracking, isActive, isChecked, false, roi);
                                }
                            }

                            if (isActive)
                            {
                                if (appearances.HasActiveAppearance && 0 != requestedProps)
                                {
                                    appearances.ActiveAppearance.MergeData(ref appearance, ref requestedProps);
                                }

                                if (largeImages && 0 != requestedProps)
                                {
                                    hasLargeImages = true;
                                    this.ResolveAppearancePhase(phase, ref appearance, ref requestedProps, itemSettings, isEditing, isHotTracking, isActive, isChecked, false, roi);
                                }
                            }

                            if (isChecked)
                            {
                                if (appearances.HasCheckedAppearance && 0 != requestedProps)
                                {
                                    appearances.CheckedAppearance.MergeData(ref appearance, ref requestedProps);
                                }

                                if (largeImages && 0 != requestedProps)
                                {
                                    hasLargeImages = true;
                                    this.ResolveAppearancePhase(phase, ref appearance, ref requestedProps, itemSettings, isEditing, isHotTracking, isActive, isChecked, false, roi);
                                }
                            }

                            if (appearances.HasAppearance && 0 != requestedProps)
                            {
                                appearances.Appearance.MergeData(ref appearance, ref requestedProps);
                            }

                            if (largeImages && 0 != requestedProps)
                            {
                                hasLargeImages = true;
                                this.ResolveAppearancePhase(phase, ref appearance, ref requestedProps, itemSettings, isEditing, isHotTracking, isActive, isChecked, false, roi);
                            }

                            // The control level also takes the image and image background settings
                            // from the control's own Appearance; no other properties come from
                            // there.
                            if (phase == ItemAppearanceResolutionPhase.Control && this.ExplorerBar != null)
                            {
                                UltraExplorerBarUtility.MergeAppearance(
                                    this.ExplorerBar.Appearance,
                                    ref appearance,
                                    ref requestedProps,
                                    AppearancePropFlags.Image | AppearancePropFlags.ImageBackground | AppearancePropFlags.ImageBackgroundDisabled);
                            }
                        }
                        break;
                    }

                case ItemAppearanceResolutionPhase.Final:
                    {
                        // With large images, the first Final pass skips these defaults. The
                        // small-image fallback further down runs Final again with this set, so the
                        // defaults are applied once. When control information is not used, that
                        // fallback does not run and a large-image Final pass applies none of these
                        // defaults.
                        if (hasLargeImages)
                        {
                            // When styles come after control appearances, the style's Normal role
                            // is merged before any built-in default.
                            if (roi.UseStyleAfter)
                                StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar,
                                    ref appearance, ref requestedProps, StyleUtils.Role.Item, Infragistics.Win.AppStyling.RoleState.Normal);

                            // An item being edited gets a window background, control-text
                            // foreground, an I-beam cursor when enabled and no underline, unless
                            // an earlier phase set them.
                            if (isEditing)
                            {
                                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                    AppearancePropFlags.BackColor, SystemColors.Window);

                                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                    AppearancePropFlags.ForeColor, SystemColors.ControlText);

                                if ((requestedProps & AppearancePropFlags.Cursor) != 0 &&
                                    !appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor))
                                {
                                    if (this.SettingsResolved.Enabled)
                                        appearance.Cursor = Cursors.IBeam;
                                    else
                                        appearance.Cursor = Cursors.Default;

                                    requestedProps &= ~AppearancePropFlags.Cursor;
                                }

                                if ((requestedProps & AppearancePropFlags.FontUnderline) != 0 &&
                                    !appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
                                {
                                    appearance.FontData.Underline = DefaultableBoolean.False;
                                    requestedProps &= ~AppearancePropFlags.FontUnderline;
                                }
                            }

                            if (isHotTracking)
                            {
                                if (this.ExplorerBar != null)
                                {
                                    // XP hot tracking uses the pressed color when the item is
                                    // checked or the left button is down, otherwise the mouse-over
                                    // color, with an opaque background. Separators and labels are
                                    // excluded.
                                    if (this.ExplorerBar.IsViewStyleXP && !this.IsSeparatorStyle && !this.IsLabelStyle)
                                    {
                                        bool isMouseDown = this.ExplorerBar.IsLeftMouseButtonDown;
                                        Color backColor =
                                            (isChecked || isMouseDown) ?
                                            Infragistics.Shared.XPItemColor.HighlightMouseDown :
                                            Infragistics.Shared.XPItemColor.HighlightMouseOver;

                                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                            AppearancePropFlags.BackColor, backColor);

                                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                            AppearancePropFlags.BorderColor, Infragistics.Shared.XPItemColor.HighlightBorder);

                                        UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps,
                                            AppearancePropFlags.BackColorAlpha, Alpha.Opaque);
                                    }

                                    // Office2003 hot tracking draws a vertical gradient highlight
                                    // for items that show an image, and underlines text-only items
                                    // instead. Both cases use a hand cursor.
                                    if (this.ExplorerBar.IsViewStyleOffice2003 && !this.IsSeparatorStyle && !this.IsLabelStyle)
                                    {
                                        if (this.IsDisplayingImage)
                                        {
                                            bool isMouseDown = this.ExplorerBar.IsLeftMouseButtonDown;
                                            // For a checked or pressed item, the dark and light
                                            // gradient colors swap ends, reversing the gradient.
                                            Color backColorLight =
                                                (isChecked || isMouseDown) ?
                                                Office2003Colors.HighlightPressedGradientDark :
                                                Office2003Colors.HighlightNotPressedGradientLight;

                                            Color backColorDark =
                                                (isChecked || isMouseDown) ?
                                                Office2003Colors.HighlightPressedGradientLight :
                                                Office2003Colors.HighlightNotPressedGradientDark;

                                            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BackColor, backColorLight);

                                            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BackColor2, backColorDark);

                                            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BorderColor, Office2003Colors.PopupMenuBorder);

                                            UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BackColorAlpha, Alpha.Opaque);

                                            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                                                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                                            {
                                                appearance.BackGradientStyle = GradientStyle.Vertical;

                                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                            }
                                        }
                                        else
                                        {
                                            if ((requestedProps & AppearancePropFlags.FontUnderline) != 0 &&
                                                !appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
                                            {
                                                appearance.FontData.Underline = DefaultableBoolean.True;
                                                requestedProps &= ~AppearancePropFlags.FontUnderline;
                                            }
                                        }

                                        if ((requestedProps & AppearancePropFlags.Cursor) != 0 &&
                                            !appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor))
                                        {
                                            appearance.Cursor = Cursors.Hand;

                                            requestedProps &= ~AppearancePropFlags.Cursor;
                                        }
                                    }

                                    // VS2005 hot tracking uses a solid back color, which changes
                                    // for checked or pressed items, and the toolbox border color.
                                    if (this.ExplorerBar.IsViewStyleVisualStudio2005 && !this.IsSeparatorStyle && !this.IsLabelStyle)
                                    {
                                        bool isMouseDown = this.ExplorerBar.IsLeftMouseButtonDown;
                                        Color backColor =
                                            (isChecked || isMouseDown) ?
                                            VisualStudio2005ColorTable.Colors.ToolboxItemHotTrackingAndCheckedBackColor :
                                            VisualStudio2005ColorTable.Colors.ToolboxItemHotTrackingBackColor;

                                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                            AppearancePropFlags.BackColor, backColor);

                                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                            AppearancePropFlags.BorderColor, VisualStudio2005ColorTable.Colors.ToolboxItemBorderColor);

                                        UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps,
                                            AppearancePropFlags.BackColorAlpha, Alpha.Opaque);
                                    }

                                    // Office2007 mirrors the Office2003 rules but uses its own
                                    // color table and the GlassTop37 gradient for items with
                                    // images.
                                    if (this.ExplorerBar.IsViewStyleOffice2007 && !this.IsSeparatorStyle && !this.IsLabelStyle)
                                    {
                                        if (this.IsDisplayingImage)
                                        {
                                            bool isMouseDown = this.ExplorerBar.IsLeftMouseButtonDown;
                                            Color backColorLight =
                                                (isChecked || isMouseDown) ?
                                                Office2007ColorTable.Colors.HighlightPressedGradientDark :
                                                Office2007ColorTable.Colors.HighlightPressedGradientLight;

                                            Color backColorDark =
                                                (isChecked || isMouseDown) ?
                                                Office2007ColorTable.Colors.HighlightPressedGradientLight :
                                                Office2007ColorTable.Colors.HighlightPressedGradientDark;

                                            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BackColor, backColorLight);

                                            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BackColor2, backColorDark);

                                            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BorderColor, Office2003Colors.PopupMenuBorder);

                                            UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BackColorAlpha, Alpha.Opaque);

                                            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                                                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                                            {
                                                appearance.BackGradientStyle = GradientStyle.GlassTop37;

                                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                            }
                                        }
                                        else
                                        {
                                            if ((requestedProps & AppearancePropFlags.FontUnderline) != 0 &&
                                                !appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
                                            {
                                                appearance.FontData.Underline = DefaultableBoolean.True;
                                                requestedProps &= ~AppearancePropFlags.FontUnderline;
                                            }
                                        }

                                        if ((requestedProps & AppearancePropFlags.Cursor) != 0 &&
                                            !appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor))
                                        {
                                            appearance.Cursor = Cursors.Hand;

                                            requestedProps &= ~AppearancePropFlags.Cursor;
                                        }
                                    }
                                }

                                // A detached item is treated as explorer-bar styled here.
                                bool isExplorerBarStyle;
                                if (this.ExplorerBar != null)
                                    isExplorerBarStyle = this.ExplorerBar.IsViewStyleExplorerBar;
                                else
                                    isExplorerBarStyle = true;

                                // Explorer-bar view styles color the hot item with the themed
                                // active item color. An enabled item also gets a hand cursor and
                                // underlined text; a disabled one gets the default cursor.
                                if (isExplorerBarStyle)
                                {
                                    UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                        AppearancePropFlags.ForeColor,
                                        UltraExplorerBarUtility.GetThemedActiveGroupItemColor(this.ExplorerBar));

                                    if ((requestedProps & AppearancePropFlags.Cursor) != 0 &&
                                        !appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor))
                                    {
                                        if (this.SettingsResolved.Enabled)
                                            appearance.Cursor = Cursors.Hand;
                                        else
                                            appearance.Cursor = Cursors.Default;

                                        requestedProps &= ~AppearancePropFlags.Cursor;
                                    }

                                    if (this.SettingsResolved.Enabled &&
                                        (requestedProps & AppearancePropFlags.FontUnderline) != 0 &&
                                        !appearance.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
                                    {
                                        appearance.FontData.Underline = DefaultableBoolean.True;
                                        requestedProps &= ~AppearancePropFlags.FontUnderline;
                                    }
                                }
                            }

                            // A checked state button gets extra defaults that depend on the view
                            // style and on hot tracking.
                            if (this.IsStateButtonStyle && isChecked && this.ExplorerBar != null)
                            {
                                if (this.ExplorerBar.IsViewStyleOffice2000)
                                {
                                    // Office2000 uses the Control color while hot and ControlLight
                                    // otherwise.
                                    if (isHotTracking)
                                    {
                                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.Control);
                                        UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps, AppearancePropFlags.BackColorAlpha, Alpha.Opaque);
                                    }
                                    else
                                    {
                                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, SystemColors.ControlLight);
                                        UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps, AppearancePropFlags.BackColorAlpha, Alpha.Opaque);
                                    }
                                }
                                else if (this.ExplorerBar.IsViewStyleXP)
                                {
                                    // XP and Office2003 apply checked colors only when not hot
                                    // tracking, so the hot-track colors above take over while the
                                    // mouse is over the item.
                                    if (!isHotTracking)
                                    {
                                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BackColor, Infragistics.Shared.XPItemColor.HighlightStateToolPressed);
                                        UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps, AppearancePropFlags.BorderColor, Infragistics.Shared.XPItemColor.HighlightBorder);
                                        UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps, AppearancePropFlags.BackColorAlpha, Alpha.Opaque);
                                    }
                                }
                                else if (this.ExplorerBar.IsViewStyleOffice2003)
                                {
                                    if (!isHotTracking)
                                    {
                                        if (this.IsDisplayingImage)
                                        {
                                            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BackColor, Office2003Colors.PressedGradientLight);

                                            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BackColor2, Office2003Colors.PressedGradientDark);

                                            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BorderColor, Office2003Colors.PopupMenuBorder);

                                            UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps,
                                                AppearancePropFlags.BackColorAlpha, Alpha.Opaque);

                                            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                                                !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                                            {
                                                appearance.BackGradientStyle = GradientStyle.Vertical;

                                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                                            }
                                        }
                                    }
                                }
                                else if (this.ExplorerBar.IsViewStyleVisualStudio2005)
                                {
                                    // VS2005 always sets the checked back color, hot or not; when
                                    // hot, the hot-track color above was already applied first.
                                    UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                        AppearancePropFlags.BackColor, VisualStudio2005ColorTable.Colors.ToolboxItemCheckedBackColor);
                                }
                            }

                            // An item that is neither hot nor checked gets transparent borders, so
                            // no border shows unless some earlier level set a color.
                            if ((!isHotTracking) && (!isChecked))
                            {
                                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                    AppearancePropFlags.BorderColor, Color.Transparent);
                                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                    AppearancePropFlags.BorderColor2, Color.Transparent);
                                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                                    AppearancePropFlags.BorderColor3DBase, Color.Transparent);
                            }

                            if (this.ExplorerBar != null)
                            {
                                // View-style defaults run before the shared defaults, so
                                // style-specific values win where both set the same property.
                                switch (this.ExplorerBar.ViewStyleResolved)
                                {
                                    case UltraExplorerBarViewStyle.XP:
                                        this.ResolveRemainingAppearanceDefaults_XP(ref appearance, ref requestedProps);
                                        break;

                                    case UltraExplorerBarViewStyle.XPExplorerBar:
                                        this.ResolveRemainingAppearanceDefaults_XPExplorerBar(ref appearance, ref requestedProps);
                                        break;

                                    case UltraExplorerBarViewStyle.Office2000:
                                        this.ResolveRemainingAppearanceDefaults_Office2000(ref appearance, ref requestedProps);
                                        break;

                                    case UltraExplorerBarViewStyle.Office2003:
                                        this.ResolveRemainingAppearanceDefaults_Office2003(ref appearance, ref requestedProps);
                                        break;

                                    case UltraExplorerBarViewStyle.VisualStudio2005:
                                        this.ResolveRemainingAppearanceDefaults_VisualStudio2005(ref appearance, ref requestedProps);
                                        break;

                                    case UltraExplorerBarViewStyle.Office2007:
                                        this.ResolveRemainingAppearanceDefaults_Office2007(ref appearance, ref requestedProps);
                                        break;
                                }
                            }

                            // The defaults shared by every view style run last and fill whatever
                            // is still requested.
                            this.ResolveRemainingAppearanceDefaults_All(ref appearance, ref requestedProps);
                        }

                        break;
                    }
            }

            // Phases other than group and control fall back from large to small images here, since
            // those two handle their fallbacks themselves.
            if (roi.UseControlInfo && phase != ItemAppearanceResolutionPhase.Group &&
                phase != ItemAppearanceResolutionPhase.Control)
            {
                if (largeImages && 0 != requestedProps)
                {
                    hasLargeImages = true;
                    this.ResolveAppearancePhase(phase, ref appearance, ref requestedProps,
                        settings, isEditing, isHotTracking, isActive, isChecked, false, roi);
                }
            }

            // When styles come after control appearances, the style's role-state appearance fills
            // remaining properties at the end of the phase.
            if (roi.UseStyleAfter && ignoreDisabledAppearance)
                StyleUtils.MergeAppearanceFromApplication(this.ExplorerBar,
                    ref appearance, ref requestedProps, StyleUtils.Role.Item, roleState);
        }

        internal void ResolveRemainingAppearanceDefaults_XPExplorerBar(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
           
            // Each defaults method returns at once when nothing is left to resolve.
            if (0 == requestedProps)
                return;

            // The foreground uses the themed group item color unless something earlier set it.
            if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                appearance.ForeColor = UltraExplorerBarUtility.GetThemedGroupItemColor(this.ExplorerBar);
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                AppearancePropFlags.BackColor, Color.Transparent);
        }

        internal void ResolveRemainingAppearanceDefaults_XP(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            if (0 == requestedProps)
                return;

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                AppearancePropFlags.BackColor, Color.Transparent);
        }

        internal void ResolveRemainingAppearanceDefaults_Office2000(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            if (0 == requestedProps)
                return;

            // Reads the background resolved so far before the back color is forced transparent, so
            // the 3D border base matches any earlier BackColor and otherwise falls back to the
            // Control color. Swapping these two steps would break that match.
            Color bg = SystemColors.Control;

            if (appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                bg = appearance.BackColor;

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                AppearancePropFlags.BorderColor3DBase, bg);

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                AppearancePropFlags.BackColor, Color.Transparent);
        }

        internal void ResolveRemainingAppearanceDefaults_All(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            if (0 == requestedProps)
                return;

            // Background alpha is transparent when no back color was resolved and opaque when one
            // was.
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColorAlpha, Alpha.Transparent);
            }
            else
            {
                UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColorAlpha, Alpha.Opaque);
            }

            // The image background alpha follows the same rule, based on whether an image
            // background was resolved.
            if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageBackground))
            {
                UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps,
                    AppearancePropFlags.ImageBackgroundAlpha, Alpha.Transparent);
            }
            else
            {
                UltraExplorerBarUtility.SetAppearanceAlpha(ref appearance, ref requestedProps,
                    AppearancePropFlags.ImageBackgroundAlpha, Alpha.Opaque);
            }

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                AppearancePropFlags.BorderColor3DBase, SystemColors.Control);

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                AppearancePropFlags.ForeColorDisabled, SystemColors.GrayText);

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                AppearancePropFlags.BackColorDisabled, Color.Transparent);

            // Text that does not fit is trimmed with a character ellipsis unless trimming was set
            // earlier.
            if ((requestedProps & AppearancePropFlags.TextTrimming) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.TextTrimming))
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;

                requestedProps &= ~AppearancePropFlags.TextTrimming;
            }

            // Separators draw with their foreground color, so both enabled and disabled use one
            // color. Explorer-bar view styles take the themed group header color; other styles use
            // ControlDark.
            if (this.SettingsResolved.Style == ItemStyle.Separator)
            {
                Color separatorColor = SystemColors.ControlDark;

                if (this.ExplorerBar != null &&
                    this.ExplorerBar.IsViewStyleExplorerBar)
                {
                    separatorColor = UltraExplorerBarUtility.GetThemedGroupHeaderColor(this.ExplorerBar);
                }

                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.ForeColor, separatorColor);

                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.ForeColorDisabled, separatorColor);
            }

            // Items without a group or in ControlContainer groups get no alignment defaults.
            if (this.Group == null ||
                this.Group.SettingsResolved.Style == GroupStyle.ControlContainer)
                return;

            // Text-beside layouts and labels get control-text color and left, middle alignment for
            // both text and image.
            if (this.Group.SettingsResolved.Style == GroupStyle.LargeImagesWithText ||
                this.Group.SettingsResolved.Style == GroupStyle.SmallImagesWithText ||
                this.IsLabel)
            {
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.ForeColor, SystemColors.ControlText);

                UltraExplorerBarUtility.SetAppearanceHAlign(ref appearance, ref requestedProps,
                    AppearancePropFlags.TextHAlign, HAlign.Left);

                UltraExplorerBarUtility.SetAppearanceVAlign(ref appearance, ref requestedProps,
                    AppearancePropFlags.TextVAlign, VAlign.Middle);

                UltraExplorerBarUtility.SetAppearanceHAlign(ref appearance, ref requestedProps,
                    AppearancePropFlags.ImageHAlign, HAlign.Left);

                UltraExplorerBarUtility.SetAppearanceVAlign(ref appearance, ref requestedProps,
                    AppearancePropFlags.ImageVAlign, VAlign.Middle);
            }
            else if (this.Group.SettingsResolved.Style == GroupStyle.LargeImagesWithTextBelow)
            {
                UltraExplorerBarUtility.SetAppearanceHAlign(ref appearance, ref requestedProps,
                    AppearancePropFlags.TextHAlign, HAlign.Center);

                UltraExplorerBarUtility.SetAppearanceVAlign(ref appearance, ref requestedProps,
                    AppearancePropFlags.TextVAlign, VAlign.Bottom);

                UltraExplorerBarUtility.SetAppearanceHAlign(ref appearance, ref requestedProps,
                    AppearancePropFlags.ImageHAlign, HAlign.Center);

                UltraExplorerBarUtility.SetAppearanceVAlign(ref appearance, ref requestedProps,
                    AppearancePropFlags.ImageVAlign, VAlign.Top);
            }
        }

        internal void ResolveRemainingAppearanceDefaults_Office2003(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            if (0 == requestedProps)
                return;

            // Labels get window-text color and a vertical gradient with a border; separators get
            // the group header color as foreground.
            if (this.IsLabelStyle)
            {
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.ForeColor, SystemColors.WindowText);

                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, Office2003Colors.OutlookNavPaneLabelItemGradientLight);

                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor2, Office2003Colors.OutlookNavPaneLabelItemGradientDark);

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }

                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.BorderColor, Office2003Colors.OutlookNavPaneBorder);
            }
            else if (this.IsSeparatorStyle)
            {
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.ForeColor, Office2003Colors.OutlookNavPaneGroupHeaderGradientDark);
            }

            // Only sets ForeColor if no earlier step did. Items showing an image use window text;
            // text-only items use the navigation pane's no-image color.
            if (this.IsDisplayingImage)
            {
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.ForeColor, SystemColors.WindowText);
            }
            else
            {
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.ForeColor, Office2003Colors.OutlookNavPaneItemWithNoImageForeColor);
            }
        }

        internal void ResolveRemainingAppearanceDefaults_VisualStudio2005(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            if (0 == requestedProps)
                return;

            UltraExplorerBar exb = this.ExplorerBar;

            VisualStudio2005ColorTable colorTable = VisualStudio2005ColorTable.Colors;

            // Checked state buttons get the toolbox border color.
            if (this.CheckedResolved)
            {
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.BorderColor, colorTable.ToolboxItemBorderColor);
            }

            // Unless set elsewhere, VS2005 items use 8-point Tahoma, with the point size scaled
            // for the control's DPI.
            if ((requestedProps & AppearancePropFlags.FontSize) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.FontSize))
            {
                appearance.FontData.SizeInPoints = DpiUtilities.ConvertToScaledDpi(exb, 8.0f);

                requestedProps &= ~AppearancePropFlags.FontSize;
            }

            if ((requestedProps & AppearancePropFlags.FontName) != 0 &&
                !appearance.HasPropertyBeenSet(AppearancePropFlags.FontName))
            {
                appearance.FontData.Name = "Tahoma";

                requestedProps &= ~AppearancePropFlags.FontName;
            }
        }

        internal void ResolveRemainingAppearanceDefaults_Office2007(ref AppearanceData appearance,
            ref AppearancePropFlags requestedProps)
        {
            if (0 == requestedProps)
                return;

            // Labels and separators follow the Office2003 pattern using the Office2007 color
            // table.
            if (this.IsLabelStyle)
            {
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.ForeColor, SystemColors.WindowText);

                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor, Office2007ColorTable.Colors.OutlookNavPaneLabelItemGradientDark);

                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.BackColor2, Office2007ColorTable.Colors.OutlookNavPaneLabelItemGradientLight);

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 &&
                    !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                {
                    appearance.BackGradientStyle = GradientStyle.Vertical;
                    requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                }

                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.BorderColor, Office2007ColorTable.Colors.OutlookNavPaneBorder);
            }
            else if (this.IsSeparatorStyle)
            {
                UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                    AppearancePropFlags.ForeColor, Office2007ColorTable.Colors.OutlookNavPaneGroupHeaderGradientDark);
            }

            Color colorText = SystemColors.WindowText;

            // In high-contrast mode, an item hot-tracked with text or whole-item highlighting uses
            // the highlight text color; otherwise window text is used.
            if (Infragistics.Win.Utilities.IsHighContrast)
            {
                if (this.IsHotTracking)
                {
                    if (this.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightText ||
                        this.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightEntireItem)
                    {
                        colorText = SystemColors.HighlightText;
                    }
                }
            }

            UltraExplorerBarUtility.SetAppearanceColor(ref appearance, ref requestedProps,
                AppearancePropFlags.ForeColor, colorText);
        }

        /// <summary>
        /// Writes the flag without VerifyCanBeModified and without any notification.
        /// </summary>
        internal void InternalSetChecked(bool newValue)
        {
            this.isChecked = newValue;
        }

        /// <summary>
        /// Answers for row-based styles only; explorer-bar styles always give false, as do detached
        /// items and groups without a UI element.
        /// </summary>
        internal bool IsFullyVisible(int scrollPosition)
        {
            int currentHeight = 0;

            if (this.ExplorerBar == null ||
                UltraExplorerBarUtility.GetGroupUIElement(this.Group) == null)
                return false;

            if (this.ExplorerBar.IsExplorerBarStyle)
                return false;

            // A position below the item's row cannot show it, and positions outside the known rows
            // are rejected.
            if (scrollPosition > this.VirtualRow)
                return false;

            if (scrollPosition < 0 || scrollPosition >= this.Group.VisibleItemsManager.RowHeights.Count)
                return false;

            int i;
            // Adds row heights from the given position through the item's own row and compares the
            // total with the group's item area height. Example: rows of 20 pixels, item at row 5,
            // area 50: from row 4 the total is 40 and fits, from row 3 it is 60 and does not.
            for (i = scrollPosition; i < this.Group.VisibleItemsManager.RowHeights.Count; i++)
            {
                currentHeight += (int)this.Group.VisibleItemsManager.RowHeights[i];

                if (i == this.VirtualRow)
                    break;
            }

            if (currentHeight > this.Group.ItemAreaHeight)
                return false;

            return true;
        }

        internal bool CanBeMovedToGroup(UltraExplorerBarGroup group)
        {
            // The target group must accept dropped items and moving must be allowed at all.
            if (!group.SettingsResolved.AllowItemDrop ||
                this.SettingsResolved.AllowDragMove == ItemDragStyle.None)
                return false;

            // WithinAndAcrossGroups allows any accepting group; WithinGroupOnly allows only the
            // item's own group.
            if (this.SettingsResolved.AllowDragMove == ItemDragStyle.WithinAndAcrossGroups)
                return true;
            if (this.SettingsResolved.AllowDragMove == ItemDragStyle.WithinGroupOnly &&
                this.Group == group)
                return true;

            return false;
        }

        internal bool CanBeCopiedToGroup(UltraExplorerBarGroup group)
        {
            // Same rules as CanBeMovedToGroup, applied to the copy setting.
            if (!group.SettingsResolved.AllowItemDrop ||
                this.SettingsResolved.AllowDragCopy == ItemDragStyle.None)
                return false;

            if (this.SettingsResolved.AllowDragCopy == ItemDragStyle.WithinAndAcrossGroups)
                return true;
            if (this.SettingsResolved.AllowDragCopy == ItemDragStyle.WithinGroupOnly &&
                this.Group == group)
                return true;

            return false;
        }

        internal ItemDragOperation DragOperationType
        {
            get
            {
                // Not dragging unless the control is in a drag operation. The control is read
                // without a null check.
                if (!this.ExplorerBar.isInDragOperation)
                    return ItemDragOperation.NotDragging;

                if (this.SettingsResolved.AllowDragMove == ItemDragStyle.None &&
                    this.SettingsResolved.AllowDragCopy == ItemDragStyle.None)
                    return ItemDragOperation.NotDragging;

                // Copy when only copying is allowed, or when copying is allowed and the Control
                // key is held. Example: move and copy both allowed, Control held, gives Copy.
                if (this.SettingsResolved.AllowDragMove == ItemDragStyle.None &&
                    this.SettingsResolved.AllowDragCopy != ItemDragStyle.None)
                    return ItemDragOperation.Copy;

                if (this.SettingsResolved.AllowDragCopy != ItemDragStyle.None &&
                    UltraExplorerBarUtility.IsControlKeyDown)
                    return ItemDragOperation.Copy;

                return ItemDragOperation.Move;
            }
        }

        internal void DoClick()
        {
            // State buttons raise no ItemClick here, since their toggle happens on mouse down. The
            // control is read without a null check.
            if (this.SettingsResolved.Enabled &&
                this.SettingsResolved.Style != ItemStyle.StateButton)
            {
                this.ExplorerBar.FireEvent(UltraExplorerBarEventIds.ItemClick, new ItemEventArgs(this));
            }
        }

        internal void DoMouseDown(MouseEventArgs e)
        {
            if (this.ExplorerBar == null)
                return;

            if (!this.SettingsResolved.Enabled)
                return;

            // Only the left button acts, and disabled or detached items ignore it.
            if (e.Button == MouseButtons.Left)
            {
                // Activation happens before the toggle. In VS2005 toolbox style the toggle
                // requires this item to be active, which an activateable item has just become.
                if (this.IsActivateable)
                    this.ExplorerBar.ActiveItem = this;

                if (this.IsStateButtonStyle)
                {
                    if (!this.ExplorerBar.IsVisualStudio2005ToolboxStyle ||
                        this.ExplorerBar.ActiveItem == this)
                    {
                        // When the group allows unchecking, the item toggles; otherwise a click
                        // can only check it, never uncheck it.
                        if (this.Group.SettingsResolved.AllowItemUncheck)
                            this.Checked = !this.Checked;
                        else if (!this.Checked)
                            this.Checked = true;
                    }
                }

                // The item's child elements are dirtied so they redraw in the new state.
                if (this.UIElement != null)
                    this.UIElement.DirtyChildElements(true);
            }
        }

        internal bool IsPointInClickArea()
        {
            if (this.ExplorerBar == null)
                return false;

            // Converts the current screen mouse position to the control's client coordinates
            // before testing.
            Point clientPoint = Control.MousePosition;
            clientPoint = this.ExplorerBar.PointToClient(clientPoint);

            return this.IsPointInClickArea(clientPoint);
        }

        internal bool IsPointInClickArea(Point clientPoint)
        {
            ItemUIElementBase itemElem = this.UIElement;
            // The point must lie inside the item's element at all.
            if (itemElem == null || itemElem.DrawingRect.Contains(clientPoint) == false)
                return false;

            // Separators and state buttons respond anywhere in the item, as do whole-item hot
            // tracking and toolbox style.
            if (this.SettingsResolved.Style == ItemStyle.Separator ||
                this.SettingsResolved.Style == ItemStyle.StateButton)
            {
                return true;
            }

            if (this.SettingsResolved.HotTracking &&
                this.SettingsResolved.HotTrackStyle == ItemHotTrackStyle.HighlightEntireItem)
            {
                return true;
            }

            if (this.ExplorerBar.IsToolboxStyle)
                return true;

            // Otherwise only the image area, the text area or the gap between them counts as a
            // click.
            ItemTextAreaUIElement textElem = itemElem.GetDescendant(typeof(ItemTextAreaUIElement)) as ItemTextAreaUIElement;
            ItemImageAreaUIElement imageElem = itemElem.GetDescendant(typeof(ItemImageAreaUIElement)) as ItemImageAreaUIElement;

            BetweenTextAndImageUIElement betGroupElem = itemElem.GetDescendant(typeof(BetweenTextAndImageUIElement)) as BetweenTextAndImageUIElement;

            if (imageElem != null && imageElem.DrawingRect.Contains(clientPoint))
                return true;

            if (textElem != null && textElem.DrawingRect.Contains(clientPoint))
                return true;

            if (betGroupElem != null && betGroupElem.DrawingRect.Contains(clientPoint))
                return true;

            return false;
        }

        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {
            if (this.Group != null)
            {
                // Any sub-object change marks the group's item positions dirty and bumps the
                // control's item height version, which invalidates every item's cached height. It
                // also dirties the control's elements so they are rebuilt.
                this.Group.VisibleItemsManager.ItemPositionsDirty = true;
                if (this.Group.ExplorerBar != null)
                {
                    this.Group.ExplorerBar.BumpItemHeightVersion();

                    if (this.Group.ExplorerBar.UIElement != null)
                        this.Group.ExplorerBar.UIElement.DirtyChildElements(true);
                }
            }

            // Only changes coming from this item's settings are re-raised, as a Settings change
            // carrying the original change.
            if (propChange.Source == this.settings)
                this.NotifyPropChange(PropertyIds.Settings, propChange);
        }

        [SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter = true)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Verifies that the object can be modified if it is connected to a control.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Object has been placed into <see cref="UltraExplorerBarItemSettings.CollectionType.Reserved"/> collection</exception>
        protected internal void VerifyCanBeModified()
        {
            // A detached item can always be modified; an attached one defers to its group's check.
            if (this.Group != null)
                this.Group.VerifyCanBeModified();
        }

        #region ISelectableItem Members

        bool Infragistics.Shared.ISelectableItem.IsSelectable
        {
            get
            {
                // Visible, enabled separators are selectable even though they are never
                // activateable; every other item is selectable exactly when it is activateable.
                if (this.IsSeparatorStyle && this.Visible &&
                    this.SettingsResolved.Enabled)
                {
                    return true;
                }

                return this.IsActivateable;
            }
        }

        bool Infragistics.Shared.ISelectableItem.IsSelected
        {
            get
            {
                // Reports the same value as IsSelectable, read through the interface.
                Infragistics.Shared.ISelectableItem selectable = this;

                return selectable.IsSelectable;
            }
        }

        bool Infragistics.Shared.ISelectableItem.IsDraggable
        {
            get
            {
                // An item is draggable unless both moving and copying are turned off.
                if (this.SettingsResolved.AllowDragCopy == ItemDragStyle.None &&
                    this.SettingsResolved.AllowDragMove == ItemDragStyle.None)
                {
                    return false;
                }

                return true;
            }
        }

        bool Infragistics.Shared.ISelectableItem.IsTabStop
        {
            get
            {
                return false;
            }
        }

        #endregion  // ISelectableItem Members

        #region KeyedSubObjectBase Overrides

        /// <summary>
        /// A string that identifies an object in a collection.
        /// </summary>
        public override string Key
        {
            get
            {
                return base.Key;
            }

            set
            {
                // Key and Tag changes pass the same modification check as the item's own
                // properties before reaching the base class.
                this.VerifyCanBeModified();
                base.Key = value;
            }
        }

        /// <summary>
        /// User defined data.
        /// </summary>
        public override object Tag
        {
            get
            {
                return base.Tag;
            }

            set
            {
                this.VerifyCanBeModified();
                base.Tag = value;
            }
        }

        #endregion  // KeyedSubObjectBase Overrides

        #region Others

        /// <summary>
        /// Returns a string which represents the object.
        /// </summary>
        public override string ToString()
        {
            // Returns the display text, so lists and debuggers show the item by its text.
            return this.Text;
        }

        #endregion  // Others

        #region Accessibility

        /// <summary>
        /// Returns the accessible object that represents the item.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccessibleObject AccessibilityObject
        {
            get
            {
                // Created by the control; while detached this returns null and creation is tried
                // again on the next read.
                if (this.accessibilityObject == null)
                {
                    UltraExplorerBar exb = this.ExplorerBar;

                    if (exb != null)
                        this.accessibilityObject = exb.CreateExplorerBarItemAccessibilityInstance(this);
                }

                return this.accessibilityObject;
            }
        }

        internal AccessibleObject EditorAccessibilityObject
        {
            get
            {
                // Built from the resolved editor with the item's accessibility object as parent.
                // It needs an attached control, since the control's editor owner is read.
                if (this.editorAccessibilityObject == null)
                    this.editorAccessibilityObject = this.SettingsResolved.Editor.CreateAccessibilityInstance(this.AccessibilityObject, this.ExplorerBar.EditorOwner, this);

                return this.editorAccessibilityObject;
            }
        }

        #endregion  // Accessibility

        #region ExplorerBarItemAccessibleObject Class

        /// <summary>
        /// The <see cref="AccessibleObject"/> class for the <see cref="UltraExplorerBarItem"/> class.
        /// </summary>
        public class ExplorerBarItemAccessibleObject : AccessibleObjectWrapper
        {
            /// <summary>
            /// The item this accessible object describes; the constructor rejects null.
            /// </summary>
            private UltraExplorerBarItem item;


            /// <summary>
            /// Initializes a new instance of the <see cref="ExplorerBarItemAccessibleObject"/> class.
            /// </summary>
            /// <param name="item">
            /// The <see cref="UltraExplorerBarItem"/> object instance that
            /// this <see cref="AccessibleObject"/> provides accessibility for.
            /// </param>
            public ExplorerBarItemAccessibleObject(UltraExplorerBarItem item)
            {
                if (item == null)
                    throw new ArgumentNullException("item");

                this.item = item;
            }


            #region Base Class Overrides

            #region Bounds


            /// <summary>
            /// Gets the item location on the screen.
            /// </summary>
            /// <value>
            /// A <see cref="Rectangle"/> representing the location of the item on the screen relative to the display area in pixels.
            /// </value>
            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    // Screen bounds come from the item element's clip rectangle; the result is
                    // empty when there is no element or the owning control has no window handle.
                    ItemUIElementBase itemElement = item.UIElement;
                    if (itemElement == null)
                        return Rectangle.Empty;

                    Control owner = itemElement.Control;
                    if (owner == null || owner.IsHandleCreated == false)
                        return Rectangle.Empty;
                    
                    return owner.RectangleToScreen(itemElement.ClipRect);
                }
            }
            #endregion  Bounds

            #region DefaultAction

            /// <summary>
            /// Gets the item's default action.
            /// </summary>
            /// <value>
            /// A <see cref="String"/> representing the default action of the <see cref="Item"/>.
            /// </value>
            public override string DefaultAction
            {
                get
                {
                    // Buttons and state buttons expose a localized press action; labels and
                    // separators have none.
                    ItemStyle style = this.item.SettingsResolved.Style;
                    switch (style)
                    {
                        case ItemStyle.Button:
                        case ItemStyle.StateButton:
                            return Infragistics.Shared.SR.GetString("DefaultAction_Press");
                        case ItemStyle.Label:
                        case ItemStyle.Separator:
                            break;
                    }

                    return string.Empty;
                }
            }
            #endregion  DefaultAction

            #region Description


            /// <summary>
            /// Gets the item's description.
            /// </summary>
            /// <value>
            /// A <see cref="String"/> containing a description of the item.
            /// </value>
            public override string Description
            {
                get
                {
                    // There is none, really...
                    //
                    return null;
                }
            }
            #endregion  Description

            #region DoDefaultAction

            /// <summary>
            /// Performs the <see cref="Item"/>'s default action.
            /// </summary>
            public override void DoDefaultAction()
            {
                // State buttons toggle with the same group rule as a mouse click, but without
                // activating the item and without the toolbox active-item condition. The emulated
                // click then raises ItemClick only for enabled, non-state-button items.
                if (this.Item.IsStateButtonStyle)
                {
                    if (this.Item.Group.SettingsResolved.AllowItemUncheck)
                        this.Item.Checked = !this.Item.Checked;
                    else if (!this.Item.Checked)
                        this.Item.Checked = true;
                }

                // Emulate a click.
                //
                this.item.DoClick();
            }
            #endregion  DoDefaultAction

            #region GetChild

            /// <summary>
            /// Retrieves the specified child item.
            /// </summary>
            /// <param name="index">Zero based index of the child item to retrieve.</param>
            /// <returns>
            /// When this item is not in edit mode null.
            /// When this item is in edit mode the accessible object representing the sub-item for editing.
            /// </returns>
            public override AccessibleObject GetChild(int index)
            {
                // The only child is the editor, and only at index zero while the item is both
                // active and in edit mode.
                if (index == 0 && this.item.Active && this.item.IsInEditMode)
                    return this.item.EditorAccessibilityObject;

                return null;
            }
            #endregion  GetChild

            #region GetChildCount

            /// <summary>
            /// Gets the number of children belonging to an accessible object.
            /// </summary>
            /// <returns>
            /// The number of child accessible objects.
            /// </returns>
            public override int GetChildCount()
            {
                // Only return a child when we're in edit mode.
                //
                if (!this.item.IsInEditMode)
                    return 0;

                // Matches GetChild's single editor child, although GetChild also requires the item
                // to be active.
                return 1;
            }
            #endregion  GetChildCount

            #region GetFocused

            /// <summary>
            /// Returns the object that has the keyboard focus.
            /// </summary>
            /// <returns>
            /// An <b>AccessibleObject</b> representing the object that currently has keyboard focus.
            /// </returns>
            public override AccessibleObject GetFocused()
            {
                // Make sure we're focused.
                //
                if ((this.State & AccessibleStates.Focused) != AccessibleStates.Focused)
                    return null;

                // If we are in editmode then return the editor object as the focused object.
                //
                if (this.item.IsInEditMode)
                {
                    // While editing, a focused child of the editor takes precedence over the item
                    // itself.
                    AccessibleObject child = this.item.EditorAccessibilityObject.GetFocused();

                    if (child != null)
                        return child;
                }

                // Returns the AccessibleObject property inherited from the wrapper base class.
                return this.AccessibleObject;
            }

            #endregion  GetFocused

            #region GetMarshallingControl

            /// <summary>
            /// Returns the control that should be used for Control.Invoke and Control.BeginInvoke.
            /// </summary>
            /// <returns>
            /// The <see cref="Control"/> that should be used as the current control for BeginInvoke and Invoke.
            /// </returns>
            protected override Control GetMarshallingControl()
            {
                // Calls are marshalled to the control's thread.
                return this.item.ExplorerBar;
            }
            #endregion // GetMarshallingControl

            #region GetSelected

            /// <summary>
            /// Returns the currently selected child.
            /// </summary>
            /// <returns>
            /// An <b>AccessibleObject</b> representing the object that currently has the selected state.
            /// </returns>
            public override AccessibleObject GetSelected()
            {
                // If we are in editmode then return the editor object as the selected object.
                //
                if (this.Item.IsInEditMode)
                {
                    // Unlike GetFocused, the editor is consulted before the item's own selected
                    // state is checked.
                    AccessibleObject child = this.item.EditorAccessibilityObject.GetSelected();

                    if (child != null)
                        return child;
                }

                // Make sure we're selected.
                //
                if ((this.State & AccessibleStates.Selected) != AccessibleStates.Selected)
                    return null;

                return this.AccessibleObject;
            }
            #endregion  GetSelected

            #region Help

            /// <summary>
            /// Gets a description of what the accessible object does or how the accessible 
            /// object is used.
            /// </summary>
            /// <value>
            /// A <see cref="String"/> that contains the description. The default is a null reference (<b>Nothing</b> in Visual Basic).
            /// </value>
            public override string Help
            {
                get
                {
                    // There is none, really...
                    //
                    return null;
                }
            }
            #endregion  Help

            #region HitTest

            /// <summary>
            /// Retrieves the child object at the specific screen location.
            /// </summary>
            /// <remarks>
            /// <note>
            /// Actually we don't do any hittest. This is not that kind of accessible object.
            /// </note>
            /// </remarks>
            public override AccessibleObject HitTest(int x, int y)
            {
                return base.HitTest(x, y);
            }
            #endregion  HitTest

            #region Name

            /// <summary>
            /// Gets or sets the accessible name of the item.
            /// </summary>
            /// <value>
            /// The accessible name of the item.
            /// </value>
            /// <remarks>
            /// <note>
            /// If an accessible name was explicitly assigned then that name will be returned.
            /// Otherwise the name may be assigned by the control container this item.
            /// </note>
            /// </remarks>
            public override string Name
            {
                get
                {
                    // An explicitly assigned name wins over the item's text.
                    string name = base.Name;

                    if (name != null && name.Length > 0)
                        return name;

                    // Return the item's text as the accessible name.
                    //
                    return this.item.Text;
                }

                set
                {
                    base.Name = value;
                }
            }
            #endregion  Name

            #region Navigate

            /// <summary>
            /// Navigates to another accessible object.
            /// </summary>
            /// <param name="navdir">
            /// One of the <see cref="System.Windows.Forms.AccessibleNavigation"/> values.
            /// </param>
            /// <returns>
            /// An <b>AccessibleObject</b> object that represents the accessible object that is 
            /// navigated to. If there is no object to the navigation direction requested, null 
            /// is returned.
            /// </returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // Reads the control without a null check, so navigation requires an attached item.
                UltraExplorerBar exb = this.Item.ExplorerBar;

                //boolean value based on OutlookNavigationPane style. Used to determine if we are looking for
                //OutlookNavigationPaneButtons.
                bool isAccessibilityOutlookNavPaneControl = (exb.Style == UltraExplorerBarStyle.OutlookNavigationPane);
                AccessibleObject obj = null;

                switch (navdir)
                {
                    #region Up, Previous

                    // Up and Previous move to the previous visible item. From the first one they
                    // go to the group's navigation pane header in Outlook navigation pane style,
                    // otherwise to the group's accessible object.
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Previous:
                        // Get the previous item
                        //
                        if (this.Item.Group != null)
                        {
                            // If we are not the first visible item in this group then go to the next previous item
                            // in this group.

                            if (!this.IsFirstVisibleItem())
                                return this.Item.Group.VisibleItems[this.Item.VisibleIndex - 1].AccessibilityObject;
                            else
                            {
                                //if it is an OutlookNavigationPaneControl then our first visible item will be the header button
                                if (isAccessibilityOutlookNavPaneControl)
                                {
                                    obj = this.Item.Group.NavigationPaneHeaderAccesibleObject;
                                }
                                else
                                {
                                    // The previous item was requested but there isn't one so we need to go back
                                    // to the parent (the group).
                                    //
                                    obj = this.Item.Group.AccessibilityObject;
                                }
                            }
                        }

                        break;
                    #endregion  Up, Previous

                    #region Down, Next

                    // Down and Next move to the next visible item. From the last one they go to
                    // the splitter bar in Outlook navigation pane style, to null after the last
                    // visible group, or otherwise to the next visible group's accessible object.
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Next:
                        // Get the next item
                        //
                        if (this.Item.Group != null)
                        {
                            // If we are not the last visible item then get the next item.
                            //
                            if (!this.IsLastVisibleItem())
                                return this.Item.Group.VisibleItems[this.Item.VisibleIndex + 1].AccessibilityObject;
                            else
                            {
                                // If this is an OutlookNavigationPaneControl deal with it differently.
                                if (isAccessibilityOutlookNavPaneControl)
                                {
                                    obj = exb.SplitterBarAccessibleObject;
                                }
                                else
                                {
                                    // If we are the last visible item and this is the last visible group
                                    // then we are already at the end of the groups so return null.
                                    //
                                    if (exb.IsLastVisibleGroup(this.Item.Group))
                                        return null;

                                    // If we are the last visible item and this is not the last visible group
                                    // then get the next item in the next visible group.
                                    //
                                    else
                                        obj = exb.GetNextVisibleGroup(this.Item.Group).AccessibilityObject;
                                }
                            }
                        }

                        break;
                    #endregion  Down, Next
                }

                // Left, right and the other directions fall through and return null.
                return obj;
            }
            #endregion  Navigate

            #region Parent

            /// <summary>
            /// Gets the item's parent accessible object.
            /// </summary>
            /// <value>
            /// An <b>AccessibleObject</b> object that contains information about the parent 
            /// of the item's accessible object. The last parent of the tree of containers is 
            /// actually an operating system-provided accessible object located in the object store.
            /// </value>
            public override AccessibleObject Parent
            {
                get
                {
                    // The parent reported is the control's accessible object, not the group's.
                    return this.item.ExplorerBar.AccessibilityObject;
                }
            }
            #endregion  Parent

            #region Role


            /// <summary>
            /// Gets the item's role.
            /// </summary>
            /// <value>
            /// A <see cref="AccessibleRole"/> identifying the item's role.
            /// </value>
            public override AccessibleRole Role
            {
                get
                {
                    // Maps each item style to the closest standard role; any unrecognized style
                    // reports None.
                    ItemStyle style = this.item.SettingsResolved.Style;
                    switch (style)
                    {
                        case ItemStyle.Button:
                            return AccessibleRole.PushButton;
                        case ItemStyle.StateButton:
                            return AccessibleRole.CheckButton;
                        case ItemStyle.Label:
                            return AccessibleRole.StaticText;
                        case ItemStyle.Separator:
                            return AccessibleRole.Separator;
                        default:
                            return AccessibleRole.None;
                    }
                }
            }
            #endregion  Role

            #region Select

            /// <summary>
            /// Modifies the selection or moves the keyboard focus of the accessible object.
            /// </summary>
            /// <param name="flags">
            /// Specifies one or more <see cref="System.Windows.Forms.AccessibleSelection"/> flags that 
            /// combine a selection type and additional selection flags. You do not have to specify either 
            /// a type flag or a relative flag. The type flag specifies how the item will be selected or 
            /// removed from the current selection. Theses are mutually exclusive. The relative flags 
            /// specify the item's keyboard focus and selection state and can be combined with one type flag.
            /// </param>
            public override void Select(AccessibleSelection flags)
            {
                // Only TakeFocus is honoured, and it activates rather than selects. The control
                // must accept focus, and the item must be an enabled non-separator that is not
                // already active.
                UltraExplorerBar exb = this.item.ExplorerBar;

                if (exb == null)
                    return;

                // Activate the item if the TakeFocus flag is specified.
                // Note, this doesn't actually select it (since we don't do multiple selection like this)
                // we only activate it.
                //
                if (((int)AccessibleSelection.TakeFocus & (int)flags) == (int)AccessibleSelection.TakeFocus)
                {
                    // The nested conditions mean activation happens only when every one of them
                    // holds.
                    if (exb.AcceptsFocusResolved)
                        if (this.item.SettingsResolved.Style != ItemStyle.Separator)
                            if (this.item.SettingsResolved.Enabled)
                                if (this.Item != this.item.ExplorerBar.ActiveItem)
                                    exb.ActiveItem = this.item;
                }
            }
            #endregion  Select

            #region State

            /// <summary>
            /// Gets the state of this item.
            /// </summary>
            /// <value>
            /// A <see cref="System.Windows.Forms.AccessibleStates"/> value representing the state of the object. These values 
            /// can be combined.
            /// </value>
            public override AccessibleStates State
            {
                get
                {
                    // A disabled item reports only Unavailable plus Offscreen when applicable. An
                    // enabled item that is not visible reports Invisible. An enabled visible item
                    // may report Focusable, HotTracked, Focused, Checked or ReadOnly.
                    AccessibleStates state = AccessibleStates.None;

                    // Add the Unavailable flag if this item is disabled.
                    //
                    if (!this.item.SettingsResolved.Enabled)
                        state |= AccessibleStates.Unavailable;
                    else
                    {
                        // Add the invisible flag if the item is not visible.
                        //
                        if (this.item.VisibleResolved)
                        {
                            #region Focusable

                            // If the control this item is a part of is focusable, then so
                            // is this item.
                            //
                            if (this.item.ExplorerBar.AcceptsFocusResolved &&
                                this.item.SettingsResolved.Style != ItemStyle.Separator)
                            {
                                state |= AccessibleStates.Focusable;
                            }
                            #endregion // Focusable

                            if (this.item.IsHotTracking)
                                state |= AccessibleStates.HotTracked;

                            #region Focused

                            // Item is focused if the control that this item is a part of
                            // has the focus and tihs item is active.
                            //
                            if (this.item.ExplorerBar.Focused &&
                                this.item.Active)
                            {
                                // Focused requires both the control to have focus and this item to
                                // be the active one.
                                state |= AccessibleStates.Focused;
                            }
                            #endregion // Focused

                            // Special case checked state button type items as being checked.
                            //
                            ItemStyle style = this.item.SettingsResolved.Style;
                            // Checked applies only to checked state buttons, and ReadOnly only to
                            // labels.
                            switch (style)
                            {
                                case ItemStyle.Button:
                                    break;
                                case ItemStyle.StateButton:
                                    if (this.item.Checked)
                                        state |= AccessibleStates.Checked;

                                    break;
                                case ItemStyle.Label:
                                    state |= AccessibleStates.ReadOnly;
                                    break;
                                case ItemStyle.Separator:
                                    break;
                            }
                        }
                        else
                            state |= AccessibleStates.Invisible;
                    }

                    // Add the offscreen flag if the bounds are empty.
                    //
                    Rectangle itemBounds = this.Bounds;
                    // Offscreen is added whenever the bounds are empty, including when the item
                    // has no element or the control has no handle.
                    if (itemBounds.IsEmpty)
                        state |= AccessibleStates.Offscreen;

                    return state;
                }
            }
            #endregion  State

            #region Value

            /// <summary>
            /// Gets or sets the object value.
            /// </summary>
            /// <value>
            /// The object value (which is always <see cref="String.Empty"/>).
            /// </value>
            public override string Value
            {
                get
                {
                    // The value is always empty and assignments are ignored.
                    return string.Empty;
                }

                set
                {
                }
            }
            #endregion  Value

            #endregion // Base Class Overrides

            #region Item

            /// <summary>
            /// Returns the <see cref="UltraExplorerBarItem"/> that this object provides
            /// accessibility for.
            /// </summary>
            public UltraExplorerBarItem Item
            {
                get
                {
                    return this.item;
                }
            }
            #endregion // Item

            #region Private Methods

            #region IsLastVisibleItem
            private bool IsLastVisibleItem()
            {
                // Compares VisibleIndex, which verifies the group's visible items first, with the
                // last position among them.
                return this.Item.VisibleIndex != this.Item.Group.VisibleItems.Count - 1 ? false : true;
            }
            #endregion // IsLastVisibleItem

            #region IsFirstVisibleItem
            private bool IsFirstVisibleItem()
            {
                // Index zero among the visible items is the first.
                return this.Item.VisibleIndex == 0 ? true : false;
            }
            #endregion // IsFirstVisibleItem

            #endregion Private Methods
        }
        #endregion // ExplorerBarItemAccessibleObject Class

        #region Notifications

        /// <summary>
        /// Only a changed value passes the modification check, is stored and raises a notification.
        /// </summary>
        [System.ComponentModel.Localizable(true)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraExplorerBarItem_P_NotificationBadgeText")]
        public string NotificationBadgeText
        {
            get { return this.notificationBadgeText; }
            set 
            {
                if (this.NotificationBadgeText != value)
                {
                    this.VerifyCanBeModified();
                    this.notificationBadgeText = value;
                    this.NotifyPropChange(PropertyIds.NotificationBadgeText);
                }
            }
        }

        /// <summary>
        /// Returns a boolean value indicating whether the <see cref="NotificationBadgeText"/> property should be persisted
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal bool ShouldSerializeNotificationBadgeText()
        {
            // Null and empty both mean no badge and are not persisted.
            return !String.IsNullOrEmpty(this.notificationBadgeText);
        }

        /// <summary>
        /// Resets the <see cref="NotificationBadgeText"/> property to its default value (null)
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetNotificationBadgeText()
        {
            // Resets to null rather than empty, going through the setter so a change is announced.
            this.NotificationBadgeText = null;
        }

        protected virtual System.Drawing.Rectangle GetNotificationBadgeBounds()
        {
            // Without an element there are no bounds. Otherwise the whole item rectangle is the
            // fallback, and children are verified before being searched.
            ItemUIElementBase itemUIElem = this.UIElement;
            if (itemUIElem == null)
                return Rectangle.Empty;

            Rectangle retBounds = itemUIElem.Rect;

            itemUIElem.VerifyChildElements();

            Infragistics.Win.Notifications.DisplayArea preferredArea =
                ((INotificationBadgeProvider)this).NotificationBadgeSettingsResolved.PreferredDisplayArea;

            // Default and IconArea prefer the image element and fall back to the text element.
            // TextArea uses only the text element. Any other area keeps the whole item rectangle.
            switch (preferredArea)
            {
                case Infragistics.Win.Notifications.DisplayArea.Default:
                case Infragistics.Win.Notifications.DisplayArea.IconArea:
                    Rectangle imageArea = this.GetImageArea();

                    if (imageArea != Rectangle.Empty)
                        retBounds = imageArea;
                    else
                    {
                        Rectangle textArea = this.GetTextArea();

                        if (textArea != Rectangle.Empty)
                            retBounds = textArea;
                    }
                    break;

                case Infragistics.Win.Notifications.DisplayArea.TextArea:
                    {
                        Rectangle textArea = this.GetTextArea();

                        if (textArea != Rectangle.Empty)
                            retBounds = textArea;

                        break;
                    }
            }

            return retBounds;
        }

        /// <summary>
        /// The first ImageUIElement found under the item's element gives the image area; empty when
        /// there is none.
        /// </summary>
        private Rectangle GetImageArea()
        {
            ItemUIElementBase itemUIElem = this.UIElement;
            if (itemUIElem == null)
                return Rectangle.Empty;

            UIElement imageUIElement = itemUIElem.GetDescendant(typeof(ImageUIElement));

            if (imageUIElement != null)
                return imageUIElement.Rect;

            return Rectangle.Empty;
        }

        /// <summary>
        /// The first TextUIElement found under the item's element gives the text area; empty when
        /// there is none.
        /// </summary>
        private Rectangle GetTextArea()
        {
            ItemUIElementBase itemUIElem = this.UIElement;
            if (itemUIElem == null)
                return Rectangle.Empty;

            UIElement textUIElement = itemUIElem.GetDescendant(typeof(TextUIElement));

            if (textUIElement != null)
                return textUIElement.Rect;

            return Rectangle.Empty;
        }

        ComponentRole INotificationBadgeProvider.ComponentRole
        {
            get
            {
                // The badge uses the control's component role, or null while detached.
                return this.ExplorerBar != null ? this.ExplorerBar.ComponentRole : null;
            }
        }

        Rectangle INotificationBadgeProvider.GetNotificationBadgeBounds()
        {
            return this.GetNotificationBadgeBounds();
        }

        INotificationBadgeSettingsOwner INotificationBadgeProvider.NotificationBadgeOwner
        {
            // Badge settings are owned by the item's Settings, which this read creates if needed.
            get { return this.Settings; }
        }

        string INotificationBadgeProvider.NotificationBadgeText
        {
            get { return this.NotificationBadgeText; }
        }

        NotificationBadgeSettingsResolved INotificationBadgeProvider.NotificationBadgeSettingsResolved
        {
            get
            {
                return this.SettingsResolved.NotificationBadgeSettingsResolved;
            }
        }

        #endregion Notifications

        /// <summary>
        /// Creates the stub when none is cached.
        /// </summary>
        internal ItemUiaProviderStub GetUiaProviderStub()
        {
            return GetUiaProviderStub(true);
        }

        internal ItemUiaProviderStub GetUiaProviderStub(bool createIfNeeded)
        {
            // A stub whose automation id no longer matches the current index is discarded first.
            // With createIfNeeded true a fresh one replaces it; with false the result is null.
            VerifyItemUiaProviderStub();
            if (this.itemUiaProviderStub == null & createIfNeeded)
            {
                this.itemUiaProviderStub = new ItemUiaProviderStub(this);
            }

            return this.itemUiaProviderStub;
        }

        /// <summary>
        /// Prefix of the automation id of an item.
        /// </summary>
        private const string ITEM_PREFIX = "[Item] ";

        /// <summary>
        /// Nothing to check when no stub has been created.
        /// </summary>
        private void VerifyItemUiaProviderStub()
        {
            if (this.itemUiaProviderStub == null)
            {
                return;
            }

            // The id is rebuilt from the prefix and the current Index. Example: a stub created at
            // index 2 no longer matches once the item moves to index 0, so it is dropped.
            if (ITEM_PREFIX + this.Index != this.itemUiaProviderStub.GetAutomationIDInternal())
            {
                this.itemUiaProviderStub = null;
            }
        }

        
        /// <summary>
        /// UI Automation provider for one item, reporting it as a data item with no children. Its
        /// parent is the collection's stub, and scrolling it into view expands the group.
        /// </summary>
        internal class ItemUiaProviderStub : FragmentUIAProviderStub, System.Windows.Automation.Provider.IScrollItemProvider
        {

            internal ItemUiaProviderStub(UltraExplorerBarItem item) : base(item) { }

            private ItemUIElementBase ItemUIElement
            {
                get
                {
                    return this.Item.UIElement;
                }
            }

            public UltraExplorerBarItem Item
            {
                get
                {
                    // The context passed to the base constructor is the item itself.
                    return Context as UltraExplorerBarItem;
                }
            }

            internal string GetAutomationIDInternal()
            {
                return this.GetAutomationId();
            }

            protected override string CreateAutomationId()
            {

                // The id combines the fixed prefix with the item's index, which is why a reordered
                // item needs a new stub.
                return ITEM_PREFIX + this.Item.Index;
            }

            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                // Bounds are empty when the item has no element or its control is disposing or
                // disposed.
                UIElement uiElement = this.ItemUIElement;

                if (uiElement != null)
                {
                    Control uiParent = uiElement.Control;

                    if (uiParent != null && !uiParent.Disposing && !uiParent.IsDisposed)
                    {
                        return uiParent.RectangleToScreen(uiElement.Rect);
                    }
                }

                return System.Drawing.Rectangle.Empty;
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.DataItem;
            }

            protected internal override string GetDefaultName()
            {
                // The default name is the item's text.
                return GetDefaultName(this.Item);
            }

            internal static string GetDefaultName(UltraExplorerBarItem item)
            {
                return item.Text;
            }



            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                return null;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                return null;
            }
            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                // The fragment root is found from the control's element; a detached item has none.
                UltraExplorerBar exb = this.Item.ExplorerBar;

                if (exb == null)
                    return null;

                return Infragistics.Win.UIAutomation.Utilities.GetFragmentRootFromUIElement(exb.UIElement);
            }

            protected override bool GetIsEnabled()
            {
                // Enabled follows the item's resolved settings.
                return this.Item.SettingsResolved.Enabled;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                // The item is always reported as focusable.
                //
                return true;
            }

            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return this.Item.ExplorerBar;
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                // Requires a parent collection; the collection's own stub supplies the parent
                // provider.
                return this.Item.ParentCollection.GetUiaProviderStub().Provider;
            }

            public override object GetPatternProvider(AutomationPatternIds patternId)
            {


                return base.GetPatternProvider(patternId);
            }


            public override System.Windows.Automation.Provider.IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                return null;
            }

            void System.Windows.Automation.Provider.IScrollItemProvider.ScrollIntoView()
            {
                // Scrolling into view always expands a collapsed group.
                this.Item.EnsureItemInView(true);
            }

        }

        #region UltraExplorerBarItemTypeConverter Class

        /// <summary>
        /// Provides a type converter to convert <see cref="UltraExplorerBarItem"/> object to and from various formats.
        /// </summary>
        public sealed class UltraExplorerBarItemTypeConverter : TypeConverter
        {
            #region CanConvertTo

            /// <summary>
            /// Gets a value indicating whether this converter can convert an object to the given destination type.
            /// </summary>
            /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context. This parameter can be a null reference (Nothing in Visual Basic).</param>
            /// <param name="destinationType">A <see cref="System.Type"/> that represents the type you want to convert to.</param>
            /// <returns>
            /// true if this converter can perform the conversion; otherwise, false.
            /// </returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Only conversion to InstanceDescriptor is added, which designer serialization
                // uses to recreate the item in code.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                {
                    return true;
                }

                return base.CanConvertTo(context, destinationType);
            }
            #endregion // CanConvertTo

            #region ConvertTo

            /// <summary>
            /// Converts the given object to another type.
            /// The most common types to convert are to and from a string object. 
            /// The default implementation will make a call to ToString on the object if the object is valid and not null.
            /// </summary>
            /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/>
            /// that provides a format context that can be used to extract additional 
            /// information about the environment this converter is being invoked 
            /// from. This may be a null reference (Nothing in Visual Basic).</param>
            /// <param name="culture">The <see cref="System.Globalization.CultureInfo"/> to use as the current culture.</param>
            /// <param name="value">The <see cref="System.Object"/> to convert.</param>
            /// <param name="destinationType">The <see cref="System.Type"/> to convert the value parameter to.</param>
            /// <exception cref="System.ArgumentNullException">When the destinationType parameter is not a valid reference according to the IsValid(Object) method.</exception>
            /// <returns>
            /// An <see cref="System.Object"/> that represents the converted value.
            /// </returns>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // A null destination type is rejected with a localized message.
                if (destinationType == null)
                {
                    throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_V2_Exception_13"));
                }

                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
                   value is UltraExplorerBarItem)
                {
                    // The descriptor uses the runtime type's public parameterless constructor with
                    // no arguments and is marked incomplete, so the item's property values are not
                    // captured by the descriptor itself.
                    ConstructorInfo cInfo = value.GetType().GetConstructor(new Type[0]);

                    if (cInfo != null)
                        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(cInfo, new object[0], false);
                }

                // Other conversions, or a type without a parameterless constructor, fall back to
                // the base converter.
                return base.ConvertTo(context, culture, value, destinationType);
            }
            #endregion // ConvertTo
        }
        #endregion // UltraExplorerBarItemTypeConverter Class
    }
}
