/*
 * Defines one tab of a ribbon. It holds the caption, visibility, key tip, merge order, groups and
 * settings objects, saves and loads them, and works out how the tab item is drawn. Most public
 * setters run VerifyCanBeModified, store the value and raise NotifyPropChange. Changes raised by
 * the groups, settings and badge settings come back through OnSubObjectPropChanged and are passed
 * on with a property id. A tab gains a parent collection, ribbon and manager only in
 * OnAddedToCollection, so many members return null or do nothing before that. For MDI merging, a
 * merge tab attaches a child tab as its underlying tab, borrows that tab's settings objects,
 * copies its caption, visibility and key tip changes, and merges the child's groups into its own;
 * appearance is then filled phase by phase, from state-specific settings down to theme defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinTabs;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Serializable together with ISerializable means a formatter reads the tab through the
    /// protected constructor and writes it through ISerializable.GetObjectData. The TypeConverter
    /// lets the designer emit code that rebuilds a tab from its key alone.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(RibbonTab.RibbonTabConverter))]
    public class RibbonTab : Infragistics.Shared.KeyedSubObjectBase, ITabItem, ISerializable, IDeserializationCallback, IKeyTipProvider, IKeyTipContainer, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner, Infragistics.Win.UIAutomation.IProvideUIAutomation
    {
        /// <summary>
        /// Null means "not set" for the caption. ShouldSerialize, GetObjectData,
        /// CloneForRibbonCustomization and InitializeMdiMergeTabFromChild all treat any non-null
        /// caption as a set value.
        /// </summary>
        private const string DefaultCaption = null;
        /// <summary>
        /// Visible is saved, cloned and copied from a child tab only when it is false, which is the
        /// one value that differs from this default.
        /// </summary>
        private const bool DefaultVisible = true;
        /// <summary>
        /// KeyTip also defaults to null. Reset assigns it through the setter, so the value passes
        /// through ValidateKeyTip like any other assignment.
        /// </summary>
        private const string DefaultKeyTip = null;
        /// <summary>
        /// A merge order of zero is not written when saving, and Reset restores it.
        /// MergeOrderResolved reports the underlying tab's order in its place while a child tab is
        /// attached.
        /// </summary>
        private const int DEFAULT_MERGEORDER = 0;
        /// <summary>
        /// Key prefix for tabs made to host MDI child merges.
        /// </summary>
        internal const string MDI_MERGE_RIBBONTAB_PREFIX_KEY = "_mdichild.merge.ribbontab.key_";
        /// <summary>
        /// Sentinel for "no direction", outside the real enum values.
        /// </summary>
        private const RibbonLayoutItemDirection NoDirection = (RibbonLayoutItemDirection)(-1);
        /// <summary>
        /// Used by OnSubObjectPropChanged when a notice comes from something other than the groups,
        /// the two settings objects or the badge settings. The notice is still forwarded, carrying
        /// this id.
        /// </summary>
        private const PropertyIds NoPropertyId = (PropertyIds)(-1);

        private string caption;
        /// <summary>
        /// The group object this tab belongs to. The key field below mirrors it, so the link can be
        /// rebuilt after loading, when only the key has been read.
        /// </summary>
        private ContextualTabGroup contextualTabGroup;
        /// <summary>
        /// Groups, GroupSettings and Settings are created lazily by their getters. The fields stay
        /// null until first read or until loaded, and the Has* and ShouldSerialize* members test
        /// the fields, so asking never creates an object.
        /// </summary>
        private RibbonGroupCollection groups;
        private RibbonGroupSettings groupSettings;
        /// <summary>
        /// While a child tab is attached, this field points at the child's settings object (see
        /// HookUnderlyingTab). Its Owner is then the child, and ShouldSerializeSettings skips it
        /// for that reason.
        /// </summary>
        internal RibbonTabSettings settings;
        /// <summary>
        /// Cached positions. Index, VisibleIndex and ContextualTabGroupIndex trust a value only
        /// while the list still holds this tab at that slot, and look the tab up again otherwise.
        /// </summary>
        private int index;
        private int visibleIndex;
        /// <summary>
        /// Backing store for ITabItem.Tag, kept apart from the Tag inherited from the base class.
        /// The tab manager's value therefore never overwrites the tag that is serialized and
        /// cloned.
        /// </summary>
        private object tabItemTag;
        private int tabGroupIndex;
        /// <summary>
        /// Built on first read by Layout and kept for the life of the tab. DirtyAllMetrics and the
        /// customize-mode handlers invalidate it rather than replace it.
        /// </summary>
        private RibbonTabPageLayoutItem layout;
        /// <summary>
        /// Can hold a key with no matching group yet. InitializeSerializedObjectsFromKey resolves
        /// it once the tab reaches a ribbon, and the group setter then replaces it with the found
        /// group's key or null.
        /// </summary>
        private string contextualTabGroupKey;
        /// <summary>
        /// Plain storage behind ScrollPosition. Within this class only that property reads or
        /// writes it.
        /// </summary>
        private int scrollPosition;
        private string keyTip;
        /// <summary>
        /// inherited makes the tab read-only in design mode through CanBeModified.
        /// hasInheritedGroups tells ResetGroups to keep the inherited groups and remove only local
        /// ones.
        /// </summary>
        private bool inherited;
        private bool hasInheritedGroups;
        private RibbonTabItemAccessibleObject tabItemAccessibleObject;
        /// <summary>
        /// Output of the latest appearance resolution, read back through
        /// IsDefaultNonSelectedHotTrackedAppearance. Each call of the three-argument
        /// ResolveTabItemAppearance clears it before anything else.
        /// </summary>
        private bool isDefaultNonSelectedHotTrackedAppearance;
        private int mergeOrder;
        /// <summary>
        /// Marks a tab built only to host a merged child tab. Such a tab is hidden whenever no
        /// child tab is attached.
        /// </summary>
        private bool isMdiMergeTab;
        /// <summary>
        /// The MDI child tab this merge tab is showing. It is changed only by
        /// InternalSetUnderlyingTab, UnhookUnderlyingTab and CloneForRibbonCustomization.
        /// </summary>
        private RibbonTab underlyingTab;
        /// <summary>
        /// Set when the tab joins a tab collection, and cleared on removal or dispose. Ribbon,
        /// ToolbarsManager, Index and VisibleIndex all go through it, so all of them fail soft
        /// while it is null.
        /// </summary>
        private RibbonTabCollection parentCollection;
        /// <summary>
        /// Result cache for AttachedParentTab. It holds a tab of the MDI parent's ribbon, not of
        /// this tab's own ribbon.
        /// </summary>
        private RibbonTab cachedAttachedParentTab;
        /// <summary>
        /// Created once by UnderlyingRibbonTabPropChangedHandler and reused for both adding and
        /// removing the handler on the underlying tab's change event.
        /// </summary>
        private Infragistics.Shared.SubObjectPropChangeEventHandler underlyingRibbonTabPropChangedHandler;
        /// <summary>
        /// This tab's own stock flag. The IsStockItem property reports the underlying tab's flag in
        /// its place while a child tab is attached.
        /// </summary>
        private bool isStockItem;
        /// <summary>
        /// Images from ribbon customization, typed as object. The clone copies string and Image
        /// values. The customized and stock slots are separate, so IsStockItem can move an image
        /// from one to the other.
        /// </summary>
        private object ribbonCustomizedImage;
        private object ribbonCustomizedStockImage;
        /// <summary>
        /// Lowercase key of the child tab this merge tab held during a ribbon customization.
        /// SynchronizeRibbonCustomizationMergedTabKey writes it, and it is saved with the tab.
        /// </summary>
        private string ribbonCustomizationMergedTabKey;
        /// <summary>
        /// Group keys for which GetParentGroupToMergeWith does not create a new merge group once
        /// the ribbon has been customized. It is saved as a list or an array depending on the
        /// format in use.
        /// </summary>
        private List<string> nonAutogenerateMergeGroupKeys;
        /// <summary>
        /// Each time a new object is stored here, SubObjectPropChangeHandler is hooked to it, in
        /// the getter, the setter and the loading constructor alike.
        /// </summary>
        private ToolNotificationBadgeSettings notificationBadgeSettings;
        /// <summary>
        /// Created on first use by AutomationProviderStub and kept for the life of the tab.
        /// </summary>
        private RibbonTabUiaProviderStub uiaProviderStub;
        /// <summary>
        /// The initializer runs before any constructor body, the loading one included. A loaded tab
        /// whose data has no Visible entry therefore stays visible.
        /// </summary>
        private bool visible = DefaultVisible;

        /// <summary>
        /// The key doubles as the caption when none is given.
        /// </summary>
        public RibbonTab(string key) : this(key, key)
        {
        }

        /// <summary>
        /// The caption goes straight into the field, so construction raises no change notice and
        /// skips the modify check. The key goes to the base class.
        /// </summary>
        public RibbonTab(string key, string caption) : base(key)
        {
            this.caption = caption;
        }

        /// <summary>
        /// Runs in place of the other constructors when a formatter loads the tab. Field
        /// initializers still run first. The tab has no collection yet, so no ribbon or manager can
        /// be reached while the entries are read.
        /// </summary>
        protected RibbonTab(SerializationInfo info, StreamingContext context)
        {
            // Unknown names are skipped, apart from the tag. A missing entry keeps the field's
            // default.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "Caption":
                        caption = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), caption);
                        break;
                    case "ContextualTabGroup":
                        contextualTabGroup = (ContextualTabGroup)SerializationUtils.DeserializeProperty(entry, typeof(ContextualTabGroup), contextualTabGroup);
                        break;
                    case "ContextualTabGroupKey":
                        contextualTabGroupKey = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), contextualTabGroupKey);
                        break;
                    case "GroupSettings":
                        groupSettings = (RibbonGroupSettings)SerializationUtils.DeserializeProperty(entry, typeof(RibbonGroupSettings), groupSettings);
                        break;
                    case "Settings":
                        settings = (RibbonTabSettings)SerializationUtils.DeserializeProperty(entry, typeof(RibbonTabSettings), settings);
                        break;
                    case "Groups":
                        groups = (RibbonGroupCollection)SerializationUtils.DeserializeProperty(entry, typeof(RibbonGroupCollection), groups);
                        break;
                    case "Visible":
                        visible = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), visible);
                        break;
                    case "Key":
                        // Goes through the overridden Key setter and not a field. The setter also
                        // walks Groups to tell each group about the new key.
                        Key = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), Key);
                        break;
                    case "KeyTip":
                        keyTip = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), keyTip);
                        break;
                    case "MergeOrder":
                        mergeOrder = (int)SerializationUtils.DeserializeProperty(entry, typeof(int), mergeOrder);
                        break;
                    case "IsMdiMergeTab":
                        isMdiMergeTab = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), isMdiMergeTab);
                        break;
                    case "IsStockItem":
                        // The setter is used here, so an image saved before this entry is moved to
                        // the stock slot when the flag is true. The entry order then matters.
                        IsStockItem = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), false);
                        break;
                    case "RibbonCustomizedImage":
                        // Unlike the typed entries above, the image entries are read with
                        // DeserializeObjectProperty, without a target type or a fallback value.
                        ribbonCustomizedImage = SerializationUtils.DeserializeObjectProperty(entry);
                        break;
                    case "RibbonCustomizedStockImage":
                        ribbonCustomizedStockImage = SerializationUtils.DeserializeObjectProperty(entry);
                        break;
                    case "RibbonCustomizationMergedTabKey":
                        ribbonCustomizationMergedTabKey = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), ribbonCustomizationMergedTabKey);
                        break;
                    case "NonAutogenerateMergeGroupKeys":
                        // The same key is stored as a list in the binary format and as a string
                        // array otherwise.
                        if (UltraToolbarsManager.UsingBinaryFormat)
                        {
                            nonAutogenerateMergeGroupKeys = (List<string>)SerializationUtils.DeserializeObjectProperty(entry);
                        }
                        else
                        {
                            nonAutogenerateMergeGroupKeys = new List<string>((string[])SerializationUtils.DeserializeObjectProperty(entry));
                        }
                        break;
                    case "NotificationBadgeSettings":
                        // Passes null as the fallback, where the other entries pass their current
                        // field value.
                        notificationBadgeSettings = (ToolNotificationBadgeSettings)SerializationUtils.DeserializeProperty(entry, typeof(ToolNotificationBadgeSettings), null);
                        // Badge settings are hooked here. The other sub-objects are hooked in
                        // OnDeserialization.
                        notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                        break;
                    default:
                        // The tag entry is compared against the base class's TagSerializationName
                        // and not a literal, and DeserializeTag restores it.
                        if (entry.Name == TagSerializationName)
                        {
                            DeserializeTag(entry);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Used for tabs created to host merged MDI child content.
        /// </summary>
        internal RibbonTab(string key, string caption, bool isMdiMergeTab) : this(key, caption)
        {
            // Set after the chained constructors have run. A merge tab then starts hidden through
            // IsHiddenByMdiMerge until InternalSetUnderlyingTab attaches a child tab.
            this.isMdiMergeTab = isMdiMergeTab;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RibbonTab AttachedParentTab
        {
            get
            {
                // The parent tab is cached after the first successful lookup. ClearCachedMdiInfo
                // and OnDispose reset it, so it is found again once the MDI parent detaches.
                if (cachedAttachedParentTab == null)
                {
                    // A tab outside any ribbon has no manager, so there is no MDI parent to
                    // search.
                    UltraToolbarsManager manager = ToolbarsManager;
                    if (manager == null)
                    {
                        return null;
                    }

                    UltraToolbarsManager parentManager = manager.MdiParentManager;
                    // A parent tab is returned only while this tab's manager is the parent's
                    // active MDI child manager. Otherwise the result is null and nothing is
                    // cached.
                    if (parentManager == null || parentManager.ActiveMdiChildManager != manager)
                    {
                        return null;
                    }

                    // The first pass prefers the parent tab that is already merged with this tab.
                    foreach (RibbonTab parentTab in parentManager.Ribbon.Tabs)
                    {
                        // A reference comparison. A parent tab matches only if its underlying tab
                        // is this very instance, not another tab with the same key.
                        if (parentTab.UnderlyingTab == this)
                        {
                            cachedAttachedParentTab = parentTab;
                            break;
                        }
                    }

                    // If no tab is merged yet, fall back to a parent tab with the same key,
                    // compared in lowercase, which makes the match case-insensitive.
                    if (cachedAttachedParentTab == null)
                    {
                        string key = KeyLowercaseInterned;
                        foreach (RibbonTab parentTab in parentManager.Ribbon.Tabs)
                        {
                            if (parentTab.KeyLowercaseInterned == key)
                            {
                                cachedAttachedParentTab = parentTab;
                                break;
                            }
                        }
                    }
                }

                // When neither loop finds a match, null is returned and nothing is cached, so the
                // next call searches again from the start.
                return cachedAttachedParentTab;
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_Caption")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [DefaultValue(DefaultCaption)]
        [Localizable(true)]
        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                // String equality, not reference identity. Setting a caption equal to the current
                // one does nothing. Example: setting "Home" on a tab whose caption is "Home"
                // returns at once, with no check, no redraw and no notice.
                if (value != caption)
                {
                    VerifyCanBeModified();
                    caption = value;
                    // Asks the ribbon to redraw, with the text marked as changed and the image as
                    // unchanged, before the change notice goes out.
                    DirtyTabItem(true, true, false);
                    NotifyPropChange(PropertyIds.Caption);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_ContextualTabGroup")]
        [DefaultValue(null)]
        [System.ComponentModel.Editor(typeof(RibbonTab.ContextualTabGroupUITypeEditor), typeof(UITypeEditor))]
        public ContextualTabGroup ContextualTabGroup
        {
            get
            {
                return contextualTabGroup;
            }
            set
            {
                // Setting the same group again is a no-op. This also avoids removing the tab from
                // the group and adding it back.
                if (value == contextualTabGroup)
                {
                    return;
                }

                // A tab can only join a contextual group that belongs to the same ribbon. Null is
                // always allowed and detaches the tab.
                if (value != null && value.Ribbon != this.Ribbon)
                {
                    // Nothing has been modified yet when this throws, so the tab keeps its old
                    // group.
                    throw new ArgumentException(Infragistics.Shared.SR.GetString("RibbonTab_TabAndGroupMustBelongToSameInstance"));
                }

                // The modify check comes after the argument check and before any change. An
                // inherited tab in design mode therefore throws with its group membership
                // untouched.
                VerifyCanBeModified();

                // Leave the old group's Tabs list before switching, so the tab is never listed in
                // two groups.
                if (ContextualTabGroupIndex >= 0)
                {
                    // Removes the tab by its cached position, which ContextualTabGroupIndex has
                    // just checked against the old group's list.
                    contextualTabGroup.Tabs.RemoveAt(ContextualTabGroupIndex);
                }

                contextualTabGroup = value;

                // Join the new group only once the tab is in a collection. OnAddedToCollection
                // performs the join that is skipped here.
                if (contextualTabGroup != null && PrimaryCollection != null && ContextualTabGroupIndex < 0)
                {
                    contextualTabGroup.Tabs.Add(this);
                }

                // Keeps the stored key in step with the group, so a null group also clears the
                // key.
                contextualTabGroupKey = value != null ? value.Key : null;

                // The change is not reported when it happens during OnDispose.
                if (!Disposed)
                {
                    NotifyPropChange(PropertyIds.ContextualTabGroup);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public string ContextualTabGroupKey
        {
            get
            {
                // The key is refreshed from the live group on every read, so serialization writes
                // the current group key and not a stale one.
                if (contextualTabGroup != null)
                {
                    contextualTabGroupKey = contextualTabGroup.Key;
                }
                else
                {
                    contextualTabGroupKey = null;
                }
                return contextualTabGroupKey;
            }
            set
            {
                // Example: setting "Tools" on a tab in a ribbon that has no group with that key
                // clears the group, and the ContextualTabGroup setter then sets this field back to
                // null. Off a ribbon the key "Tools" stays until the tab is added.
                contextualTabGroupKey = value;
                // Setting the key re-links the group object at once when the tab is in a ribbon.
                // Before that, the key waits for HookupAllSubObjects or OnAddedToCollection.
                InitializeSerializedObjectsFromKey();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_Groups")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public RibbonGroupCollection Groups
        {
            get
            {
                // The collection is created and hooked once. Later reads return the same object,
                // so code can hold on to it.
                if (groups == null)
                {
                    groups = new RibbonGroupCollection(this);
                    groups.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return groups;
            }
        }

        internal bool HasGroups
        {
            get
            {
                // Tests the field, so asking never creates an empty collection. An empty
                // collection counts as having no groups.
                return groups != null && groups.Count > 0;
            }
        }

        /// <summary>
        /// An empty collection is not saved. GetObjectData and ShouldSerialize both rely on this
        /// test.
        /// </summary>
        public bool ShouldSerializeGroups()
        {
            return groups != null && groups.Count > 0;
        }

        public void ResetGroups()
        {
            // In design mode with inherited groups, only groups added locally are removed.
            // Inherited groups are kept, because they belong to the base form.
            if (this.Ribbon != null && this.Ribbon.IsDesignMode && hasInheritedGroups)
            {
                // Walks backward so that RemoveAt does not shift the items still to be visited.
                // Example: with [A inherited, B, C inherited], index 2 keeps C, index 1 removes B
                // and index 0 keeps A.
                for (int i = groups.Count - 1; i >= 0; i--)
                {
                    if (!groups[i].Inherited)
                    {
                        groups.RemoveAt(i);
                    }
                }
                return;
            }

            if (groups != null)
            {
                // Outside that design-mode case every group is removed, inherited or not.
                groups.Clear();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_GroupSettings")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public RibbonGroupSettings GroupSettings
        {
            get
            {
                if (groupSettings == null)
                {
                    groupSettings = new RibbonGroupSettings(this);
                    groupSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return groupSettings;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasGroupSettings
        {
            get
            {
                // Reports whether the object exists, not whether it holds any non-default value.
                return groupSettings != null;
            }
        }

        public bool ShouldSerializeGroupSettings()
        {
            // Settings that came from an underlying MDI child tab are owned by that tab, so they
            // are not saved with this one.
            if (groupSettings != null && groupSettings.Owner == this)
            {
                // The default check is left to the settings object itself.
                return groupSettings.ShouldSerialize();
            }
            return false;
        }

        public void ResetGroupSettings()
        {
            if (groupSettings != null)
            {
                // Resets the values in place. The object and its change handler stay.
                groupSettings.Reset();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Index
        {
            get
            {
                if (parentCollection != null)
                {
                    // The cached index is checked against the collection and found again only when
                    // it is out of range or points at another tab. A tab outside any collection
                    // returns -1.
                    if (index < 0 || index >= parentCollection.Count || parentCollection[index] != this)
                    {
                        // Example: a tab cached at index 2. After a tab is inserted at index 0,
                        // slot 2 holds a different tab, so IndexOf runs again and gives 3.
                        index = parentCollection.IndexOf(this);
                    }
                }
                else
                {
                    index = -1;
                }
                return index;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsStockItem
        {
            get
            {
                // A merged tab reports and stores the stock flag on the child tab it is showing,
                // not on itself.
                RibbonTab tab = UnderlyingTab;
                if (tab != null)
                {
                    // Goes through the child's property, so a chain of underlying tabs is followed
                    // until one tab has none.
                    return tab.IsStockItem;
                }
                return isStockItem;
            }
            set
            {
                // Marking the tab as a stock item moves the customized image to the stock image
                // slot, so the two are never both set from this step.
                if (value && ribbonCustomizedImage != null)
                {
                    ribbonCustomizedStockImage = ribbonCustomizedImage;
                    ribbonCustomizedImage = null;
                }

                RibbonTab tab = UnderlyingTab;
                if (tab != null)
                {
                    // The flag is written on the child tab, while any image moved above stays on
                    // this tab.
                    tab.IsStockItem = value;
                    return;
                }
                isStockItem = value;
            }
        }

        [DefaultValue(DefaultKeyTip)]
        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_KeyTip")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Localizable(true)]
        public string KeyTip
        {
            get
            {
                return keyTip;
            }
            set
            {
                // The key tip is normalized before the compare, so a value that only differs
                // before validation does not count as a change.
                ToolbarsManagerUtilities.ValidateKeyTip(ref value);
                if (value != keyTip)
                {
                    VerifyCanBeModified();
                    keyTip = value;
                    NotifyPropChange(PropertyIds.KeyTip);
                }
            }
        }

        [DefaultValue(DEFAULT_MERGEORDER)]
        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_MergeOrder")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public int MergeOrder
        {
            get
            {
                return mergeOrder;
            }
            set
            {
                // The modify check runs before the value changes. Only a real change raises the
                // MergeOrder notice, and no redraw is requested here.
                if (value != mergeOrder)
                {
                    VerifyCanBeModified();
                    mergeOrder = value;
                    NotifyPropChange(PropertyIds.MergeOrder);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RibbonTabCollection ParentCollection
        {
            get
            {
                // Null until OnAddedToCollection runs with a RibbonTabCollection. It is cleared
                // again by removal from that collection or by dispose.
                return parentCollection;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Ribbon Ribbon
        {
            get
            {
                if (parentCollection != null)
                {
                    return parentCollection.Ribbon;
                }
                return null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object RibbonCustomizedImage
        {
            get
            {
                return ribbonCustomizedImage;
            }
            set
            {
                // Only assigns. Unlike the other public setters, it has no modify check, no redraw
                // and no change notice.
                if (value != ribbonCustomizedImage)
                {
                    ribbonCustomizedImage = value;
                }
            }
        }

        internal bool ShouldSerializeRibbonCustomizedImage()
        {
            // Also serves as the "has a customized image" test in appearance resolution and in
            // CloneForRibbonCustomization.
            return RibbonCustomizedImage != null;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_Settings")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public RibbonTabSettings Settings
        {
            get
            {
                if (settings == null)
                {
                    settings = new RibbonTabSettings(this);
                    settings.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return settings;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasSettings
        {
            get
            {
                return settings != null;
            }
        }

        public bool ShouldSerializeSettings()
        {
            // Same owner test as ShouldSerializeGroupSettings. Settings borrowed from an attached
            // child tab are not saved with this tab.
            if (settings != null && settings.Owner == this)
            {
                return settings.ShouldSerialize();
            }
            return false;
        }

        public void ResetSettings()
        {
            if (settings != null)
            {
                settings.Reset();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UIElement UIElement
        {
            get
            {
                // Read fresh on each call and never cached, so the result follows the current tab
                // area.
                Ribbon ribbon = this.Ribbon;
                // There is no element while the tab area is hidden or the tab is outside a ribbon.
                if (ribbon == null || !ribbon.IsTabAreaVisible)
                {
                    return null;
                }
                return ribbon.TabManager.GetUIElement(this);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RibbonTab UnderlyingTab
        {
            get
            {
                return underlyingTab;
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_Visible")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [DefaultValue(DefaultVisible)]
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                // Stores only this tab's own flag. VisibleResolved also weighs the MDI merge
                // state, the contextual group and customize mode.
                if (value != visible)
                {
                    VerifyCanBeModified();
                    visible = value;
                    NotifyPropChange(PropertyIds.Visible);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int VisibleIndex
        {
            get
            {
                if (parentCollection != null)
                {
                    // Same cache check as Index, but against the visible tabs. A tab that is
                    // hidden gives -1.
                    if (visibleIndex < 0 || visibleIndex >= parentCollection.VisibleTabs.Count || parentCollection.VisibleTabs[visibleIndex] != this)
                    {
                        // Example: a hidden tab is not in VisibleTabs, so IndexOf gives -1. That
                        // -1 is stored, and it fails the range check on the next read, so the
                        // lookup runs again.
                        visibleIndex = parentCollection.VisibleTabs.IndexOf(this);
                    }
                }
                else
                {
                    visibleIndex = -1;
                }
                return visibleIndex;
            }
        }

        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_NotificationBadgeSettings")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ToolNotificationBadgeSettings NotificationBadgeSettings
        {
            get
            {
                // Created on first read with the same hook that the setter adds, so even a default
                // object passes its changes on to this tab.
                if (notificationBadgeSettings == null)
                {
                    notificationBadgeSettings = new ToolNotificationBadgeSettings();
                    notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                }
                return notificationBadgeSettings;
            }
            set
            {
                // The old settings are unhooked before the swap, so a replaced settings object no
                // longer raises changes on this tab.
                if (notificationBadgeSettings != value)
                {
                    if (notificationBadgeSettings != null)
                    {
                        notificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                    }

                    notificationBadgeSettings = value;

                    if (notificationBadgeSettings != null)
                    {
                        notificationBadgeSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
                    }

                    // Raised even when the new value is null, which is what
                    // ResetNotificationBadgeSettings assigns.
                    NotifyPropChange(PropertyIds.NotificationBadgeSettings);
                }
            }
        }

        public bool ShouldSerializeNotificationBadgeSettings()
        {
            if (notificationBadgeSettings != null)
            {
                // A present object holding only default values is not saved. A missing object is
                // not saved either.
                return notificationBadgeSettings.ShouldSerialize();
            }
            return false;
        }

        public void ResetNotificationBadgeSettings()
        {
            // Reset means null here. The getter then builds a fresh default object the next time
            // it is read.
            NotificationBadgeSettings = null;
        }

        internal bool CanBeModified
        {
            get
            {
                // Inherited tabs are read-only only in design mode. At run time they can change.
                if (inherited && ToolbarsManager != null)
                {
                    return !ToolbarsManager.IsDesignMode;
                }
                return true;
            }
        }

        internal int ContextualTabGroupIndex
        {
            get
            {
                if (contextualTabGroup != null)
                {
                    // Same lazy index check as Index, against the contextual group's Tabs list.
                    if (tabGroupIndex < 0 || tabGroupIndex >= contextualTabGroup.Tabs.Count || contextualTabGroup.Tabs[tabGroupIndex] != this)
                    {
                        tabGroupIndex = contextualTabGroup.Tabs.IndexOf(this);
                    }
                }
                else
                {
                    tabGroupIndex = -1;
                }
                return tabGroupIndex;
            }
        }

        internal void DirtyTabItem(bool invalidate, bool textChanged, bool imageChanged)
        {
            // Outside a ribbon there is nothing to redraw, so the call does nothing.
            if (this.Ribbon != null)
            {
                this.Ribbon.DirtyTabItem(this, invalidate, textChanged, imageChanged);
            }
        }

        internal bool Inherited
        {
            get
            {
                return inherited;
            }
            set
            {
                // Setting the flag to false leaves hasInheritedGroups and the groups' own flags as
                // they were.
                inherited = value;
                // Marking a tab inherited also marks every existing group as inherited, and
                // records this for ResetGroups. Groups added later are not marked.
                if (value && groups != null && groups.Count > 0)
                {
                    hasInheritedGroups = true;
                    for (int i = 0; i < Groups.Count; i++)
                    {
                        Groups[i].Inherited = true;
                    }
                }
            }
        }

        internal bool IsDefaultNonSelectedHotTrackedAppearance
        {
            get
            {
                return isDefaultNonSelectedHotTrackedAppearance;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsHiddenByMdiMerge
        {
            get
            {
                // A merge tab with no child tab attached is hidden.
                return isMdiMergeTab && underlyingTab == null;
            }
        }

        internal bool IsMdiMergeTab
        {
            get
            {
                return isMdiMergeTab;
            }
        }

        internal RibbonTabPageLayoutItem Layout
        {
            get
            {
                // Built on first read and kept, so the tab page layout lives as long as the tab.
                if (layout == null)
                {
                    layout = new RibbonTabPageLayoutItem(this);
                }
                return layout;
            }
        }

        internal int MergeOrderResolved
        {
            get
            {
                // Merged tabs sort by the child tab's merge order.
                if (UnderlyingTab != null)
                {
                    return UnderlyingTab.MergeOrder;
                }
                return MergeOrder;
            }
        }

        internal MicrosoftColorTable MSColors
        {
            get
            {
                // Reads ToolbarsManager without a null check, so it works only while the tab is in
                // a managed ribbon.
                return ToolbarsManager.MSColors;
            }
        }

        internal List<string> NonAutogenerateMergeGroupKeys
        {
            get
            {
                // Created empty on first read. HasNonAutogenerateMergeGroupKeys tests the field,
                // so it never creates the list.
                if (nonAutogenerateMergeGroupKeys == null)
                {
                    nonAutogenerateMergeGroupKeys = new List<string>();
                }
                return nonAutogenerateMergeGroupKeys;
            }
        }

        internal bool HasNonAutogenerateMergeGroupKeys
        {
            get
            {
                return nonAutogenerateMergeGroupKeys != null && nonAutogenerateMergeGroupKeys.Count > 0;
            }
        }

        internal string RibbonCustomizationMergedTabKey
        {
            get
            {
                return ribbonCustomizationMergedTabKey;
            }
        }

        internal bool ShouldSerializeRibbonCustomizationMergedTabKey()
        {
            // Both a null key and an empty key count as unset, and neither is saved.
            return !string.IsNullOrEmpty(RibbonCustomizationMergedTabKey);
        }

        internal object RibbonCustomizedStockImage
        {
            get
            {
                return ribbonCustomizedStockImage;
            }
        }

        internal bool ShouldSerializeRibbonCustomizedStockImage()
        {
            return RibbonCustomizedStockImage != null;
        }

        internal int ScrollPosition
        {
            get
            {
                return scrollPosition;
            }
            set
            {
                scrollPosition = value;
            }
        }

        internal UltraToolbarsManager ToolbarsManager
        {
            get
            {
                // The chain runs from collection to ribbon to the ribbon's manager. A break at the
                // collection or ribbon step gives null.
                Ribbon ribbon = this.Ribbon;
                if (ribbon == null)
                {
                    return null;
                }
                return ribbon.ToolbarsManager;
            }
        }

        internal UIRole UIRole
        {
            get
            {
                UltraToolbarsManager manager = ToolbarsManager;
                if (manager == null)
                {
                    return null;
                }
                // The styling role for ribbon tab items of this manager. HasTabImage and
                // appearance resolution ask it for per-state appearances.
                return StyleUtils.GetRole(manager, StyleUtils.Role.RibbonTabItem);
            }
        }

        internal bool VisibleResolved
        {
            get
            {
                // Passes true, so in design-time customizing every tab counts as visible.
                // IsVisible(false) is the strict test.
                return IsVisible(true);
            }
        }

        protected internal Infragistics.Shared.SubObjectPropChangeEventHandler UnderlyingRibbonTabPropChangedHandler
        {
            get
            {
                if (underlyingRibbonTabPropChangedHandler == null)
                {
                    underlyingRibbonTabPropChangedHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(OnUnderlyingRibbonTabPropChanged);
                }
                return underlyingRibbonTabPropChangedHandler;
            }
        }

        public void BringIntoView()
        {
            if (this.Ribbon == null)
            {
                // Throws before anything changes when the tab is not in a ribbon.
                throw new InvalidOperationException(Infragistics.Shared.SR.GetString("RibbonTab_TabHasNotBeenAddedToRibbon"));
            }
            this.Ribbon.BringIntoView(this);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public RibbonTab CloneForRibbonCustomization(List<string> excludedToolKeys)
        {
            // The clone is built field by field, and only values that differ from the defaults are
            // copied. Settings are cloned only when this tab owns them and has something to save.
            RibbonTab clone = new RibbonTab(Key);

            if (caption != null)
            {
                clone.caption = caption;
            }

            // The tag is copied by reference, and only when the base class reports it as worth
            // saving.
            if (ShouldSerializeTag())
            {
                clone.Tag = Tag;
            }

            if (ShouldSerializeGroupSettings())
            {
                clone.groupSettings = (RibbonGroupSettings)groupSettings.Clone(this);
                // The clone subscribes with its own handler, so changes to the copy reach the
                // clone and not the source.
                clone.groupSettings.SubObjectPropChanged += clone.SubObjectPropChangeHandler;
            }

            if (keyTip != null)
            {
                clone.keyTip = keyTip;
            }

            // Only false is copied, because the clone is created with visible already set to true.
            if (!visible)
            {
                clone.visible = visible;
            }

            if (ShouldSerializeSettings())
            {
                clone.settings = settings.Clone(this);
                clone.settings.SubObjectPropChanged += clone.SubObjectPropChangeHandler;
            }

            if (ShouldSerializeRibbonCustomizedImage())
            {
                if (ribbonCustomizedImage is string)
                {
                    // A string image is treated as a key or name and copied. An Image is cloned as
                    // a bitmap copy. Other types are not copied.
                    clone.ribbonCustomizedImage = ((string)ribbonCustomizedImage).Clone();
                }
                else if (ribbonCustomizedImage is Image)
                {
                    // Image.Clone gives a separate image object, so each tab holds its own copy.
                    clone.ribbonCustomizedImage = ((Image)ribbonCustomizedImage).Clone();
                }
            }

            if (ShouldSerializeRibbonCustomizedStockImage())
            {
                if (ribbonCustomizedStockImage is string)
                {
                    clone.ribbonCustomizedStockImage = ((string)ribbonCustomizedStockImage).Clone();
                }
                else if (ribbonCustomizedStockImage is Image)
                {
                    clone.ribbonCustomizedStockImage = ((Image)ribbonCustomizedStockImage).Clone();
                }
            }

            // The merge flag and the underlying tab are copied together. A clone of an attached
            // merge tab is therefore not hidden by IsHiddenByMdiMerge.
            clone.isMdiMergeTab = isMdiMergeTab;
            // The clone shares the same underlying child tab reference. Its settings are not
            // hooked to that tab.
            clone.underlyingTab = underlyingTab;

            if (HasGroups)
            {
                foreach (RibbonGroup group in groups)
                {
                    // Add returns the new index, which is used to reach the group just added.
                    int groupIndex = clone.Groups.Add(group.CloneForRibbonCustomization(excludedToolKeys));
                    // Each cloned group records which merged tab and group it came from.
                    clone.Groups[groupIndex].SynchronizeRibbonCustomizationMergedKeys();
                }
            }

            return clone;
        }

        public void Reposition(RibbonTab relativeTab, RelativePosition relativePosition)
        {
            if (this.Ribbon == null)
            {
                throw new InvalidOperationException(Infragistics.Shared.SR.GetString("RibbonTab_TabHasNotBeenAddedToRibbon"));
            }
            // The collection performs the move. relativeTab and relativePosition are passed
            // through without checks here.
            this.Ribbon.Tabs.RepositionTab(this, relativeTab, relativePosition);
        }

        public void ResolveTabItemAppearance(ref AppearanceData appearance)
        {
            // Asks for every render and cursor property. Each flag is cleared as a source fills
            // it.
            AppearancePropFlags requestedProps = AppearancePropFlags.AllRenderAndCursor;
            ResolveTabItemAppearance(ref appearance, ref requestedProps);
        }

        public void ResolveTabItemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Without a ribbon there is no tab provider to ask. The tab is then resolved as
            // Normal, so the hot, active and selected phases are all skipped.
            TabState tabState = this.Ribbon != null ? this.Ribbon.TabProvider.GetTabItemState(this) : TabState.Normal;
            ResolveTabItemAppearance(ref appearance, ref requestedProps, tabState);
        }

        public bool ShouldSerialize()
        {
            // The tab counts as changed when any property differs from its default, including
            // groups, tag and badge settings. Image and merge fields are not checked here.
            return caption != null
                || !visible
                || contextualTabGroup != null
                || ShouldSerializeGroups()
                || ShouldSerializeTag()
                || ShouldSerializeGroupSettings()
                || ShouldSerializeSettings()
                || keyTip != null
                || mergeOrder != DEFAULT_MERGEORDER
                || ShouldSerializeNotificationBadgeSettings();
        }

        public void Reset()
        {
            // Setters are used and not fields, so each reset raises its change notice and the
            // read-only check for inherited tabs still applies.
            Caption = DefaultCaption;
            Visible = DefaultVisible;
            this.ContextualTabGroup = null;
            ResetTag();
            ResetGroupSettings();
            ResetGroups();
            ResetSettings();
            this.KeyTip = DefaultKeyTip;
            MergeOrder = DEFAULT_MERGEORDER;
            ResetNotificationBadgeSettings();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SynchronizeRibbonCustomizationMergedTabKey()
        {
            // This does nothing unless a ribbon customization is running, or the tab is outside a
            // manager.
            if (ToolbarsManager != null && !ToolbarsManager.RibbonCustomizationInProgress)
            {
                return;
            }

            if (IsMdiMergeTab && UnderlyingTab != null)
            {
                // The child key is stored in lowercase interned form, to match the lookups used
                // elsewhere.
                ribbonCustomizationMergedTabKey = UnderlyingTab.KeyLowercaseInterned;
                return;
            }

            // Any tab that is not an attached merge tab loses a previously stored key at this
            // point.
            ribbonCustomizationMergedTabKey = null;
        }

        /// <summary>
        /// Empty hook for derived classes. ISerializable.GetObjectData calls it last, after all of
        /// this class's entries are written.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Empty hook for derived classes. The deserialization callback calls it after the settings
        /// and groups handlers are hooked again.
        /// </summary>
        protected virtual void OnDeserialization(object sender)
        {
        }

        protected void ResolveTabItemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, TabState tabState)
        {
            // Cleared first, so that only the non-selected hot branch of
            // ResolveDefaultTabItemAppearance can set it for this pass. A pass that never reaches
            // that branch leaves it false.
            isDefaultNonSelectedHotTrackedAppearance = false;

            ContextualTabGroup tabGroup = this.ContextualTabGroup;
            bool hasSettings = HasSettings;
            bool hasGroupTabSettings = tabGroup != null && tabGroup.HasTabSettings;
            Ribbon ribbon = this.Ribbon;
            bool hasRibbon = ribbon != null;
            // True only for the designer's placeholder tab that adds new tabs.
            bool isDesignerAddTab = ribbon != null && ribbon.DesignerAddTab == this;
            UltraToolbarsManager manager = ToolbarsManager;
            // Each settings source is taken only if it already exists, so resolving never creates
            // an empty settings object.
            RibbonTabSettings tabSettings = hasSettings ? Settings : null;
            RibbonTabSettings groupTabSettings = hasGroupTabSettings ? tabGroup.TabSettings : null;
            RibbonTabSettings ribbonTabSettings = hasRibbon ? ribbon.TabSettings : null;
            UIRole role = UIRole;
            // Decides whether the style role is merged before or after the control settings, and
            // whether the control settings are used at all.
            ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(manager);

            // The designer's "add tab" placeholder gets a hand cursor, a centered image and the
            // manager's new-tab image before any normal resolution runs.
            if (isDesignerAddTab && manager != null)
            {
                if ((requestedProps & AppearancePropFlags.Cursor) != 0)
                {
                    appearance.Cursor = Cursors.Hand;
                    requestedProps &= ~AppearancePropFlags.Cursor;
                }

                if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0)
                {
                    appearance.ImageHAlign = HAlign.Center;
                    requestedProps &= ~AppearancePropFlags.ImageHAlign;
                }

                if ((requestedProps & AppearancePropFlags.Image) != 0 && manager != null)
                {
                    appearance.Image = manager.GetNewRibbonTabImage();
                    requestedProps &= ~AppearancePropFlags.Image;
                }
            }

            // These alignments are filled, and their flags cleared, before any settings are
            // merged. No settings object can change them while this option is on.
            if (manager != null && manager.EnforceOffice2007Resolution)
            {
                if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
                {
                    appearance.TextHAlign = HAlign.Center;
                    requestedProps &= ~AppearancePropFlags.TextHAlign;
                }

                if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
                {
                    appearance.TextVAlign = VAlign.Middle;
                    requestedProps &= ~AppearancePropFlags.TextVAlign;
                }
            }

            // Hot tracking is ignored while a gesture is in progress, so a touch drag does not
            // light up tabs.
            if (manager != null && manager.GestureInProgress)
            {
                tabState &= ~TabState.Hot;
            }

            // The flags are read after the gesture filter, so a tab that was hot is treated as not
            // hot in every phase below.
            bool isActive = (tabState & TabState.Active) != 0;
            bool isHot = (tabState & TabState.Hot) != 0;
            bool isSelected = (tabState & TabState.Selected) != 0;

            // A ribbon-customized image beats any settings image, but only when no image has been
            // set on the appearance already. The stock image is only a fallback when no customized
            // image exists.
            if ((requestedProps & AppearancePropFlags.Image) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.Image))
            {
                if (ShouldSerializeRibbonCustomizedImage())
                {
                    appearance.Image = RibbonCustomizedImage;
                    requestedProps &= ~AppearancePropFlags.Image;
                }
                else if (ShouldSerializeRibbonCustomizedStockImage())
                {
                    appearance.Image = RibbonCustomizedStockImage;
                    requestedProps &= ~AppearancePropFlags.Image;
                }
            }

            // The phases run from most specific to least specific: hot plus selected, then hot,
            // then active, then selected, then plain tab. Each merge only fills flags still set in
            // requestedProps, so the first phase that supplies a property wins.
            if (requestedProps != 0 && isHot && isSelected)
            {
                // Example: a hot, selected tab whose settings give red for hot-selected and blue
                // for selected ends up red. This phase clears the BackColor flag before the
                // Selected phase runs.
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.HotTrackSelected, tabSettings, groupTabSettings, ribbonTabSettings, tabState, role, order);
            }

            if (requestedProps != 0 && isHot)
            {
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.HotTrack, tabSettings, groupTabSettings, ribbonTabSettings, tabState, role, order);
            }

            if (requestedProps != 0 && isActive)
            {
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.Active, tabSettings, groupTabSettings, ribbonTabSettings, tabState, role, order);
            }

            if (requestedProps != 0 && isSelected)
            {
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.Selected, tabSettings, groupTabSettings, ribbonTabSettings, tabState, role, order);
            }

            // Once all state phases are done, the plain tab settings and then the built-in theme
            // defaults fill whatever is still unset.
            if (requestedProps != 0)
            {
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.Tab, tabSettings, groupTabSettings, ribbonTabSettings, tabState, role, order);

                // Contextual tabs in these two ribbon styles take their border color from the
                // group, before the theme defaults are applied.
                if (tabGroup != null && ribbon != null)
                {
                    RibbonStyle ribbonStyle = ribbon.Style;
                    if (ribbonStyle == RibbonStyle.Scenic || ribbonStyle == RibbonStyle.Office2010)
                    {
                        if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                        {
                            appearance.BorderColor = tabGroup.GetScenicTabPageBorderColor();
                            // XOR clears the flag here because the if above has just proved that
                            // it is set.
                            requestedProps ^= AppearancePropFlags.BorderColor;
                        }
                    }
                }

                // This reads this.Ribbon.TabManager directly, so it relies on the tab being in a
                // ribbon when it gets this far.
                ResolveDefaultTabItemAppearance(ref appearance, ref requestedProps, this.Ribbon.TabManager.TabOrientationResolved, tabState);
            }

            // The Final phase turns off style resolution before and after, so only the manager
            // appearance is merged here and the role is not applied a second time.
            if (requestedProps != 0)
            {
                order.UseStyleBefore = false;
                order.UseStyleAfter = false;
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.Final, tabSettings, groupTabSettings, ribbonTabSettings, tabState, role, order);
            }

            // Fallbacks after the Final phase, each filled only if still requested: centered text,
            // ellipsis trimming and a transparent themed element.
            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
            {
                appearance.TextHAlign = HAlign.Center;
                requestedProps ^= AppearancePropFlags.TextHAlign;
            }

            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps ^= AppearancePropFlags.TextVAlign;
            }

            if ((requestedProps & AppearancePropFlags.TextTrimming) != 0)
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps ^= AppearancePropFlags.TextTrimming;
            }

            if ((requestedProps & AppearancePropFlags.ThemedElementAlpha) != 0)
            {
                appearance.ThemedElementAlpha = Alpha.Transparent;
                requestedProps ^= AppearancePropFlags.ThemedElementAlpha;
            }

            // Draws at half alpha (125) only when the tab is hidden but still shown because
            // customize mode is on in design mode. This lets the designer see hidden tabs as
            // faded.
            if ((requestedProps & AppearancePropFlags.AlphaLevel) != 0 && !IsVisible(false) && IsVisible(true))
            {
                appearance.AlphaLevel = 125;
                requestedProps ^= AppearancePropFlags.AlphaLevel;
            }
        }

        private void ClearCachedMdiInfo()
        {
            // The attached parent tab is the only MDI lookup that is cached, so clearing it resets
            // all of them.
            cachedAttachedParentTab = null;
        }

        private RibbonGroup GetParentGroupToMergeWith(RibbonGroup childGroup)
        {
            // An existing group with the child's key takes the merge.
            int groupIndex = Groups.IndexOf(childGroup.Key);
            // Looks the group up by key, so a parent group with the child's key takes the child
            // group whatever its caption.
            if (groupIndex >= 0)
            {
                return Groups[groupIndex];
            }

            // After the ribbon has been customized, or when there is no manager, keys listed as
            // non-autogenerate do not get a new merge group. The child group then stays unmerged.
            if (ToolbarsManager == null || ToolbarsManager.HasBeenRibbonCustomized)
            {
                if (HasNonAutogenerateMergeGroupKeys && NonAutogenerateMergeGroupKeys.Contains(childGroup.Key))
                {
                    return null;
                }
            }

            // Otherwise a merge group is created from the child group and appended.
            // MergeMdiChildTab sorts the groups afterwards.
            RibbonGroup mergeGroup = new RibbonGroup(childGroup.Key, childGroup.Caption, true);
            mergeGroup.InitializeMdiMergeGroupFromChild(childGroup);
            // The new group is appended to this tab's Groups and stays there after the merge.
            Groups.Add(mergeGroup);
            return mergeGroup;
        }

        /// <summary>
        /// Used by ITabItem.ImageSize. Image space is reserved when any source could supply an
        /// image in any state, even if the current state would not show one.
        /// </summary>
        private bool HasTabImage()
        {
            ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(ToolbarsManager);

            // Control settings are checked from this tab, to the contextual group, to the ribbon.
            // An image on any of them counts as a tab image.
            if (order.UseControlInfo)
            {
                if (HasSettings && HasTabImage(settings))
                {
                    return true;
                }

                if (this.ContextualTabGroup != null && this.ContextualTabGroup.HasTabSettings && HasTabImage(this.ContextualTabGroup.TabSettings))
                {
                    return true;
                }

                if (this.Ribbon != null && this.Ribbon.HasTabSettings && HasTabImage(this.Ribbon.TabSettings))
                {
                    return true;
                }
            }

            // A style role image in any of the five states also counts, when styling is in use.
            if (order.UseStyleBefore || order.UseStyleAfter)
            {
                UIRole role = UIRole;
                if (role != null)
                {
                    if (role.HasAppearancePropertyBeenSet(RoleState.Normal, AppearancePropFlags.Image)
                        || role.HasAppearancePropertyBeenSet(RoleState.Active, AppearancePropFlags.Image)
                        || role.HasAppearancePropertyBeenSet(RoleState.HotTracked, AppearancePropFlags.Image)
                        || role.HasAppearancePropertyBeenSet(RoleState.HotTrackSelected, AppearancePropFlags.Image)
                        || role.HasAppearancePropertyBeenSet(RoleState.Selected, AppearancePropFlags.Image))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool HasTabImage(RibbonTabSettings tabSettings)
        {
            // Checks seven appearances of one settings object. Each Has* test runs first, so no
            // appearance object is created just to be asked.
            if (tabSettings != null)
            {
                AppearancePropFlags imageFlag = AppearancePropFlags.Image;

                if (tabSettings.HasAppearance && tabSettings.Appearance.HasPropertyBeenSet(imageFlag))
                {
                    return true;
                }

                if (tabSettings.HasHotTrackSelectedTabItemAppearance && tabSettings.HotTrackSelectedTabItemAppearance.HasPropertyBeenSet(imageFlag))
                {
                    return true;
                }

                if (tabSettings.HasHotTrackTabItemAppearance && tabSettings.HotTrackTabItemAppearance.HasPropertyBeenSet(imageFlag))
                {
                    return true;
                }

                if (tabSettings.HasSelectedAppearance && tabSettings.SelectedAppearance.HasPropertyBeenSet(imageFlag))
                {
                    return true;
                }

                if (tabSettings.HasSelectedTabItemAppearance && tabSettings.SelectedTabItemAppearance.HasPropertyBeenSet(imageFlag))
                {
                    return true;
                }

                if (tabSettings.HasTabItemAppearance && tabSettings.TabItemAppearance.HasPropertyBeenSet(imageFlag))
                {
                    return true;
                }

                if (tabSettings.HasActiveTabItemAppearance && tabSettings.ActiveTabItemAppearance.HasPropertyBeenSet(imageFlag))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reading the child's Settings and GroupSettings creates them on the child when they are
        /// missing. Both tabs then share one object of each.
        /// </summary>
        private void HookUnderlyingTab()
        {
            if (underlyingTab == null)
            {
                return;
            }

            // The merged tab takes the child's settings objects directly, and unhooks its own
            // first. A change to the child's settings shows up here.
            InternalSetSettings<RibbonTabSettings>(underlyingTab.Settings, ref settings);
            InternalSetSettings<RibbonGroupSettings>(underlyingTab.GroupSettings, ref groupSettings);
            // Only the child's own notices are forwarded here. Notices raised by the shared
            // settings objects reach the child, because this tab does not hook them.
            underlyingTab.SubObjectPropChanged += UnderlyingRibbonTabPropChangedHandler;
        }

        private void InitializeSerializedObjectsFromKey()
        {
            if (this.Ribbon != null)
            {
                // A null key, or a key with no matching group, clears the group. When the tab has
                // no ribbon the current group stays.
                int groupIndex = contextualTabGroupKey == null ? -1 : this.Ribbon.ContextualTabGroups.IndexOf(contextualTabGroupKey);
                if (groupIndex >= 0)
                {
                    // Goes through the ContextualTabGroup setter, so the same-ribbon check, the
                    // modify check and the change notice all apply.
                    this.ContextualTabGroup = this.Ribbon.ContextualTabGroups[groupIndex];
                    return;
                }
                this.ContextualTabGroup = null;
            }
        }

        /// <summary>
        /// Works for either settings type. The caller's field is replaced through the ref
        /// parameter.
        /// </summary>
        private void InternalSetSettings<T>(T newSettings, ref T settingsMember) where T : Infragistics.Shared.SubObjectBase
        {
            // The old settings are unhooked only. The new settings are not hooked here, because
            // they belong to the underlying tab.
            if (settingsMember != null)
            {
                settingsMember.SubObjectPropChanged -= SubObjectPropChangeHandler;
            }
            settingsMember = newSettings;
        }

        private void OnUnderlyingRibbonTabPropChanged(Infragistics.Shared.PropChangeInfo propChangeInfo)
        {
            // Child changes are ignored until the manager has finished initializing.
            if (ToolbarsManager == null || !ToolbarsManager.Initialized)
            {
                return;
            }

            // Notices whose source is not a RibbonTab are dropped.
            RibbonTab sourceTab = propChangeInfo.Source as RibbonTab;
            if (sourceTab == null)
            {
                return;
            }

            // Only visible, caption and key tip are copied from the child tab. Other changes are
            // not copied.
            switch ((PropertyIds)propChangeInfo.PropId)
            {
                case PropertyIds.Visible:
                    // The copies go through this tab's setters, so each one raises this tab's own
                    // notice and the modify check applies.
                    Visible = sourceTab.Visible;
                    break;
                case PropertyIds.Caption:
                    Caption = sourceTab.Caption;
                    break;
                case PropertyIds.KeyTip:
                    this.KeyTip = sourceTab.KeyTip;
                    break;
            }
        }

        private void ProcessGroupSettingsChange(Infragistics.Shared.PropChangeInfo propChange)
        {
            // The trigger can be null, or carry an id of another enum type. Both are ignored.
            if (propChange == null || !(propChange.PropId is PropertyIds))
            {
                return;
            }

            // Only a CanCollapse change affects layout, so only that change rebuilds the group
            // layout items.
            if ((PropertyIds)propChange.PropId == PropertyIds.CanCollapse)
            {
                // Passing true rebuilds the groups' layout items and does not just invalidate
                // their layout.
                InvalidateGroupLayouts(true);
            }
        }

        private static void ResolveTabItemAppearanceHelper(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, AppearanceResolutionPhase phase, RibbonTabSettings tabSettings, RibbonTabSettings groupSettings, RibbonTabSettings managerSettings, TabState tabState, UIRole role, ResolutionOrderInfo order)
        {
            // Each phase maps to one role state, so the role is asked only for the state of the
            // phase being run.
            RoleState roleState = StyleUtils.GetRoleState(phase);

            // Precedence order: the style role before control settings, then tab settings, then
            // contextual group settings, then ribbon settings. The item-level appearance of all
            // three comes before any tab-level appearance. The style role after is last. An
            // earlier source keeps a property that it sets.
            if (order.UseStyleBefore && role != null)
            {
                // Example: if the role sets ForeColor here, the settings below find the ForeColor
                // flag already cleared and cannot change it.
                role.ResolveAppearance(ref appearance, ref requestedProps, roleState);
            }

            if (order.UseControlInfo)
            {
                if (tabSettings != null)
                {
                    // First pass, with item-level appearances only (tabItem true, tab false): the
                    // tab, then the contextual group, then the ribbon.
                    ResolveTabItemAppearancePhase(ref appearance, ref requestedProps, phase, tabSettings, true, false);
                }

                if (groupSettings != null)
                {
                    ResolveTabItemAppearancePhase(ref appearance, ref requestedProps, phase, groupSettings, true, false);
                }

                if (managerSettings != null)
                {
                    ResolveTabItemAppearancePhase(ref appearance, ref requestedProps, phase, managerSettings, true, false);
                }

                if (tabSettings != null)
                {
                    // Second pass, with tab-level appearances only, in the same tab, group, ribbon
                    // order.
                    ResolveTabItemAppearancePhase(ref appearance, ref requestedProps, phase, tabSettings, false, true);
                }

                if (groupSettings != null)
                {
                    ResolveTabItemAppearancePhase(ref appearance, ref requestedProps, phase, groupSettings, false, true);
                }

                if (managerSettings != null)
                {
                    ResolveTabItemAppearancePhase(ref appearance, ref requestedProps, phase, managerSettings, false, true);
                }
            }

            if (order.UseStyleAfter && role != null)
            {
                role.ResolveAppearance(ref appearance, ref requestedProps, roleState);
            }
        }

        private static void ResolveTabItemAppearancePhase(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, AppearanceResolutionPhase phase, RibbonTabSettings settings, bool tabItem, bool tab)
        {
            // The two flags decide what a phase can merge. Active, HotTrack and HotTrackSelected
            // have only item-level appearances, Selected and Tab have both kinds, and Final has
            // only the manager appearance on the tab-level pass.
            switch (phase)
            {
                case AppearanceResolutionPhase.Active:
                    if (tabItem && settings != null && settings.HasActiveTabItemAppearance)
                    {
                        settings.ActiveTabItemAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                    break;

                case AppearanceResolutionPhase.Selected:
                    if (tabItem && settings != null && settings.HasSelectedTabItemAppearance)
                    {
                        settings.SelectedTabItemAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                    if (tab && settings != null && settings.HasSelectedAppearance)
                    {
                        settings.SelectedAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                    break;

                case AppearanceResolutionPhase.HotTrack:
                    if (tabItem && settings != null && settings.HasHotTrackTabItemAppearance)
                    {
                        settings.HotTrackTabItemAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                    break;

                case AppearanceResolutionPhase.HotTrackSelected:
                    if (tabItem && settings != null && settings.HasHotTrackSelectedTabItemAppearance)
                    {
                        settings.HotTrackSelectedTabItemAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                    break;

                case AppearanceResolutionPhase.Tab:
                    if (tabItem && settings != null && settings.HasTabItemAppearance)
                    {
                        settings.TabItemAppearance.MergeData(ref appearance, ref requestedProps);
                    }
                    if (tab && settings != null && settings.HasAppearance)
                    {
                        settings.Appearance.MergeData(ref appearance, ref requestedProps);
                    }
                    break;

                case AppearanceResolutionPhase.Final:
                    // The Final phase merges the manager appearance, and only for the tab-level
                    // pass. Disposed settings give no manager.
                    UltraToolbarsManager manager = settings != null && !settings.Disposed ? settings.Ribbon.ToolbarsManager : null;
                    if (tab && manager != null && manager.HasAppearance)
                    {
                        manager.Appearance.MergeData(ref appearance, ref requestedProps);
                    }
                    break;
            }
        }

        private void ResolveDefaultTabItemAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, TabOrientation orientation, TabState tabState)
        {
            bool isActive = (tabState & TabState.Active) != 0;
            bool isHot = (tabState & TabState.Hot) != 0;
            bool isSelected = (tabState & TabState.Selected) != 0;
            // Focus counts only when the ribbon's focused item has this tab as its context.
            RibbonItem itemWithFocus = this.Ribbon == null ? null : this.Ribbon.ItemWithFocus;
            bool hasFocus = itemWithFocus != null && itemWithFocus.Context == this;

            // This reads ToolbarsManager without a null check, so the tab must be in a managed
            // ribbon when it gets here.
            switch (ToolbarsManager.StyleResolved)
            {
                case ToolbarStyle.Office2000:
                case ToolbarStyle.OfficeXP:
                    // The first two styles supply only a 3D border base. Every other property is
                    // left for later sources.
                    if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
                    {
                        appearance.BorderColor3DBase = SystemColors.Control;
                        requestedProps &= ~AppearancePropFlags.BorderColor3DBase;
                    }
                    break;

                case ToolbarStyle.Office2003:
                {
                    Color topColor;
                    Color bottomColor;
                    // Hot and selected uses the mouse-down gradient, dark on top. Hot only uses
                    // the not-pressed gradient, light on top. Any other state uses the toolbar
                    // gradient.
                    if (isHot)
                    {
                        topColor = isSelected ? MSColors.HighlightMouseDownGradientDark : MSColors.HighlightNotPressedGradientLight;
                        bottomColor = isSelected ? MSColors.HighlightMouseDownGradientLight : MSColors.HighlightNotPressedGradientDark;
                    }
                    else
                    {
                        topColor = MSColors.ToolbarGradientLight;
                        bottomColor = MSColors.ToolbarGradientDark;
                    }

                    // Turns the two colors into BackColor, BackColor2 and a gradient direction
                    // that follows the tab orientation.
                    AdjustAppearancePropertiesForTabOrientation(topColor, bottomColor, ref appearance, ref requestedProps);

                    if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = MSColors.ToolBorder;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }
                    break;
                }

                case ToolbarStyle.VisualStudio2005:
                    if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        // In this style a selected tab gets white and any other tab transparent.
                        appearance.BackColor = isSelected ? Color.White : Color.Transparent;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = MSColors.PopupMenuBorder;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    // Bold applies only to the selected tab. Other tabs leave FontBold requested
                    // for later sources.
                    if ((requestedProps & AppearancePropFlags.FontBold) == AppearancePropFlags.FontBold && !appearance.HasPropertyBeenSet(AppearancePropFlags.FontBold) && isSelected)
                    {
                        appearance.FontData.Bold = DefaultableBoolean.True;
                        requestedProps &= ~AppearancePropFlags.FontBold;
                    }
                    break;

                case ToolbarStyle.Office2007:
                {
                    // Active tabs, and hot selected contextual tabs, get the glow look. High
                    // contrast uses fixed theme colors in place of the lightened group color.
                    if (isActive || (contextualTabGroup != null && isSelected && isHot))
                    {
                        Color glowColor;
                        Color glowColor2;
                        if (Utilities.IsHighContrast)
                        {
                            // High contrast uses the non-selected hot colors of the theme for the
                            // glow.
                            glowColor = Office2007ColorTable.Colors.TabNonSelectedHotTrackedBackColor;
                            glowColor2 = Office2007ColorTable.Colors.TabNonSelectedHotTrackedBackColor2;
                        }
                        else
                        {
                            glowColor = DrawUtility.LightLight(Office2007ColorTable.Colors.ContextualTabGroupBackColorFirstDefault);
                            // Moves each channel two thirds of the way toward 255 to get the lower
                            // glow color, e.g. R = 90 gives (90 + 510) / 3 = 200, and 255 stays
                            // 255. The alpha is kept.
                            glowColor2 = Color.FromArgb(glowColor.A, (glowColor.R + 510) / 3, (glowColor.G + 510) / 3, (glowColor.B + 510) / 3);
                        }

                        AdjustAppearancePropertiesForTabOrientation(glowColor, glowColor2, ref appearance, ref requestedProps);

                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            // A contextual tab uses the glow color itself as its border. Any other
                            // tab uses the theme's glow border.
                            appearance.BorderColor = contextualTabGroup != null ? glowColor : Office2007ColorTable.Colors.TabGlowBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }
                    }
                    else if (isSelected)
                    {
                        // A plain selected tab uses the theme's selected gradient. A contextual
                        // tab replaces it below, except in high contrast.
                        Color selectedColor = Office2007ColorTable.Colors.TabSelectedGradientLight;
                        Color selectedColor2 = Office2007ColorTable.Colors.TabSelectedGradientDark;

                        if (this.ContextualTabGroup != null && !Utilities.IsHighContrast)
                        {
                            AppearanceData captionAppearance = default(AppearanceData);
                            AppearancePropFlags captionProps = AppearancePropFlags.BackColor;
                            // Only BackColor is requested, so the caption resolution fills nothing
                            // else.
                            this.ContextualTabGroup.ResolveCaptionAppearance(ref captionAppearance, ref captionProps);
                            // The selected color of a contextual tab comes from the group's
                            // caption color, lightened, at full alpha. The lower color then moves
                            // two thirds toward white, as for the glow.
                            selectedColor = Color.FromArgb(255, DrawUtility.LightLight(captionAppearance.BackColor));
                            selectedColor2 = Color.FromArgb(selectedColor.A, (selectedColor.R + 510) / 3, (selectedColor.G + 510) / 3, (selectedColor.B + 510) / 3);

                            if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                            {
                                appearance.BorderColor = contextualTabGroup != null ? selectedColor : Office2007ColorTable.Colors.RibbonGroupBorderColor;
                                requestedProps &= ~AppearancePropFlags.BorderColor;
                            }
                        }
                        else if (Utilities.IsHighContrast && isHot && (requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            // In high contrast, a hot selected tab gets the dark end of the
                            // selected gradient as its border.
                            appearance.BorderColor = Office2007ColorTable.Colors.TabSelectedGradientDark;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        AdjustAppearancePropertiesForTabOrientation(selectedColor, selectedColor2, ref appearance, ref requestedProps);
                    }
                    else if (isHot && !isSelected)
                    {
                        // A non-selected hot tab starts from the theme's hot colors. A contextual
                        // tab takes its lower color from the group caption instead.
                        Color hotColor = Office2007ColorTable.Colors.TabNonSelectedHotTrackedBackColor;
                        Color hotColor2 = Office2007ColorTable.Colors.TabNonSelectedHotTrackedBackColor2;

                        if (this.ContextualTabGroup != null && !Utilities.IsHighContrast)
                        {
                            AppearanceData captionAppearance = default(AppearanceData);
                            AppearancePropFlags captionProps = AppearancePropFlags.BackColor;
                            this.ContextualTabGroup.ResolveCaptionAppearance(ref captionAppearance, ref captionProps);

                            // In the black color scheme the hot colors are semi-transparent: 150
                            // for the top color and 175 for the caption color. The border uses the
                            // top color fully opaque.
                            if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                            {
                                hotColor = Color.FromArgb(150, hotColor);
                                hotColor2 = Color.FromArgb(175, captionAppearance.BackColor);

                                if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                                {
                                    appearance.BorderColor = Color.FromArgb(255, hotColor);
                                    requestedProps &= ~AppearancePropFlags.BorderColor;
                                }
                            }
                            else
                            {
                                // Color schemes other than black keep the top hot color and fade
                                // the caption color to alpha 150.
                                hotColor2 = Color.FromArgb(150, captionAppearance.BackColor);
                            }
                        }

                        // Recorded for drawing: true only when the three back color properties are
                        // all requested and none was set before the default hot look. This means
                        // the stock hot look is the one in use.
                        isDefaultNonSelectedHotTrackedAppearance =
                            !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) && (requestedProps & AppearancePropFlags.BackColor) != 0
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2) && (requestedProps & AppearancePropFlags.BackColor2) != 0
                            && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle) && (requestedProps & AppearancePropFlags.BackGradientStyle) != 0;

                        AdjustAppearancePropertiesForTabOrientation(hotColor, hotColor2, ref appearance, ref requestedProps);

                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            // The border falls back to the theme's hot border when no earlier
                            // branch set one.
                            appearance.BorderColor = Office2007ColorTable.Colors.TabNonSelectedHotTrackedBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        // In high contrast the hot text uses the system highlight text color.
                        if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) && Utilities.IsHighContrast)
                        {
                            appearance.ForeColor = SystemColors.HighlightText;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                    }

                    // Shared fallbacks for every branch of this style, including a tab that is
                    // neither active, selected nor hot.
                    if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                    {
                        appearance.BorderColor = Utilities.IsHighContrast ? SystemColors.HighlightText : Office2007ColorTable.Colors.TabBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                    {
                        // A hot tab takes the glow border as its inner border. Any other tab takes
                        // the selected inner border.
                        appearance.BorderColor2 = isHot ? Office2007ColorTable.Colors.TabGlowBorderColor : Office2007ColorTable.Colors.TabSelectedInnerBorderColor;
                        requestedProps &= ~AppearancePropFlags.BorderColor2;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        // Text color follows only the selected state, whatever the hot or active
                        // state.
                        appearance.ForeColor = isSelected ? Office2007ColorTable.Colors.TabSelectedForeColor : Office2007ColorTable.Colors.TabNonSelectedForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    break;
                }

                case ToolbarStyle.ScenicRibbon:
                    // When a tab is both hot and selected, the hot border wins, because the
                    // selected block below finds the flag already cleared.
                    if (isHot)
                    {
                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.TabHotTrackedBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = ScenicRibbonColorTable.Colors.TabHotTrackedBorderColorLight;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                    }

                    if (isSelected)
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = ScenicRibbonColorTable.Colors.TabSelectedBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = ScenicRibbonColorTable.Colors.TabSelectedBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            appearance.ForeColor = ScenicRibbonColorTable.Colors.SelectedTabForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                    }
                    else if (isHot && (requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                    {
                        // A hot tab that is not selected gets only a back color here.
                        appearance.BackColor = ScenicRibbonColorTable.Colors.TabNonSelectedHotTrackedBackColor;
                        requestedProps &= ~AppearancePropFlags.BackColor;
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        // Tabs in this style are flat, so any gradient style still requested
                        // becomes None.
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    // In high contrast, a border still requested is made transparent. The flag is
                    // known to be set, so XOR clears it.
                    if (Utilities.IsHighContrast && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = Color.Transparent;
                        requestedProps ^= AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = ScenicRibbonColorTable.Colors.TabForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    break;

                case ToolbarStyle.Office2010:
                    // In Office 2010 an open tab popup counts as hot for the border colors.
                    if (isHot || this.Ribbon.IsTabPopupOpen)
                    {
                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = Office2010ColorTable.Colors.TabHotTrackedBorderColor1;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor2) == AppearancePropFlags.BorderColor2 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor2))
                        {
                            appearance.BorderColor2 = Office2010ColorTable.Colors.TabHotTrackedBorderColor2;
                            requestedProps &= ~AppearancePropFlags.BorderColor2;
                        }
                    }

                    // The selected look is skipped while the tab popup is open.
                    if (isSelected && !this.Ribbon.IsTabPopupOpen)
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            // A selected tab with keyboard focus uses the button highlight colors.
                            // This shows focus on the tab itself.
                            appearance.BackColor = hasFocus ? Office2010ColorTable.Colors.ButtonHighlightGradientLight : Office2010ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = hasFocus ? Office2010ColorTable.Colors.ButtonHighlightBorderColor : Office2010ColorTable.Colors.TabSelectedBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if (hasFocus)
                        {
                            if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                            {
                                appearance.BackColor2 = Office2010ColorTable.Colors.ButtonHighlightGradientDark;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }

                            // With focus, the selected tab gets a vertical highlight gradient.
                            // Without focus it stays flat through the step below.
                            if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                            {
                                appearance.BackGradientStyle = GradientStyle.Vertical;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                            }
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            appearance.ForeColor = Office2010ColorTable.Colors.SelectedTabForeColor;
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                    }

                    // Every case not given a gradient above ends flat.
                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    if (Utilities.IsHighContrast && (requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = Color.Transparent;
                        requestedProps ^= AppearancePropFlags.BorderColor;
                    }

                    if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = Office2010ColorTable.Colors.TabForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    break;

                case ToolbarStyle.Office2013:
                    if (isSelected)
                    {
                        // Same pattern as the previous style case, with this style's colors.
                        if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = hasFocus ? Office2013ColorTable.Colors.ButtonHighlightGradientLight : Office2013ColorTable.Colors.RibbonTabAreaBackColorGradientLight;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.BorderColor) == AppearancePropFlags.BorderColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                        {
                            appearance.BorderColor = hasFocus ? Office2013ColorTable.Colors.ButtonHighlightBorderColor : Office2013ColorTable.Colors.TabSelectedBorderColor;
                            requestedProps &= ~AppearancePropFlags.BorderColor;
                        }

                        if (hasFocus)
                        {
                            if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                            {
                                appearance.BackColor2 = Office2013ColorTable.Colors.ButtonHighlightGradientDark;
                                requestedProps &= ~AppearancePropFlags.BackColor2;
                            }

                            if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                            {
                                appearance.BackGradientStyle = GradientStyle.Vertical;
                                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                            }
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            // A contextual tab takes its text color from the group caption, so the
                            // caption and tab text match.
                            if (this.ContextualTabGroup != null)
                            {
                                AppearanceData captionAppearance = default(AppearanceData);
                                AppearancePropFlags captionProps = AppearancePropFlags.ForeColor;
                                this.ContextualTabGroup.ResolveCaptionAppearance(ref captionAppearance, ref captionProps);
                                appearance.ForeColor = captionAppearance.ForeColor;
                            }
                            else
                            {
                                appearance.ForeColor = Office2013ColorTable.Colors.SelectedTabForeColor;
                            }
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                    }
                    else if (isHot)
                    {
                        if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                        {
                            appearance.BackColor = Office2013ColorTable.Colors.TabNonSelectedHotTrackedBackColor;
                            requestedProps &= ~AppearancePropFlags.BackColor;
                        }

                        if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                        {
                            if (this.ContextualTabGroup != null)
                            {
                                AppearanceData captionAppearance = default(AppearanceData);
                                AppearancePropFlags captionProps = AppearancePropFlags.ForeColor;
                                this.ContextualTabGroup.ResolveCaptionAppearance(ref captionAppearance, ref captionProps);
                                appearance.ForeColor = captionAppearance.ForeColor;
                            }
                            else
                            {
                                // A hot tab with no contextual group uses the theme's selected
                                // text color.
                                appearance.ForeColor = Office2013ColorTable.Colors.SelectedTabForeColor;
                            }
                            requestedProps &= ~AppearancePropFlags.ForeColor;
                        }
                    }

                    if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                    {
                        appearance.BackGradientStyle = GradientStyle.None;
                        requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                    }

                    // In Office 2013, tab borders that are still requested are always transparent.
                    if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                    {
                        appearance.BorderColor = Color.Transparent;
                        requestedProps ^= AppearancePropFlags.BorderColor;
                    }

                    // Remaining tabs take the plain tab text color.
                    if ((requestedProps & AppearancePropFlags.ForeColor) == AppearancePropFlags.ForeColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
                    {
                        appearance.ForeColor = Office2013ColorTable.Colors.TabForeColor;
                        requestedProps &= ~AppearancePropFlags.ForeColor;
                    }
                    break;
            }
        }

        private void UnhookUnderlyingTab()
        {
            if (underlyingTab == null)
            {
                return;
            }

            // Drops the borrowed settings references. The lazy getters then build new owned
            // settings the next time they are read.
            InternalSetSettings<RibbonTabSettings>(null, ref settings);
            InternalSetSettings<RibbonGroupSettings>(null, ref groupSettings);
            // The event is unhooked with the cached delegate before the reference is cleared.
            underlyingTab.SubObjectPropChanged -= UnderlyingRibbonTabPropChangedHandler;
            underlyingTab = null;
        }

        internal void AdjustAppearancePropertiesForTabOrientation(Color topColor, Color bottomColor, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            Ribbon ribbon = this.Ribbon;
            // Outside a ribbon the top-left orientation is assumed.
            TabOrientation tabOrientation = ribbon == null ? TabOrientation.TopLeft : ribbon.TabManager.TabOrientationResolved;
            AdjustAppearancePropertiesForTabOrientation(tabOrientation, topColor, bottomColor, ref appearance, ref requestedProps);
        }

        internal static void AdjustAppearancePropertiesForTabOrientation(TabOrientation tabOrientation, Color topColor, Color bottomColor, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // An orientation matched by no case keeps the colors in order, with gradient style
            // None.
            GradientStyle gradientStyle = GradientStyle.None;
            Color backColor = topColor;
            Color backColor2 = bottomColor;

            // Tabs on top draw the top color first, tabs on the bottom reverse it, and tabs on the
            // sides use a horizontal gradient. This keeps the light edge on the side away from the
            // page.
            switch (tabOrientation)
            {
                case TabOrientation.TopLeft:
                case TabOrientation.TopRight:
                    gradientStyle = GradientStyle.Vertical;
                    backColor = topColor;
                    backColor2 = bottomColor;
                    break;
                // Example: white on top and gray at the bottom, on a bottom tab, give BackColor
                // gray, BackColor2 white and a vertical gradient.
                case TabOrientation.BottomLeft:
                case TabOrientation.BottomRight:
                    gradientStyle = GradientStyle.Vertical;
                    backColor = bottomColor;
                    backColor2 = topColor;
                    break;
                case TabOrientation.LeftTop:
                case TabOrientation.LeftBottom:
                    gradientStyle = GradientStyle.Horizontal;
                    backColor = topColor;
                    backColor2 = bottomColor;
                    break;
                case TabOrientation.RightTop:
                case TabOrientation.RightBottom:
                    gradientStyle = GradientStyle.Horizontal;
                    backColor = bottomColor;
                    backColor2 = topColor;
                    break;
            }

            // Each property is set only if it is requested and not already set, and its flag is
            // then cleared.
            if ((requestedProps & AppearancePropFlags.BackColor) == AppearancePropFlags.BackColor && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                appearance.BackColor = backColor;
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if ((requestedProps & AppearancePropFlags.BackColor2) == AppearancePropFlags.BackColor2 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
            {
                appearance.BackColor2 = backColor2;
                requestedProps &= ~AppearancePropFlags.BackColor2;
            }

            if ((requestedProps & AppearancePropFlags.BackGradientStyle) == AppearancePropFlags.BackGradientStyle && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
            {
                appearance.BackGradientStyle = gradientStyle;
                requestedProps &= ~AppearancePropFlags.BackGradientStyle;
            }
        }

        internal void CloseAllOpenSubmenus(RibbonGroup groupToIgnore)
        {
            // Every group except the one given closes its popups. Passing null closes all of them.
            for (int i = 0; i < Groups.Count; i++)
            {
                if (groupToIgnore != Groups[i])
                {
                    Groups[i].CloseAllPopups();
                }
            }
        }

        internal void CloseAllOpenSubmenus()
        {
            // Null matches no group, so every group closes its popups.
            CloseAllOpenSubmenus(null);
        }

        internal void DirtyAllMetrics()
        {
            // The groups are dirtied first, then the tab page layout that holds them.
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].DirtyAllMetrics();
            }
            this.Layout.InvalidateLayout();
        }

        internal void DisconnectMergedGroups()
        {
            // Only a merge tab drops its underlying tab here. Every tab then has its groups drop
            // their merged tools.
            if (IsMdiMergeTab)
            {
                InternalSetUnderlyingTab(null);
            }

            foreach (RibbonGroup group in Groups)
            {
                group.DisconnectMergedTools();
            }
        }

        internal RibbonItem GetFirstActivatableItem(bool includeDialogBoxLauncher)
        {
            RibbonItem item = null;
            // Searches the groups in order. The first visible group with an activatable item wins,
            // and null means no group has one.
            for (int i = 0; i < Groups.Count; i++)
            {
                RibbonGroup group = Groups[i];
                if (group.VisibleResolved)
                {
                    item = group.Layout.GetFirstActivatableItem(includeDialogBoxLauncher);
                    if (item != null)
                    {
                        break;
                    }
                }
            }
            return item;
        }

        internal void GetGroupsThatMatchMnemonic(char charCode, List<RibbonGroup> groupsForThisMnemonic)
        {
            foreach (RibbonGroup group in Groups)
            {
                // Collapsed groups answer mnemonics as a whole. Expanded groups pass them to their
                // tools, as in GetToolsThatMatchMnemonic.
                if (group.IsVisibleResolved && group.Layout.IsCollapsed && group.IsMnemonic(charCode))
                {
                    groupsForThisMnemonic.Add(group);
                }
            }
        }

        internal RibbonItem GetLastActivatableItem(bool includeDialogBoxLauncher)
        {
            RibbonItem item = null;
            // The same search, starting from the last group and moving backward.
            for (int i = Groups.Count - 1; i >= 0; i--)
            {
                RibbonGroup group = Groups[i];
                if (group.VisibleResolved)
                {
                    item = group.Layout.GetLastActivatableItem(includeDialogBoxLauncher);
                    if (item != null)
                    {
                        break;
                    }
                }
            }
            return item;
        }

        internal RibbonGroup GetNextRibbonGroup(RibbonGroup startingGroup, bool visibleOnly)
        {
            // The search starts after the start group, or at group 0 when there is none. It does
            // not wrap, and returns null at the end.
            int start = startingGroup != null ? startingGroup.Index + 1 : 0;
            // Reading Groups first creates the collection if needed, so the field used in the loop
            // is never null.
            int count = Groups.Count;
            for (int i = start; i < count; i++)
            {
                RibbonGroup group = groups[i];
                if (!visibleOnly || group.VisibleResolved)
                {
                    return group;
                }
            }
            return null;
        }

        internal RibbonGroup GetPreviousRibbonGroup(RibbonGroup startingGroup, bool visibleOnly)
        {
            // Backward version: it starts before the given group, or at the last group.
            int start = startingGroup != null ? startingGroup.Index - 1 : Groups.Count - 1;
            // Example: with five groups and no start group, the search begins at index 4. With the
            // start group at index 2, it begins at 1.
            for (int i = start; i >= 0; i--)
            {
                RibbonGroup group = groups[i];
                if (!visibleOnly || group.VisibleResolved)
                {
                    return group;
                }
            }
            return null;
        }

        internal void GetToolsThatMatchMnemonic(char charCode, List<IProcessMnemonic> toolsForThisMnemonic)
        {
            foreach (RibbonGroup group in Groups)
            {
                // Visible expanded groups ask their tools. Collapsed groups are handled by
                // GetGroupsThatMatchMnemonic.
                if (group.IsVisibleResolved && !group.Layout.IsCollapsed)
                {
                    group.GetToolsThatMatchMnemonic(charCode, toolsForThisMnemonic);
                }
            }
        }

        internal void HideContainedControls()
        {
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].HideContainedControls();
            }
        }

        internal void HookupAllSubObjects()
        {
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].HookupAllSubObjects();
            }

            // Contextual groups are only linked once all sub-objects are hooked, because the key
            // lookup needs the ribbon's group list.
            if (contextualTabGroupKey != null)
            {
                InitializeSerializedObjectsFromKey();
            }
        }

        internal void Initialize()
        {
            // Settings and groups are only initialized once the tab can reach a manager.
            if (ToolbarsManager != null)
            {
                if (groupSettings != null)
                {
                    // Each existing sub-object is initialized with this tab. Missing ones stay
                    // null and are created later by their getters.
                    groupSettings.Initialize(this);
                }

                if (groups != null)
                {
                    groups.Initialize(this);
                }

                if (settings != null)
                {
                    settings.Initialize(this);
                }

                // Without a manager nothing here runs, the contextual group lookup included.
                InitializeSerializedObjectsFromKey();
            }
        }

        internal void InitializeMdiMergeTabFromChild(RibbonTab tab)
        {
            // Only values that were set on the child are copied. Defaults on the child leave the
            // merge tab's own values.
            if (tab.caption != null)
            {
                caption = tab.caption;
            }

            if (tab.ShouldSerializeTag())
            {
                Tag = tab.Tag;
            }

            if (tab.keyTip != null)
            {
                keyTip = tab.keyTip;
            }

            if (!tab.visible)
            {
                visible = tab.visible;
            }
        }

        internal void InternalSetUnderlyingTab(RibbonTab underlyingMdiChildTab)
        {
            // Attaching the same tab again, or detaching when nothing is attached, does nothing.
            // The check below reads ToolbarsManager without a null test, so a non-null tab can be
            // attached only while this tab is in a managed ribbon.
            if (underlyingMdiChildTab == underlyingTab)
            {
                return;
            }

            // Only a tab from the active MDI child manager can be attached. Others are ignored
            // quietly.
            if (underlyingMdiChildTab != null && underlyingMdiChildTab.ToolbarsManager != ToolbarsManager.ActiveMdiChildManager)
            {
                return;
            }

            // Unhook runs before the field is set, because it works on the current underlyingTab
            // and then clears it. Setting the field first would unhook the new tab.
            UnhookUnderlyingTab();
            underlyingTab = underlyingMdiChildTab;
            HookUnderlyingTab();

            if (ParentCollection != null)
            {
                // Attaching or detaching changes IsHiddenByMdiMerge, so the visible tab list has
                // to be rebuilt.
                ParentCollection.DirtyVisibleTabs();
            }
        }

        internal void InvalidateGroupLayouts(bool invalidateItems)
        {
            int count = Groups.Count;
            for (int i = 0; i < count; i++)
            {
                if (invalidateItems)
                {
                    // True rebuilds each group's layout items. False only invalidates their
                    // layout.
                    groups[i].InvalidateLayoutItems();
                }
                else
                {
                    groups[i].InvalidateLayout();
                }
            }
        }

        internal void InvalidateTabItem()
        {
            Ribbon ribbon = this.Ribbon;
            if (ribbon != null)
            {
                // Outside a ribbon there is no tab manager, so nothing is invalidated.
                ribbon.TabManager.InvalidateTabItem(this);
            }
        }

        internal bool IsMnemonic(char charCode)
        {
            if (!VisibleResolved)
            {
                return false;
            }
            // Hidden tabs never match a mnemonic.
            return Control.IsMnemonic(charCode, Caption);
        }

        internal bool IsVisible(bool considerCustomizeMode)
        {
            if (considerCustomizeMode)
            {
                Ribbon ribbon = this.Ribbon;
                // In design-mode customizing every tab is shown. Visibility is then checked in
                // this order: own flag, MDI merge, then contextual group.
                if (ribbon != null && ribbon.Customizing && ribbon.IsDesignMode)
                {
                    return true;
                }
            }

            if (!visible)
            {
                return false;
            }

            // A merge tab with no child tab attached is hidden even when its own flag is true.
            if (IsHiddenByMdiMerge)
            {
                return false;
            }

            if (this.ContextualTabGroup != null && !this.ContextualTabGroup.VisibleResolved)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads ToolbarsManager without a null check, so the parent tab must be in a managed
        /// ribbon.
        /// </summary>
        internal void MergeMdiChildTab(RibbonTab childTab)
        {
            // Tabs from a child manager that is not active are ignored.
            if (childTab.ToolbarsManager != ToolbarsManager.ActiveMdiChildManager)
            {
                return;
            }

            // A snapshot of the current groups. Groups that take a child group are removed from
            // it, so what is left never merged.
            ArrayList unmergedGroups = new ArrayList(Groups);

            if (IsMdiMergeTab)
            {
                // A merge tab takes the child tab as its underlying tab before the child's groups
                // are merged.
                InternalSetUnderlyingTab(childTab);
            }

            if (childTab.HasGroups)
            {
                foreach (RibbonGroup childGroup in childTab.Groups)
                {
                    // This can create a new merge group. That group is not in the snapshot, so it
                    // is never treated as unmerged.
                    RibbonGroup parentGroup = GetParentGroupToMergeWith(childGroup);
                    if (parentGroup != null)
                    {
                        parentGroup.MergeMdiChildGroup(childGroup);
                        // ArrayList.Remove removes the first match and does nothing when the group
                        // is already gone. Two child groups merging into one parent group
                        // therefore cause no error.
                        unmergedGroups.Remove(parentGroup);
                    }
                }
            }

            // No manager counts as customized, which lets recorded merge partners apply.
            bool hasBeenRibbonCustomized = ToolbarsManager != null ? ToolbarsManager.HasBeenRibbonCustomized : true;

            foreach (RibbonGroup group in unmergedGroups)
            {
                // After customization, an unmerged group may have recorded a merge partner by tab
                // and group key. It is merged with that partner when both can still be found.
                if (hasBeenRibbonCustomized && group.ShouldSerializeRibbonCustomizationMergedGroupKey() && group.ShouldSerializeRibbonCustomizationMergedTabKey())
                {
                    // The partner tab is looked up by key in the child's ribbon, not in this
                    // ribbon.
                    int tabIndex = childTab.Ribbon.Tabs.IndexOf(group.RibbonCustomizationMergedTabKey);
                    if (tabIndex >= 0)
                    {
                        RibbonTab mergedTab = childTab.Ribbon.Tabs[tabIndex];
                        int groupIndex = mergedTab.Groups.IndexOf(group.RibbonCustomizationMergedGroupKey);
                        if (groupIndex >= 0)
                        {
                            group.MergeMdiChildGroup(mergedTab.Groups[groupIndex]);
                            // A group merged with its recorded partner skips the clearing step
                            // below.
                            continue;
                        }
                    }
                }

                if (group.HasTools)
                {
                    // Groups with no partner merge with null, which clears any merged child tools.
                    group.Tools.MergeMdiChildTools(null);
                }
            }

            if (HasGroups && Groups.Count > 1)
            {
                // The sort runs last, so groups created during the merge take their place by merge
                // order.
                Groups.Sort(new RibbonGroupMergeOrderComparer());
            }
        }

        internal void OnCustomizeModeBegin()
        {
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].OnCustomizeModeBegin();
            }
            // The layout items are rebuilt after each group has switched mode.
            this.Layout.InvalidateLayoutItems();
        }

        internal void OnCustomizeModeEnd()
        {
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].OnCustomizeModeEnd();
            }
            this.Layout.InvalidateLayoutItems();
        }

        internal void OnMdiParentManagerDetached()
        {
            // The cache is cleared first, so AttachedParentTab searches again later.
            ClearCachedMdiInfo();

            if (groups == null)
            {
                return;
            }

            foreach (RibbonGroup group in groups)
            {
                group.OnMdiParentManagerDetached();
            }
        }

        internal static RibbonItem ProcessArrowKey(Keys keyCode, RibbonItem itemWithFocus)
        {
            // With nothing focused there is nowhere to move.
            if (itemWithFocus == null)
            {
                return null;
            }

            RibbonItem result = null;

            switch (itemWithFocus.ItemType)
            {
                case RibbonItemType.RibbonTool:
                case RibbonItemType.RibbonGroupDropDownButton:
                {
                    // For a tool, the group is the tool's owning group. For a collapsed group's
                    // drop-down button, the context is the group itself.
                    ToolBase tool = itemWithFocus.Context as ToolBase;
                    RibbonGroup group = tool != null ? tool.OwningRibbonGroup : itemWithFocus.Context as RibbonGroup;
                    if (group == null)
                    {
                        break;
                    }

                    // A drop-down button has no tool, so the in-group search below is skipped for
                    // it.
                    RibbonToolLayoutItem toolItem = tool == null ? null : group.Layout.FindToolLayoutItem(tool);
                    RibbonLayoutItemDirection direction = Infragistics.Win.UltraWinToolbars.Ribbon.GetDirection(keyCode);
                    // Keys that are not arrow keys give no direction, and so no move.
                    if (direction == NoDirection)
                    {
                        break;
                    }

                    // Inside the group first. Only when that finds nothing does the search leave
                    // the group.
                    if (toolItem != null)
                    {
                        RibbonToolLayoutItem closestTool = group.Layout.FindClosestToolLayoutItem(toolItem, direction, true, false);
                        if (closestTool != null)
                        {
                            result = new RibbonItem(RibbonItemType.RibbonTool, closestTool.Tool);
                        }
                    }

                    if (result != null)
                    {
                        break;
                    }

                    switch (keyCode)
                    {
                        case Keys.Left:
                        case Keys.Right:
                        {
                            // Starts from the focused tool's last drawn bounds, or from the whole
                            // group's bounds when the focus is on a drop-down button.
                            Rectangle searchRect = toolItem == null ? group.Layout.LastPosition : toolItem.LastPosition;
                            // The search strip is 1 px wide. It is placed at the near edge of each
                            // group it visits, so the closest tool found is the one on the side
                            // facing the move.
                            searchRect.Width = 1;

                            RibbonGroupLayoutItem groupItem = group.Tab.Layout.FindClosestLayoutItem(group.Layout, typeof(RibbonGroupLayoutItem), direction, false, true) as RibbonGroupLayoutItem;
                            // Groups are walked in the arrow direction. A collapsed group takes
                            // focus as its drop-down button, and an expanded group gives its
                            // nearest tool.
                            while (groupItem != null && groupItem.Group != group)
                            {
                                if (groupItem.IsCollapsed)
                                {
                                    result = new RibbonItem(RibbonItemType.RibbonGroupDropDownButton, groupItem.Group);
                                }
                                else
                                {
                                    // Example: a group drawn from X 100 to 200 puts the strip at X
                                    // 200 when moving left, and at X 99 when moving right.
                                    searchRect.X = keyCode == Keys.Left ? groupItem.LastPosition.Right : groupItem.LastPosition.Left - 1;

                                    RibbonToolLayoutItem closestTool = groupItem.FindClosestToolLayoutItem(null, searchRect, direction, true);
                                    if (closestTool != null)
                                    {
                                        result = new RibbonItem(RibbonItemType.RibbonTool, closestTool.Tool);
                                    }
                                    else if (itemWithFocus.ItemType == RibbonItemType.RibbonGroupDropDownButton && groupItem.Group.IsDialogBoxLauncherActivatable)
                                    {
                                        result = new RibbonItem(RibbonItemType.RibbonGroupDialogBoxLauncher, groupItem.Group);
                                    }
                                }

                                if (result != null)
                                {
                                    break;
                                }

                                // Moves on to the next group in the same direction. The loop ends
                                // at a null item or when it comes back to the starting group.
                                groupItem = group.Tab.Layout.FindClosestLayoutItem(groupItem, typeof(RibbonGroupLayoutItem), direction, false, true) as RibbonGroupLayoutItem;
                            }

                            // No other group gave a target, so the search wraps within the same
                            // group.
                            if (result == null && toolItem != null)
                            {
                                RibbonToolLayoutItem wrappedTool = group.Layout.FindClosestToolLayoutItem(toolItem, direction, true, true);
                                if (wrappedTool != null)
                                {
                                    result = new RibbonItem(RibbonItemType.RibbonTool, wrappedTool.Tool);
                                }
                            }
                            break;
                        }

                        case Keys.Down:
                            // Down from a tool reaches the dialog launcher, but only on an
                            // expanded group that has one.
                            if (!group.Layout.IsCollapsed && group.IsDialogBoxLauncherActivatable)
                            {
                                result = new RibbonItem(RibbonItemType.RibbonGroupDialogBoxLauncher, group);
                            }
                            break;
                    }
                    break;
                }

                case RibbonItemType.RibbonGroupDialogBoxLauncher:
                {
                    RibbonGroup group = itemWithFocus.Context as RibbonGroup;

                    switch (keyCode)
                    {
                        case Keys.Left:
                        case Keys.Right:
                        {
                            bool moveLeft = keyCode == Keys.Left;
                            RibbonGroupCollection siblings = group.ParentCollection;
                            // Adds Count to the start when moving left, so the modulo below never
                            // sees a negative number. With 4 groups and index 1, moving left
                            // visits 4, 3, 2, which map to groups 0, 3, 2. Moving right visits 2,
                            // 3, 4, which map to groups 2, 3, 0. Every other group is tried once,
                            // with wrap-around, and the start group is never tried.
                            int position = moveLeft ? group.Index + siblings.Count : group.Index;
                            int end = moveLeft ? position - siblings.Count : position + siblings.Count;
                            int step = moveLeft ? -1 : 1;

                            for (position += step; position != end; position += step)
                            {
                                // The modulo turns the unbounded position into a real index. This
                                // is what lets the search wrap past either end of the group list.
                                RibbonGroup candidate = siblings[position % siblings.Count];
                                if (candidate.VisibleResolved)
                                {
                                    if (candidate.Layout.IsCollapsed)
                                    {
                                        result = new RibbonItem(RibbonItemType.RibbonGroupDropDownButton, candidate);
                                        break;
                                    }

                                    if (candidate.IsDialogBoxLauncherActivatable)
                                    {
                                        result = new RibbonItem(RibbonItemType.RibbonGroupDialogBoxLauncher, candidate);
                                        break;
                                    }
                                }
                            }
                            break;
                        }

                        case Keys.Up:
                        {
                            // Up from a launcher goes to the nearest tool above it in the same
                            // group.
                            RibbonToolLayoutItem toolAbove = group.Layout.FindClosestToolLayoutItem(null, RibbonLayoutItemDirection.Above, true, false);
                            // When the group layout finds no tool above, result stays null and the
                            // focus does not move.
                            if (toolAbove != null)
                            {
                                result = new RibbonItem(RibbonItemType.RibbonTool, toolAbove.Tool);
                            }
                            break;
                        }
                    }
                    break;
                }
            }

            // Null means this key gives no move from this item.
            return result;
        }

        internal static AppearanceData ResolveTabFontAppearance(TabState tabState, RibbonTabSettings managerSettings, UIRole role, ResolutionOrderInfo order)
        {
            AppearanceData appearance = default(AppearanceData);
            // Only font data is resolved here, and no tab or group settings are used: only the
            // ribbon-wide settings and the role.
            AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
            bool isActive = (tabState & TabState.Active) != 0;
            bool isHot = (tabState & TabState.Hot) != 0;
            bool isSelected = (tabState & TabState.Selected) != 0;

            // Unlike the instance path, each phase runs whenever its state holds, even when
            // nothing is left to fill.
            if (isHot && isSelected)
            {
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.HotTrackSelected, null, null, managerSettings, tabState, role, order);
            }

            if (isHot)
            {
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.HotTrack, null, null, managerSettings, tabState, role, order);
            }

            if (isActive)
            {
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.Active, null, null, managerSettings, tabState, role, order);
            }

            if (isSelected)
            {
                ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.Selected, null, null, managerSettings, tabState, role, order);
            }

            ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.Tab, null, null, managerSettings, tabState, role, order);

            // As in the instance path, Final merges only the manager appearance, with style roles
            // turned off.
            order.UseStyleBefore = false;
            order.UseStyleAfter = false;
            ResolveTabItemAppearanceHelper(ref appearance, ref requestedProps, AppearanceResolutionPhase.Final, null, null, managerSettings, tabState, role, order);

            // The result holds only font data.
            return appearance;
        }

        internal void SetNestedItemWithFocus(RibbonItem newItemWithFocus, bool bringIntoView)
        {
            // In a minimized ribbon, focus inside a tab needs the tab popup. The tab is selected
            // and the popup opened first when asked to. If it is still closed, only the tab item
            // takes focus.
            if (this.Ribbon.IsMinimized_Legacy)
            {
                if (bringIntoView && !this.Ribbon.IsTabPopupOpen)
                {
                    // Selecting with true can open the tab popup. The check right after tells
                    // whether it did.
                    this.Ribbon.SetSelectedTab(this, true);

                    if (!this.Ribbon.IsTabPopupOpen)
                    {
                        this.Ribbon.SetNestedItemWithFocus(new RibbonItem(RibbonItemType.TabItem, this), bringIntoView);
                        return;
                    }
                }

                if (this.Ribbon.IsTabPopupOpen)
                {
                    this.Ribbon.TabMenuAgent.ItemWithFocus = newItemWithFocus;
                }

                this.Ribbon.SetNestedItemWithFocus(new RibbonItem(RibbonItemType.TabItem, this), bringIntoView);
                return;
            }

            // In a ribbon that is not minimized, the item takes focus directly and bringIntoView
            // is not used.
            this.Ribbon.SetItemWithFocus(newItemWithFocus);
        }

        internal void VerifyCanBeModified()
        {
            if (!CanBeModified)
            {
                // Throws NotSupportedException with a resource message and changes nothing.
                throw new NotSupportedException(Infragistics.Shared.SR.GetString("LE_V2_Exception_113"));
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_RibbonTab_P_Key")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [MergableProperty(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Key
        {
            get
            {
                return base.Key;
            }
            set
            {
                if (value != Key)
                {
                    // base.Key is set first, so each group's OnTabKeyChanged sees the new key.
                    base.Key = value;
                    // Groups cache the tab key, so each one is told after a real change.
                    int count = Groups.Count;
                    for (int i = 0; i < count; i++)
                    {
                        Groups[i].OnTabKeyChanged();
                    }
                }
            }
        }

        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            RibbonTabCollection tabs = primaryCollection as RibbonTabCollection;
            if (tabs != null)
            {
                // Only a tab collection adopts the tab. In other collections it gets no parent and
                // no base handling.
                base.OnAddedToCollection(primaryCollection);
                parentCollection = tabs;
                // Initialize runs only after parentCollection is set, because it reaches the
                // manager through that collection.
                Initialize();

                if (contextualTabGroupKey != null)
                {
                    InitializeSerializedObjectsFromKey();
                }

                // This covers a group that was set before the tab joined a ribbon.
                if (contextualTabGroup != null && ContextualTabGroupIndex < 0)
                {
                    // Checking ContextualTabGroupIndex first keeps the tab from being listed twice
                    // in the group.
                    contextualTabGroup.Tabs.Add(this);
                }
            }
        }

        protected override void OnDispose()
        {
            // The child tab is unhooked first, so its settings objects are not disposed with this
            // tab's own.
            UnhookUnderlyingTab();

            if (contextualTabGroup != null && !contextualTabGroup.Disposed)
            {
                // Goes through the setter, which takes the tab out of the group's Tabs list.
                this.ContextualTabGroup = null;
            }

            if (groups != null)
            {
                groups.SubObjectPropChanged -= SubObjectPropChangeHandler;
                // Each owned sub-object is unhooked before it is disposed, so any notice it raises
                // while disposing no longer reaches this tab.
                groups.Dispose();
            }

            if (HasSettings)
            {
                settings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                settings.Dispose();
            }

            if (HasGroupSettings)
            {
                groupSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                groupSettings.Dispose();
            }

            // Cleared only after the sub-objects are disposed, so the ribbon can still be reached
            // while they are torn down.
            parentCollection = null;
            cachedAttachedParentTab = null;

            if (notificationBadgeSettings != null)
            {
                notificationBadgeSettings.SubObjectPropChanged -= SubObjectPropChangeHandler;
                notificationBadgeSettings.Dispose();
            }

            // The base class runs last, after all of this tab's own cleanup.
            base.OnDispose();
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            // The parent is cleared only when the tab leaves its own primary collection.
            if (primaryCollection == parentCollection)
            {
                // Removal from a secondary collection leaves the parent in place.
                parentCollection = null;
            }
            base.OnRemovedFromCollection(primaryCollection);
        }

        protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {
            PropertyIds propertyId;

            // The notice is sent up with an id for the sub-object that changed. Group settings
            // changes are also checked for relayout.
            if (propChange.Source == groups)
            {
                propertyId = PropertyIds.Groups;
            }
            else if (propChange.Source == groupSettings)
            {
                ProcessGroupSettingsChange(propChange.Trigger);
                propertyId = PropertyIds.GroupSettings;
            }
            else if (propChange.Source == settings)
            {
                propertyId = PropertyIds.Settings;
            }
            else if (propChange.Source == notificationBadgeSettings)
            {
                propertyId = PropertyIds.NotificationBadgeSettings;
            }
            else
            {
                propertyId = NoPropertyId;
            }

            // The original notice is attached, so listeners can see which sub-object changed and
            // why.
            NotifyPropChange(propertyId, propChange);
        }

        /// <summary>
        /// Example: an inherited tab with key "Home" and caption "Start" gives "*[ Home ] - Start".
        /// A tab that is not inherited gives "[ Home ] - Start".
        /// </summary>
        public override string ToString()
        {
            // A leading "*" marks an inherited tab.
            return string.Format("{0}[ {1} ] - {2}", Inherited ? "*" : string.Empty, Key, Caption);
        }

        AccessibleObject ITabItem.AccessibilityObject
        {
            get
            {
                if (tabItemAccessibleObject == null)
                {
                    // The tab keeps its Ribbon from first use. It is not refreshed if the tab
                    // moves.
                    tabItemAccessibleObject = new RibbonTabItemAccessibleObject(this.Ribbon, this);
                }
                return tabItemAccessibleObject.AccessibleObject;
            }
        }

        bool ITabItem.AllowMoving
        {
            get
            {
                // Moving is allowed only inside a ribbon whose tab provider allows it.
                return this.Ribbon != null && this.Ribbon.TabProvider.AllowTabMoving;
            }
        }

        /// <summary>
        /// Tab items are always enabled and never have a fixed width (0).
        /// </summary>
        bool ITabItem.Enabled
        {
            get
            {
                return true;
            }
        }

        int ITabItem.FixedWidth
        {
            get
            {
                return 0;
            }
        }

        bool ITabItem.HotTrack
        {
            get
            {
                // Hot tracking is off during a gesture, matching appearance resolution. This reads
                // the ribbon's manager without a null check.
                if (this.Ribbon != null && this.Ribbon.ToolbarsManager.GestureInProgress)
                {
                    return false;
                }
                return true;
            }
        }

        Size ITabItem.ImageSize
        {
            get
            {
                // No image size is reserved unless some settings or role define a tab image.
                if (this.Ribbon != null && this.HasTabImage())
                {
                    return this.Ribbon.ImageSize;
                }
                return Size.Empty;
            }
        }

        int ITabItem.Index
        {
            get
            {
                // The tab manager counts only visible tabs, so it gets VisibleIndex rather than
                // Index.
                return VisibleIndex;
            }
        }

        void ITabItem.ResolveAppearance(TabState state, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // The state comes from the tab manager, so the ribbon's tab provider is not asked
            // again.
            ResolveTabItemAppearance(ref appearance, ref requestedProps, state);
        }

        object ITabItem.Tag
        {
            get
            {
                return tabItemTag;
            }
            set
            {
                tabItemTag = value;
            }
        }

        string ITabItem.Text
        {
            get
            {
                return Caption;
            }
        }

        string ITabItem.ToolTipText
        {
            get
            {
                // The tab item has no tooltip.
                return null;
            }
        }

        bool ITabItem.Visible
        {
            get
            {
                // Uses the customize-aware visibility, so hidden tabs still appear in design-time
                // customizing.
                return VisibleResolved;
            }
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // The handlers are not saved with the object, so they are hooked again once
            // deserialization finishes.
            if (groupSettings != null)
            {
                groupSettings.SubObjectPropChanged += SubObjectPropChangeHandler;
            }

            if (groups != null)
            {
                groups.SubObjectPropChanged += SubObjectPropChangeHandler;
            }

            if (settings != null)
            {
                settings.SubObjectPropChanged += SubObjectPropChangeHandler;
            }

            // The derived-class hook runs after the three handlers are back in place.
            OnDeserialization(sender);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only values that differ from the defaults are written. The deserializing constructor
            // keeps the defaults for missing entries.
            if (caption != null)
            {
                SerializationUtils.SerializeProperty(info, "Caption", caption);
            }

            // Reads the property, which refreshes the key from the live group, so the current
            // group's key is saved.
            if (ContextualTabGroupKey != null)
            {
                SerializationUtils.SerializeProperty(info, "ContextualTabGroupKey", ContextualTabGroupKey);
            }

            if (ShouldSerializeGroupSettings())
            {
                SerializationUtils.SerializeProperty(info, "GroupSettings", groupSettings);
            }

            if (ShouldSerializeGroups())
            {
                SerializationUtils.SerializeProperty(info, "Groups", groups);
            }

            if (ShouldSerializeSettings())
            {
                SerializationUtils.SerializeProperty(info, "Settings", settings);
            }

            if (!visible)
            {
                SerializationUtils.SerializeProperty(info, "Visible", visible);
            }

            // The base class decides whether the key is worth saving.
            if (ShouldSerializeKey())
            {
                SerializationUtils.SerializeProperty(info, "Key", Key);
            }

            SerializeTag(info);

            if (keyTip != null)
            {
                SerializationUtils.SerializeProperty(info, "KeyTip", keyTip);
            }

            if (mergeOrder != DEFAULT_MERGEORDER)
            {
                SerializationUtils.SerializeProperty(info, "MergeOrder", mergeOrder);
            }

            if (isMdiMergeTab)
            {
                SerializationUtils.SerializeProperty(info, "IsMdiMergeTab", isMdiMergeTab);
            }

            // Writes the field and not the property, so a merge tab saves its own flag rather than
            // the one it reports from its underlying tab.
            if (isStockItem)
            {
                SerializationUtils.SerializeProperty(info, "IsStockItem", isStockItem);
            }

            if (ShouldSerializeRibbonCustomizedImage())
            {
                SerializationUtils.SerializeObjectProperty(info, "RibbonCustomizedImage", RibbonCustomizedImage);
            }

            if (ShouldSerializeRibbonCustomizedStockImage())
            {
                SerializationUtils.SerializeObjectProperty(info, "RibbonCustomizedStockImage", RibbonCustomizedStockImage);
            }

            if (ShouldSerializeRibbonCustomizationMergedTabKey())
            {
                SerializationUtils.SerializeProperty(info, "RibbonCustomizationMergedTabKey", ribbonCustomizationMergedTabKey);
            }

            if (HasNonAutogenerateMergeGroupKeys)
            {
                object mergeGroupKeys;
                // The binary format stores the list. The other format stores a string array, which
                // matches the two read paths in the constructor.
                if (!UltraToolbarsManager.UsingBinaryFormat)
                {
                    mergeGroupKeys = nonAutogenerateMergeGroupKeys.ToArray();
                }
                else
                {
                    mergeGroupKeys = nonAutogenerateMergeGroupKeys;
                }
                SerializationUtils.SerializeObjectProperty(info, "NonAutogenerateMergeGroupKeys", mergeGroupKeys);
            }

            if (ShouldSerializeNotificationBadgeSettings())
            {
                SerializationUtils.SerializeProperty(info, "NotificationBadgeSettings", notificationBadgeSettings);
            }

            GetObjectData(info, context);
        }

        bool IKeyTipProvider.Activate()
        {
            // Throws when the tab is not in a ribbon, before any focus change.
            BringIntoView();

            // Child elements are refreshed only when this call changed the selection. The result
            // reports whether the tab ended up selected.
            bool wasNotSelected = this.Ribbon.SelectedTab != this;

            // Focus moves to the tab item before the selection changes.
            this.Ribbon.SetItemWithFocus(new RibbonItem(RibbonItemType.TabItem, this));
            this.Ribbon.SetSelectedTab(this, true);

            if (wasNotSelected && this.Ribbon.SelectedTab == this)
            {
                UIElement ribbonElement = this.Ribbon.UIElement;
                if (ribbonElement != null)
                {
                    ribbonElement.VerifyChildElements();
                }
            }

            return this.Ribbon.SelectedTab == this;
        }

        ContentAlignment IKeyTipProvider.Alignment
        {
            get
            {
                // The key tip is aligned top center against the point from Location.
                return ContentAlignment.TopCenter;
            }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get
            {
                return null;
            }
        }

        string IKeyTipProvider.Caption
        {
            get
            {
                return Caption;
            }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get
            {
                return true;
            }
        }

        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            // Identity comparison: only this same instance counts as equal.
            return this == provider;
        }

        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            return this;
        }

        bool IKeyTipProvider.IsEnabled
        {
            get
            {
                // The tab's key tip is always enabled. Visibility is decided separately by
                // IsVisible.
                return true;
            }
        }

        bool IKeyTipProvider.IsVisible
        {
            get
            {
                UIElement element = this.UIElement;
                if (element == null)
                {
                    return false;
                }
                // A tab with no element, or whose element is clipped to an empty size, shows no
                // key tip.
                return !element.ClipRect.Size.IsEmpty;
            }
        }

        string IKeyTipProvider.KeyTipValue
        {
            get
            {
                return this.KeyTip;
            }
        }

        Point IKeyTipProvider.Location
        {
            get
            {
                UIElement element = this.UIElement;
                if (element == null)
                {
                    // Point.Empty when the tab has no element.
                    return Point.Empty;
                }

                ImageAndTextUIElement imageAndTextElement = element as ImageAndTextUIElement;
                TextUIElementBase textElement = null;
                if (imageAndTextElement != null)
                {
                    // The element's text child (the core's element keeps no reference to it).
                    textElement = imageAndTextElement.GetDescendant(typeof(TextUIElementBase)) as TextUIElementBase;
                }

                if (textElement == null)
                {
                    Rectangle screenRect = element.Control.RectangleToScreen(element.Rect);
                    // Without a text element, the key tip is anchored at the bottom center of the
                    // whole tab element, in screen coordinates.
                    return new Point((screenRect.Left + screenRect.Right) / 2, screenRect.Bottom);
                }

                // Both the graphics object and the font are disposed when the block ends.
                using (Graphics graphics = element.Control.CreateGraphics())
                using (Font font = this.Ribbon.TabProvider.CreateMetricsFont())
                {
                    FontFamily fontFamily = font.FontFamily;
                    int cellDescent = fontFamily.GetCellDescent(font.Style);
                    int emHeight = fontFamily.GetEmHeight(font.Style);
                    float fontHeight = font.GetHeight(graphics);
                    // Lifts the key tip above the font descent, so it sits on the text baseline
                    // and not at the bottom of the element. For example, a 16 px font with cell
                    // descent 434 and em height 2048 gives 16 * 434 / 2048 = 3.39, which rounds up
                    // to 4 px.
                    int descentPixels = (int)Math.Ceiling((double)(fontHeight * cellDescent / emHeight));
                    Rectangle textRect = textElement.Control.RectangleToScreen(textElement.Rect);
                    // Horizontally centered on the text element. Vertically, the text bottom is
                    // raised by the descent.
                    return new Point((textRect.Left + textRect.Right) / 2, textRect.Bottom - descentPixels);
                }
            }
        }

        char IKeyTipProvider.Mnemonic
        {
            get
            {
                return Utilities.GetFirstMnemonicChar(Caption);
            }
        }

        Control IKeyTipProvider.OwningControl
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                if (ribbon == null)
                {
                    return null;
                }

                // While the auto-hide ribbon popup is open, key tips belong to its dock area and
                // not to the ribbon container.
                if (ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide && ribbon.IsAutoHidePopupOpen)
                {
                    return ribbon.AutoHideMenuAgent.DockArea;
                }

                return ribbon.RibbonContainer;
            }
        }

        void IKeyTipContainer.Deactivate()
        {
            // Only an open tab popup needs closing. Otherwise nothing happens.
            if (this.Ribbon.IsTabPopupOpen)
            {
                this.Ribbon.TabMenuAgent.CloseDropDown(false, false);
            }
        }

        IKeyTipProvider[] IKeyTipContainer.GetKeyTipProviders()
        {
            List<IKeyTipProvider> toolProviders = new List<IKeyTipProvider>();
            List<IKeyTipProvider> collapsedGroupProviders = new List<IKeyTipProvider>();

            foreach (RibbonGroup group in Groups)
            {
                // Each group adds its tools' providers, then its dialog box launcher if it has
                // one.
                toolProviders.AddRange(group.Tools.GetKeyTipProviders());

                ButtonTool dialogBoxLauncherTool = group.DialogBoxLauncherTool;
                if (dialogBoxLauncherTool != null)
                {
                    // The launcher tool is wrapped together with its group, so its key tip belongs
                    // to that group.
                    toolProviders.Add(new DialogBoxLauncherKeyTipProvider(dialogBoxLauncherTool, group));
                }

                if (group.Layout.IsCollapsed)
                {
                    collapsedGroupProviders.Add(group);
                }
            }

            // Tool key tips come first, then collapsed groups, so groups follow tools in the
            // provider order.
            IKeyTipProvider[] providers = new IKeyTipProvider[toolProviders.Count + collapsedGroupProviders.Count];
            toolProviders.CopyTo(providers, 0);
            collapsedGroupProviders.CopyTo(providers, toolProviders.Count);
            return providers;
        }

        bool IKeyTipContainer.ReuseParentKeyTips
        {
            get
            {
                // The tab's key tips are built fresh and are not reused from the parent container.
                return false;
            }
        }

        Infragistics.Win.Notifications.INotificationBadgeSettingsOwner Infragistics.Win.Notifications.INotificationBadgeSettingsOwner.Parent
        {
            get
            {
                // The ribbon is the next owner up for badge settings.
                return this.Ribbon;
            }
        }

        Infragistics.Win.Notifications.NotificationBadgeSettings Infragistics.Win.Notifications.INotificationBadgeSettingsOwner.NotificationBadgeSettings
        {
            get
            {
                return NotificationBadgeSettings;
            }
        }

        bool Infragistics.Win.Notifications.INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
        {
            get
            {
                // Uses the save test, so badge settings that hold only defaults count as absent.
                return ShouldSerializeNotificationBadgeSettings();
            }
        }

        internal RibbonTabUiaProviderStub AutomationProviderStub
        {
            get
            {
                if (uiaProviderStub == null)
                {
                    uiaProviderStub = new RibbonTabUiaProviderStub(this);
                }
                return uiaProviderStub;
            }
        }

        System.Windows.Automation.Provider.IRawElementProviderFragment Infragistics.Win.UIAutomation.IProvideUIAutomation.UIAutomationProvider
        {
            get
            {
                // The provider comes from the stub, which is created on first use.
                return AutomationProviderStub.Provider;
            }
        }

        public class RibbonTabConverter : ExpandableObjectConverter
        {
            public RibbonTabConverter()
            {
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Only InstanceDescriptor is added here. Other targets go to the base converter.
                if (destinationType == typeof(InstanceDescriptor))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// The constructor is looked up on the runtime type by a single string parameter, so a
            /// derived tab type needs such a constructor too.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    // The designer recreates the tab through the key-only constructor. Other
                    // properties are written separately.
                    ConstructorInfo constructor = value.GetType().GetConstructor(new Type[] { typeof(string) });
                    RibbonTab tab = (RibbonTab)value;
                    return new InstanceDescriptor(constructor, new object[] { tab.Key }, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        public sealed class ContextualTabGroupUITypeEditor : UITypeEditor
        {
            private IWindowsFormsEditorService edSvc;

            public ContextualTabGroupUITypeEditor()
            {
            }

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // The editor is shown as a drop-down list.
                return UITypeEditorEditStyle.DropDown;
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // Without a context, an instance or a service provider, the value comes back
                // unchanged.
                if (context != null && context.Instance != null && provider != null)
                {
                    // Kept in a field so the click handler can close the drop-down.
                    edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                    if (edSvc != null)
                    {
                        ArrayList items = new ArrayList();

                        RibbonTab tab = context.Instance as RibbonTab;
                        if (tab == null)
                        {
                            // An instance that is not a tab, or a tab outside any ribbon, gets no
                            // list and keeps its value.
                            return value;
                        }

                        Ribbon ribbon = tab.Ribbon;
                        if (ribbon == null)
                        {
                            return value;
                        }

                        // A "none" entry comes first, so the group can be cleared. Picking it
                        // gives null, because the literal is not a ContextualTabGroup.
                        items.Add(Infragistics.Shared.SR.GetString("NoneLiteral"));
                        foreach (ContextualTabGroup tabGroup in ribbon.ContextualTabGroups)
                        {
                            items.Add(tabGroup);
                        }

                        object currentValue = tab.ContextualTabGroup;
                        // The current group is passed so the list starts with it selected.
                        DropDownListBox listBox = new DropDownListBox(items.ToArray(), currentValue);
                        listBox.Click += new EventHandler(OnListClick);
                        // DropDownControl does not return until the drop-down closes, so the
                        // selection can be read right after.
                        edSvc.DropDownControl(listBox);

                        // The value only changes after a real click. Closing the list in another
                        // way keeps the old group.
                        if (listBox.SelectedItem != null && listBox.WasItemClicked)
                        {
                            value = listBox.SelectedItem as ContextualTabGroup;
                        }
                    }
                }
                return value;
            }

            private void OnListClick(object sender, EventArgs e)
            {
                if (edSvc != null)
                {
                    edSvc.CloseDropDown();
                }
            }
        }

        public class RibbonTabItemAccessibleObject : Infragistics.Win.UltraWinTabs.TabManager.TabItemAccessibleObject
        {
            private Ribbon ribbon;

            public RibbonTabItemAccessibleObject(Ribbon ribbon, ITabItem tabItem) : base(tabItem, ribbon.TabManager)
            {
                // Kept for the child and navigation overrides. The base class gets the ribbon's
                // tab manager.
                this.ribbon = ribbon;
            }

            public override AccessibleObject GetChild(int index)
            {
                // A tab item has a child only when the ribbon is minimized and the tab page is
                // showing. That child is the group area.
                if (ribbon.IsMinimized_Legacy && ribbon.IsTabPageInView)
                {
                    return ribbon.RibbonGroupAreaAccessibilityObject;
                }
                return null;
            }

            public override int GetChildCount()
            {
                // The count matches GetChild: one child only in that state, none otherwise.
                if (ribbon.IsMinimized_Legacy && ribbon.IsTabPageInView)
                {
                    return 1;
                }
                return 0;
            }

            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                switch (navdir)
                {
                    case AccessibleNavigation.Next:
                        // Next from the last visible tab goes on to the tab pager button.
                        int lastIndex = ribbon.Tabs.VisibleTabs.Count - 1;
                        if (lastIndex >= 0)
                        {
                            ITabItem lastTab = ribbon.Tabs.VisibleTabs[lastIndex] as ITabItem;
                            if (lastTab == TabItem)
                            {
                                return ribbon.RibbonTabPagerButtonLeftAccessibilityObject;
                            }
                        }
                        break;
                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                        // First child and last child are the same single child, or null.
                        return GetChild(0);
                }
                return base.Navigate(navdir);
            }
        }

        private class RibbonGroupMergeOrderComparer : IComparer
        {
            public RibbonGroupMergeOrderComparer()
            {
            }

            public int Compare(object x, object y)
            {
                RibbonGroup first = x as RibbonGroup;
                RibbonGroup second = y as RibbonGroup;
                // Orders by resolved merge order only. The comparer sees only RibbonGroup
                // instances.
                return first.MergeOrderResolved.CompareTo(second.MergeOrderResolved);
            }
        }

        internal class RibbonTabUiaProviderStub : Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub, System.Windows.Automation.Provider.ISelectionItemProvider, System.Windows.Automation.Provider.IScrollItemProvider
        {
            internal RibbonTabUiaProviderStub(RibbonTab ribbonTab) : base(ribbonTab)
            {
            }

            internal RibbonTab RibbonTab
            {
                get
                {
                    // Context holds the tab that was passed to the base constructor.
                    return Context as RibbonTab;
                }
            }

            protected override string CreateAutomationId()
            {
                // The tab key is used as the automation id.
                return this.RibbonTab.Key;
            }

            public override Rectangle GetBoundingRectangle()
            {
                UIElement element = this.RibbonTab.UIElement;
                if (element != null)
                {
                    // The tab element's bounds in screen coordinates, or an empty rectangle when
                    // there is no element.
                    return element.Control.RectangleToScreen(element.Rect);
                }
                return Rectangle.Empty;
            }

            public override System.Windows.Automation.ControlType GetControlType()
            {
                return System.Windows.Automation.ControlType.TabItem;
            }

            protected internal override string GetDefaultName()
            {
                string caption = this.RibbonTab.Caption;
                if (!string.IsNullOrEmpty(caption))
                {
                    return caption;
                }
                // An empty or null caption falls back to the base default name.
                return base.GetDefaultName();
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                System.Windows.Automation.Provider.IRawElementProviderFragment parent = GetParent();
                if (parent == null)
                {
                    // With no parent there is no fragment root.
                    return null;
                }
                return parent.FragmentRoot;
            }

            protected override bool GetIsEnabled()
            {
                return true;
            }

            protected override bool GetIsKeyboardFocusable()
            {
                // The tab is not keyboard focusable as an automation element.
                return false;
            }

            protected override Control GetMarshallingControl()
            {
                // Marshalling uses the parent's control.
                return Infragistics.Win.UIAutomation.Utilities.GetMarshallingControl(GetParent());
            }

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetParent()
            {
                ContextualTabGroup tabGroup = this.RibbonTab.ContextualTabGroup;
                // The automation parent is the contextual group when there is one, otherwise the
                // tab collection.
                object parent = tabGroup != null ? tabGroup : this.RibbonTab.ParentCollection;
                Infragistics.Win.UIAutomation.IProvideUIAutomation automationParent = parent as Infragistics.Win.UIAutomation.IProvideUIAutomation;
                if (automationParent == null)
                {
                    return null;
                }
                return automationParent.UIAutomationProvider;
            }

            void System.Windows.Automation.Provider.ISelectionItemProvider.AddToSelection()
            {
                RibbonTab tab = this.RibbonTab;
                // The ribbon has one selected tab, so adding to the selection just selects this
                // tab.
                tab.Ribbon.SelectedTab = tab;
            }

            bool System.Windows.Automation.Provider.ISelectionItemProvider.IsSelected
            {
                get
                {
                    RibbonTab tab = this.RibbonTab;
                    return tab == tab.Ribbon.SelectedTab;
                }
            }

            void System.Windows.Automation.Provider.ISelectionItemProvider.RemoveFromSelection()
            {
                // A tab cannot be unselected without selecting another one.
                throw new NotSupportedException();
            }

            void System.Windows.Automation.Provider.ISelectionItemProvider.Select()
            {
                RibbonTab tab = this.RibbonTab;
                // Same action as AddToSelection.
                tab.Ribbon.SelectedTab = tab;
            }

            System.Windows.Automation.Provider.IRawElementProviderSimple System.Windows.Automation.Provider.ISelectionItemProvider.SelectionContainer
            {
                get
                {
                    // Contextual tabs sit one level deeper, so the selection container is two
                    // levels up.
                    System.Windows.Automation.Provider.IRawElementProviderFragment container = Navigate(System.Windows.Automation.Provider.NavigateDirection.Parent);
                    if (this.RibbonTab.ContextualTabGroup != null)
                    {
                        container = container.Navigate(System.Windows.Automation.Provider.NavigateDirection.Parent);
                    }
                    return container;
                }
            }

            void System.Windows.Automation.Provider.IScrollItemProvider.ScrollIntoView()
            {
                // Scrolling into view uses BringIntoView, which throws when the tab is not in a
                // ribbon.
                this.RibbonTab.BringIntoView();
            }
        }

        internal enum AppearanceResolutionPhase
        {
            /// <summary>
            /// The numeric values are fixed. StyleUtils.GetRoleState maps each phase to a role
            /// state.
            /// </summary>
            Active = 0,
            Selected = 1,
            HotTrack = 2,
            HotTrackSelected = 3,
            Tab = 4,
            Final = 5,
        }
    }
}
