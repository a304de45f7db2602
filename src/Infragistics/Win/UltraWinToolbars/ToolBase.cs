/*
 * Supplies the shared core of every tool kind: its state fields, key validation, sort ordering,
 * binary serialization, collection and disposal hooks, key tip support and notification badge
 * support. GetObjectData writes only non-default values under fixed entry names, and the
 * deserialization constructor reads the same names back, leaving a field at its initial value when
 * its entry is absent. Root tools draw badge settings from SharedProps and other tools from
 * InstanceProps. CompareTo orders tools by the manager's ToolSortingPrecedence and falls back to
 * Index. Key tip alignment and location come from GetKeyTipLocationInfo, except for root and Quick
 * Access Toolbar tools, which use fixed rules.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinToolbars;

/// <summary>
/// An abstract base class for all tool types
/// </summary>
[DefaultProperty("SharedProps")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[DesignerSerializer("Infragistics.Win.UltraWinToolbars.ToolCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
public abstract partial class ToolBase:
    KeyedSubObjectBase,
    IComparable,
    IKeyTipProvider,
    IProcessMnemonic,
    INotificationBadgeProvider,
    INotificationBadgeSettingsOwner
{
    #region Private Variables

    /// <summary>
    /// Only the root tool disposes this object in OnDispose; every tool detaches its change handler
    /// from it there.
    /// </summary>
    private SharedProps? sharedProps;
    /// <summary>
    /// Serialized only when ShouldSerializeInstanceProps allows it. Every tool that holds one
    /// disposes it in OnDispose.
    /// </summary>
    private InstanceProps? instanceProps;
    /// <summary>
    /// Read through ClonedFromTool together with isClonedTool, so that IKeyTipProvider.Equals
    /// treats a clone and its source as the same provider.
    /// </summary>
    private ToolBase? clonedFromTool;
    private int springWidth;
    private object? editValue;
    private ToolBase? attachedParentTool;
    /// <summary>
    /// Assigned only by OnAddedToCollection, and only for the owner kinds listed there. Cleared on
    /// dispose.
    /// </summary>
    private ToolsCollectionBase? parentCollection;

    #region CustomizedX properties

    /// <summary>
    /// These customized values travel under the "Customized..." serialization names and are written
    /// only when their ShouldSerialize checks pass.
    /// </summary>
    private DefaultableBoolean customizedIsFirstInGroup;
    private DefaultableBoolean customizedRecentlyUsed;
    private DefaultableBoolean customizedVisible;
    private ToolDisplayStyle customizedDisplayStyle;

    #endregion CustomizedX properties

    #region UnderlyingX properties

    /// <summary>
    /// Describes the tool this one stands in for. The type ID is serialized as a string, and an
    /// owner key is expected only when a type ID is also set.
    /// </summary>
    private ToolBase? underlyingTool;
    private ToolTypeID? underlyingToolTypeID;
    private string? underlyingToolOwnerKey;
    private int underlyingToolOwnerOccurrence;
    private ToolOwnerType underlyingToolOwnerType;
    /// <summary>
    /// Serialized only for undo snapshots, and then only when it is above zero. Deserialization
    /// defaults it to 0.
    /// </summary>
    private int cachedOwnerOccurrence;

    #endregion UnderlyingX properties

    private bool toolTipDisplayed;
    private string? captionAsToolTip;
    private string? captionAsToolTipSource;
    private bool bumpedFromToolbar;
    private int clickCount;
    private bool isCloningForMenuInstance;
    private bool inherited;
    private AccessibleObject? accessibleObject;
    private bool wasReplacedDuringMerge;
    private bool isCopyingToolSettings;
    private Image? customizedImage;
    private bool isClonedTool;
    private ToolSizeInfo? currentToolSizeInfo;
    private LargeRibbonButtonTextInfoCache? largeRibbonButtonTextInfo = null;
    private bool isSerializing;
    private bool isInstanceInherited;
    private bool isCloningForRootTool;
    private ToolsCollectionBase? unCustomizedParentCollection;
    private bool forceDrawAsActive;
    private MdiMergeState mdiMergeState;
    private bool isStockItem;
    private object? ribbonCustomizedSmallImage;
    private object? ribbonCustomizedLargeImage;
    private object? ribbonCustomizedStockSmallImage;
    private object? ribbonCustomizedStockLargeImage;
    private bool delayUnderlyingToolHookup;
    private RibbonToolSize ribbonCustomizedPreferredSize;
    private RibbonToolSize ribbonCustomizedMinimumSize;
    private DefaultableBoolean ribbonCustomizedVisibility;
    /// <summary>
    /// Created lazily on the first badge request and then reused for the rest of the tool's life.
    /// </summary>
    private ToolNotificationBadgeSettingsResolved? notificationSettingsResolved;
    private ToolBaseUiaProviderStub? uiaProviderStub;
    private string customizedCaption = string.Empty;
    /// <summary>
    /// -1 means no cached position. It is serialized only for undo snapshots and only when it is 0
    /// or more.
    /// </summary>
    private int cachedOwnerIndex = -1;
    private int index = -1;
    private int cachedUnCustomizedIndex = -1;
    private int cachedMergeOrder = -1;

    #endregion Private Variables

    #region Constants

    /// <summary>
    /// Constant for the minimum tool width.
    /// </summary>
    internal const int DEFAULT_MIN_TOOL_WIDTH = 16;

    /// <summary>
    /// Constant for the tool width.
    /// </summary>
    internal const int DEFAULT_TOOL_WIDTH = 16;

    /// <summary>
    /// Constant for the tool height.
    /// </summary>
    internal const int DEFAULT_TOOL_HEIGHT = 16;

    /// <summary>
    /// Constant for the padding between elements of a tool.
    /// </summary>
    internal const int DEFAULT_IMAGE_PADDING = 2;

    /// <summary>
    /// Constant for the padding between the text and the borders of the tool.
    /// </summary>
    internal const int DEFAULT_TEXT_PADDING = 1;

    /// <summary>
    /// Constant for the tool border width.
    /// </summary>
    internal const int DEFAULT_BORDER_WIDTH = 1;

    /// <summary>
    /// Constant for the padding between a tool's borders and its glyphs.
    /// </summary>
    internal const int DEFAULT_GLYPH_PADDING = 5;

    #endregion Constants

    #region Properties

    #region Browsable false Properties

    #region UIRoleOnMenus

    /// <summary>
    /// Returns the corresponding <see cref="Infragistics.Win.AppStyling.UIRole"/> of the tool when used on menus.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public abstract Infragistics.Win.AppStyling.UIRole UIRoleOnMenus { get; }

    #endregion UIRoleOnMenus

    #region UIRoleOnRibbonGroups

    /// <summary>
    /// Returns the corresponding <see cref="Infragistics.Win.AppStyling.UIRole"/> of the tool when used on ribbon groups.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public abstract Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups { get; }

    #endregion UIRoleOnRibbonGroups

    #region UIRoleOnToolbars

    /// <summary>
    /// Returns the corresponding <see cref="Infragistics.Win.AppStyling.UIRole"/> of the tool when used on toolbars.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public abstract Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars { get; }

    #endregion UIRoleOnToolbars

    #endregion Browsable false Properties

    #region DefaultAccessibleRole

    /// <summary>
    /// Returns the tool's default AccessibleRole.
    /// </summary>
    protected abstract AccessibleRole DefaultAccessibleRole { get; }

    #endregion DefaultAccessibleRole

    #region DefaultAction

    /// <summary>
    /// Returns a tool specific action.
    /// </summary>
    protected abstract String DefaultAction { get; }

    #endregion DefaultAction

    #endregion Properties

    #region Methods

    #region Clone

    /// <summary>
    /// Returns a clone of the tool.
    /// </summary>  
    /// <param name="cloneNewInstance">If true, we're cloning the tool for inclusion as an instance tool in a <see cref="ToolsCollectionBase"/>.</param>
    protected internal abstract ToolBase Clone(bool cloneNewInstance);

    #endregion Clone

    #region GetToolbarUIElementType

    /// <summary>
    /// Return the type of Toolbar UI Element that corresponds to this type of tool.
    /// </summary>
    protected internal abstract System.Type GetToolbarUIElementType();

    #endregion GetToolbarUIElementType

    #endregion Methods

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolBase"/> class.
    /// </summary>
    /// <param name="key">Unique key of the tool.</param>
    protected ToolBase(string key)
    {
        // A null or empty key is rejected unless IsSpecialTool is true. Special tools may
        // therefore be built without a usable key.
        if (key == null || key.Length < 1)
        {
            if (!this.IsSpecialTool)
                throw new ArgumentNullException(SR.GetString("LE_V2_Exception_64"));
        }

        // Assigned even when empty or null, which only a special tool can reach.
        this.Key = key;
    }
    #endregion Constructor

    #region CompareTo methods
    /// <summary>
    /// A non-ToolBase argument becomes null through the "as" cast, so it takes the null branch
    /// below and yields 1.
    /// </summary>
    int System.IComparable.CompareTo(object? obj)
    {
        return this.CompareTo(obj as ToolBase);
    }

    /// <summary>
    /// Method used by Array.Sort(...) to sort our collection based upon usage and/or priority and/or index
    /// </summary>
    protected virtual int CompareTo(ToolBase? tool)
    {
        // A null entry is reported in debug builds, and the method returns 1 so that this tool
        // orders after it rather than throwing.
        if (tool == null)
        {
            Debug.Fail("Invalid tool in ToolsCollection.");

            return 1;
        }

        if (tool == this)
            return 0;

        // Priority always comes from SharedProps. Usage counts below start at 0, so a tool without
        // InstanceProps compares as never clicked.
        int otherPriority = tool.SharedProps.Priority;
        int myPriority = this.SharedProps.Priority;

        int otherUsage = 0;
        int myUsage = 0;

        if (tool.InstanceProps != null)
            otherUsage = tool.ClickCount;

        if (this.InstanceProps != null)
            myUsage = this.ClickCount;

        // The three switches run in sequence, and each compares one key for the precedence modes
        // named in it. PriorityBeforeUsageData compares priority, then usage, then index.
        // PriorityOnly compares priority, then index. UsageDataBeforePriority compares usage, then
        // priority, then index. Any other value compares index only.
        ToolSortingPrecedence sortingPrecedence = this.ToolbarsManagerInControl.ToolSortingPrecedence;
        switch (sortingPrecedence)
        {
            case ToolSortingPrecedence.PriorityBeforeUsageData:
            case ToolSortingPrecedence.PriorityOnly:
                // Lower priority orders first. With myPriority 1 and otherPriority 3, the result
                // is -1 and this tool sorts ahead.
                if (myPriority < otherPriority)
                    return -1;
                else if (myPriority > otherPriority)
                    return 1;
                break;
        }

        switch (sortingPrecedence)
        {
            case ToolSortingPrecedence.PriorityBeforeUsageData:
            case ToolSortingPrecedence.UsageDataBeforePriority:
                // Fewer clicks order first. With myUsage 2 and otherUsage 7, the result is -1.
                if (myUsage < otherUsage)
                    return -1;
                else if (myUsage > otherUsage)
                    return 1;
                break;
        }

        switch (sortingPrecedence)
        {
            case ToolSortingPrecedence.UsageDataBeforePriority:
                if (myPriority < otherPriority)
                    return -1;
                else if (myPriority > otherPriority)
                    return 1;
                break;
        }

        // This final tie-breaker never returns 0 for two distinct tools. With this.Index 5 and
        // tool.Index 2, the result is -1, so the higher index sorts first.
        return tool.Index <= this.Index ? -1 : 1;
    }

    #endregion CompareTo methods

    #region Deserialization Constructor

    /// <summary>
    /// Initializes a new <see cref="ToolBase"/> from  serialized data.
    /// </summary>
    protected ToolBase(SerializationInfo info, StreamingContext context)
    {
        // Walks every stored entry and ignores names it does not recognize. A field whose entry is
        // missing keeps its initializer value, for example -1 for cachedOwnerIndex.
        SerializationInfoEnumerator siEnum = info.GetEnumerator();

        while (siEnum.MoveNext())
        {
            SerializationEntry entry = siEnum.Current;
            string name = entry.Name;

            switch (name)
            {
                case "InstanceProps":
                    this.instanceProps = (InstanceProps?)Utils.DeserializeProperty(entry, typeof(InstanceProps), null);
                    break;
                case "Key":
                    // The current Key is passed as the fallback, so a missing or unreadable value
                    // keeps whatever key the tool already has.
                    this.Key = (string?)Utils.DeserializeProperty(entry, typeof(string), this.Key);
                    break;
                case "SharedProps":
                    this.sharedProps = (SharedProps?)Utils.DeserializeProperty(entry, typeof(SharedProps), null);
                    break;
                // The tag entry uses a shared name constant, and its reading is delegated to
                // DeserializeTag.
                case TagSerializationName:
                    this.DeserializeTag(entry);
                    break;
                case "CustomizedCaption":
                    this.customizedCaption = (string)Utils.DeserializeProperty(entry, typeof(string), this.customizedCaption);
                    break;
                case "CustomizedDisplayStyle":
                    this.customizedDisplayStyle = (ToolDisplayStyle)Utils.DeserializeProperty(entry, typeof(ToolDisplayStyle), this.customizedDisplayStyle);
                    break;
                case "CustomizedIsFirstInGroup":
                    this.customizedIsFirstInGroup = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.customizedIsFirstInGroup);
                    break;
                case "CustomizedRecentlyUsed":
                    this.customizedRecentlyUsed = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.customizedRecentlyUsed);
                    break;
                case "CustomizedVisible":
                    this.customizedVisible = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.customizedVisible);
                    break;
                // The ID is stored as text and converted back through GetToolTypeIDFromString. A
                // null string leaves underlyingToolTypeID null.
                case "UnderlyingToolTypeID":
                    string? toolTypeIDString = (string?)Utils.DeserializeProperty(entry, typeof(string), null);
                    if (null != toolTypeIDString)
                        this.underlyingToolTypeID = ToolTypeID.GetToolTypeIDFromString(toolTypeIDString);
                    break;
                // This boolean can only switch the owner type to PopupMenu and never clears it.
                // GetObjectData writes it alongside UnderlyingToolOwnerType whenever the owner is
                // a popup menu.
                case "UnderlyingToolOwnerIsMenu":
                    bool isPopup = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.underlyingToolOwnerType == ToolOwnerType.PopupMenu);
                    if (isPopup)
                        this.underlyingToolOwnerType = ToolOwnerType.PopupMenu;
                    break;
                case "UnderlyingToolOwnerType":
                    this.underlyingToolOwnerType = (ToolOwnerType)Utils.DeserializeProperty(entry, typeof(ToolOwnerType), this.underlyingToolOwnerType);
                    break;
                case "UnderlyingToolOwnerOccurrence":
                    this.underlyingToolOwnerOccurrence = (int)Utils.DeserializeProperty(entry, typeof(int), this.underlyingToolOwnerOccurrence);
                    break;
                // The assert expects the type ID to be read already. GetObjectData writes
                // UnderlyingToolTypeID before UnderlyingToolOwnerKey for that reason.
                case "UnderlyingToolOwnerKey":
                    this.underlyingToolOwnerKey = (string?)Utils.DeserializeProperty(entry, typeof(string), this.underlyingToolOwnerKey);
                    Debug.Assert(string.IsNullOrWhiteSpace(this.underlyingToolOwnerKey) || this.underlyingToolTypeID != null,
                        "Why is the underlying tool's owner key specified but the underlying tool ID is not!" + "\r\nToolOwnerType - " + this.underlyingToolOwnerType +
                        "\r\nItem Key - " + this.Key);
                    break;
                case "WasReplacedDuringMerge":
                    this.wasReplacedDuringMerge = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.wasReplacedDuringMerge);
                    break;
                case "CustomizedImage":
                    this.customizedImage = (System.Drawing.Image?)Utils.DeserializeProperty(entry, typeof(System.Drawing.Image), this.customizedImage);
                    break;
                // These defaults match the fields' "not cached" states: -1 for the index and 0 for
                // the occurrence.
                case "CachedOwnerIndex":
                    this.cachedOwnerIndex = (int)Utils.DeserializeProperty(entry, typeof(int), -1);
                    break;
                case "CachedOwnerOccurrence":
                    this.cachedOwnerOccurrence = (int)Utils.DeserializeProperty(entry, typeof(int), 0);
                    break;
                case "IsClonedTool":
                    this.isClonedTool = (bool)Utils.DeserializeProperty(entry, typeof(bool), false);
                    break;
                case "IsStockItem":
                    this.isStockItem = (bool)Utils.DeserializeProperty(entry, typeof(bool), false);
                    break;
                // The ribbon image slots hold untyped objects, so they go through the
                // object-property helpers rather than a typed DeserializeProperty call.
                case "RibbonCustomizedSmallImage":
                    this.ribbonCustomizedSmallImage = Utils.DeserializeObjectProperty(entry);
                    break;
                case "RibbonCustomizedLargeImage":
                    this.ribbonCustomizedLargeImage = Utils.DeserializeObjectProperty(entry);
                    break;
                case "RibbonCustomizedStockSmallImage":
                    this.ribbonCustomizedStockSmallImage = Utils.DeserializeObjectProperty(entry);
                    break;
                case "RibbonCustomizedStockLargeImage":
                    this.ribbonCustomizedStockLargeImage = Utils.DeserializeObjectProperty(entry);
                    break;
                case "RibbonCustomizedPreferredSize":
                    this.ribbonCustomizedPreferredSize = (RibbonToolSize)Utils.DeserializeProperty(entry, typeof(RibbonToolSize), RibbonToolSize.Default);
                    break;
                case "RibbonCustomizedMinimumSize":
                    this.ribbonCustomizedMinimumSize = (RibbonToolSize)Utils.DeserializeProperty(entry, typeof(RibbonToolSize), RibbonToolSize.Default);
                    break;
                case "RibbonCustomizedVisibility":
                    this.ribbonCustomizedVisibility = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), DefaultableBoolean.Default);
                    break;
            }
        }
    }
    #endregion Deserialization Constructor

    #region GetObjectData

    /// <summary>
    /// Sets the provided SerializationInfo with the Tool's data.
    /// </summary>
    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand,
Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
    protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Each entry name written here must match a case in the deserialization constructor, or
        // the value is silently dropped on load.
        if (this.ShouldSerializeInstanceProps())
            Utils.SerializeProperty(info, "InstanceProps", this.instanceProps);

        // Key is the one value written unconditionally.
        Utils.SerializeProperty(info, "Key", this.Key);

        if (this.ShouldSerializeSharedProps())
            Utils.SerializeProperty(info, "SharedProps", this.sharedProps);

        this.SerializeTag(info);

        if (this.ShouldSerializeCustomizedCaption(false))
            Utils.SerializeProperty(info, "CustomizedCaption", this.CustomizedCaption);

        if (this.ShouldSerializeCustomizedDisplayStyle(false))
            Utils.SerializeProperty(info, "CustomizedDisplayStyle", this.CustomizedDisplayStyle);

        if (this.ShouldSerializeCustomizedIsFirstInGroup(false))
            Utils.SerializeProperty(info, "CustomizedIsFirstInGroup", this.CustomizedIsFirstInGroup);

        if (this.ShouldSerializeCustomizedRecentlyUsed(false))
            Utils.SerializeProperty(info, "CustomizedRecentlyUsed", this.CustomizedRecentlyUsed);

        if (this.ShouldSerializeCustomizedVisible(false))
            Utils.SerializeProperty(info, "CustomizedVisible", this.CustomizedVisible);

        // Underlying tool details are written only when a type ID exists. A popup menu owner is
        // recorded both as the legacy boolean and as the enum value.
        if (null != this.underlyingToolTypeID)
        {
            Utils.SerializeProperty(info, "UnderlyingToolTypeID", this.underlyingToolTypeID.ToString());

            if (this.underlyingToolOwnerType == ToolOwnerType.PopupMenu)
                Utils.SerializeProperty(info, "UnderlyingToolOwnerIsMenu", true);

            Utils.SerializeProperty(info, "UnderlyingToolOwnerOccurrence", this.underlyingToolOwnerOccurrence);
            Utils.SerializeProperty(info, "UnderlyingToolOwnerType", this.underlyingToolOwnerType);
        }

        // The owner key is written on its own test, so the assert flags a key that has no type ID
        // to go with it.
        if (!ToolbarsManagerUtilities.IsNullOrEmpty(this.underlyingToolOwnerKey))
        {
            Debug.Assert(this.underlyingToolTypeID != null, "Why is the underlying tool's owner key specified but the underlying tool ID is not!\r\nToolOwnerType - " + this.underlyingToolOwnerType + "\r\nItem Key - " + this.Key);
            Utils.SerializeProperty(info, "UnderlyingToolOwnerKey", this.underlyingToolOwnerKey);
        }

        if (this.wasReplacedDuringMerge)
            Utils.SerializeProperty(info, "WasReplacedDuringMerge", this.wasReplacedDuringMerge);

        if (this.ShouldSerializeCustomizedImage(false))
            Utils.SerializeProperty(info, "CustomizedImage", this.CustomizedImage);

        // A boolean true in StreamingContext.Context marks an undo snapshot. Only then are the
        // cached owner index and occurrence stored, and only when they hold real values.
        bool isUndoOperation = context.Context is bool && (bool)context.Context;
        if (isUndoOperation)
        {
            if (this.cachedOwnerIndex >= 0)
                Utils.SerializeProperty(info, "CachedOwnerIndex", this.cachedOwnerIndex);

            if (this.cachedOwnerOccurrence > 0)
                Utils.SerializeProperty(info, "CachedOwnerOccurrence", this.cachedOwnerOccurrence);
        }

        // These flags are written only when true. That matches the false default the
        // deserialization constructor applies when they are absent.
        if (this.isClonedTool)
            Utils.SerializeProperty(info, "IsClonedTool", true);

        if (this.isStockItem)
            Utils.SerializeProperty(info, "IsStockItem", this.isStockItem);

        // Ribbon customizations are written only when their ShouldSerialize methods report a
        // non-default value.
        if (this.ShouldSerializeRibbonCustomizedSmallImage())
            Utils.SerializeObjectProperty(info, "RibbonCustomizedSmallImage", this.RibbonCustomizedSmallImage);

        if (this.ShouldSerializeRibbonCustomizedLargeImage())
            Utils.SerializeObjectProperty(info, "RibbonCustomizedLargeImage", this.RibbonCustomizedLargeImage);

        if (this.ShouldSerializeRibbonCustomizedStockSmallImage())
            Utils.SerializeObjectProperty(info, "RibbonCustomizedStockSmallImage", this.RibbonCustomizedStockSmallImage);

        if (this.ShouldSerializeRibbonCustomizedStockLargeImage())
            Utils.SerializeObjectProperty(info, "RibbonCustomizedStockLargeImage", this.RibbonCustomizedStockLargeImage);

        if (this.ShouldSerializeRibbonCustomizedPreferredSize())
            Utils.SerializeProperty(info, "RibbonCustomizedPreferredSize", this.ribbonCustomizedPreferredSize);

        if (this.ShouldSerializeRibbonCustomizedMinimumSize())
            Utils.SerializeProperty(info, "RibbonCustomizedMinimumSize", this.ribbonCustomizedMinimumSize);

        if (this.ShouldSerializeRibbonCustomizedVisibility())
            Utils.SerializeProperty(info, "RibbonCustomizedVisibility", this.ribbonCustomizedVisibility);
    }
    #endregion GetObjectData

    #region OnAddedToCollection

    /// <summary>
    /// Called when the object has been added to a collection.
    /// </summary>		
    protected override void OnAddedToCollection(KeyedSubObjectsCollectionBase? collection)
    {
        // A collection that is not a ToolsCollectionBase is ignored entirely. For such a
        // collection neither the base handler runs nor is parentCollection set.
        ToolsCollectionBase? collBase = collection as ToolsCollectionBase;

        if (collBase != null)
        {
            // Donot apply the cached placement info for the root tool in the custom context menu
            // collection of the QAT that is used for the addition of tools to the menu.
            //
            if (collBase.Owner is QuickAccessToolbar &&
                ((QuickAccessToolbar)collBase.Owner).ContextMenuTools == collBase
                && this.IsRootTool)
            {
                return;
            }

            // Only collections owned by the manager, a popup menu, a toolbar, a RibbonGroup or an
            // ApplicationMenuAreaBase register the tool through the base class and become its
            // parentCollection. Any other owner leaves both untouched.
            if (collBase.OwnerIsToolbarsManager ||
                collBase.OwnerIsPopupMenu ||
                collBase.OwnerIsToolbar ||
                collBase.Owner is RibbonGroup ||
                collBase.Owner is ApplicationMenuAreaBase)
            {
                base.OnAddedToCollection(collection);

                this.parentCollection = collBase;
            }
        }
    }

    #endregion OnAddedToCollection

    #region OnDispose

    /// <summary>
    /// Called when the instance is being disposed of.
    /// </summary>		
    protected override void OnDispose()
    {
        // The underlying tool is unhooked before the props objects are torn down.
        this.UnhookUnderlyingTool();

        if (this.sharedProps != null)
        {
            // Only the root tool disposes SharedProps. Every other tool just stops listening and
            // drops its reference.
            if (this.IsRootTool)
                this.sharedProps.Dispose();

            this.sharedProps.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.sharedProps = null;
        }

        // InstanceProps are always disposed once the handler is detached.
        if (this.instanceProps != null)
        {
            this.instanceProps.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
            this.instanceProps.Dispose();
            this.instanceProps = null;
        }

        // Tool and collection references are cleared so a disposed tool no longer reaches other
        // objects.
        this.clonedFromTool = null;
        this.attachedParentTool = null;
        this.parentCollection = null;
        this.unCustomizedParentCollection = null;

        base.OnDispose();
    }

    #endregion OnDispose

    #region ToString

    /// <summary>
    /// Called to get the string representation of the object.
    /// </summary>
    public override string ToString()
    {
        // Produces "[Key] - TypeName", or just the type name when the key is null or empty. A key
        // "Open" on a type named X gives "[Open] - X".
        System.Text.StringBuilder sb = new();

        string key = this.Key;

        if (null != key && key.Length > 0)
        {
            sb.Append("[");
            sb.Append(this.Key);
            sb.Append("] - ");
        }

        sb.Append(this.GetType().Name);

        return sb.ToString();
    }

    #endregion ToString

    #region IKeyTipProvider Members

    /// <summary>
    /// A tool that is not visible refuses activation. Otherwise each matching owner (ribbon group,
    /// Quick Access Toolbar or tab item toolbar) moves ribbon focus to the tool with its own
    /// RibbonItemType, and then OnKeyTipActivate supplies the result.
    /// </summary>
    bool IKeyTipProvider.Activate()
    {
        if (!this.VisibleResolved)
            return false;

        if (this.OwnerIsRibbonGroup)
            this.OwningRibbonGroup.Ribbon.SetNestedItemWithFocus(new RibbonItem(RibbonItemType.RibbonTool, this), BringIntoViewOnKeyTipActivate);

        if (this.OwningToolbarInternal is QuickAccessToolbar)
            ((QuickAccessToolbar)this.OwningToolbarInternal).Ribbon.SetNestedItemWithFocus(new RibbonItem(RibbonItemType.QatTool, this), BringIntoViewOnKeyTipActivate);

        if (this.OwningToolbarInternal is RibbonTabItemToolbar)
            ((RibbonTabItemToolbar)this.OwningToolbarInternal).Ribbon.SetNestedItemWithFocus(new RibbonItem(RibbonItemType.TabItemToolbarTool, this), BringIntoViewOnKeyTipActivate);

        return this.OnKeyTipActivate();
    }

    /// <summary>
    /// Root tools anchor at the top left and Quick Access Toolbar tools at the top center. Every
    /// other tool uses the alignment half of GetKeyTipLocationInfo, while Location uses the point
    /// half.
    /// </summary>
    ContentAlignment IKeyTipProvider.Alignment
    {
        get
        {
            if (this.IsRootTool)
                return ContentAlignment.TopLeft;
            else if (this.IsOnQat)
                return ContentAlignment.TopCenter;

            Point location;
            ContentAlignment alignment;
            this.GetKeyTipLocationInfo(out location, out alignment);

            return alignment;
        }
    }

    /// <summary>
    /// No automatic key tip prefix is offered.
    /// </summary>
    string? IKeyTipProvider.AutoGeneratePrefix => null;

    /// <summary>
    /// Quick Access Toolbar tools report no caption, and Mnemonic reads this same caption.
    /// </summary>
    string? IKeyTipProvider.Caption => this.IsOnQat
        ? null
        : this.CaptionResolved;

    bool IKeyTipProvider.DeactivateParentContainersOnActivate => this.DeactivateParentContainersOnKeyTipActivate;

    /// <summary>
    /// Providers match when they are the same instance, or when they share an exact runtime type
    /// and one is a clone of the other in either direction.
    /// </summary>
    bool IKeyTipProvider.Equals(IKeyTipProvider? provider)
    {
        if (provider == null)
            return false;
        else if (this == provider)
            return true;
        else if (this.GetType() != provider.GetType())
            return false;

        var asToolBase = (ToolBase)provider;

        if (this.isClonedTool && this.ClonedFromTool == asToolBase)
            return true;
        else if (asToolBase.isClonedTool && asToolBase.ClonedFromTool == this)
            return true;

        return false;
    }

    /// <summary>
    /// The key tip container comes from GetKeyTipContainer.
    /// </summary>
    IKeyTipContainer IKeyTipProvider.GetContainer() => this.GetKeyTipContainer();

    bool IKeyTipProvider.IsEnabled => this.EnabledResolved;

    /// <summary>
    /// A tool with no UI element is never visible. On the backstage the element must also overlap
    /// its parent's client area after the scroll offset is applied.
    /// </summary>
    bool IKeyTipProvider.IsVisible
    {
        get
        {
            UIElement? element = this.UIElement;

            if (element == null)
                return false;

            if (ToolBeingDisplayed.IsOnBackStage)
            {
                var control = element.Control;

                if (control == null)
                    return false;

                var parent = Utilities.GetParent(control);

                if (parent == null)
                    return false;

                // The rectangle is shifted by the parent's display rectangle origin. For a parent
                // scrolled to y = -250, an element at y = 300 lands at y = 50 and is visible in a
                // 200-pixel-high client area.
                Rectangle rect = element.Rect;
                rect.Offset(parent.DisplayRectangle.Location);

                return parent.ClientRectangle
                    .IntersectsWith(rect);
            }

            return true;
        }
    }

    string IKeyTipProvider.KeyTipValue => this.KeyTipResolvedInternal;

    /// <summary>
    /// Returns Point.Empty for root tools and for tools with no UI element. Other tools use screen
    /// coordinates.
    /// </summary>
    Point IKeyTipProvider.Location
    {
        get
        {
            if (this.IsRootTool)
                return Point.Empty;

            UIElement? uiElement = this.UIElement;

            if (uiElement == null)
                return Point.Empty;

            Rectangle boundsOnScreen = uiElement.Control.RectangleToScreen(uiElement.Rect);

            // Quick Access Toolbar tips sit at the centre of the tool. Screen bounds with left
            // 100, right 140, top 10 and height 20 give the point (120, 20).
            if (this.IsOnQat)
                return new Point(
                    (boundsOnScreen.Left + boundsOnScreen.Right) / 2,
                    boundsOnScreen.Top + boundsOnScreen.Height / 2);

            Point location;
            ContentAlignment alignment;
            this.GetKeyTipLocationInfo(out location, out alignment);

            return location;
        }
    }

    /// <summary>
    /// Derived from the key tip Caption, which is null on the Quick Access Toolbar.
    /// </summary>
    char IKeyTipProvider.Mnemonic => Utilities.GetFirstMnemonicChar(((IKeyTipProvider)this).Caption);

    /// <summary>
    /// Null when the tool has no UI element.
    /// </summary>
    Control? IKeyTipProvider.OwningControl => this.UIElement?.Control;

    // IKeyTipProvider
    #endregion IKeyTipProvider Members

    #region INotificatioBadgeSettingsOwner Members

    NotificationBadgeSettings? INotificationBadgeSettingsOwner.NotificationBadgeSettings
    {
        // A root tool looks only at SharedProps and any other tool only at InstanceProps. The
        // result is null unless that props object exists and has badge settings.
        get
        {
            ToolPropsBase? propsBase = null;

            if (this.IsRootTool)
            {
                if (this.HasSharedProps && this.SharedProps.HasNotificationBadgeSettings)
                    propsBase = this.SharedProps;
            }
            else
            {
                if (this.HasInstanceProps && this.InstanceProps.HasNotificationBadgeSettings)
                    propsBase = this.InstanceProps;
            }

            if (propsBase != null)
                return propsBase.NotificationBadgeSettings;

            return null;
        }
    }

    /// <summary>
    /// A NavigationMenu owner redirects to its ApplicationMenu2010. Otherwise the owner is used
    /// only if it implements this interface, and null results if it does not.
    /// </summary>
    INotificationBadgeSettingsOwner? INotificationBadgeSettingsOwner.Parent
    {
        get
        {
            if (this.Owner is NavigationMenu menu)
                return menu.ApplicationMenu2010;

            return this.Owner as INotificationBadgeSettingsOwner;
        }
    }

    /// <summary>
    /// Uses the same root versus instance rule as NotificationBadgeSettings, and returns false when
    /// the relevant props object is missing.
    /// </summary>
    bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
    {
        get
        {
            if (this.IsRootTool)
            {
                if (this.HasSharedProps)
                    return this.SharedProps.HasNotificationBadgeSettings;
            }
            else
            {
                if (this.HasInstanceProps)
                    return this.InstanceProps.HasNotificationBadgeSettings;
            }

            return false;
        }
    }

    #endregion INotificatioBadgeSettingsOwner Members

    #region INotificationBadgeProvider

    /// <summary>
    /// Bounds come from NotificationBadgeBounds.
    /// </summary>
    Rectangle INotificationBadgeProvider.GetNotificationBadgeBounds() => this.NotificationBadgeBounds();

    INotificationBadgeSettingsOwner INotificationBadgeProvider.NotificationBadgeOwner => this;

    string INotificationBadgeProvider.NotificationBadgeText
    {
        get
        {
            // The shared and instance tools use a different text for displaying the
            // notification, so we need to return the one that has the actual alert -
            // which could be either one.

            string sharedNotificationText = string.Empty;
            // For example, an empty instance text with a shared text of "3" yields "3". A
            // non-empty instance text always takes precedence.
            string instanceNotificationText = string.Empty;

            // The HasSharedProps and HasInstanceProps checks guard the direct field reads.
            if (this.HasSharedProps)
                sharedNotificationText = this.sharedProps.NotificationBadgeText;

            if (this.HasInstanceProps)
                instanceNotificationText = this.instanceProps.NotificationBadgeText;

            return !string.IsNullOrEmpty(instanceNotificationText)
                ? instanceNotificationText
                : sharedNotificationText;
        }
    }

    NotificationBadgeSettingsResolved? INotificationBadgeProvider.NotificationBadgeSettingsResolved
    {
        get
        {
            // The designer's new tool placeholder never shows a badge.
            if (this is Design.NewToolPlaceHolderTool)
                return null;

            // Built once and cached in notificationSettingsResolved, so later calls return the
            // same object.
            if (this.notificationSettingsResolved == null)
                this.notificationSettingsResolved = new ToolNotificationBadgeSettingsResolved(this);

            return this.notificationSettingsResolved;
        }
    }

    #endregion //INotificationBadgeProvider
}
