/*
 * Holds the settings that every instance of one toolbar tool shares, such as captions for the
 * customizer, tooltips, shortcut keys, merge rules, visibility and accessibility, and keeps them
 * in step with the owning root tool and its toolbars manager. Each public property setter first
 * checks the object may be modified, then stores the value and raises a property-change notice.
 * Each ShouldSerialize/Reset pair defines the default that binary serialization and the designer
 * compare against. The root tool must be attached through Initialize or InternalSetRootTool before
 * any tool-based defaults, manager lookups or instance removal can take effect. The object also
 * keeps a read-only collection of the tool's instances, a lazily built list of event handlers, a
 * cached display string for the shortcut, and an array of extra per-tool property objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using Infragistics.Win.FormattedLinkLabel;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;

namespace Infragistics.Win.UltraWinToolbars
{
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed class SharedProps : ToolPropsBase, ISerializable, IToolsCollectionOwner
    {
        /// <summary>
        /// The root tool these settings belong to. The Tool and ToolbarsManager overrides, the
        /// tool-dependent defaults and the instance removal all read through it, so it stays null
        /// until a root tool is attached and is cleared on dispose.
        /// </summary>
        private ToolBase rootTool;
        /// <summary>
        /// Created on first access to ToolInstances and cleared on dispose. HasToolInstances checks
        /// this field so callers can test for instances without creating the collection.
        /// </summary>
        private ToolsCollection toolInstances;
        private int mergeOrder;
        private int priority;
        /// <summary>
        /// Set once AllowMultipleInstances has been given a value by deserialization, the setter or
        /// a copy. While this is false, InternalSetRootTool replaces the value with the root tool's
        /// default.
        /// </summary>
        private bool allowMultipleInstancesInitialized;
        private bool spring;
        /// <summary>
        /// True when the end user has overridden the design-time shortcut with customizedShortcut.
        /// A customized value of None then means the shortcut was deliberately removed.
        /// </summary>
        private bool isShortcutCustomized;
        /// <summary>
        /// Plays the same role for ShowInCustomizer that allowMultipleInstancesInitialized plays
        /// for AllowMultipleInstances.
        /// </summary>
        private bool showInCustomizerInitialized;
        private System.Windows.Forms.Shortcut customizedShortcut;
        private System.Windows.Forms.Shortcut shortcut;
        private MenuMergeType mergeType;
        /// <summary>
        /// Slots for extra property objects supplied from outside through index-based get and set
        /// calls. The array is sized on first use and its IDisposable entries are disposed along
        /// with this object.
        /// </summary>
        private object[] extraSharedProps;
        private EventHandlerList events;
        private string accessibleName;
        private string accessibleDescription;
        /// <summary>
        /// The resolved shortcut that shortcutString was built from. ShortcutString compares
        /// against it to decide whether the cached text is still valid.
        /// </summary>
        private System.Windows.Forms.Shortcut shortcutStringValue;
        /// <summary>
        /// The parsed form of descriptionOnMenu. Both the setter and deserialization refresh it
        /// whenever the raw text changes.
        /// </summary>
        private ParsedFormattedTextValue formattedDescriptionOnMenu;
        /// <summary>
        /// A counter raised by BumpMetricsVersion so that callers can tell when the tool's layout
        /// metrics have changed.
        /// </summary>
        private int metricsVersion;
        private bool popularCommand;
        private string category = string.Empty;
        private string customizerDescription = string.Empty;
        private string customizerCaption = string.Empty;
        private string toolTipText = string.Empty;
        private string shortcutString = string.Empty;
        /// <summary>
        /// Starts as true, but a root tool's DefaultAllowMultipleInstances replaces it on attach
        /// unless the value was set explicitly first.
        /// </summary>
        private bool allowMultipleInstances = true;
        private bool enabled = true;
        private bool visible = true;
        private bool showInCustomizer = true;
        private System.Windows.Forms.AccessibleRole accessibleRole = System.Windows.Forms.AccessibleRole.Default;
        private string statusText = string.Empty;
        private string toolTipTextFormatted = string.Empty;
        private string toolTipTitle = string.Empty;
        private string descriptionOnMenu = string.Empty;

        /// <summary>
        /// Used by Clone. Values start at the field initializers until a root tool and source
        /// values are applied.
        /// </summary>
        internal SharedProps()
        {
        }

        /// <summary>
        /// Reads back only the entries that GetObjectData wrote; names it does not know are
        /// ignored. Any field with no entry keeps its initializer, which matches serialization
        /// leaving default values out.
        /// </summary>
        private SharedProps(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "AccessibleDescription":
                        accessibleDescription = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), accessibleDescription);
                        break;
                    case "AccessibleName":
                        accessibleName = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), accessibleName);
                        break;
                    case "AccessibleRole":
                        accessibleRole = (System.Windows.Forms.AccessibleRole)SerializationUtils.DeserializeProperty(entry, typeof(System.Windows.Forms.AccessibleRole), accessibleRole);
                        break;
                    // Marking the flag here stops a later InternalSetRootTool from replacing the
                    // stored value with the tool default. An entry is only written when the value
                    // differed from that default.
                    case "AllowMultipleInstances":
                        allowMultipleInstances = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), allowMultipleInstances);
                        allowMultipleInstancesInitialized = true;
                        break;
                    case "Category":
                        category = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), category);
                        break;
                    case "CustomizedShortcut":
                        customizedShortcut = (System.Windows.Forms.Shortcut)SerializationUtils.DeserializeProperty(entry, typeof(System.Windows.Forms.Shortcut), customizedShortcut);
                        break;
                    case "CustomizerCaption":
                        customizerCaption = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), customizerCaption);
                        break;
                    case "CustomizerDescription":
                        customizerDescription = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), customizerDescription);
                        break;
                    case "Enabled":
                        enabled = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), enabled);
                        break;
                    case "IsShortcutCustomized":
                        isShortcutCustomized = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), isShortcutCustomized);
                        break;
                    case "MergeOrder":
                        mergeOrder = (int)SerializationUtils.DeserializeProperty(entry, typeof(int), mergeOrder);
                        break;
                    case "MergeType":
                        mergeType = (MenuMergeType)SerializationUtils.DeserializeProperty(entry, typeof(MenuMergeType), mergeType);
                        break;
                    case "Shortcut":
                        shortcut = (System.Windows.Forms.Shortcut)SerializationUtils.DeserializeProperty(entry, typeof(System.Windows.Forms.Shortcut), shortcut);
                        break;
                    // The flag is set for the same reason as AllowMultipleInstances: a saved value
                    // must win over the default of the root tool attached later.
                    case "ShowInCustomizer":
                        showInCustomizer = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), showInCustomizer);
                        showInCustomizerInitialized = true;
                        break;
                    case "Spring":
                        spring = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), spring);
                        break;
                    case "ToolTipText":
                        toolTipText = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), toolTipText);
                        break;
                    case "ToolTipTextFormatted":
                        toolTipTextFormatted = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), toolTipTextFormatted);
                        break;
                    case "ToolTipTitle":
                        toolTipTitle = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), toolTipTitle);
                        break;
                    case "Visible":
                        visible = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), visible);
                        break;
                    case "StatusText":
                        statusText = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), statusText);
                        break;
                    // The parsed form is rebuilt straight away so FormattedDescriptionOnMenu
                    // agrees with the restored text without waiting for a setter call.
                    case "DescriptionOnMenu":
                        descriptionOnMenu = (string)SerializationUtils.DeserializeProperty(entry, typeof(string), descriptionOnMenu);
                        formattedDescriptionOnMenu = ToolbarsManagerUtilities.ParseFormattedText(descriptionOnMenu, false);
                        break;
                    case "Priority":
                        priority = (int)SerializationUtils.DeserializeProperty(entry, typeof(int), priority);
                        break;
                    case "PopularCommand":
                        popularCommand = (bool)SerializationUtils.DeserializeProperty(entry, typeof(bool), popularCommand);
                        break;
                }
            }
        }

        /// <summary>
        /// The LinkDemand requires the immediate caller to hold the serialization-formatter
        /// permission before it can pull state out through this explicit interface method.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class writes its own entries first, into the same SerializationInfo. Each
            // property below is then written only if its ShouldSerialize method reports a
            // non-default value, which keeps the stream small.
            base.GetObjectData(info, context);

            if (ShouldSerializeAccessibleDescription())
                SerializationUtils.SerializeProperty(info, "AccessibleDescription", accessibleDescription);
            if (ShouldSerializeAccessibleName())
                SerializationUtils.SerializeProperty(info, "AccessibleName", accessibleName);
            if (ShouldSerializeAccessibleRole())
                SerializationUtils.SerializeProperty(info, "AccessibleRole", accessibleRole);
            if (ShouldSerializeAllowMultipleInstances())
                SerializationUtils.SerializeProperty(info, "AllowMultipleInstances", allowMultipleInstances);
            if (ShouldSerializeCategory())
                SerializationUtils.SerializeProperty(info, "Category", category);
            if (ShouldSerializeCustomizerCaption())
                SerializationUtils.SerializeProperty(info, "CustomizerCaption", customizerCaption);
            if (ShouldSerializeCustomizerDescription())
                SerializationUtils.SerializeProperty(info, "CustomizerDescription", customizerDescription);
            if (ShouldSerializeEnabled())
                SerializationUtils.SerializeProperty(info, "Enabled", enabled);
            if (ShouldSerializeMergeOrder())
                SerializationUtils.SerializeProperty(info, "MergeOrder", mergeOrder);
            if (ShouldSerializeMergeType())
                SerializationUtils.SerializeProperty(info, "MergeType", mergeType);
            if (ShouldSerializeShortcut())
                SerializationUtils.SerializeProperty(info, "Shortcut", shortcut);
            if (ShouldSerializeShowInCustomizer())
                SerializationUtils.SerializeProperty(info, "ShowInCustomizer", showInCustomizer);
            if (ShouldSerializeSpring())
                SerializationUtils.SerializeProperty(info, "Spring", spring);
            if (ShouldSerializeToolTipText())
                SerializationUtils.SerializeProperty(info, "ToolTipText", toolTipText);
            if (ShouldSerializeToolTipTextFormatted())
                SerializationUtils.SerializeProperty(info, "ToolTipTextFormatted", toolTipTextFormatted);
            if (ShouldSerializeToolTipTitle())
                SerializationUtils.SerializeProperty(info, "ToolTipTitle", toolTipTitle);
            if (ShouldSerializeVisible())
                SerializationUtils.SerializeProperty(info, "Visible", visible);

            // Both customization entries are always written, even when no customization exists, so
            // deserialization always restores the pair together.
            SerializationUtils.SerializeProperty(info, "CustomizedShortcut", customizedShortcut);
            SerializationUtils.SerializeProperty(info, "IsShortcutCustomized", isShortcutCustomized);

            if (ShouldSerializeStatusText())
                SerializationUtils.SerializeProperty(info, "StatusText", statusText);
            if (ShouldSerializeDescriptionOnMenu())
                SerializationUtils.SerializeProperty(info, "DescriptionOnMenu", descriptionOnMenu);
            if (ShouldSerializePriority())
                SerializationUtils.SerializeProperty(info, "Priority", priority);
            if (ShouldSerializePopularCommand())
                SerializationUtils.SerializeProperty(info, "PopularCommand", popularCommand);
        }

        /// <summary>
        /// rootTool is set before the base call so that Tool and ToolbarsManager, which both read
        /// it, already return this tool if the base initialization uses them. Unlike
        /// InternalSetRootTool, this does not apply the tool's defaults.
        /// </summary>
        internal override void Initialize(ToolBase tool)
        {
            rootTool = tool;
            base.Initialize(tool);
        }

        /// <summary>
        /// The base teardown runs first. The root link, the instance collection and the extra props
        /// are then released, and any extra prop that implements IDisposable is disposed and its
        /// slot cleared.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            rootTool = null;

            if (toolInstances != null)
            {
                // ClearInternal empties the collection before the reference is dropped, so
                // instances are no longer reachable through these props.
                toolInstances.ClearInternal();
                toolInstances = null;
            }

            if (extraSharedProps != null)
            {
                for (int index = 0; index < extraSharedProps.Length; index++)
                {
                    IDisposable disposable = extraSharedProps[index] as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                    extraSharedProps[index] = null;
                }
                extraSharedProps = null;
            }
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_AccessibleDescription")]
        [Infragistics.Shared.LocalizedCategory("LC_Accessibility")]
        public string AccessibleDescription
        {
            get { return accessibleDescription; }
            set
            {
                // The same shape is used by every public setter here. An equal value returns at
                // once, with no modification check and no notification. A new value is checked
                // with VerifyCanBeModified, which can reject the change, before it is stored and
                // reported through NotifyPropChange.
                if (value != accessibleDescription)
                {
                    VerifyCanBeModified();
                    accessibleDescription = value;
                    NotifyPropChange(PropertyIds.AccessibleDescription);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAccessibleDescription()
        {
            // Null and empty both count as the default. ResetAccessibleDescription stores null,
            // while a deserialized object without this entry keeps null from the field default.
            return accessibleDescription != null && accessibleDescription.Length > 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleDescription()
        {
            AccessibleDescription = null;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_AccessibleName")]
        [Infragistics.Shared.LocalizedCategory("LC_Accessibility")]
        public string AccessibleName
        {
            get { return accessibleName; }
            set
            {
                if (value != accessibleName)
                {
                    VerifyCanBeModified();
                    accessibleName = value;
                    NotifyPropChange(PropertyIds.AccessibleName);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAccessibleName()
        {
            return accessibleName != null && accessibleName.Length > 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleName()
        {
            AccessibleName = null;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_AccessibleRole")]
        [Infragistics.Shared.LocalizedCategory("LC_Accessibility")]
        public System.Windows.Forms.AccessibleRole AccessibleRole
        {
            get { return accessibleRole; }
            set
            {
                if (value != accessibleRole)
                {
                    VerifyCanBeModified();
                    // The range check comes after VerifyCanBeModified, so an object that cannot be
                    // modified rejects the change before the enum value is validated. A cast
                    // integer outside the enum's defined members throws
                    // InvalidEnumArgumentException.
                    if (!Enum.IsDefined(typeof(System.Windows.Forms.AccessibleRole), value))
                        throw new InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_122"));
                    accessibleRole = value;
                    NotifyPropChange(PropertyIds.AccessibleRole);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAccessibleRole()
        {
            // Default is the initial role, so only other roles are saved.
            return accessibleRole != System.Windows.Forms.AccessibleRole.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAccessibleRole()
        {
            AccessibleRole = System.Windows.Forms.AccessibleRole.Default;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_AllowMultipleInstances")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public bool AllowMultipleInstances
        {
            // The getter returns the stored value. Before a root tool is attached, that is the
            // field initializer rather than the tool's default.
            get { return allowMultipleInstances; }
            set
            {
                if (value != allowMultipleInstances)
                {
                    VerifyCanBeModified();
                    // Task pane tools refuse any change to this setting. The check runs only when
                    // the value really changes, because equal assignments take the else branch.
                    if (Tool is TaskPaneTool)
                        throw new NotSupportedException(Infragistics.Shared.SR.GetString("LE_V2_Exception_124"));
                    allowMultipleInstances = value;
                    allowMultipleInstancesInitialized = true;
                    // Turning multiple instances off removes every removable instance except the
                    // first one found, so the tool is left with at most one instance on the shown
                    // owner types.
                    if (!allowMultipleInstances)
                        RemoveToolInstancesHelper(true);
                    NotifyPropChange(PropertyIds.AllowMultipleInstances);
                }
                else
                {
                    // Even assigning the current value counts as an explicit choice. This blocks
                    // InternalSetRootTool from later applying a different tool default.
                    allowMultipleInstancesInitialized = true;
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeAllowMultipleInstances()
        {
            // The default depends on the tool type, so without a root tool there is nothing to
            // compare against and nothing is saved.
            if (rootTool != null)
                return allowMultipleInstances != rootTool.DefaultAllowMultipleInstances;
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAllowMultipleInstances()
        {
            // With a root tool, the change goes through the setter, so resetting to a default of
            // false can remove extra instances. Without one, the field is set to true directly,
            // with no notification.
            if (rootTool != null)
                AllowMultipleInstances = rootTool.DefaultAllowMultipleInstances;
            else
                allowMultipleInstances = true;
            // The flag is cleared after the assignment, because the setter sets it. The next root
            // tool attach can then apply its own default again.
            allowMultipleInstancesInitialized = false;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_Category")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Localizable(true)]
        [TypeConverter(typeof(SharedProps.CategoryTypeConverter))]
        public string Category
        {
            get { return category; }
            set
            {
                if (category != value)
                {
                    VerifyCanBeModified();
                    category = value;
                    NotifyPropChange(PropertyIds.Category);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCategory()
        {
            // Empty and null both count as unset, so either value leaves Category out of
            // serialization.
            return !ToolbarsManagerUtilities.IsNullOrEmpty(category);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCategory()
        {
            Category = string.Empty;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_CustomizerDescription")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Localizable(true)]
        public string CustomizerDescription
        {
            get { return customizerDescription; }
            set
            {
                if (customizerDescription != value)
                {
                    VerifyCanBeModified();
                    customizerDescription = value;
                    NotifyPropChange(PropertyIds.CustomizerDescription);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCustomizerDescription()
        {
            return !ToolbarsManagerUtilities.IsNullOrEmpty(customizerDescription);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCustomizerDescription()
        {
            CustomizerDescription = string.Empty;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_CustomizerCaption")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Localizable(true)]
        public string CustomizerCaption
        {
            get { return customizerCaption; }
            set
            {
                if (customizerCaption != value)
                {
                    VerifyCanBeModified();
                    customizerCaption = value;
                    NotifyPropChange(PropertyIds.CustomizerCaption);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeCustomizerCaption()
        {
            return !ToolbarsManagerUtilities.IsNullOrEmpty(customizerCaption);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCustomizerCaption()
        {
            CustomizerCaption = string.Empty;
        }

        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_DescriptionOnMenu")]
        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [Localizable(true)]
        public string DescriptionOnMenu
        {
            get { return descriptionOnMenu; }
            set
            {
                if (descriptionOnMenu != value)
                {
                    VerifyCanBeModified();
                    // The text is parsed before the field is assigned. If parsing throws, the old
                    // text and its parsed form both stay in place.
                    formattedDescriptionOnMenu = ToolbarsManagerUtilities.ParseFormattedText(value, true);
                    descriptionOnMenu = value;
                    NotifyPropChange(PropertyIds.DescriptionOnMenu);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeDescriptionOnMenu()
        {
            // This reads the property rather than the field, but the two are the same here.
            return !ToolbarsManagerUtilities.IsNullOrEmpty(DescriptionOnMenu);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDescriptionOnMenu()
        {
            DescriptionOnMenu = string.Empty;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_Enabled")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value != enabled)
                {
                    VerifyCanBeModified();
                    enabled = value;
                    NotifyPropChange(PropertyIds.Enabled);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeEnabled()
        {
            // Enabled defaults to true, so it is saved only when it is false. Visible follows the
            // same rule.
            return !enabled;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEnabled()
        {
            Enabled = true;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_MergeOrder")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public int MergeOrder
        {
            get { return mergeOrder; }
            set
            {
                if (value != mergeOrder)
                {
                    VerifyCanBeModified();
                    mergeOrder = value;
                    NotifyPropChange(PropertyIds.MergeOrder);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeMergeOrder()
        {
            return mergeOrder != 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMergeOrder()
        {
            MergeOrder = 0;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_MergeType")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public MenuMergeType MergeType
        {
            get { return mergeType; }
            set
            {
                if (value != mergeType)
                {
                    VerifyCanBeModified();
                    if (!Enum.IsDefined(typeof(MenuMergeType), value))
                        throw new InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_46"));

                    // MergeItems is rejected only when the tool's underlying tool is known and is
                    // not a popup menu tool. A null Tool or a null UnderlyingTool lets the value
                    // through unchecked.
                    if (value == MenuMergeType.MergeItems)
                    {
                        ToolBase tool = Tool;
                        if (tool != null)
                        {
                            ToolBase underlyingTool = tool.UnderlyingTool;
                            if (underlyingTool != null && !(underlyingTool is PopupMenuTool))
                                throw new InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_InvalidEnumArgumentException_MergeItemsCanOnlyBeUsedOnPopupMenuTools"));
                        }
                    }

                    mergeType = value;
                    NotifyPropChange(PropertyIds.MergeType);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeMergeType()
        {
            // Default is the initial merge type, so only other merge types are saved.
            return mergeType != MenuMergeType.Default;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMergeType()
        {
            MergeType = MenuMergeType.Default;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_PopularCommand")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public bool PopularCommand
        {
            get { return popularCommand; }
            set
            {
                if (value != popularCommand)
                {
                    VerifyCanBeModified();
                    popularCommand = value;
                    NotifyPropChange(PropertyIds.PopularCommand);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializePopularCommand()
        {
            // This is saved only when true, since false is the field default. Spring uses the same
            // rule.
            return popularCommand;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPopularCommand()
        {
            PopularCommand = false;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_Priority")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public int Priority
        {
            get { return priority; }
            set
            {
                if (value != priority)
                {
                    VerifyCanBeModified();
                    priority = value;
                    NotifyPropChange(PropertyIds.Priority);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializePriority()
        {
            // Zero is both the field default and the Reset value, so only non-zero priorities are
            // saved. MergeOrder is handled the same way.
            return priority != 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetPriority()
        {
            Priority = 0;
        }

        /// <summary>
        /// Read-only and hidden from the property grid. The root tool can only be set internally,
        /// through Initialize, InternalSetRootTool or Clone.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolBase RootTool
        {
            get { return rootTool; }
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_Shortcut")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public System.Windows.Forms.Shortcut Shortcut
        {
            get { return shortcut; }
            set
            {
                // Any assignment, even of the current value, discards the end user's customized
                // shortcut. A design-time value therefore always takes effect again.
                ResetCustomizedShortcut();
                if (value != shortcut)
                {
                    VerifyCanBeModified();
                    shortcut = value;
                    NotifyPropChange(PropertyIds.Shortcut);
                    // Clearing the cached text makes the next read of ShortcutString format the
                    // shortcut anew.
                    shortcutString = string.Empty;
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeShortcut()
        {
            // None is the field default, so only a real key combination is saved.
            return shortcut != System.Windows.Forms.Shortcut.None;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShortcut()
        {
            Shortcut = System.Windows.Forms.Shortcut.None;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_ShowInCustomizer")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public bool ShowInCustomizer
        {
            get { return showInCustomizer; }
            set
            {
                if (value != showInCustomizer)
                {
                    VerifyCanBeModified();
                    showInCustomizer = value;
                    // As with AllowMultipleInstances, an explicit value protects this setting from
                    // being replaced by the tool default on attach. Unlike that setter, an equal
                    // assignment here does not set the flag.
                    showInCustomizerInitialized = true;
                    NotifyPropChange(PropertyIds.ShowInCustomizer);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeShowInCustomizer()
        {
            if (rootTool != null)
                return showInCustomizer != rootTool.DefaultShowInCustomizer;
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetShowInCustomizer()
        {
            // Both branches go through the setter, which sets the initialized flag, so the flag is
            // cleared afterwards. The tool default, or true when no root tool is attached, can
            // then apply again on the next attach.
            if (rootTool != null)
                ShowInCustomizer = rootTool.DefaultShowInCustomizer;
            else
                ShowInCustomizer = true;
            showInCustomizerInitialized = false;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_Spring")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public bool Spring
        {
            get { return spring; }
            set
            {
                if (value != spring)
                {
                    VerifyCanBeModified();
                    spring = value;
                    NotifyPropChange(PropertyIds.Spring);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeSpring()
        {
            return spring;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSpring()
        {
            Spring = false;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_StatusText")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        [Localizable(true)]
        public string StatusText
        {
            get { return statusText; }
            set
            {
                if (value != statusText)
                {
                    VerifyCanBeModified();
                    statusText = value;
                    NotifyPropChange(PropertyIds.StatusText);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeStatusText()
        {
            // Null and empty both count as unset. ResetStatusText stores null, whereas the field
            // starts as empty.
            return statusText != null && statusText.Length > 0;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetStatusText()
        {
            StatusText = null;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolsCollection ToolInstances
        {
            get
            {
                // The collection is created on first access, with this object as its owner. The
                // IToolsCollectionOwner members below therefore decide its rules, such as allowing
                // duplicate keys and being read-only.
                if (toolInstances == null)
                    toolInstances = new ToolsCollection(this);
                return toolInstances;
            }
        }

        internal bool HasToolInstances
        {
            get { return toolInstances != null; }
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_ToolTipText")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Localizable(true)]
        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                if (toolTipText != value)
                {
                    VerifyCanBeModified();
                    toolTipText = value;
                    NotifyPropChange(PropertyIds.ToolTipText);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeToolTipText()
        {
            return !ToolbarsManagerUtilities.IsNullOrEmpty(toolTipText);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipText()
        {
            ToolTipText = string.Empty;
        }

        [Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_ToolTipTextFormatted")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Localizable(true)]
        public string ToolTipTextFormatted
        {
            get { return toolTipTextFormatted; }
            set
            {
                if (toolTipTextFormatted != value)
                {
                    VerifyCanBeModified();
                    toolTipTextFormatted = value;
                    NotifyPropChange(PropertyIds.ToolTipTextFormatted);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeToolTipTextFormatted()
        {
            // Only a non-empty string is saved. This is checked independently of the plain
            // ToolTipText, so both can be saved together.
            return !ToolbarsManagerUtilities.IsNullOrEmpty(toolTipTextFormatted);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipTextFormatted()
        {
            ToolTipTextFormatted = string.Empty;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_ToolTipTitle")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [Localizable(true)]
        public string ToolTipTitle
        {
            get { return toolTipTitle; }
            set
            {
                if (toolTipTitle != value)
                {
                    VerifyCanBeModified();
                    toolTipTitle = value;
                    NotifyPropChange(PropertyIds.ToolTipTitle);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeToolTipTitle()
        {
            return !ToolbarsManagerUtilities.IsNullOrEmpty(toolTipTitle);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipTitle()
        {
            ToolTipTitle = string.Empty;
        }

        [Infragistics.Shared.LocalizedDescription("LD_SharedProps_P_Visible")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (value != visible)
                {
                    VerifyCanBeModified();
                    visible = value;
                    NotifyPropChange(PropertyIds.Visible);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeVisible()
        {
            // Visible defaults to true, so it is saved only when it is false.
            return !visible;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisible()
        {
            Visible = true;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public System.Windows.Forms.Shortcut CustomizedShortcut
        {
            get { return customizedShortcut; }
            set
            {
                // None is accepted even when it is already stored. Assigning None therefore always
                // records that the user removed the shortcut, even if the stored value was already
                // None.
                if (value != customizedShortcut || value == System.Windows.Forms.Shortcut.None)
                {
                    // This setter does not call VerifyCanBeModified or NotifyPropChange. It stores
                    // the user's choice, drops the cached shortcut text and asks the manager to
                    // redraw all elements.
                    customizedShortcut = value;
                    isShortcutCustomized = true;
                    shortcutString = string.Empty;
                    ToolbarsManager.DirtyAllElements();
                }
            }
        }

        internal EventHandlerList Events
        {
            get
            {
                // The handler list is created only when first needed. HasEvents lets callers test
                // for handlers without creating it.
                if (events == null)
                    events = new EventHandlerList();
                return events;
            }
        }

        internal ParsedFormattedTextValue FormattedDescriptionOnMenu
        {
            get { return formattedDescriptionOnMenu; }
        }

        internal bool HasEvents
        {
            get { return events != null; }
        }

        internal int MetricsVersion
        {
            get { return metricsVersion; }
        }

        internal bool IsShortcutCustomized
        {
            get { return isShortcutCustomized; }
        }

        internal bool IsShowInCustomizerInitialized
        {
            get { return showInCustomizerInitialized; }
        }

        internal string ShortcutString
        {
            get
            {
                // The cache key is the resolved shortcut rather than the stored one. The text
                // therefore follows whichever shortcut the tool actually uses, whether customized
                // or design-time.
                System.Windows.Forms.Shortcut resolvedShortcut = Tool.ShortcutResolved;
                if (resolvedShortcut == System.Windows.Forms.Shortcut.None)
                    return string.Empty;

                // The cached text is reused only if it is non-empty and was built for the same
                // key. For example, text cached for Ctrl+S is reused while Ctrl+S resolves, but a
                // switch to Ctrl+O rebuilds it and records Ctrl+O as the new key.
                if (!ToolbarsManagerUtilities.IsNullOrEmpty(shortcutString) && resolvedShortcut == shortcutStringValue)
                    return shortcutString;

                try
                {
                    shortcutString = ToolbarsManagerUtilities.GetLocalizedShortcutString(resolvedShortcut);
                    shortcutStringValue = resolvedShortcut;
                }
                catch (SecurityException)
                {
                    return string.Empty;
                }
                return shortcutString;
            }
        }

        protected internal override ToolBase Tool
        {
            get { return rootTool; }
        }

        /// <summary>
        /// Returns null while no root tool is attached. Callers such as BumpMetricsVersion and the
        /// category converter check for that.
        /// </summary>
        protected internal override UltraToolbarsManager ToolbarsManager
        {
            get
            {
                if (rootTool != null)
                    return rootTool.ToolbarsManager;
                return null;
            }
        }

        /// <summary>
        /// Every property goes through its Reset method, and therefore through the setters. Each
        /// change can be vetoed and raises a notification. ResetShortcut also clears any
        /// user-customized shortcut, and ResetAllowMultipleInstances can remove extra instances.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            ResetAccessibleDescription();
            ResetAccessibleName();
            ResetAccessibleRole();
            ResetAllowMultipleInstances();
            ResetCategory();
            ResetCustomizerDescription();
            ResetCustomizerCaption();
            ResetEnabled();
            ResetMergeOrder();
            ResetMergeType();
            ResetPriority();
            ResetShortcut();
            ResetShowInCustomizer();
            ResetSpring();
            ResetToolTipText();
            ResetVisible();
            ResetToolTipTextFormatted();
            ResetToolTipTitle();
            ResetDescriptionOnMenu();
            ResetStatusText();
            ResetPopularCommand();
        }

        /// <summary>
        /// The local counter is always raised. The manager's tool layout version is raised as well
        /// when a manager can be reached, so layouts that depend on it know to rebuild.
        /// </summary>
        internal void BumpMetricsVersion()
        {
            metricsVersion++;
            if (ToolbarsManager != null)
                ToolbarsManager.BumpToolLayoutVersion();
        }

        /// <summary>
        /// The root tool is attached first so that the tool defaults are applied. InitializeFrom
        /// then copies every value and both initialized flags from this object, so the copied
        /// settings replace those defaults.
        /// </summary>
        internal SharedProps Clone(ToolBase rootTool)
        {
            SharedProps clone = new SharedProps();
            clone.InternalSetRootTool(rootTool);
            clone.InitializeFrom(this);
            return clone;
        }

        /// <summary>
        /// The array is sized from totalExtraSharedProps only on the first get or set call; later
        /// totals are ignored. For example, if the first call passes a total of 3, indexes 0 to 2
        /// are valid and index 3 throws an ArgumentException, even if a later call passes a total
        /// of 5. A slot never set returns null.
        /// </summary>
        internal object GetExtraSharedProps(int extraSharedPropsIndex, int totalExtraSharedProps)
        {
            if (extraSharedProps == null)
                extraSharedProps = new object[totalExtraSharedProps];

            if (extraSharedPropsIndex < 0 || extraSharedPropsIndex > extraSharedProps.Length - 1)
                throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_48"));

            return extraSharedProps[extraSharedPropsIndex];
        }

        /// <summary>
        /// The tool defaults for AllowMultipleInstances and ShowInCustomizer are applied only when
        /// the value was never set explicitly. Attaching a null tool just clears the link and
        /// changes nothing else.
        /// </summary>
        internal void InternalSetRootTool(ToolBase rootTool)
        {
            this.rootTool = rootTool;

            if (this.rootTool != null && !allowMultipleInstancesInitialized)
                allowMultipleInstances = this.rootTool.DefaultAllowMultipleInstances;

            if (this.rootTool != null && !showInCustomizerInitialized)
                showInCustomizer = this.rootTool.DefaultShowInCustomizer;
        }

        /// <summary>
        /// Fields are copied directly, with no modification checks and no notifications. The cached
        /// shortcut text is copied but its key, shortcutStringValue, is not, so the copy's first
        /// ShortcutString read formats the text again unless the resolved shortcut happens to equal
        /// that key. The source's tool instances, event handlers and extra props are not carried
        /// over.
        /// </summary>
        internal void InitializeFrom(SharedProps sourceProps)
        {
            base.InitializeFrom(sourceProps);
            category = sourceProps.category;
            customizerDescription = sourceProps.customizerDescription;
            customizerCaption = sourceProps.customizerCaption;
            toolTipText = sourceProps.toolTipText;
            shortcutString = sourceProps.shortcutString;
            mergeOrder = sourceProps.mergeOrder;
            priority = sourceProps.priority;
            allowMultipleInstances = sourceProps.allowMultipleInstances;
            allowMultipleInstancesInitialized = sourceProps.allowMultipleInstancesInitialized;
            enabled = sourceProps.enabled;
            spring = sourceProps.spring;
            visible = sourceProps.visible;
            isShortcutCustomized = sourceProps.isShortcutCustomized;
            showInCustomizer = sourceProps.showInCustomizer;
            showInCustomizerInitialized = sourceProps.showInCustomizerInitialized;
            customizedShortcut = sourceProps.customizedShortcut;
            shortcut = sourceProps.shortcut;
            mergeType = sourceProps.mergeType;
            accessibleName = sourceProps.accessibleName;
            accessibleDescription = sourceProps.accessibleDescription;
            accessibleRole = sourceProps.accessibleRole;
            toolTipTextFormatted = sourceProps.toolTipTextFormatted;
            toolTipTitle = sourceProps.toolTipTitle;
            descriptionOnMenu = sourceProps.descriptionOnMenu;
            statusText = sourceProps.statusText;
            popularCommand = sourceProps.popularCommand;
        }

        /// <summary>
        /// Seeds the cached shortcut text directly. Because ShortcutString only trusts the cache
        /// when the resolved shortcut matches shortcutStringValue, seeded text is used only if that
        /// key already matches.
        /// </summary>
        internal void InitializeShortcutString(string text)
        {
            shortcutString = text;
        }

        /// <summary>
        /// Does nothing without a root tool or an instance collection. Root tools and instances
        /// with no owner are skipped and are not counted.
        /// </summary>
        internal void RemoveToolInstancesHelper(bool leaveOneInstance)
        {
            if (rootTool == null || toolInstances == null)
                return;

            object[] instances = toolInstances.All;
            int keptCount = 0;

            foreach (ToolBase instance in instances)
            {
                if (instance.IsRootTool || instance.OwnerIsNull)
                    continue;

                // Instances on non-root menus and on ribbon groups with an underlying group are left alone.
                if (instance.InstanceProps != null && instance.OwnerIsMenu && !instance.OwningMenu.IsRootTool)
                    continue;
                if (instance.InstanceProps != null && instance.OwnerIsRibbonGroup && instance.OwningRibbonGroup.UnderlyingGroup != null)
                    continue;

                // keptCount goes up for every instance that reaches this point, whether or not it
                // is removed. When leaveOneInstance is true, only the first is kept. For example,
                // with eligible instances A, B and C, A is kept and B and C are removed; with
                // leaveOneInstance false, all three are removed.
                if (keptCount > 0 || !leaveOneInstance)
                {
                    // Removal depends on the owner. Instances on root-tool menus and in the
                    // application menu area use Remove. Instances on toolbars and ribbon groups
                    // use RemoveHelper with false. An eligible instance with any other owner is
                    // counted but stays.
                    if (instance.OwnerIsMenu && instance.OwningMenu.IsRootTool)
                        instance.ParentCollection.Remove(instance);
                    else if (instance.OwnerIsToolbarBase)
                        instance.ParentCollection.RemoveHelper(instance, false);
                    else if (instance.OwnerIsRibbonGroup)
                        instance.ParentCollection.RemoveHelper(instance, false);
                    else if (instance.OwnerIsApplicationMenuArea)
                        instance.ParentCollection.Remove(instance);
                }
                keptCount++;
            }
        }

        /// <summary>
        /// Clears both halves of the customization together, so isShortcutCustomized is never left
        /// true with a stale value.
        /// </summary>
        internal void ResetCustomizedShortcut()
        {
            customizedShortcut = System.Windows.Forms.Shortcut.None;
            isShortcutCustomized = false;
        }

        /// <summary>
        /// Follows the same lazy sizing and index rule as GetExtraSharedProps. Storing into a slot
        /// replaces the previous object without disposing it.
        /// </summary>
        internal void SetExtraSharedProps(object extraSharedProps, int extraSharedPropsIndex, int totalExtraSharedProps)
        {
            if (this.extraSharedProps == null)
                this.extraSharedProps = new object[totalExtraSharedProps];

            if (extraSharedPropsIndex < 0 || extraSharedPropsIndex > this.extraSharedProps.Length - 1)
                throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_48"));

            this.extraSharedProps[extraSharedPropsIndex] = extraSharedProps;
        }

        /// <summary>
        /// Reports whether anything differs from its default, so an unchanged props object can be
        /// left out entirely. The customized shortcut has no ShouldSerialize method, so it is
        /// checked by its value here. An object whose only change is isShortcutCustomized with a
        /// None shortcut still reports false.
        /// </summary>
        protected internal override bool ShouldSerialize()
        {
            return base.ShouldSerialize()
                || ShouldSerializeAccessibleDescription()
                || ShouldSerializeAccessibleName()
                || ShouldSerializeAccessibleRole()
                || ShouldSerializeAllowMultipleInstances()
                || ShouldSerializeCategory()
                || ShouldSerializeCustomizerDescription()
                || ShouldSerializeCustomizerCaption()
                || ShouldSerializeEnabled()
                || ShouldSerializeMergeOrder()
                || ShouldSerializeMergeType()
                || ShouldSerializePriority()
                || ShouldSerializeShortcut()
                || ShouldSerializeShowInCustomizer()
                || ShouldSerializeSpring()
                || ShouldSerializeToolTipText()
                || ShouldSerializeToolTipTextFormatted()
                || ShouldSerializeToolTipTitle()
                || ShouldSerializeDescriptionOnMenu()
                || ShouldSerializeStatusText()
                || ShouldSerializePopularCommand()
                || customizedShortcut != System.Windows.Forms.Shortcut.None
                || ShouldSerializeVisible();
        }

        /// <summary>
        /// Several instances of the same tool share one key, so the instance collection always
        /// allows duplicate keys.
        /// </summary>
        AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection)
        {
            return AllowDuplicates.Always;
        }

        bool IToolsCollectionOwner.AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection)
        {
            return false;
        }

        bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection)
        {
            return false;
        }

        /// <summary>
        /// The instance collection is read-only to its users. Instances are added and removed by
        /// the tool machinery, not through this collection.
        /// </summary>
        bool IToolsCollectionOwner.CollectionIsReadOnly(ToolsCollectionBase toolsCollection)
        {
            return true;
        }

        UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
        {
            get
            {
                if (rootTool == null)
                    return null;
                return rootTool.ToolbarsManager;
            }
        }

        object IToolsCollectionOwner.Object
        {
            get { return this; }
        }

        void IToolsCollectionOwner.OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
        }

        void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
        }

        void IToolsCollectionOwner.OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
        }

        /// <summary>
        /// Only non-null tools are accepted. Keys and duplicates are governed by the other owner
        /// members.
        /// </summary>
        bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection)
        {
            return tool != null;
        }

        /// <summary>
        /// Supplies the Category drop-down in the property grid. Because GetStandardValuesExclusive
        /// is not overridden and stays false, users can still type a new category.
        /// </summary>
        internal class CategoryTypeConverter : StringConverter
        {
            public CategoryTypeConverter()
            {
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only when the edited instance is a SharedProps with a reachable manager is the
                // list built from that manager's tools. Otherwise the base converter's values are
                // returned.
                if (context != null && context.Instance is SharedProps)
                {
                    UltraToolbarsManager manager = ((SharedProps)context.Instance).ToolbarsManager;
                    if (manager != null)
                    {
                        List<string> categories = new List<string>();
                        foreach (ToolBase tool in manager.Tools)
                        {
                            string toolCategory = tool.CategoryResolved;
                            // The duplicate check is case-sensitive but the sort below ignores
                            // case. For example, tools in "File", "file" and "Edit" produce all
                            // three entries, ordered Edit, File, file or Edit, file, File
                            // depending on the sort.
                            if (!categories.Contains(toolCategory))
                                categories.Add(toolCategory);
                        }
                        categories.Sort(StringComparer.CurrentCultureIgnoreCase);
                        return new TypeConverter.StandardValuesCollection(categories);
                    }
                }
                return base.GetStandardValues(context);
            }
        }
    }
}
