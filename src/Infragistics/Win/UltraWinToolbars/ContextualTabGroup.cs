/*
 * Groups a set of ribbon tabs under one caption and visibility flag, and holds the group and tab
 * settings those tabs share. The settings objects, the tab collection and the caption appearance
 * holder are created on first use, and each is subscribed to SubObjectPropChangeHandler, so their
 * changes reach OnSubObjectPropChanged and are raised again under this group's own property ids.
 * Initialize binds these sub-objects to the toolbars manager once the group joins a
 * ContextualTabGroupCollection. A deserialized group gets its subscriptions back in the
 * IDeserializationCallback step, because the serialization constructor only reads field values. A
 * merged MDI group can point at a group of the active MDI child manager: it borrows that group's
 * settings objects and copies its Visible, Caption and CaptionAppearance whenever they change.
 * Nested types supply designer code generation, an accessible object and a UI Automation provider
 * for the caption.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using System.Text;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using System.Runtime.Serialization;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Defines general grouping of RibbonTabs.
    /// </summary>
    ///  <remarks>
    ///  <p class="body">The <b>ContextualTabGroup</b> class represents a group of ribbon tabs that share a common caption.</p>
    ///  <p class="body">The tab group is typically used to group conceptually related tabs together and/or provide a label that identifies the tabs in a form that is easy for the user to understand.
    /// <seealso cref="Ribbon"/>
    /// <seealso cref="Tabs"/>
    /// <seealso cref="ContextualTabGroupCollection"/>
    /// <seealso cref="ContextualTabsCollection"/>
    /// </p> 
    ///  </remarks>
    [Serializable(),
    TypeConverter(typeof(ContextualTabGroup.ContextualTabGroupConverter))]
    public class ContextualTabGroup
        : KeyedSubObjectBase
        , ISerializable
        , IDeserializationCallback
        , IProvideUIAutomation
    {
        #region Constants

        /// <summary>
        /// Default value for the <see cref="Caption"/> property.
        /// </summary>
        private const string DefaultCaption = null;

        /// <summary>
        /// Default value for the <see cref="Visible"/> property.
        /// </summary>
        private const bool DefaultVisible = true;

        #endregion //Constants

        #region Member Variables

        /// <summary>
        /// Null is the default and is not serialized; the single-argument constructor copies the
        /// key into this field.
        /// </summary>
        private string caption;
        /// <summary>
        /// Created on first read of GroupSettings with this group as owner. While an underlying MDI
        /// group is set, the field holds that group's object instead, and the Owner check in
        /// ShouldSerializeGroupSettings keeps the borrowed object out of serialization.
        /// </summary>
        private RibbonGroupSettings groupSettings;
        /// <summary>
        /// Created on first read of Tabs and subscribed, so direct changes to the collection are
        /// raised again as PropertyIds.Tabs.
        /// </summary>
        private ContextualTabsCollection tabs;
        /// <summary>
        /// Works like groupSettings: created lazily with this group as owner, or borrowed from the
        /// underlying MDI group while one is set.
        /// </summary>
        private RibbonTabSettings tabSettings;
        /// <summary>
        /// Created on demand by CreateAppearanceHolder. Its Collection is pointed at the manager's
        /// Appearances both in Initialize and on every access to CaptionAppearance.
        /// </summary>
        private AppearanceHolder captionAppearanceHolder;
        /// <summary>
        /// Starts true because of the field initializer. That initializer also runs in the
        /// serialization constructor, so a stream with no "Visible" entry yields a visible group.
        /// </summary>
        private bool visible = DefaultVisible;
        /// <summary>
        /// Cached position in ParentCollection; the Index getter checks it and recomputes it when
        /// stale. It starts at 0, so the first read checks whether slot 0 holds this group.
        /// </summary>
        private int index;

        /// <summary>
        /// Created on the first read of ContextualTabGroupAccessibilityObject and kept for the life
        /// of the group.
        /// </summary>
        private ContextualTabGroupAccessibleObject contextualTabGroupAccessibilityObject;

        /// <summary>
        /// When true and the manager is in design mode, CanBeModified is false, so the Caption and
        /// Visible setters throw.
        /// </summary>
        private bool inherited;

        //A utility flag if this ribbon group represents a simple merged group in MDI
        private bool isMdiMergeContextualTabGroup;
        /// <summary>
        /// The group from the active MDI child that this merge group mirrors. A merge group with
        /// this field null counts as hidden by IsHiddenByMdiMerge.
        /// </summary>
        private ContextualTabGroup underlyingContextualTabGroup;

        internal const string MDI_MERGE_CONTEXTUALTABGROUP_PREFIX_KEY = "_mdichild.merge.contextualtabgroup.key_";

        /// <summary>
        /// Created once by UnderlyingContextualTabGroupPropChangedHandler and reused for both
        /// subscribing and unsubscribing on the underlying group.
        /// </summary>
        private SubObjectPropChangeEventHandler underlyingContextualTabGroupPropChangedHandler;

        internal const int CONTEXTUALTABGROUP_WIDTH_ADJUSTMENT = 10;

        /// <summary>
        /// Created on first use by AutomationProviderStub; it also collects the automation stubs of
        /// this group's tabs.
        /// </summary>
        private ContextualTabGroupUiaProviderStub uiaProviderStub;

        #endregion //Member Variables

        #region Constructors

        /// <summary>
        /// Creates a new ContextualTabGroup.
        /// </summary>
        public ContextualTabGroup(string key)
            : this(key, key)
        {
        }

        /// <summary>
        /// Creates a new ContextualTabGroup.
        /// </summary>
        public ContextualTabGroup(string key, string caption)
            : base(key)
        {
            // The field is written directly because the group is not in any collection yet, so
            // there is nothing to verify and no listener to notify.
            this.caption = caption;
        }

        #endregion //Constructors

        #region Private Constructors

        /// <summary>
        /// ContextualTabGroup constructor.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context for serialization.</param>
        protected ContextualTabGroup(SerializationInfo info, StreamingContext context)
        {
			// Entries are matched by name in whatever order they arrive. Unknown names are
			// skipped, and a missing entry leaves the field at its constructor default. Event
			// subscriptions are not made here; they are made in
			// IDeserializationCallback.OnDeserialization.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				string name = entry.Name;

				switch (name)
				{
					case "Caption":
						caption = (string)Utils.DeserializeProperty(entry, typeof(string), this.caption);
						break;
					case "CaptionAppearance":
						this.captionAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), this.captionAppearanceHolder);
						break;
					case "GroupSettings":
						this.groupSettings = (RibbonGroupSettings)Utils.DeserializeProperty(entry, typeof(RibbonGroupSettings), this.groupSettings);
						break;
					case "TabSettings":
						this.tabSettings = (RibbonTabSettings)Utils.DeserializeProperty(entry, typeof(RibbonTabSettings), this.tabSettings);
						break;
					case "Visible":
						this.visible = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.visible);
						break;
					case "Key":
						// Goes through the inherited Key property rather than a field.
						this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), this.Key);
						break;
					case "IsMdiMergeContextualTabGroup":
						this.isMdiMergeContextualTabGroup = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.isMdiMergeContextualTabGroup);
						break;
					// The tag entry name and its decoding come from the base class, which keeps
					// the Tag format shared with other keyed sub-objects.
					case TagSerializationName:
						this.DeserializeTag(entry);
						break;
				}
			}
        }

        /// <summary>
        /// Creates a new ContextualTabGroup that may represent a merged MDI group.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="caption"></param>
        /// <param name="isMdiMergeContextualTabGroup"></param>
        internal ContextualTabGroup(string key,string caption,bool isMdiMergeContextualTabGroup)
            : this(key,caption)
        {
            // Set after the chained constructor runs. Until InternalSetUnderlyingTabGroup supplies
            // a group, this flag makes IsHiddenByMdiMerge return true.
            this.isMdiMergeContextualTabGroup = isMdiMergeContextualTabGroup;
        }
        #endregion Private constructors

        #region Properties

        #region Public Properties

        #region Caption

        /// <summary>
        /// Returns or sets the caption.
        /// </summary>
        [LocalizedDescription("LD_ContextualTabGroup_P_Caption")]
        [LocalizedCategory("LC_Appearance")]
        [Localizable(true)]
        [DefaultValue(ContextualTabGroup.DefaultCaption)]
        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                // An unchanged value returns early, so an inherited group in design mode can still
                // be given its current caption without an exception and without a notification.
                if (value != this.caption)
                {
                    // Throws NotSupportedException before the field changes, so a rejected
                    // assignment leaves the caption as it was.
                    this.VerifyCanBeModified();

                    this.caption = value;

                    // Listeners learn of the change only through this call; writing the field
                    // elsewhere skips them.
                    this.NotifyPropChange(PropertyIds.Caption);
                }
            }
        }

        #endregion //Caption

        #region CaptionAppearance

        /// <summary>
        /// Returns or sets the appearance which defines the settings for the contextual tab group's caption.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_ContextualTabGroup_P_CaptionAppearance")]
        public AppearanceBase CaptionAppearance
        {
            get
            {
                // Reading this property allocates a holder as a side effect; HasCaptionAppearance
                // is the way to test for an appearance without creating one.
                if (this.captionAppearanceHolder == null)
                    this.CreateAppearanceHolder(ref this.captionAppearanceHolder);

                // Initialize the collection if necessary
                //
                ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.captionAppearanceHolder, this.ToolbarsManager);

                return this.captionAppearanceHolder.Appearance;
            }
            set
            {
                // SetAppearanceHolder creates the holder if needed and assigns only when the value
                // differs from the current one.
                this.SetAppearanceHolder(ref this.captionAppearanceHolder, value);

                // Initialize the collection if necessary
                //
                ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.captionAppearanceHolder, this.ToolbarsManager);

                // Raised even when SetAppearanceHolder made no assignment, so assigning the
                // current appearance again still notifies.
                this.NotifyPropChange(PropertyIds.CaptionAppearance);
            }
        }

        /// <summary>
        /// Returns true if the tab group has a caption appearance.
        /// </summary>
        /// <seealso cref="CaptionAppearance"/>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCaptionAppearance
        {
            get
            {
                // Reads the holder without creating it. A missing holder and an empty holder both
                // give false.
                if (this.captionAppearanceHolder != null)
                    return this.captionAppearanceHolder.HasAppearance;

                return false;
            }
        }

        /// <summary>
        /// Called during serialization to determine if the <see cref="CaptionAppearance"/> property should be serialized.
        /// </summary>
        ///<returns>True if <see cref="CaptionAppearance"/> should be serialized.</returns>
        protected bool ShouldSerializeCaptionAppearance()
        {
            // The holder decides whether its appearance carries anything worth saving; without a
            // holder there is nothing to save.
            if (this.captionAppearanceHolder != null)
                return this.captionAppearanceHolder.ShouldSerialize();

            return false;
        }
        /// <summary>
        /// Resets the tab group's caption appearance.
        /// </summary>
        public void ResetCaptionAppearance()
        {
            // Resets and notifies only when an appearance exists, so resetting an untouched group
            // raises nothing.
            if (this.HasCaptionAppearance)
            {
                this.captionAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.CaptionAppearance);
            }
        }

        #endregion //CaptionAppearance

        #region GroupSettings

        /// <summary>
        /// Returns the underlying object providing settings for the <b>ContextualTabGroup</b>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_ContextualTabGroup_P_GroupSettings")]
        [LocalizedCategory("LC_Behavior")]
        public RibbonGroupSettings GroupSettings
        {
            get
            {
                // The new settings get this group as owner, which is the test
                // ShouldSerializeGroupSettings relies on, and they are hooked so their changes
                // come back through OnSubObjectPropChanged.
                if (this.groupSettings == null)
                {
                    this.groupSettings = new RibbonGroupSettings(this);
                    this.groupSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.groupSettings;
            }
        }


        /// <summary>
        /// Returns true if the object has group settings
        /// </summary>
        /// <seealso cref="GroupSettings"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public bool HasGroupSettings
        {
            get
            {
                // Tests the field directly, so it never triggers the lazy creation in
                // GroupSettings.
                return null != this.groupSettings;
            }
        }

        /// <summary>
        /// Returns true if the GroupSettings should be serialized
        /// </summary>
        /// <seealso cref="GroupSettings"/>
        public bool ShouldSerializeGroupSettings()
        {
            // Only serialize the group settings if they are owned 
            //
            if (this.groupSettings != null && this.groupSettings.Owner == this)
                return this.groupSettings.ShouldSerialize();

            // Reached when there are no settings, or when the field holds settings owned by
            // another group, such as a borrowed underlying MDI group's settings.
            return false;
        }

        /// <summary>
        /// Resets the group settings.
        /// </summary>
        public void ResetGroupSettings()
        {
            // Resets whatever object the field holds at the moment, whether created here or taken
            // from an underlying group.
            if (this.groupSettings != null)
                this.groupSettings.Reset();
        }

        #endregion //GroupSettings

        #region ParentCollection

        /// <summary>
        /// Returns the <see cref="ContextualTabGroupCollection"/> that contains the tab group.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContextualTabGroupCollection ParentCollection
        {
            // Comes from the base class's primary collection; null while the group is in no
            // collection.
            get { return (ContextualTabGroupCollection)this.PrimaryCollection; }
        }

        #endregion //ParentCollection

        #region Ribbon

        /// <summary>
        /// Returns the <see cref="Ribbon"/> that contains the tab group.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Ribbon Ribbon
        {
            get 
            {
                // Ribbon, then ToolbarsManager, are reached through this chain, so every member
                // that needs the manager returns null, 0 or a default while the group is outside a
                // collection.
                if (null != this.ParentCollection)
                    return this.ParentCollection.Ribbon;

                return null;
            }
        }

        #endregion //Ribbon

        #region Tabs

        /// <summary>
        /// Returns the <see cref="ContextualTabsCollection"/> object for this tab group.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContextualTabsCollection Tabs
        {
            get
            {
                if (this.tabs == null)
                {
                    // Created with this group as its owner and subscribed, so adding or removing
                    // tabs reaches OnSubObjectPropChanged.
                    this.tabs = new ContextualTabsCollection(this);
                    this.tabs.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.tabs;
            }
        }

        /// <summary>
        /// Returns true if the Tab collection should be serialized
        /// </summary>
        /// <seealso cref="Tabs"/>
        public bool ShouldSerializeTabs()
        {
            // An empty collection counts as default, so a group whose tabs were all removed writes
            // no Tabs entry.
            return null != this.tabs && this.tabs.Count > 0;
        }

        /// <summary>
        /// Resets the <b>ContextualTabs</b> collection
        /// </summary>
        /// <seealso cref="Infragistics.Win.UltraWinToolbars.ContextualTabGroup.Tabs"/>
        public void ResetTabs()
        {
            if (null != this.tabs)
            {
                // The collection object is kept and only emptied; it is not set back to null.
                this.tabs.Clear();
            }
        }

        #endregion //Tabs

        #region TabSettings

        /// <summary>
        /// Returns the underlying object providing settings for the tabs of the group
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedDescription("LD_ContextualTabGroup_P_TabSettings")]
        [LocalizedCategory("LC_Behavior")]
        public RibbonTabSettings TabSettings
        {
            get
            {
                if (this.tabSettings == null)
                {
                    // Same pattern as GroupSettings: owner set to this group and changes forwarded
                    // as PropertyIds.TabSettings.
                    this.tabSettings = new RibbonTabSettings(this);
                    this.tabSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                return this.tabSettings;
            }
        }


        /// <summary>
        /// Returns true if the object has a TabSettings object assigned to it.
        /// </summary>
        /// <seealso cref="TabSettings"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public bool HasTabSettings
        {
            get
            {
                // Like HasGroupSettings, this reads the field without creating the object.
                return null != this.tabSettings;
            }
        }

        /// <summary>
        /// Returns true if the <see cref="TabSettings"/> property should be serialized.
        /// </summary>
        public bool ShouldSerializeTabSettings()
        {
            // Only serialize the tab settings if they are owned 
            //
            if (this.tabSettings != null && this.tabSettings.Owner == this)
                return this.tabSettings.ShouldSerialize();

            // Settings borrowed from an underlying MDI group fail the Owner check and land here,
            // so they are never written as this group's own.
            return false;
        }

        /// <summary>
        /// Resets the tab settings object.
        /// </summary>
        public void ResetTabSettings()
        {
            // Resets the object currently held, whether it is this group's own or a borrowed one.
            if (this.tabSettings != null)
                this.tabSettings.Reset();
        }
        #endregion //TabSettings

        #region UnderlyingContextualTabGroup
        /// <summary>
        /// Property that will get the underlying merge tab group object. Currently this property is applicable to mdi merging.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ContextualTabGroup UnderlyingContextualTabGroup
        {
            get
            {
                // Set and cleared only by InternalSetUnderlyingTabGroup and
                // UnhookUnderlyingContextualTabGroup; there is no public setter.
                return this.underlyingContextualTabGroup;
            }
        }
        #endregion UnderlyingContextualTabGroup

        #region Visible

        /// <summary>
        /// Returns/sets a value indicating if the object and it's UI representation are visible.
        /// </summary>
        [LocalizedDescription("LD_ContextualTabGroup_P_Visible")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(ContextualTabGroup.DefaultVisible)]
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                // Same early return as Caption: an unchanged value skips both the modification
                // check and the notification.
                if (value != this.visible)
                {
                    this.VerifyCanBeModified();

                    this.visible = value;

                    // Only the raw flag changes here; the MDI merge and design-time customizing
                    // rules are applied in IsVisible.
                    this.NotifyPropChange(PropertyIds.Visible);
                }
            }
        }

        #endregion //Visible

        #endregion //Public Properties

        #region Internal Properties

        #region UIElement
        /// <summary>
        /// Returns the element representing this tab group
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal UIElement UIElement
        {
            get
            {
                // With no manager there is no element tree to search, so null is returned.
                UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager == null)
                    return null;

                // Asks the manager for the caption element whose context is this group; the result
                // is null if none is currently laid out.
                return manager.GetUIElement(typeof(ContextualTabGroupCaptionUIElement), this);
            }
        }
        #endregion UIElement

        #region VisibleResolved

        internal bool VisibleResolved
        {
            get
            {
                // Passes true, so during design-time ribbon customizing a hidden group still
                // counts as visible.
                return this.IsVisible(true);
            }
        }
        #endregion //VisibleResolved

        #region CanBeModified

        internal bool CanBeModified
        {
            get
            {
                // Inherited objects cannot be modified at design time.
                if (this.inherited &&
                    this.ToolbarsManager != null )
                    return !this.ToolbarsManager.IsDesignMode;

                // Groups that are not inherited, or that have no manager yet, can always be
                // changed.
                return true;
            }
        }

        #endregion //CanBeModified

        #region DefaultBackColor

        /// <summary>
        /// Gets the default BackColor for the <see cref="ContextualTabGroup"/> element
        /// </summary>
        internal Color DefaultBackColor
        {
            get
            {
                // Without a manager the style is taken as Office2003, which falls through to the
                // six-colour cycle below.
                ToolbarStyle resolvedStyle = this.ToolbarsManager == null
                    ? ToolbarStyle.Office2003
                    : this.ToolbarsManager.StyleResolved;

                // Office2010 cycles through four fixed colours by position. For example, Index 5
                // gives 5 % 4 = 1, the second colour.
                if (resolvedStyle == ToolbarStyle.Office2010)
                {
                    switch (this.Index % 4)
                    {
                        case 0:
                            return Color.FromArgb(201, 0, 119);
                        case 1:
                            return Color.FromArgb(252, 233, 20);
                        case 2:
                            return Color.FromArgb(255, 157, 0);
                        case 3:
                            return Color.FromArgb(127, 51, 215);
                    }
                }
                else if (resolvedStyle == ToolbarStyle.Office2013)
                {
                    // Office2013 uses the same four-colour cycle, keyed on the same Index % 4.
                    switch (this.Index % 4)
                    {
                        case 0:
                            return Color.FromArgb(201, 0, 119);
                        case 1:
                            return Color.FromArgb(252, 233, 20);
                        case 2:
                            return Color.FromArgb(255, 157, 0);
                        case 3:
                            return Color.FromArgb(127, 51, 215);
                    }
                }

                // Every other style cycles through six colours from Office2007ColorTable; Index 7
                // gives 7 % 6 = 1, the second one. A group outside any collection has Index -1,
                // and since -1 % 6 is -1 in C#, no case matches.
                switch (this.Index % 6)
                {
                    case 0:
                        return Office2007ColorTable.Colors.ContextualTabGroupBackColorFirstDefault;
                        
                    case 1:
                        return Office2007ColorTable.Colors.ContextualTabGroupBackColorSecondDefault;

                    case 2:
                        return Office2007ColorTable.Colors.ContextualTabGroupBackColorThirdDefault;
                        
                    case 3:
                        return Office2007ColorTable.Colors.ContextualTabGroupBackColorFourthDefault;

                    case 4:
                        return Office2007ColorTable.Colors.ContextualTabGroupBackColorFifthDefault;

                    case 5:
                        return Office2007ColorTable.Colors.ContextualTabGroupBackColorSixthDefault;

                }

                // Reached only when Index is -1, meaning the group is in no collection.
                return Color.Transparent;                
            }
        }
        #endregion //DefaultBackColor  

        #region Index

        /// <summary>
        /// Returns the index assigned to the instance of the object in its owner's collection
        /// </summary>
        /// <seealso cref="ParentCollection"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        internal int Index
        {
            get 
            {	
                // The cached index is kept while it is in range and its slot still holds this
                // group. Otherwise a linear IndexOf finds the new position. For example, if the
                // cache says 2 and the group before it is removed, slot 2 now holds another group,
                // so IndexOf returns 1.
                if (null != this.ParentCollection)
                {
                    if (this.index < 0 ||
                        this.index >= this.ParentCollection.Count ||
                        this.ParentCollection[this.index] != this)
                    {
                        this.index = this.ParentCollection.IndexOf(this); 
                    }
                }
                else
                {
                    // A group outside any collection always reports -1, which the colour and
                    // navigation code treat as "no position".
                    this.index = -1;
                }
                

                return this.index;
            }
        }
        #endregion //Index

        #region Inherited
        /// <summary>
        /// Gets/sets value indicating if this object was inherited from a base class.
        /// </summary>
        internal bool Inherited
        {
            get
            {
                return this.inherited;
            }
            set
            {
                // A plain flag with no notification; the collection or designer code that sets it
                // decides when it applies.
                this.inherited = value;
            }

        }

        #endregion //Inherited

        #region IsHiddenByMdiMerge
        /// <summary>
        /// Gets a value indicating whether this ContextualTabGroup is hidden by MDI merge
        /// </summary>
        internal bool IsHiddenByMdiMerge
        {
            get
            {
                // Only a merge group with no underlying group is hidden; an ordinary group never
                // is.
                if (this.isMdiMergeContextualTabGroup && this.underlyingContextualTabGroup == null)
                    return true;
                else
                    return false;
            }
        }
        #endregion IsHiddenByMdiMerge

        #region IsMdiMergeContextualTabGroup
        /// <summary>
        /// This property returns true if this instance of the <b>ContextualTabGroup</b> represents a simple merged group in MDI.
        /// </summary>
        internal bool IsMdiMergeContextualTabGroup 
        {
            get
            {
                // Fixed at construction or read from the "IsMdiMergeContextualTabGroup"
                // serialization entry.
                return this.isMdiMergeContextualTabGroup;
            }
        }

        #endregion IsMdiMergeContextualTabGroup

        #region ToolbarsManager

        /// <summary>
        /// Gets the UltraToolbarsManager that owns this ContextualTabGroup instance
        /// </summary>
        internal UltraToolbarsManager ToolbarsManager
        {
            get
            {
                // Null until the group belongs to a collection owned by a ribbon.
                if (null == this.Ribbon)
                    return null;

                return this.Ribbon.ToolbarsManager;
            }
        }
        #endregion ToolbarsManager

        #region UIRole

        internal UIRole UIRole
        {
            
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager == null)
                    return null;

                // The style role for contextual tab group captions, which ResolveCaptionAppearance
                // consults before and after the control's own appearance.
                return StyleUtils.GetRole(manager, StyleUtils.Role.RibbonContextualTabGroupCaption);
            }
        }
        #endregion //UIRole	

        #region UnderlyingContextualTabGroupPropChangedHandler

        /// <summary>
        /// Gets the handler used to listen to property changes of the underlying tab group.
        /// </summary>
        protected internal SubObjectPropChangeEventHandler UnderlyingContextualTabGroupPropChangedHandler
        {
            get
            {
                // Built once so that the same delegate instance is added to and removed from the
                // underlying group's event.
                if (this.underlyingContextualTabGroupPropChangedHandler == null)
                {
                    this.underlyingContextualTabGroupPropChangedHandler = new SubObjectPropChangeEventHandler(this.OnUnderlyingContextualTabGroupPropChanged);
                }

                return this.underlyingContextualTabGroupPropChangedHandler;
            }
        }
        #endregion //UnderlyingContextualTabGroupPropChangedHandler

        #endregion //Internal Properties

        #endregion //Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// Called during serialization to determine if the properties of the ContextualTabGroup
        /// object should be persisted.
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerialize()
        {
            // True if any single property differs from its default. A caption of "" still counts
            // as set, because only null is the default.
            return null != this.caption ||
                this.ShouldSerializeCaptionAppearance() ||
                this.ShouldSerializeTag() ||
                this.ShouldSerializeGroupSettings() ||
                false == this.visible ||
                this.ShouldSerializeTabs() ||
                this.ShouldSerializeTabSettings();
        }

        /// <summary>
        /// Resets the properties of the ContextualTabGroup back to their
        /// default values.
        /// </summary>
        public void Reset()
        {
            // Goes through the Caption and Visible setters, so Reset throws for an inherited group
            // in design mode and raises notifications for the properties that actually change.
            this.Caption = DefaultCaption;
            this.ResetCaptionAppearance();
            this.ResetTag();
            this.ResetGroupSettings();
            this.ResetTabs();
            this.Visible = DefaultVisible;
            this.ResetTabSettings();
        }

        #endregion //Public Methods

        #region Internal Methods

        /// <summary>
        /// Used by the UIElements to delegate calculating the preferred width size of this instance
        /// </summary>
        /// <returns>The preferred width of this instance</returns>
        internal int CalculatePreferredWidth()
        {
            // Outside a ribbon the width is 0. Otherwise only font data is resolved, because font
            // is all MeasureString needs here.
            if(null == this.Ribbon)
                return 0;

            AppearanceData appData			= new AppearanceData();
            AppearancePropFlags flags		= AppearancePropFlags.FontData;
            this.ResolveCaptionAppearance(ref appData, ref flags);

            Font rootFont = null;
            // The ribbon container's font serves as the root font for measuring; it stays null
            // when there is no container.
            if (this.Ribbon.RibbonContainer != null)
                rootFont = this.Ribbon.RibbonContainer.Font;

            // Adds 5 pixels when glass is not supported. For example, a caption measured at 60
            // pixels yields 65 without glass and 60 with it.
            int adjustment = this.ToolbarsManager.IsGlassSupported
                ? 0
                : 5;

            Size captionSize = this.Ribbon.ToolbarsManager.MeasureString(ref appData, rootFont, this.Caption);

            return captionSize.Width + adjustment;
        }

        /// <summary>
        /// Gets the color for the BorderColor property for the ScenicRibbon scenario
        /// </summary>
        internal Color GetScenicTabPageBorderColor()
        {
            // BackColor2 is requested along with BorderColor because the ScenicRibbon branch of
            // ResolveCaptionAppearance derives its border from the resolved BackColor2.
            AppearanceData appData          = new AppearanceData();
            AppearancePropFlags flags       = AppearancePropFlags.BorderColor | AppearancePropFlags.BackColor2;
            this.ResolveCaptionAppearance(ref appData, ref flags);

            Color borderColor = appData.BorderColor;
            // An unresolved (empty) border falls back to the style's default back colour.
            if (borderColor.IsEmpty == false)
                return appData.BorderColor;
            else
                return this.DefaultBackColor;
        }
        #region GetFirstTab

        internal RibbonTab GetFirstTab(bool visibleOnly)
        {
            // Chooses by the tab's own Index rather than by its position in this collection. For
            // example, tabs with Index 4 and 2 stored in that order give the one with Index 2. The
            // result is null when the collection is empty or, with visibleOnly set, when no tab is
            // resolved visible.
            RibbonTab firstTab = null;

            for (int i = 0; i < this.Tabs.Count; i++)
            {
                if (!visibleOnly || this.Tabs[i].VisibleResolved)
                {
                    if (firstTab == null || this.Tabs[i].Index < firstTab.Index)
                        firstTab = this.Tabs[i];
                }
            }

            return firstTab;
        }
        #endregion //GetFirstTab

        #region Initialize

        internal void Initialize()
        {
            // Without a manager nothing is bound. This runs from OnAddedToCollection, after the
            // group is in a collection.
            if(this.ToolbarsManager != null)
            {
                if(this.groupSettings != null)
                    this.groupSettings.Initialize(this);

                if (this.tabs != null)
                    this.tabs.Initialize(this);

                if (this.tabSettings != null)
                    this.tabSettings.Initialize(this);

                if (this.captionAppearanceHolder != null)
                    this.captionAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
            }
        }

        internal void InitializeMdiMergeTabGroupFromChild(ContextualTabGroup group)
        {
            // Copies only values the child actually set, so the merge group keeps its own caption
            // when the child's is null. Fields are written directly, bypassing VerifyCanBeModified
            // and notifications, except for CaptionAppearance.
            if (group.caption != null)
            {
                this.caption = group.caption;
            }

            if (group.ShouldSerializeCaptionAppearance() == true)
            {
                // Assigns a clone, so later edits to the child's appearance do not reach the merge
                // group through this path.
                this.CaptionAppearance = (AppearanceBase)(group.CaptionAppearance.Clone());
            }

            if (group.ShouldSerializeTag() == true)
            {
                this.Tag = group.Tag;
            }

            // Only a hidden child changes the merge group; a visible child never makes a hidden
            // merge group visible.
            if (group.visible == false)
            {
                this.visible = group.visible;
            }

        }
        #endregion //Initialize

        #region InternalSetUnderlyingTabGroup
        /// <summary>
        /// Sets the underlying tab group for this mdi merge tab group.
        /// </summary>
        internal void InternalSetUnderlyingTabGroup(ContextualTabGroup underlyingMdiChildTabGroup)
        {
            // if they are one and the same, nothing to do.
            //
            if (underlyingMdiChildTabGroup == this.underlyingContextualTabGroup)
                return;

            // A non-null group is accepted only if its manager is the active MDI child manager;
            // otherwise the call is ignored and the current underlying group stays. Null passes
            // this check and detaches the current group.
            if (underlyingMdiChildTabGroup != null && underlyingMdiChildTabGroup.ToolbarsManager != this.ToolbarsManager.ActiveMdiChildManager)
                return;
            
            // The old group must be unhooked before the field is replaced, because unhooking drops
            // the borrowed settings and the event subscription held for the old group.
            this.UnhookUnderlyingContextualTabGroup();
            
            this.underlyingContextualTabGroup = underlyingMdiChildTabGroup;

            this.HookUnderlyingContextualTabGroup();

            // sync our visibility and caption settings.
            //
            if (this.underlyingContextualTabGroup != null)
            {
                // These writes go through the setters, so they run VerifyCanBeModified and raise
                // notifications. CaptionAppearance is assigned the child's own appearance object,
                // not a copy. After this point, changes arrive through
                // OnUnderlyingContextualTabGroupPropChanged.
                this.Visible = this.underlyingContextualTabGroup.Visible;
                this.Caption = this.underlyingContextualTabGroup.Caption;
                this.CaptionAppearance = this.underlyingContextualTabGroup.CaptionAppearance;
            }
        }
        #endregion InternalSetUnderlyingTabGroup

        #region InvalidateCaption
        internal void InvalidateCaption()
        {
            // invalidate our caption
            //
            UIElement element = this.UIElement;
            // Nothing happens when no caption element is laid out.
            if(element != null)
                element.Invalidate();
        }
        #endregion InvalidateCaption

        #region InvalidateGroupLayouts
        internal void InvalidateGroupLayouts(bool invalidateItems)
        {
            // Reading Tabs makes sure the collection exists, so the loop below can use the field
            // directly.
            int count = this.Tabs.Count;

            for (int i = 0; i < count; i++)
                this.tabs[i].InvalidateGroupLayouts(invalidateItems);
        }	
        #endregion //InvalidateGroupLayouts

        #region IsVisible
        internal bool IsVisible(bool considerCustomizeMode)
        {
            if (considerCustomizeMode)
            {
                Ribbon ribbon = this.Ribbon;

                // During design-time customizing the group is shown even when hidden or hidden by
                // MDI merge.
                if (ribbon != null &&
                    ribbon.Customizing &&
                    ribbon.IsDesignMode)
                    return true;
            }

            // A merge group with no underlying group is hidden whatever its Visible flag says.
            if (IsHiddenByMdiMerge)
                return false;

            return this.Visible;            
        }
        #endregion //IsVisible

        #region ResolveCaptionAppearance

        /// <summary>
        /// requestedProps lists the properties the caller still needs. Each step fills a property
        /// and clears its flag, so the first step to supply a value wins. The order is: enforced
        /// fixed values, style role before, the control's CaptionAppearance, style role after, then
        /// per-style defaults.
        /// </summary>
        internal void ResolveCaptionAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            UltraToolbarsManager manager = this.ToolbarsManager;
            // With no manager, style takes the enum default, and later branches compare against it
            // as usual.
            ToolbarStyle style = manager == null ? default(ToolbarStyle) : manager.StyleResolved;
            ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.ToolbarsManager);
            
            //Get tab caption appearance info as done in the Office2007 Ribbon.
            UIRole role = this.UIRole;

            // These assignments clear their flags before the role and control steps run, so those
            // steps cannot override alignment or image under enforced Office2007 resolution.
            if (manager != null && manager.EnforceOffice2007Resolution)
            {
                if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
                {
                    appearance.TextHAlign = HAlign.Left;
                    requestedProps &= ~AppearancePropFlags.TextHAlign;
                }

                if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
                {
                    appearance.TextVAlign = VAlign.Middle;
                    requestedProps &= ~AppearancePropFlags.TextVAlign;
                }

                if ((requestedProps & AppearancePropFlags.Image) != 0)
                {
                    appearance.Image = null;
                    requestedProps &= ~AppearancePropFlags.Image;
                }
            }

            // Whether the style role comes before the control appearance, after it, or both is
            // decided by the resolution order obtained for this manager.
            if (order.UseStyleBefore && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            if (order.UseControlInfo)
            {
                // Merges only when a non-empty appearance exists, so the holder is not created
                // here.
                if (this.HasCaptionAppearance)
                    this.CaptionAppearance.MergeData(ref appearance, ref requestedProps);
            }

            if (order.UseStyleAfter && role != null)
                role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

            // XOR clears the bit only because the check above proved it set. For example,
            // ForeColor|TextTrimming becomes ForeColor.
            if ((requestedProps & AppearancePropFlags.TextTrimming) != 0)
            {
                appearance.TextTrimming = TextTrimming.EllipsisCharacter;
                requestedProps = requestedProps ^ AppearancePropFlags.TextTrimming;
            }

            if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
            {
                // Ribbon styles not listed leave TextHAlign untouched but still clear the flag, so
                // the caller gets whatever value appearance already held.
                RibbonStyle ribbonStyle = this.Ribbon.Style;
                switch (ribbonStyle)
                {
                    case RibbonStyle.Fluent:
                    case RibbonStyle.Scenic:
                        appearance.TextHAlign = HAlign.Left;
                        break;
                    case RibbonStyle.Office2010:
                    case RibbonStyle.Office2013:
                        appearance.TextHAlign = HAlign.Center;
                        break;
                    default:
                        break;
                }

                requestedProps = requestedProps ^ AppearancePropFlags.TextHAlign;
            }

            if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
            {
                appearance.TextVAlign = VAlign.Middle;
                requestedProps = requestedProps ^ AppearancePropFlags.TextVAlign;
            }

            // Set the image to be the Bottom left if the caller asked for them.
            //
            if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0)
            {
                appearance.ImageHAlign = HAlign.Left;
                requestedProps = requestedProps ^ AppearancePropFlags.ImageHAlign;
            }

            if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0)
            {
                appearance.ImageVAlign = VAlign.Bottom;
                requestedProps = requestedProps ^ AppearancePropFlags.ImageVAlign;
            }

            //Get tab caption appearance info as standard
            //
            if (style == ToolbarStyle.Office2007)
            {
                if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                {
                    // On glass, the fore colour is white only on a maximized form before Windows
                    // 7, and black otherwise. High contrast uses the system caption text colour;
                    // everything else uses the colour table's non-selected tab colour.
                    if ( this.Ribbon.IsOnGlassArea)
                    {
                        if (!ToolbarsManagerUtilities.IsWindows7OrLater &&
                            ToolbarsManager.DockWithinContainer is Form &&
                            ((Form)ToolbarsManager.DockWithinContainer).WindowState == FormWindowState.Maximized)
                            appearance.ForeColor = Color.White;
                        else
                            appearance.ForeColor = Color.Black;
                    }
                    else if (Utilities.IsHighContrast)
                    {
                        appearance.ForeColor = SystemColors.ActiveCaptionText;
                    }
                    else
                    {
                        appearance.ForeColor = Office2007ColorTable.Colors.TabNonSelectedForeColor;
                    }

                    requestedProps = requestedProps ^ AppearancePropFlags.ForeColor;
                }

                // High contrast uses the system caption colour; otherwise the per-position default
                // from DefaultBackColor is used.
                if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    if (Utilities.IsHighContrast)
                    {
                        appearance.BackColor = SystemColors.ActiveCaption;
                    }
                    else
                    {
                        appearance.BackColor = DefaultBackColor;
                    }

                    requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
                {
                    appearance.BackColor2 = Color.Transparent;
                    requestedProps = requestedProps ^ AppearancePropFlags.BackColor2;
                }

                // The border color is only set to a non-default color in high contrast mode.
                //
                if (Utilities.IsHighContrast &&
                    (requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    // Outside high contrast the border flag stays set here, leaving it to the
                    // later steps and the caller.
                    appearance.BorderColor = this.DefaultBackColor;
                    requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                }
            }
            else if(style == ToolbarStyle.ScenicRibbon)
            {
                if((requestedProps & AppearancePropFlags.ForeColor) != 0)
                {
                    // ScenicRibbon takes the fore colour from its own colour table rather than
                    // from the caption area.
                    appearance.ForeColor = ScenicRibbonColorTable.Colors.TabForeColor;
                    requestedProps = requestedProps ^ AppearancePropFlags.ForeColor;
                }

                Color defaultBackColor = this.DefaultBackColor;

                // BackColor2 is set first because the back and border colours below are derived
                // from it.
                if((requestedProps & AppearancePropFlags.BackColor2) != 0)
                {
                    appearance.BackColor2 = defaultBackColor;
                    requestedProps = requestedProps ^ AppearancePropFlags.BackColor2;
                }

                // Uses whatever BackColor2 the earlier steps produced, falling back to the default
                // colour when it is still empty.
                Color albckColor2 = appearance.BackColor2;
                if(albckColor2.IsEmpty == true)
                    albckColor2 = defaultBackColor;

                if((requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    // Back colour is the BackColor2 colour slightly darkened at alpha 128 (half
                    // transparent); the border below is the same darkened colour, fully opaque.
                    appearance.BackColor = Color.FromArgb(128, ControlPaint.Dark(albckColor2, 0.01f));
                    requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                }

                if((requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    appearance.BorderColor = ControlPaint.Dark(albckColor2, 0.01f);
                    requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                }
            }
            else if (style == ToolbarStyle.Office2010)
            {
                if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                {
                    // Office2010 draws the caption text in white over the solid default back
                    // colour assigned below.
                    appearance.ForeColor = Color.White;
                    requestedProps = requestedProps ^ AppearancePropFlags.ForeColor;
                }

                Color defaultBackColor = this.DefaultBackColor;

                if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
                {
                    appearance.BackColor2 = Color.Transparent;
                    requestedProps = requestedProps ^ AppearancePropFlags.BackColor2;
                }

                Color albckColor2 = appearance.BackColor2;
                if (albckColor2.IsEmpty == true)
                    albckColor2 = defaultBackColor;

                if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    // Back and border colours here come straight from DefaultBackColor rather than
                    // from the resolved BackColor2.
                    appearance.BackColor = defaultBackColor;
                    requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
                {
                    appearance.BorderColor = ControlPaint.Dark(defaultBackColor, 0.01f);
                    requestedProps = requestedProps ^ AppearancePropFlags.BorderColor;
                }

				if ((requestedProps & AppearancePropFlags.FontBold) != 0)
				{
					// The Office2010 caption is bold unless an earlier step already set FontBold.
					appearance.FontData.Bold = DefaultableBoolean.True;
					requestedProps = requestedProps ^ AppearancePropFlags.FontBold;
				}
            }
            else if (style == ToolbarStyle.Office2013)
            {
                Color defaultBackColor = this.DefaultBackColor;

                Color backColor2 = appearance.BackColor2;
                if (backColor2.IsEmpty == true)
                    backColor2 = defaultBackColor;

                if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    // Office2013 fills with the default colour and draws the text in a slightly
                    // darkened version of that same colour.
                    appearance.BackColor = defaultBackColor;
                    requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                }

                if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                {
                    appearance.ForeColor = ControlPaint.Dark(defaultBackColor, 0.01f);
                    requestedProps = requestedProps ^ AppearancePropFlags.ForeColor;
                }

                if ((requestedProps & AppearancePropFlags.FontBold) != 0)
                {
                    appearance.FontData.Bold = DefaultableBoolean.False;
                    requestedProps = requestedProps ^ AppearancePropFlags.FontBold;
                }

                if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
                {
                    // Office2013 has no gradient; it claims this flag before the shared gradient
                    // step below.
                    appearance.BackGradientStyle = GradientStyle.None;
                    requestedProps = requestedProps ^ AppearancePropFlags.BackGradientStyle;
                }
            }
            else
            {
                if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
                {
                    //  get the caption area appearance settings
                    //
                    AppearanceData captionAreaAppearanceData = new AppearanceData();
                    AppearancePropFlags captionAreaAppearancePropFlags = AppearancePropFlags.ForeColor;
                    // Other styles borrow the fore colour resolved for the ribbon's caption area.
                    this.Ribbon.ResolveCaptionAreaAppearance(ref captionAreaAppearanceData,
                                                        ref captionAreaAppearancePropFlags);

                    // If the caption area yields no colour, the ForeColor flag stays set and the
                    // caller keeps asking for it.
                    if (!captionAreaAppearanceData.ForeColor.IsEmpty &&
                        captionAreaAppearanceData.ForeColor != Color.Empty)
                    {
                        appearance.ForeColor = captionAreaAppearanceData.ForeColor;
                        requestedProps = requestedProps ^ AppearancePropFlags.ForeColor;
                    }
                }

                if ((requestedProps & AppearancePropFlags.BackColor) != 0)
                {
                    // For these styles the fill is transparent at the top and the default colour
                    // shows only through BackColor2.
                    appearance.BackColor = Color.Transparent;
                    requestedProps = requestedProps ^ AppearancePropFlags.BackColor;
                }

                if((requestedProps & AppearancePropFlags.BackColor2) != 0)
                {
                    appearance.BackColor2 = this.DefaultBackColor;
                    requestedProps = requestedProps ^ AppearancePropFlags.BackColor2;
                }
            }

            if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0)
            {

                // Any style that has not claimed the flag gets a vertical gradient, or none in
                // high contrast.
                if (Utilities.IsHighContrast)
                    appearance.BackGradientStyle = GradientStyle.None;
                else
                    appearance.BackGradientStyle = GradientStyle.Vertical;

                requestedProps = requestedProps ^ AppearancePropFlags.BackGradientStyle;
            }

            // use a better alpha level for hidden items.
            //
            if ((requestedProps & AppearancePropFlags.AlphaLevel) != 0)
            {
                // Visible false with VisibleResolved true happens only during design-time
                // customizing, so a hidden group shown there is drawn at alpha 125 to set it
                // apart.
                if (visible == false && this.VisibleResolved)
                {
                    appearance.AlphaLevel = 125;
                    requestedProps = requestedProps ^ AppearancePropFlags.AlphaLevel;
                }
            }

            // Clears a fixed set of flag bits whether or not they were resolved, so callers no
            // longer see those properties as pending.
            requestedProps = requestedProps & ~(AppearancePropFlags)0x3E00008L;

        }
        #endregion //ResolveCaptionAppearance

        #region VerifyCanBeModified

        internal void VerifyCanBeModified()
        {
            // Called by the Caption and Visible setters before any state changes, so a rejected
            // change has no effect.
            if ( !this.CanBeModified )
                throw new NotSupportedException(SR.GetString("LE_V2_Exception_113"));
        }

        #endregion //VerifyCanBeModified

        #endregion //Internal Methods	

        #region Private Methods

        #region CreateAppearanceHolder

        private void CreateAppearanceHolder(ref AppearanceHolder appearanceHolder)
        {
            // Does nothing if a holder already exists, so calling it again never replaces or
            // double-subscribes one.
            if(appearanceHolder == null)
            {
                appearanceHolder = new AppearanceHolder();
                appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
            }
        }

        #endregion // CreateAppearanceHolder

        #region DisposeAppearanceHolder

        private void DisposeAppearanceHolder(ref AppearanceHolder appearanceHolder)
        {
            if(appearanceHolder != null)
            {
                // The handler is removed before Reset, so the reset's own change notification does
                // not come back through this group.
                appearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                appearanceHolder.Reset();
                appearanceHolder = null;
            }
        }

        #endregion // DisposeAppearanceHolder

        #region HookUnderlyingContextualTabGroup
        
        /// <summary>
        /// Swaps this group's settings for the underlying group's objects without subscribing to
        /// them. Their changes are therefore not raised again as this group's GroupSettings or
        /// TabSettings changes.
        /// </summary>
        private void HookUnderlyingContextualTabGroup()
        {
            // No need to call this if there is no underlying tab group
            //
            if (this.underlyingContextualTabGroup == null)
                return;

            this.InternalSetSettings<RibbonGroupSettings>(this.underlyingContextualTabGroup.GroupSettings, ref this.groupSettings);
            this.InternalSetSettings<RibbonTabSettings>(this.underlyingContextualTabGroup.TabSettings, ref this.tabSettings);

            // Only Visible, Caption and CaptionAppearance are mirrored, through
            // OnUnderlyingContextualTabGroupPropChanged.
            this.underlyingContextualTabGroup.SubObjectPropChanged += this.UnderlyingContextualTabGroupPropChangedHandler;
        }
        #endregion //HookUnderlyingContextualTabGroup
        #region InternalSetSettings<T>
        /// <summary>
        /// Removes this group's handler from the old object and stores the new one without
        /// subscribing to it; passing null leaves the field empty.
        /// </summary>
        private void InternalSetSettings<T>(T newSettings,ref T settingsMember) where T : SubObjectBase
        {
            if (settingsMember != null)
                settingsMember.SubObjectPropChanged -=
                    this.SubObjectPropChangeHandler;

            settingsMember = newSettings;
        }
        #endregion //InternalSetSettings<T>
        #region OnUnderlyingContextualTabGroupPropChanged
        /// <summary>
        /// Notifications that arrive before the manager has finished initializing are dropped, so
        /// nothing is copied while the manager is still being set up.
        /// </summary>
        private void OnUnderlyingContextualTabGroupPropChanged(PropChangeInfo propChangeInfo)
        {
            // ignore too early notifications...
            if (null == this.ToolbarsManager || false == this.ToolbarsManager.Initialized)
                return;

            ContextualTabGroup sourceContextualTabGroup = propChangeInfo.Source as ContextualTabGroup;

            if (sourceContextualTabGroup == null)
                return;

            // Changes whose id is not a PropertyIds value are ignored.
            if (!(propChangeInfo.PropId is PropertyIds))
                return;

            PropertyIds id = (PropertyIds)propChangeInfo.PropId;

            switch (id)
            {
                case PropertyIds.Visible:

                        // Mirrored through the public setters, which run the modification check
                        // and raise this group's own notifications.
                        this.Visible = sourceContextualTabGroup.Visible;
                    break;

                case PropertyIds.Caption:
                    this.Caption = sourceContextualTabGroup.Caption;
                    break;

                case PropertyIds.CaptionAppearance:
                    this.CaptionAppearance = sourceContextualTabGroup.CaptionAppearance;
                    break;

            }
        }
        #endregion //OnUnderlyingContextualTabGroupPropChanged

        #region ProcessGroupSettingsChange
        /// <summary>
        /// Receives the inner change that triggered the settings notification. A null trigger or a
        /// non-PropertyIds id is ignored, and only CanCollapse causes layouts (including items) to
        /// be rebuilt.
        /// </summary>
        private void ProcessGroupSettingsChange(PropChangeInfo propChange)
        {
            if (propChange == null || !(propChange.PropId is PropertyIds))
                return;

            PropertyIds id = (PropertyIds)propChange.PropId;

            switch (id)
            {
                case PropertyIds.CanCollapse:
                    this.InvalidateGroupLayouts(true);
                    break;
            }
        }
        #endregion //ProcessGroupSettingsChange

        #region UnhookUnderlyingContextualTabGroup

        /// <summary>
        /// Both settings fields end up null, so the next read of GroupSettings or TabSettings
        /// creates fresh objects owned by this group.
        /// </summary>
        private void UnhookUnderlyingContextualTabGroup()
        {
            // No need to call this if there is no underlying tab group
            //
            if (this.underlyingContextualTabGroup == null)
                return;

            this.InternalSetSettings<RibbonGroupSettings>(null, ref this.groupSettings);
            this.InternalSetSettings<RibbonTabSettings>(null, ref this.tabSettings);

            // Uses the cached delegate, which matches the one added in
            // HookUnderlyingContextualTabGroup.
            this.underlyingContextualTabGroup.SubObjectPropChanged -= this.UnderlyingContextualTabGroupPropChangedHandler;
            this.underlyingContextualTabGroup = null;
        }
        #endregion //UnhookUnderlyingContextualTabGroup

        #region SetAppearanceHolder

        /// <summary>
        /// Assigns when there is no holder, when the holder is empty, or when the value differs
        /// from the current appearance; it creates the holder first if needed.
        /// </summary>
        private void SetAppearanceHolder(ref AppearanceHolder appearanceHolder, AppearanceBase value)
        {
            if (appearanceHolder == null || !appearanceHolder.HasAppearance || value != appearanceHolder.Appearance)
            {
                if (appearanceHolder == null)
                    this.CreateAppearanceHolder(ref appearanceHolder);

                appearanceHolder.Appearance = value;
            }
        }

        #endregion // SetAppearanceHolder

        #endregion //Private Methods

        #region Serialization

        /// <summary>
        /// Called when the object is serialized so that derived classes can add their own data.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context for serialization.</param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Called after the object has been deserialized.
        /// </summary>
        /// <param name="sender">The object that initiated the callback.</param>
        protected virtual void OnDeserialization(object sender)
        {
        }

        /// <summary>
        /// The serialization constructor creates sub-objects without subscriptions, so they are
        /// hooked here, after the whole graph is rebuilt. The virtual hook for derived classes runs
        /// last.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if (this.groupSettings != null)
                this.groupSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if (this.tabs != null)
                this.tabs.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if (this.tabSettings != null)
                this.tabSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            if (this.captionAppearanceHolder != null)
                this.captionAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            this.OnDeserialization(sender);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only non-default values are written, under the same names the serialization
            // constructor switches on. Renaming either side breaks round-tripping.
            if (this.caption != null)
                Utils.SerializeProperty(info, "Caption", this.caption);

            // The holder is written whenever it exists, even when it holds no appearance.
            if (this.captionAppearanceHolder != null)
                Utils.SerializeProperty(info, "CaptionAppearance", this.captionAppearanceHolder);

            // Settings borrowed from an underlying MDI group fail the Owner check and are not
            // written.
            if (this.ShouldSerializeGroupSettings())
                Utils.SerializeProperty(info, "GroupSettings", this.groupSettings);

            if (this.ShouldSerializeTabSettings())
                Utils.SerializeProperty(info, "TabSettings", this.tabSettings);

            if (!this.visible)
                Utils.SerializeProperty(info, "Visible", this.visible);

            if (this.ShouldSerializeKey())
                Utils.SerializeProperty(info, "Key", this.Key);

            this.SerializeTag(info);

            if (this.isMdiMergeContextualTabGroup)
                Utils.SerializeProperty(info, "IsMdiMergeContextualTabGroup", this.isMdiMergeContextualTabGroup);

            // Derived classes add their data after the base entries.
            this.GetObjectData(info, context);
        }

        #endregion //Serialization

        #region Base Class Overrides

        /// <summary>
        /// Called when the object is added to a collection.
        /// </summary>
        /// <param name="primaryCollection">The collection the object was added to.</param>
        protected override void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
        {
            // Adding the group to any other collection type skips both the base handling and
            // Initialize.
            if (primaryCollection is ContextualTabGroupCollection)
            {
                base.OnAddedToCollection(primaryCollection);
                this.Initialize();
            }
        }

        /// <summary>
        /// Releases the sub objects owned by the tab group.
        /// </summary>
        protected override void OnDispose()
        {
            // Each sub-object is unsubscribed before it is disposed, so its disposal notifications
            // do not come back through this group, and each field is cleared afterwards.
            this.DisposeAppearanceHolder(ref this.captionAppearanceHolder);

            if (this.tabSettings != null)
            {
                this.tabSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.tabSettings.Dispose();
                this.tabSettings = null;
            }

            if (this.groupSettings != null)
            {
                this.groupSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.groupSettings.Dispose();
                this.groupSettings = null;
            }

            if (this.tabs != null)
            {
                this.tabs.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.tabs.Dispose();
                this.tabs = null;
            }

            base.OnDispose();
        }

        /// <summary>
        /// Called when the object is removed from a collection.
        /// </summary>
        /// <param name="primaryCollection">The collection the object was removed from.</param>
        protected override void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnRemovedFromCollection(primaryCollection);
        }

        /// <summary>
        /// Called when a property of a sub object has changed.
        /// </summary>
        /// <param name="propChange">Information about the change.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            PropertyIds id;

            // Tab collection changes carrying a Trigger come from inside a tab and are dropped;
            // only direct changes to the collection are raised again as Tabs.
            if (propChange.Source == this.tabs)
            {
                if (propChange.Trigger != null)
                    return;

                id = PropertyIds.Tabs;
            }
            else if (propChange.Source == this.tabSettings)
            {
                id = PropertyIds.TabSettings;
            }
            else if (propChange.Source == this.groupSettings)
            {
                // Group settings changes are inspected by their trigger first, which can
                // invalidate layouts, and are then forwarded as GroupSettings.
                this.ProcessGroupSettingsChange(propChange.Trigger);
                id = PropertyIds.GroupSettings;
            }
            else if (this.captionAppearanceHolder != null && propChange.Source == this.captionAppearanceHolder.RootAppearance)
            {
                id = PropertyIds.CaptionAppearance;
            }
            else
            {
                // A source that matches none of the owned sub-objects is still forwarded, under id
                // -1.
                id = (PropertyIds)(-1);
            }

            this.NotifyPropChange(id, propChange);
        }

        /// <summary>
        /// Returns a string representation of the tab group.
        /// </summary>
        public override string ToString()
        {
            // Builds the text from the key and caption. For example, an inherited group with key
            // "g1" and caption "Tools" gives "*[ g1 ] - Tools".
            string format = "{0}[ {1} ] - {2}";
            string inheritedMarker = this.Inherited ? "*" : string.Empty;

            return string.Format(format, inheritedMarker, this.Key, this.Caption);
        }

        #endregion //Base Class Overrides

        #endregion // Methods

        #region Accessibility

        #region Public Properties

        #region ContextualTabGroupAccessibilityObject

        /// <summary>
        /// Gets the accessibility object for the ContextualTabGroup.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccessibleObject ContextualTabGroupAccessibilityObject
        {
            get 
            {
                if (this.contextualTabGroupAccessibilityObject == null)
                    this.contextualTabGroupAccessibilityObject = new ContextualTabGroupAccessibleObject(this);

                // Returns the wrapped AccessibleObject, not the wrapper itself.
                return this.contextualTabGroupAccessibilityObject.AccessibleObject;
            }
        }
        #endregion // ContextualTabGroupAccessibilityObject

        #endregion // Public Properties

        #region Internal Properties

        #region AutomationProviderStub

        internal ContextualTabGroupUiaProviderStub AutomationProviderStub
        {
            get
            {
                if (this.uiaProviderStub == null)
                    this.uiaProviderStub = new ContextualTabGroupUiaProviderStub(this);

                return this.uiaProviderStub;
            }
        }
        #endregion // AutomationProviderStub

        #endregion // Internal Properties

        #region Interface Implementations

        #region IProvideUIAutomation Members

        IRawElementProviderFragment IProvideUIAutomation.UIAutomationProvider
        {
            // The provider comes from the stub, which is created on first request.
            get { return this.AutomationProviderStub.Provider; }
        }
        #endregion // IProvideUIAutomation Members

        #endregion // Interface Implementations

        #endregion // Accessibility

        #region ContextualTabGroupConverter
        /// <summary>
        /// Class which provides serialization support.
        /// </summary>
        public class ContextualTabGroupConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Returns whether this converter can convert an object to the given destination type using
            /// the context.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
            /// <param name="destinationType">Specifies the destination type.</param>
            /// <returns>True if this converter can convert an object to the given destination type using
            /// the context.</returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // Advertising InstanceDescriptor lets designer code generation ask ConvertTo for a
                // constructor call.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    {
                        return true;
                    }
                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts the given value object to the specified destination type using the specified context and culture information.
            /// </summary>
            /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
            /// <param name="culture">The culture into which value is converted.</param>
            /// <param name="value">The object to convert.</param>
            /// <param name="destinationType">The type to convert the object to.</param>
            /// <returns>The converted object.</returns>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
            {
                System.Reflection.ConstructorInfo ctor;
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                {
                    // Chooses the single-string constructor and passes the Key, so generated code
                    // creates the group with caption equal to key. The false flag marks the
                    // description incomplete, so the designer writes the remaining properties
                    // separately.
                    ctor = value.GetType().GetConstructor(new Type[] { typeof(string) });

                    ContextualTabGroup contextualTabGroup = (ContextualTabGroup)value;

                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor,
                                                                                             new object[] { contextualTabGroup.Key},
                                                                                             false);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

        }
        #endregion //ContextualTabGroupConverter

        #region ContextualTabGroupAccessibleObject

        /// <summary>
        /// Accessibility object for the ContextualTabGroup
        /// </summary>
        public class ContextualTabGroupAccessibleObject : AccessibleObjectWrapper
        {
            #region Member Variables

            private ContextualTabGroup contextualTabGroup;

            #endregion // Member Variables

            #region Constructor

            /// <summary>
            /// Creates a new instance of ContextualTabGroupAccessibleObject
            /// </summary>
            /// <param name="contextualTabGroup">The ContextualTabGroup this is the accessibility object for</param>
            public ContextualTabGroupAccessibleObject(ContextualTabGroup contextualTabGroup)
            {
                // The wrapper only stores the group; everything else is read from the group on
                // demand.
                this.contextualTabGroup = contextualTabGroup;
            }

            #endregion Constructor

            #region Base class overrides

            #region Bounds

            /// <summary>
            /// Returns the AccessibleObject's current bounding rectangle in screen coordinates.
            /// </summary>
            public override Rectangle Bounds
            {
                get
                {
                    // The element rectangle is in container client coordinates. With no element,
                    // an empty rectangle is converted, giving a zero-size rectangle at the
                    // container's screen origin.
                    Rectangle r = Rectangle.Empty;
                    ContextualTabGroupCaptionUIElement elem = this.ContextualTabGroupCaptionUIElement;

                    if (null != elem)
                        r = elem.Rect;

                    Control container = this.Ribbon.RibbonContainer;
                    // No container means there are no screen coordinates to report.
                    if (null == container)
                        return Rectangle.Empty;

                    r = container.RectangleToScreen(r);

                    return r;
                }
            }
            #endregion //Bounds

            #region GetMarshallingControl
            /// <summary>
            /// Returns the <see cref="Control"/> on which to invoke calls to be thread safe.
            /// </summary>
            /// <remarks>
            /// <p class="body">
            /// Returns <see langword="null"/> to indicate that calls to the accessibility object do not need to be made via a <see cref="Control"/>.
            /// </p>
            /// </remarks>
            /// <returns>The marshalling control.</returns>
            protected override Control GetMarshallingControl()
            {
                // Accessibility calls are marshalled through the manager's dock container; a null
                // result means no marshalling control.
                UltraToolbarsManager manager = this.Ribbon.ToolbarsManager;

                if (manager == null)
                    return null;

                return manager.DockWithinContainer;
            }
            #endregion //GetMarshallingControl

            #region Name

            /// <summary>
            /// Gets or sets the name of the AccessibleObject. This is typically used by accessibility client applications.
            /// </summary>
            public override string Name
            {
                get
                {
                    // An explicitly set name wins; otherwise the caption is reported, which may
                    // itself be null.
                    string n = base.Name;

                    if (null == n || n.Length <= 0)
                        return this.contextualTabGroup.Caption;

                    return n;
                }

                set
                {
                    base.Name = value;
                }
            }
            #endregion //Name

            #region Navigate

            /// <summary>
            /// Navigates to another Accessible object.
            /// </summary>
            /// <param name="navdir">One of the AccessibleNavigation values specifying where to navigate.</param>
            /// <returns>The AccessibleObject for the object that has been navigated to. Returns null if there is no object in the requested direction.</returns>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                ContextualTabGroupCollection collection = this.contextualTabGroup.ParentCollection;

                // Position of the last group in the parent collection, used to decide when Left or
                // Right leave the collection.
                int lastIndex = collection.Count - 1;

                switch (navdir)
                {
                    // Vertical moves leave the group row and are handled by the parent caption
                    // area.
                    case AccessibleNavigation.Up:
                    case AccessibleNavigation.Down:
                        return this.Parent.Navigate(navdir);

                    case AccessibleNavigation.Left:
                        // Left and Right become Previous and Next inside the collection and go to
                        // the parent at either end. For example, with three groups, Right from the
                        // group at 2 goes to the parent, and Right from 1 returns the group at 2.
                        if (this.contextualTabGroup.index > 0)
                            navdir = AccessibleNavigation.Previous;
                        else
                            return this.Parent.Navigate(navdir);

                        break;

                    case AccessibleNavigation.Right:
                        if (this.contextualTabGroup.index < lastIndex)
                            navdir = AccessibleNavigation.Next;
                        else
                            return this.Parent.Navigate(navdir);

                        break;

                    case AccessibleNavigation.Previous:
                    case AccessibleNavigation.Next:
                        break;

                    // Caption groups expose no accessible children.
                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                        return null;
                }

                int index = this.contextualTabGroup.Index;

                switch (navdir)
                {
                    case AccessibleNavigation.Next:
                        index++;
                        break;

                    case AccessibleNavigation.Previous:
                        index--;
                        break;
                }

                // Out-of-range targets return null rather than wrapping around.
                if (index < 0 || index > lastIndex)
                    return null;

                return collection[index].ContextualTabGroupAccessibilityObject;
            }
            #endregion //Navigate

            #region Parent

            /// <summary>
            /// Gets the parent of an accessible object.
            /// </summary>
            public override AccessibleObject Parent
            {
                // The parent is the ribbon caption area's accessible object, which also receives
                // the vertical and edge navigation above.
                get { return this.Ribbon.RibbonCaptionAreaAccessibilityObject; }
            }
            #endregion //Parent

            #region Role

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                // The caption is presented to accessibility clients as a push button.
                get { return AccessibleRole.PushButton; }
            }
            #endregion //Role

            #region State

            /// <summary>
            /// Gets the state of this accessible object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    // Reported invisible when the caption element is not laid out or when the
                    // group is not resolved visible; otherwise no state flags are set.
                    AccessibleStates state = AccessibleStates.None;

                    if (null == this.ContextualTabGroupCaptionUIElement)
                        state |= AccessibleStates.Invisible;

                    if (false == this.contextualTabGroup.VisibleResolved)
                        state |= AccessibleStates.Invisible;

                    return state;
                }
            }
            #endregion //State

            #endregion //Base Class Overrides

            #region Private Methods

            #region ContextualTabGroupCaptionUIElement

            private ContextualTabGroupCaptionUIElement ContextualTabGroupCaptionUIElement
            {
                get
                {
                    // Looked up on each call instead of cached, so it follows the current layout.
                    return this.Ribbon.GetRibbonElement(typeof(ContextualTabGroupCaptionUIElement),
                        this.contextualTabGroup) as ContextualTabGroupCaptionUIElement;
                }
            }
            #endregion //ContextualTabGroupCaptionUIElement

            #region Ribbon

            private Ribbon Ribbon
            {
                get { return this.contextualTabGroup.Ribbon; }
            }
            #endregion //Ribbon

            #endregion //Private Methods

            #region Public Properties

            #region ContextualTabGroup

            /// <summary>
            /// Gets the ContextualTabGroup this is the accessibility object for.
            /// </summary>
            public ContextualTabGroup ContextualTabGroup
            {
                get { return this.contextualTabGroup; }
            }
            #endregion //ContextualTabGroup

            #endregion //Public Properties
        }
        #endregion // ContextualTabGroupAccessibleObject

        #region UI Automation

        #region ContextualTabGroupUiaProviderStub

        /// <summary>
        /// UI Automation provider stub for a ContextualTabGroup.
        /// </summary>
        internal class ContextualTabGroupUiaProviderStub : FragmentUIAProviderStub
        {
            #region Private members

            /// <summary>
            /// Filled from outside through AddTabStub; the order of addition sets the automation
            /// child order.
            /// </summary>
            private List<FragmentUIAProviderStub> tabStubList;

            #endregion //private members

            #region Constructor

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="tabGroup"></param>
            internal ContextualTabGroupUiaProviderStub(ContextualTabGroup tabGroup)
                : base(tabGroup)
            { }
            #endregion //Constructor

            #region AutomationId
            /// <summary>
            /// Creates the AutomationId
            /// </summary>
            /// <returns>Automation id</returns>
            protected override string CreateAutomationId()
            {
                // The id is derived from the group's Key, so keys keep automation ids distinct.
                return String.Format("Tab Group : {0}", this.ContextualTabGroup.Key);
            }
            #endregion //AutomationId

            #region GetBoundingRectangle
            /// <summary>
            /// This method should return a Rectangle value that specifies the size
            /// and position of the UI Automation element in screen coordinates.
            /// </summary>
            /// <returns>Bounding rectangle.</returns>
            public override Rectangle GetBoundingRectangle()
            {
                // The group's rectangle is the union of its tabs' rectangles; with no tab stubs it
                // stays empty. For example, (0,0,50,20) and (50,0,40,20) give (0,0,90,20).
                Rectangle rect = Rectangle.Empty;
                foreach (RibbonTab.RibbonTabUiaProviderStub tabStub in this.TabStubList)
                {
                    if (rect.IsEmpty)
                        rect = tabStub.GetBoundingRectangle();
                    else
                        rect = Rectangle.Union(rect, tabStub.GetBoundingRectangle());
                }

                return rect;
            }
            #endregion //GetBoundingRectangle

            #region GetControlType
            /// <summary>
            /// Gets the AutomationControlType for this element.
            /// </summary>
            /// <returns>Group</returns>
            public override ControlType GetControlType()
            {
                return ControlType.Group;
            }
            #endregion //GetControlType

            #region GetDefaultName
            /// <summary>
            /// Returns the ContextualTabGroup's caption.
            /// </summary>
            /// <returns></returns>
            protected internal override string GetDefaultName()
            {
                return this.ContextualTabGroup.Caption;
            }
            #endregion GetDefaultName

            #region GetFragmentRoot
            /// <summary>
            /// Gets the root node.
            /// </summary>
            /// <returns></returns>
            public override IRawElementProviderFragmentRoot GetFragmentRoot()
            {
                // Without a parent the element has no fragment root.
                IRawElementProviderFragment topLevelProvider = this.GetParent();
                if (topLevelProvider == null)
                    return null;

                return topLevelProvider.FragmentRoot;
            }
            #endregion //GetFragmentRoot

            #region GetIsEnabled
            /// <summary>
            /// Returns a value that indicates whether the UI automation
            /// element is enabled.
            /// </summary>
            /// <returns>Whether the UI Automation element is enabled.</returns>
            protected override bool GetIsEnabled()
            {
                // Enabled state is copied from the parent provider; without a parent the element
                // is reported as disabled.
                IRawElementProviderFragment top = this.GetParent();
                if (top == null)
                    return false;

                return (bool)top.GetPropertyValue(AutomationElementIdentifiers.IsEnabledProperty.Id);
            }
            #endregion //GetIsEnabled

            #region GetIsKeyboardFocusable
            /// <summary>
            /// Gets a value indicating whether the UI automation element can be brought to the foreground and is enabled.
            /// </summary>
            /// <returns>True if the  element can be accessed by the keyboard; otherwise false.</returns>
            protected override bool GetIsKeyboardFocusable()
            {
                // The group itself never takes keyboard focus; only its tabs can.
                return false;
            }
            #endregion // GetIsKeyboardFocusable

            #region GetMarshallingControl
            /// <summary>
            /// Overrides the base GetMarshallingControl method in order to provide the control object
            /// which the virtual methods of this class can be marshaled if necessary.
            /// </summary>
            /// <returns>The control object</returns>
            protected override Control GetMarshallingControl()
            {
                // Marshals through the same control as the parent provider.
                return Infragistics.Win.UIAutomation.Utilities.GetMarshallingControl(this.GetParent());
            }
            #endregion //GetMarshallingControl

            #region GetParent
            /// <summary>
            /// This method should return the Parent UI Automation element in the tree.
            /// </summary>
            /// <returns>The parent of the current element.</returns>
            public override IRawElementProviderFragment GetParent()
            {
                // The parent is the ribbon's tab collection provider, which places the group among
                // the tabs in the automation tree.
                IProvideUIAutomation tabs = this.ContextualTabGroup.Ribbon.Tabs;

                return tabs != null
                    ? tabs.UIAutomationProvider
                    : null;
            }
            #endregion //GetParent

            #region GetFirstchild
            /// <summary>
            /// This method should return the first child UI Automation element.
            /// </summary>
            /// <returns></returns>
            public override IRawElementProviderFragment GetFirstChild()
            {
                // Reading TabStubList first creates the list, so the field below is never null.
                if (this.TabStubList.Count == 0)
                    return null;

                return this.tabStubList[0].Provider;
            }
            #endregion // GetFirstChild

            #region GetLastChild
            /// <summary>
            /// This method should return the last child UI Automation element.
            /// </summary>
            /// <returns></returns>
            public override IRawElementProviderFragment GetLastChild()
            {
                int count = this.TabStubList.Count;

                if (count == 0)
                    return null;

                return this.tabStubList[count - 1].Provider;
            }
            #endregion //GetLastChild

            #region NavigateChildren
            /// <summary>
            /// Navigates to the children of the specified child
            /// </summary>
            /// <param name="childStub">The child</param>
            /// <param name="forward">True to navigate forward, false to navigate backward</param>
            /// <returns>The stub provider that was navigated to, or null if it was not navigated on</returns>
            public override IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
            {
                // Sibling moves stay within this group's tab stubs; moving past either end, or
                // starting from a stub not in the list, falls back to the base navigation.
                int startIndex = this.TabStubList.IndexOf(childStub);

                if (startIndex != -1)
                {
                    startIndex += forward ? 1 : -1;

                    if (startIndex >= 0 && startIndex < this.tabStubList.Count)
                        return this.tabStubList[startIndex].Provider;
                }

                return base.NavigateChildren(childStub, forward);
            }
            #endregion // NavigateChildren

            #region ContextualTabGroup

            internal ContextualTabGroup ContextualTabGroup
            {
                get
                {
                    // The context object handed to the base constructor is this group.
                    return this.Context as ContextualTabGroup;
                }
            }
            #endregion //ContextualTabGroup

            #region TabStubList

            internal List<FragmentUIAProviderStub> TabStubList
            {
                get
                {
                    // Created on first use so groups without tab stubs allocate no list.
                    if (this.tabStubList == null)
                        this.tabStubList = new List<FragmentUIAProviderStub>();

                    return this.tabStubList;
                }
            }
            #endregion //TabStubList
            #region AddTabStub
            /// <summary>
            /// Adds a TabStub to TabStubList
            /// </summary>
            /// <param name="tabStub"></param>
            internal void AddTabStub(RibbonTab.RibbonTabUiaProviderStub tabStub)
            {
                this.TabStubList.Add(tabStub);
            }
            #endregion //AddTabStub
            #region ClearStubs
            /// <summary>
            /// Clears the TabStubList
            /// </summary>
            internal void ClearStubs()
            {
                // The list is emptied but kept, so later AddTabStub calls reuse it.
                if (this.tabStubList != null)
                    this.tabStubList.Clear();
            }
            #endregion //ClearStubs
        }
        #endregion // ContextualTabGroupUiaProviderStub

        #endregion // UI Automation
    }
}
