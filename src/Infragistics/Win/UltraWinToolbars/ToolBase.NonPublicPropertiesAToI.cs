#region Using directives
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;
using Infragistics.Shared; 
using Infragistics.Win;
using System.Windows.Automation;
using Infragistics.Win.Notifications;
using Infragistics.Win.AppStyling;
#endregion Using directives
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The base class for all tools.
	/// </summary>
	public abstract partial class ToolBase : KeyedSubObjectBase, IComparable, IKeyTipProvider, IProcessMnemonic, INotificationBadgeProvider, INotificationBadgeSettingsOwner
	{
		#region RibbonCustomizedPreferredSize

		/// <summary>
		/// Indicates if the <see cref="RibbonCustomizedPreferredSize" /> should be serialized.
		/// </summary>
		/// <returns>True if the value is not the default.</returns>
		internal bool ShouldSerializeRibbonCustomizedPreferredSize()
		{
			return this.RibbonCustomizedPreferredSize != 0;
		}
		#endregion RibbonCustomizedPreferredSize

		#region RibbonCustomizedSmallImage
		/// <summary>
		/// Returns or sets the ribbon customized image that is being used by this tool in the groups as small image when the image and the text are being displayed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Object RibbonCustomizedSmallImage
		{
			get { return this.ribbonCustomizedSmallImage; }

			set
			{
				if (value != this.ribbonCustomizedSmallImage)
				{
					this.ribbonCustomizedSmallImage = value;
					this.SharedProps.BumpMetricsVersion();

				}
			}
		}


		/// <summary>
		/// Indicates if the <see cref="RibbonCustomizedSmallImage" /> should be serialized.
		/// </summary>
		/// <returns>True if an image is set.</returns>
		internal bool ShouldSerializeRibbonCustomizedSmallImage()
		{
			return this.RibbonCustomizedSmallImage != null;
		}
		#endregion RibbonCustomizedSmallImage

		#region RibbonCustomizedVisibility
		/// <summary>
		/// Specifies the visibility of the item as determined by the user if it is visible by default.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property controls whether or not the item by default is visible or hidden that is determined end user.</p>
		/// <p class="body"><b>Note: </b> User must be allowed to customize.</p>
		/// </remarks>
		/// <seealso cref="VisibleResolved"/>
		/// <seealso cref="DefaultableBoolean"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DefaultableBoolean RibbonCustomizedVisibility
		{
			get
			{
				return this.ribbonCustomizedVisibility;
			}

			set 
			{
				if (Enum.IsDefined(typeof(DefaultableBoolean), value) == false)
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				if ( value != this.ribbonCustomizedVisibility )
				{
					this.ribbonCustomizedVisibility = value;

					this.DirtyMetrics();
				}
			}
		}


		/// <summary>
		/// Indicates if the <see cref="RibbonCustomizedVisibility" /> should be serialized.
		/// </summary>
		/// <returns>True if the value is not the default.</returns>
		internal bool ShouldSerializeRibbonCustomizedVisibility()
		{
			return this.RibbonCustomizedVisibility != DefaultableBoolean.Default;
		}
		#endregion RibbonCustomizedVisibility
	
		#region SharedProps and related members

		/// <summary>
		/// Gets the <see cref="SharedProps"/> object whose public properties valeus are shared by all instances of this tool.
		/// </summary>
		/// <remarks>
		/// <p class="body">The tools within a ToolbarsManager that were cloned from one another share a shared properties set whose property values are shared by all the clones. If the ToolbarsManager contains multiple root tools (PopupMenuTools, ButtonTools, etc) each tool gets its own set of shared properties. The shared property values of the cloned tool can be overridden by setting the corresponding property on the cloned tool.</p>
		/// </remarks>
		/// <seealso cref="SharedProps"/>
		/// <seealso cref="ResetSharedProps"/>
        [LocalizedDescription("LD_ToolBase_P_SharedProps")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SharedProps SharedProps
		{
			get
			{
				// SharedProps is created lazily on first read and hooked up for change
				// notification; use HasSharedProps to test without creating it.
				if (null == this.sharedProps)
				{
					this.sharedProps = new SharedProps();
					this.sharedProps.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					this.OnCreateSharedProps();
				}

				return sharedProps;
			}
		}

		/// <summary>
		/// Checks if we need to serialize the SharedProps object.
		/// </summary>
		/// <returns>A Boolean variable specifying whether the SharedProps should be serialized.</returns>
		///<seealso cref="SharedProps"/>
		///<seealso cref="ShouldSerializeSharedProps()"/>
		///<seealso cref="ResetSharedProps()"/>
		protected bool ShouldSerializeSharedProps()
		{
			//we'll only serialize theshared props on the root tool if there are any values set
			return this.IsRootTool && this.sharedProps != null && this.sharedProps.ShouldSerialize();
		}


		/// <summary>
		/// resets the shared props
		/// </summary>
		///<seealso cref="SharedProps"/>
		///<seealso cref="ShouldSerializeSharedProps()"/>
		///<seealso cref="ResetSharedProps()"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSharedProps()
		{
			if (null != this.sharedProps)
				this.sharedProps.Reset();
		}

		internal bool HasSharedProps
		{
			// The SharedProps property would create a new SharedProps object, so check the field.
			get { return null !=  this.sharedProps; }
		}

		#endregion SharedProps and related members

		#region InstanceProps

		/// <summary>
		/// Returns the <see cref="SharedProps"/> instance for serialization, or null while serializing if it doesn't need to be serialized.
		/// </summary>
		/// <seealso cref="SharedProps"/>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SharedProps SharedPropsInternal
		{
			get 
			{
				// While serializing, an instance whose shared props need no saving returns null so
				// nothing is written.
				if ( this.IsSerializing && !this.ShouldSerializeSharedPropsInternal() )
					return null;
				
				return this.SharedProps;
			}
		}


		/// <summary>
		/// Indicates whether the SharedProps instance should be serailized.
		/// </summary>
		/// <returns></returns>
		/// <seealso cref="SharedPropsInternal"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeSharedPropsInternal()
		{
			return this.ShouldSerializeSharedProps();
		}
		#endregion //InstanceProps

		#region ShortcutResolved
		/// <summary>
		/// Returns the resolved shortcut which accounts for a customized shortcut and the <see cref="UnderlyingTool"/>.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Shortcut ShortcutResolved
		{
			get
			{
				// if the shortcut is customized return that instead
				if (this.SharedProps.IsShortcutCustomized)
					return this.SharedProps.CustomizedShortcut;

				ToolBase underlyingTool = this.UnderlyingTool;

				if (underlyingTool == null)
					return Shortcut.None;

				if (underlyingTool != this)
					return underlyingTool.ShortcutResolved;

				return this.SharedProps.Shortcut;
			}
		}
		#endregion ShortcutResolved

		#region SpringResolved
		/// <summary>
		/// Indicates whether the tool is stretched to fill the available space.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SpringResolved
		{
			get
			{
				UltraToolbarBase toolbarBase = this.OwningToolbarInternal;

				if (toolbarBase == null || toolbarBase.OwningTaskPaneToolbar == null)
				{
					if ( false == this.OwnerIsRibbonGroup )
					{
						UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

						// If we are not customizing, don't resolve to false since
						// that was causing tools to fail to stretch
						if (toolbarsManager != null && toolbarsManager.Customizing)
						{
							// We should never display the springs if the customize dialog
							// expands the toolbars to display all tools since that layout
							// is almost never the actual stretch that the user chose.
							if (toolbarsManager.CustomizeDialog == null ||
								toolbarsManager.CustomizeDialog.ExpandToolbarsToDisplayAllTools == true)
								return false;
						}
					}
				}

				// If we are on a compressed toolbar then we shouldn't stretch
				if (!this.CanSetToolWidth)
					return false;

				// Resolution from the underlying tool comes after the customize and width checks,
				// so those still apply to this instance.
				if (this.underlyingTool != null && this.underlyingTool != this)
					return this.underlyingTool.SpringResolved;

				// Header tools cannot spring if they are displayed with labels
				if (this is TaskPaneToolbarMenuTool &&
					toolbarBase != null && 
					toolbarBase.OwningTaskPaneToolbar != null && 
					toolbarBase.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar)
					return false;

				// Check the instance props first only if they have a value set
				if (this.instanceProps != null && this.instanceProps.ShouldSerializeSpring())
				{
					// If the instance prop is false then we need to resolve to false.
					// This is critical for ribbon customizing
					if (this.instanceProps.Spring == DefaultableBoolean.False)
						return false;
					
					return true;
				}

				// Reached only when no instance Spring value is set, so the shared value is the
				// default for every clone.
				return this.SharedProps.Spring;
			}
		}
		#endregion SpringResolved

		#region ToolbarsManager
		/// <summary>
		/// Gets the <see cref="UltraToolbarsManager"/> to which this object is assigned to directly or indirectly.
		/// </summary>
		/// <value>
		/// A read-only <see cref="UltraToolbarsManager"/> instance that provides the <see cref="UltraToolbarsManager"/> for this object.
		/// </value>
		/// <remarks>
		/// <p class="body">
		/// This property enables code within this object to access the <see cref="UltraToolbarsManager"/> to when setting object properties 
		/// and calling methods that access shared functionality and values indirectly through the <b>UltraToolbarsManager</b> itself. 
		/// </p>
		/// <p class="body">
		/// If the property is accessed when the object is not associated with a <see cref="UltraToolbarsManager"/> the property will 
		/// return null.
		/// </p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraToolbarsManager ToolbarsManager
		{
			get 
			{
				// System tools get the manager from their owning toolbar or menu
				if (this is Infragistics.Win.UltraWinToolbars.SystemActionTool ||
					this is Infragistics.Win.UltraWinToolbars.SystemMenuTool ||
					this is Infragistics.Win.UltraWinToolbars.RibbonPinButtonTool)
					if (this.OwnerIsToolbarInternal)
						return this.OwningToolbarInternal.ToolbarsManager;
					else
						return this.OwningMenuInternal.ToolbarsManager;

				if (this.parentCollection != null)
					return this.parentCollection.ToolbarsManager;

				if (this.unCustomizedParentCollection != null)
					return this.unCustomizedParentCollection.ToolbarsManager;

				return null;
			}
		}
		#endregion ToolbarsManager

		#region ToolTipTextFormattedResolved
		/// <summary>
		/// Returns the resolved value for the <see cref="SharedProps.ToolTipTextFormatted"/> property which accounts for the <see cref="UnderlyingTool"/> if one is specified.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string ToolTipTextFormattedResolved
		{
			get
			{
				// get it from the underlying tool, if one is specified
				ToolBase underlyingTool = this.UnderlyingTool;

				if (underlyingTool != null && underlyingTool != this)
					return underlyingTool.SharedProps.ToolTipTextFormatted;

				return this.SharedProps.ToolTipTextFormatted;
			}
		}
		#endregion ToolTipTextFormattedResolved

		#region ToolTipTextResolved
		/// <summary>
		/// Returns the resolved value for the <see cref="SharedProps.ToolTipText"/> property which accounts for the <see cref="UnderlyingTool"/> if one is specified.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string ToolTipTextResolved
		{
			get
			{
				// the instance's own text comes first
				if (this.instanceProps != null && this.instanceProps.ShouldSerializeToolTipText())
					return this.instanceProps.ToolTipText;

				// get it from the underlying tool, if one is specified
				ToolBase underlyingTool = this.UnderlyingTool;

				// The underlying tool's text is used only when it was explicitly set; otherwise
				// the default tooltip text applies even for this tool.
				if (underlyingTool != null && underlyingTool.SharedProps.ShouldSerializeToolTipText())
					return underlyingTool.SharedProps.ToolTipText;

				return this.DefaultToolTipText;
			}
		}
		#endregion ToolTipTextResolved

		#region ToolTipTitleResolved
		/// <summary>
		/// Returns the resolved ToolTipTitle which accounts for the <see cref="UnderlyingTool"/> if one is specified.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string ToolTipTitleResolved
		{
			get
			{
				// get it from the underlying tool, if one is specified
				if (this.instanceProps != null && this.instanceProps.ShouldSerializeToolTipTitle())
					return this.instanceProps.ToolTipTitle;

				ToolBase underlyingTool = this.UnderlyingTool;

				if (underlyingTool != null && underlyingTool != this)
					return underlyingTool.SharedProps.ToolTipTitle;

				return this.SharedProps.ToolTipTitle;
			}
		}
		#endregion ToolTipTitleResolved

		#region UIElement
		/// <summary>
		/// Returns the <see cref="UIElement"/> whose <see cref="UIElement.GetContext(Type)"/> method will return the current tool instance used to hook the element to its owner (toolbar, ribbon group or popup menu)
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UIElement UIElement
		{
			get 
			{
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				if (toolbarsManager == null)
					return null;

				object owner = this.Owner;

				object ownerInternal = this.OwnerInternal;

				// The element type depends on the owner: menu item, vertical or horizontal toolbar
				// element, or ribbon tool; other owners give null.
				if (ownerInternal is PopupMenuTool || owner is ApplicationMenuAreaBase)
				{
					return toolbarsManager.GetUIElement(typeof(PopupMenuItemUIElement), this);
				}
				else if (ownerInternal is UltraToolbarBase)
				{
					// get the right type of toolbar
					if (this.IsOnVerticalToolbar)
						return toolbarsManager.GetUIElement(this.GetVerticalToolbarUIElementType(), this);

					return toolbarsManager.GetUIElement(this.GetToolbarUIElementType(), this);
				}
				else if (owner is RibbonGroup)
					return toolbarsManager.GetUIElement(this.GetRibbonToolUIElementType(), this);
				
				return null;
			}
		}
		#endregion UIElement

		#region UIRoleForEditArea
		/// <summary>
		/// Returns a UIRole object used to provide styling to the editor area of the object.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public virtual UIRole UIRoleForEditArea
		{
			get
			{	
				return null;
			}
		}
		#endregion UIRoleForEditArea

		#region UnderlyingTool

		/// <summary>
		/// Returns the tool whose property values are used when this tool's property values are not explicitly set. The property value of the <see cref="SharedProps">SharedProps</see> instance associated with the tool is used if a tool does not specify an <see cref="Infragistics.Win.UltraWinToolbars.ToolBase.UnderlyingTool">UnderlyingTool</see>. 
		/// </summary>
		/// <seealso cref="ToolBase.UnderlyingToolRaw"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual ToolBase UnderlyingTool
		{
			get 
			{
				// Don't return the shared props root tool if we are a 
				// mdi child menu tool since it can change
				if (this is PopupMenuTool)
				{
					// Popup menu tools that are not MDI child menus are always their own
					// underlying tool, even if the field is set.
					PopupMenuTool poutMenuTool = (PopupMenuTool)this;

					if (!poutMenuTool.IsMdiChildMenu)
						return this;

					// An MDI child menu clone without its own underlying tool follows the root
					// tool, whose underlying tool can change.
					if (this.underlyingTool == null &&
						!this.IsRootTool && 
						this.sharedProps != null &&
						this.sharedProps.RootTool != null &&
						this.sharedProps.RootTool != this)
						return this.sharedProps.RootTool.UnderlyingTool;
				}

				if (this.underlyingTool != null)
					return this.underlyingTool;

				// A merge tool resolves to the child tool stored in its Tag by the merge, or null
				// if none is attached.
				if ( this.IsMdiMergeTool )
				{
					// look up the child tool hooked to this tool by the mdi merge
					ToolsCollectionBase.MergeToolData data = this.Tag as ToolsCollectionBase.MergeToolData;

					if (data != null)
						return data.ChildTool;

					return null;
				}

                // Ordinary tools with no underlying tool resolve to themselves, so callers compare
                // with this to detect delegation.
                return this;
			}
		}
		#endregion //UnderlyingTool

		#region VisibleResolved
		/// <summary>
		/// Indicates if the tool is visible.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property determines the visibility of the tool within the context of its owner. A tool can be contained in the toolbar, menu, button group element in ribbon group, or be a part of ToolbarManager.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool VisibleResolved
		{
			get { return this.IsVisible(true); }
		}
		#endregion VisibleResolved

		#region VisibleWhenFloating

		internal bool VisibleWhenFloating
		{
			get 
			{ 
				return IsVisible(false);
			}
		}
		#endregion //VisibleWhenFloating

		#region WidthResolved
		/// <summary>
		/// Indicates the width of the tool.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property determines the width of the tool within the context of its owner. A tool can be contained in the toolbar, menu, button group element in ribbon group, or be a part of ToolbarManager.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int WidthResolved
		{
			get { return this.CalculateWidthResolved(true); }
		}
		#endregion WidthResolved

		#region Non - PublicProperties

		#region AlignRightOnToolbar
		internal bool AlignRightOnToolbar
		{
			get
			{
				if (this.Owner is ApplicationMenuFooterToolbar)
					return true;

				// The sytem action tool and the toolbar close button tool
				// should always be right aligned on a toolbar
				if (this is SystemActionTool ||
					this is ToolbarCloseButtonTool)
					return true;

				return false;
			}
		}
		#endregion AlignRightOnToolbar 

		#region AlwaysHiddenByMdiMerge
		internal bool AlwaysHiddenByMdiMerge
		{
			get
			{
				MdiMergeState mergeState = this.MdiMergeState;

				// The root tool's merge state overrides this instance's, so all clones report the
				// same replaced state.
				if ( null != this.sharedProps &&
					null != this.sharedProps.RootTool )
					mergeState = this.sharedProps.RootTool.MdiMergeState;
				return ( mergeState & MdiMergeState.ReplacedByMdiMerge ) == MdiMergeState.ReplacedByMdiMerge;
				
			}
		}
		#endregion AlwaysHiddenByMdiMerge

		#region AreTransitionsEnabled
		internal bool AreTransitionsEnabled
		{
			get 
			{	
				// determine whether or not transitions are enabled for the tool's area
				ToolbarTransitionAreas areas = this.ToolbarsManagerInControl == null
					? ToolbarTransitionAreas.None
					: this.ToolbarsManagerInControl.TransitionAreasResolved;

				// if all are enabled, return true
				if (ToolbarTransitionAreas.All == areas)
				{
					return true;
				}
				// if none are enabled, return false
				if (ToolbarTransitionAreas.None == areas)
				{
					return false;
				}

				object owner = this.Owner;
				object ownerInternal = this.OwnerInternal;

				// Each owner kind maps to one transition flag; owners that are neither menus,
				// ribbon groups nor toolbars never use transitions.
				if (ownerInternal is PopupMenuTool || owner is ApplicationMenuAreaBase)
				{
					// only use transitions if the feature is enabled for the views
					return (areas & ToolbarTransitionAreas.MenuItems) != 0;
				}
				else if (owner is RibbonGroup)
				{
					// Use the ribbon tools transition flag
					return (areas & ToolbarTransitionAreas.RibbonTools) != 0;
				}
				else if ( !(ownerInternal is UltraToolbarBase))
					return false;

				// Check for the Qat and the tab item toolbars and use the ribbon tools transition flag
				UltraToolbarBase toolbarBase = ownerInternal as UltraToolbarBase;

				if (toolbarBase is QuickAccessToolbar ||
					toolbarBase is RibbonTabItemToolbar)
					return (areas & ToolbarTransitionAreas.RibbonTools) != 0;

				// Use the menu items flag for the footer toolbar
				if ( null != toolbarBase as ApplicationMenuFooterToolbar)
					return (areas & ToolbarTransitionAreas.MenuItems) != 0;

				if (toolbarBase.IsMainMenuBarInternal)
					return (areas & ToolbarTransitionAreas.MainMenuTools) != 0;

				return (areas & ToolbarTransitionAreas.ToolbarTools) != 0;
			}
		}
		#endregion AreTransitionsEnabled

		#region BringIntoViewOnKeyTipActivate

		/// <summary>
		/// Returns true if this tool should be bought into view by key tip navigation.
		/// </summary>
		internal virtual bool BringIntoViewOnKeyTipActivate { get { return false; } }
		#endregion //BringIntoViewOnKeyTipActivate

		#region BumpedFromToolbar
		/// <summary>
		/// Indicates if the tool has been bumped from a toolbar.
		/// </summary>
		internal bool BumpedFromToolbar 
		{
			get
			{
				return this.bumpedFromToolbar;
			}
			set
			{
				if (value != this.bumpedFromToolbar)	
				{
					this.bumpedFromToolbar = value;

					// if we are bumping the tool off a toolbar 
					// and we are a controlcontainertool then
					// move the embedded control off
					if (value &&
						this.OwnerIsToolbarInternal &&
						this.UnderlyingTool != null &&
						this.UnderlyingTool is ControlContainerTool &&
						this.Control != null &&
						this.ToolWithContainedControl == this)
						this.Control.Location = new System.Drawing.Point(-10000, -10000);
				}
			}
		}

		#endregion BumpedFromToolbar

		#region ButtonStyle
		internal virtual UIElementButtonStyle ButtonStyle { get { return UIElementButtonStyle.Borderless; } }
		#endregion ButtonStyle

		#region CachedOwnerIndex
		internal int CachedOwnerIndex
		{
			get { return this.cachedOwnerIndex; }
			set 
			{ 
				this.cachedOwnerIndex = value; 
			}
		}
		#endregion CachedOwnerIndex

		#region CachedOwnerOccurrence
		internal int CachedOwnerOccurrence
		{
			get { return this.cachedOwnerOccurrence; }
			set { this.cachedOwnerOccurrence = value; }
		}
		#endregion CachedOwnerOccurrence	
		#region CanBeModified
		internal bool CanBeModified
		{
			get
			{
				// we don't want to make inherited tools from
				// deserialization be non-inherited when being modified
				// at least not be default       
				UltraToolbarsManager tbarsMgr = this.ToolbarsManager;
				
				// Inherited tools are kept read-only only in design mode and while the manager is
				// not being disposed.
				if (this.InheritedResolved && 
					tbarsMgr != null && !tbarsMgr.IsDisposing && tbarsMgr.IsDesignMode)
					return false;
				return true;
			}
		}
		#endregion //CanBeModified
		
		#region CaptionAsToolTip
		internal string CaptionAsToolTip
		{
			get 
			{
				string caption = this.CaptionResolved;

				// Null or one-character captions are returned as is without caching.
				if (caption == null || caption.Length < 2)
					return caption;

				
				// The stripped text is cached against the raw caption it came from, so a changed
				// caption recomputes it and an unchanged one skips stripping.
				if (this.captionAsToolTip != null && caption == captionAsToolTipSource)
					return captionAsToolTip;

				
				// Cache the raw caption and the stripped version separately
				this.captionAsToolTipSource = caption;

				this.captionAsToolTip = Utilities.StripMnemonics(caption);
				return this.captionAsToolTip;
			}
		}
		#endregion CaptionAsToolTip

		#region CategoryResolved
		internal string CategoryResolved
		{
			get
			{
				if (this is MdiMergePlaceholderTool)
				{
					if (this.underlyingTool != null)
						return this.underlyingTool.SharedProps.Category;

					return string.Empty;
				}
				else if (this is PopupMenuTool && this.IsMdiMergeTool)
				{
					if (this.underlyingTool != null)
						return this.underlyingTool.SharedProps.Category;
				}

				return this.SharedProps.Category;
			}
		}
		#endregion //CategoryResolved 

		#region CanEnterEditMode
		internal bool CanEnterEditMode
		{
			get
			{
				// We need to check if it is enabled
				if (!this.EnabledResolved)
					return false;

				if (this.Editor != null)
					return this.Editor.CanEditType(this.EditType);

				return false;
			}
		}
		#endregion CanEnterEditMode
		
		#region ClickCount
		internal int ClickCount
		{
			get
			{	
				return this.clickCount;
			}
		}

		#endregion ClickCount

		#region ClonedFromTool
		internal ToolBase ClonedFromTool
		{
			get { return this.clonedFromTool; }
		}
		#endregion ClonedFromTool

		#region CurrentUIRole

		internal Infragistics.Win.AppStyling.UIRole CurrentUIRole
		{
			get
			{ 
				object owner = this.Owner;
				object ownerInternal = this.OwnerInternal;

				if ((ownerInternal is UltraToolbarBase) || (owner is RibbonGroup))
					return this.UIRoleOnToolbars;

				if ((ownerInternal is PopupMenuTool) || (owner is ApplicationMenuAreaBase))
						return this.UIRoleOnMenus;

				return null;
			}
		}
		#endregion //CurrentUIRole

		#region CustomizedCaption
		/// <summary>
		/// Returns or sets a the customized caption for the tool if it is customized.
		/// </summary>
		/// <remarks>
		/// <p class="body">The caption replaces the auto-generated caption for the tool.</p>
		/// <p class="body">This property is used persisting a customized caption.</p>
		/// </remarks>
		/// <seealso cref="CaptionResolved"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string CustomizedCaption
		{
			get
			{
				return this.ToolWithCustomizeSettings.customizedCaption;
			}

			set
			{
				// if our underlying tool has customize settings then use it instead
				if (this.ToolWithCustomizeSettings != this)
				{
					this.ToolWithCustomizeSettings.CustomizedCaption = value;
					return;
				}

				if (value != this.customizedCaption)
				{
					this.customizedCaption = value;
					this.SharedProps.BumpMetricsVersion();
				}
			}
		}


		internal bool ShouldSerializeCustomizedCaption(bool resolve)
		{
			if ( !resolve && !this.IsToolWithCustomizeSettings )
				return false;

			return !ToolbarsManagerUtilities.IsNullOrEmpty(this.CustomizedCaption);
		}
		#endregion CustomizedCaption

		#region CustomizedDisplayStyle
		/// <summary>
		/// Specifies the display style of the item as determined by the user.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property controls whether or not the tools image or caption is being displayed or both.</p>
		/// <p class="body"><b>Note: </b> User must be allowed to customize.</p>
		/// </remarks>
		/// <seealso cref="DisplayStyleResolved"/>
		/// <seealso cref="ToolDisplayStyle"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ToolDisplayStyle CustomizedDisplayStyle
		{
			get
			{
				return this.ToolWithCustomizeSettings.customizedDisplayStyle;
			}

			set 
			{
				if (Enum.IsDefined(typeof(ToolDisplayStyle), value)==false)
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(ToolDisplayStyle));

				// If the resolved instance is different than us then
				// set the value on the resolved instance.
				// This could occur for popup menu tools that have 
				// non-false HasMdiChildList settings
				if (this.ToolWithCustomizeSettings != this)
				{
					this.ToolWithCustomizeSettings.CustomizedDisplayStyle = value;
					return;
				}

				if ( value != this.customizedDisplayStyle )
				{
					this.customizedDisplayStyle = value;
				}
			}
		}

		internal bool ShouldSerializeCustomizedDisplayStyle(bool resolve)
		{
			if ( !resolve && !this.IsToolWithCustomizeSettings )
				return false;

			return this.CustomizedDisplayStyle != ToolDisplayStyle.Default;
		}
		#endregion CustomizedDisplayStyle
		
		#region CustomizedImage

		/// <summary>
		/// Returns or sets the customized image that is being used by this tool.
		/// </summary>
		/// <seealso cref="ImageResolved"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Drawing.Image CustomizedImage
		{
			get
			{
				return this.ToolWithCustomizeSettings.customizedImage;
			}

			set
			{
				// if our underlying tool has customize settings then use it instead
				if (this.ToolWithCustomizeSettings != this)
				{
					this.ToolWithCustomizeSettings.CustomizedImage = value;
					return;
				}

				if (value != this.customizedImage)
				{
					this.customizedImage = value;
					this.SharedProps.BumpMetricsVersion();
				}
			}
		}

		internal bool ShouldSerializeCustomizedImage(bool resolve)
		{
			if ( !resolve && !this.IsToolWithCustomizeSettings )
				return false;

			return null != this.CustomizedImage;
		}
		#endregion CustomizedImage

		#region CustomizedIsFirstInGroup
		/// <summary>
		/// Returns or sets a the customized IsFirstInGroup for the tool if it is customized.
		/// </summary>
		/// <remarks>
		/// <p class="body">The property value controls whether the tool starts a new group, separated from the tools that preceed it.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DefaultableBoolean CustomizedIsFirstInGroup
		{
			get
			{
				return this.ToolWithCustomizeSettings.customizedIsFirstInGroup;
			}

			set 
			{ 
				if (Enum.IsDefined(typeof(DefaultableBoolean), value)==false)
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				// if our underlying tool has customize settings then use it instead
				if (this.ToolWithCustomizeSettings != this)
				{
					this.ToolWithCustomizeSettings.CustomizedIsFirstInGroup = value;
					return;
				}

				if ( value != this.customizedIsFirstInGroup )
				{
					this.customizedIsFirstInGroup = value;
					this.SharedProps.BumpMetricsVersion();
				}
			}
		}


		internal bool ShouldSerializeCustomizedIsFirstInGroup(bool resolve)
		{
			if ( !resolve && !this.IsToolWithCustomizeSettings )
				return false;

			return this.CustomizedIsFirstInGroup != DefaultableBoolean.Default;
		}
		#endregion CustomizedIsFirstInGroup

		#region CustomizedRecentlyUsed
		/// <summary>
		/// Specifies whether the item is one of the most recently used items.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property controls whether or not the tool is one of the most recently used items.</p>
		/// <p class="body"><b>Note: </b> User must be allowed to customize.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DefaultableBoolean CustomizedRecentlyUsed
		{
			get
			{
				return this.ToolWithCustomizeSettings.customizedRecentlyUsed;
			}

			set 
			{
				if (Enum.IsDefined(typeof(DefaultableBoolean), value)==false)
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				// if our underlying tool has customize settings then use it instead
				if (this.ToolWithCustomizeSettings != this)
				{
					this.ToolWithCustomizeSettings.CustomizedRecentlyUsed = value;
					return;
				}

				if ( value != this.customizedRecentlyUsed )
				{
					this.customizedRecentlyUsed = value;
				}
			}
		}

		internal bool ShouldSerializeCustomizedRecentlyUsed(bool resolve)
		{
			if ( !resolve && !this.IsToolWithCustomizeSettings )
				return false;

			return this.CustomizedRecentlyUsed != DefaultableBoolean.Default;
		}
		#endregion CustomizedRecentlyUsed
		#region CustomizedVisible
		/// <summary>
		/// Specifies the visibility of the item as determined by the user.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property controls whether or not the visibility of the tool is being changed to true or to false.</p>
		/// <p class="body"><b>Note: </b> User must be allowed to customize.</p>
		/// </remarks>
		/// <seealso cref="VisibleResolved"/>
		/// <seealso cref="DefaultableBoolean"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DefaultableBoolean CustomizedVisible
		{
			get
			{
				return this.ToolWithCustomizeSettings.customizedVisible;
			}

			set 
			{ 
				if (Enum.IsDefined(typeof(DefaultableBoolean), value)==false)
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				// if our underlying tool has customize settings then use it instead
				if (this.ToolWithCustomizeSettings != this)
				{
					this.ToolWithCustomizeSettings.CustomizedVisible = value;
					return;
				}

				if ( this.customizedVisible != value )
				{
					this.customizedVisible = value;

					this.SharedProps.BumpMetricsVersion();

					// Remember whether auto close-up was already suspended so only the suspension
					// taken here is resumed; nested callers keep theirs, and dirtying all elements
					// does not close open drop-downs.
					bool suspended = DropDownManager.AutoCloseUpSuspended;

					if (suspended == false)
						DropDownManager.SuspendAutoCloseUp();

					try
					{
						// ToolbarsManager is not checked for null here, so changing a customized
						// visibility on a tool that belongs to no manager throws.
						this.ToolbarsManager.DirtyAllElements();
					}
					finally
					{
						if (suspended == false)
							DropDownManager.ResumeAutoCloseUp();
					}


					// Fire the OnVisibileChanged method after we have made the visible change
					this.OnVisibleChanged();                 
				}
			}
		}


		internal bool ShouldSerializeCustomizedVisible(bool resolve)
		{
			if ( !resolve && !this.IsToolWithCustomizeSettings )
				return false;

			return this.CustomizedVisible != DefaultableBoolean.Default;
		}


		#endregion CustomizedVisible

		#region DeactivateParentContainersOnKeyTipActivate

		/// <summary>
		/// When activating a key tip for this visible, should all ancestor containers be reset to inactive unhookedactive.
		/// </summary>
		internal virtual bool DeactivateParentContainersOnKeyTipActivate { get { return true; } }
		#endregion //DeactivateParentContainersOnKeyTipActivate	
	
		#region DelayUnderlyingToolHookup
		internal bool DelayUnderlyingToolHookup
		{
			get
			{
				return this.delayUnderlyingToolHookup;
			}
			set
			{
				this.delayUnderlyingToolHookup = value;
			}
		}
		#endregion DelayUnderlyingToolHookup

		#region DrawAsActive

		/// <summary>
		/// Returns true if this tool is enabled and should be drawn in its active state.
		/// </summary>
		protected internal virtual bool DrawAsActive
		{
			get 
			{						
				// A disabled tool never draws active, even when forced.
				if ( !(this.EnabledResolved) )
					return false;

				// SystemMenuTool is a special case since they always draw with an active border
				// when on a menu or the application menu area.
				if ( this is SystemMenuTool )
				{
					return this.OwnerIsMenuInternal || 
						this.OwnerIsApplicationMenuArea;
				}

				if (this.ForceDrawAsActive)
					return true;

				// if we are on backstage and have the keyboard focus
				// of the navigation menu draw in the active state
				NavigationMenu navMenu = this.UltimateOwner as NavigationMenu;
				if (navMenu != null)
				{
					BackStageMenuAgent menu = navMenu.ApplicationMenu2010.MenuAgent as BackStageMenuAgent;

					if (menu != null &&
						menu.HasKeyNavigationManager &&
						menu.KeyNavigationManager.IsFocused(this))
						return true;
				}

				return this.IsActiveTool;
			}
		}
		#endregion DrawAsActive

		#region DropDownKeyTipProvider

		/// <summary>
		/// For <see cref="PopupTool"/> instances, returns the ancestor tool that is providing the drop down keytip providers.
		/// </summary>
		/// <remarks>
		/// PopupTool overrides this property to properly resolve the tools that are providing the keytip providers.
		/// In addition they enforce that the resolved drop drownkeytip provider is KeyNavigable, otherwise they
		/// return null.
		/// </remarks>
		internal virtual IKeyTipProvider DropDownKeyTipProvider { get { return null; } }
		#endregion //DropDownKeyTipProvider

		#region ForceDrawAsActive
		internal bool ForceDrawAsActive
		{
			get { return this.ToolBeingDisplayed.forceDrawAsActive; }
			set
			{
				// The forced state is stored on the tool being displayed, so setting it on another
				// instance forwards there.
				if (this.ToolBeingDisplayed != this)
				{
					this.ToolBeingDisplayed.ForceDrawAsActive = value;
					return;
				}

				if (this.forceDrawAsActive == value)
					return;

				this.forceDrawAsActive = value;

				UltraToolbarsManager toolbarsManager = this.ToolbarsManagerInControl;

				// if we have a toolbars manager then update its ToolForcedToDrawActive
				// property and dirty us
				if (toolbarsManager != null)
				{
					// The manager tracks a single forced tool; it is cleared only if this tool is
					// still the one recorded.
					if (this.forceDrawAsActive)
						toolbarsManager.ToolForcedToDrawAsActive = this;
					else if (toolbarsManager.ToolForcedToDrawAsActive == this)
						toolbarsManager.ToolForcedToDrawAsActive = null;
				}

				// dirty our visible element
				if (this.UIElement != null)
					this.UIElement.DirtyChildElements();
			}
		}
		#endregion ForceDrawAsActive

		#region FormattedDescriptionOnMenuResolved
		internal Infragistics.Win.FormattedLinkLabel.ParsedFormattedTextValue FormattedDescriptionOnMenuResolved
		{
			get
			{
				// get it from the underlying tool, if one is specified
				ToolBase underlyingTool = this.UnderlyingTool;

				if (underlyingTool != null)
					return underlyingTool.SharedProps.FormattedDescriptionOnMenu;

				return this.SharedProps.FormattedDescriptionOnMenu;
			}
		}
		#endregion //FormattedDescriptionOnMenuResolved

		#region HasFocus


		/// <summary>
		/// Returns true if the current tool has focus.
		/// </summary>
		internal bool HasFocus
		{
			get 
			{
				if ( this.IsActiveTool )
				{
					UltraToolbarsManager tm = this.ToolbarsManagerInControl;
					// ToolbarsManagerInControl is assumed non-null whenever this tool is the
					// active tool.
					if ( tm.ToolWithFocus == this && tm.IsFormActiveInternal )
						return true;
				}

				// Check for top level menus
				if ( this.OwnerIsMenuInternal && this.OwningMenuInternal.MenuAgent != null &&
					this.OwningMenuInternal.MenuAgent.ActiveMenuItem != null &&
					this.OwningMenuInternal.ToolbarsManagerInControl.CurrentPopupControl == this.OwningMenuInternal.MenuAgent.PopupControl &&
					this == this.OwningMenuInternal.MenuAgent.ActiveMenuItem.Tool )
					return true;

				return false;
			}

		}
		#endregion HasFocus

		#region HotkeyPrefix

		/// <summary>
		/// Indicates how shortcuts are used in caption display
		/// </summary>
		/// <remarks>
		/// <p class="body">Tools in ribbon groups and on the toolbars of a visible ribbon hide the 
		/// hotkey prefix; otherwise the setting of the toolbars manager is used, or Show if there is none.
		/// </p>
		/// </remarks>
		internal System.Drawing.Text.HotkeyPrefix HotkeyPrefix 
		{
			get
			{
				UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;
				UltraToolbarBase owningToolbar = this.OwningToolbarInternal;

				// Hide prefixes for items in the ribbon groups and on the
				// toolbars while the ribbon is visible.
				if (tbMgr != null && tbMgr.HasRibbon && tbMgr.Ribbon.VisibleResolved)
				{					
					if (this.OwnerIsRibbonGroup)
						return System.Drawing.Text.HotkeyPrefix.Hide;
					else if (this.Owner is RibbonTabItemToolbar ||
						  this.Owner is MiniToolbar ||
						  this.Owner is QuickAccessToolbar ||
						  this.Owner is UltraToolbar)
						return System.Drawing.Text.HotkeyPrefix.Hide;
				}				

				return tbMgr != null ? tbMgr.HotkeyPrefix : System.Drawing.Text.HotkeyPrefix.Show;
			}
		}
		#endregion HotkeyPrefix

		#region ImageList
		internal System.Windows.Forms.ImageList ImageList
		{
			get
			{
				// See if tool is being merged into another Tool and use its ImageList instead.
				if ( this.IsMdiMergeTool && this.UnderlyingToolRaw != null )
				{
					ToolBase temp = null;
					try
					{
						temp = this.AttachToUnderlyingTool();
						return this.UnderlyingToolRaw.ImageList;
					}
					finally
					{
						if ( temp != null )
							temp.AttachToUnderlyingTool();
					}
				}

				object owner = this.OwnerInternal;
                // The manager is not null-checked below, so a tool with no manager and a
                // recognized owner throws here.
                UltraToolbarsManager tm = this.ToolbarsManager;

                if (owner is PopupMenuTool || owner is ApplicationMenuAreaBase)
                {
                    return tm.GetImageList(this.UseLargeImagesOnMenuResolved);
                }
                else if (owner is UltraToolbarBase)
				{
                    return tm.GetImageList( this.UseLargeImagesOnToolbarResolved );
				}
                else if (owner is RibbonGroup)
                {
                    // Ribbon group tools take the large image list only while their current size
                    // is exactly the Large size info.
                    bool useLargeImage = ToolBase.RibbonToolSizeInfo.Large.Equals(this.CurrentToolSizeInfo);
                    return tm.GetImageList(useLargeImage);
                }
                else if (owner is UltraToolbarsManager)
                {
                    return tm.GetImageList(false);
                }

				return null;
            }
		}
		#endregion ImageList

		#region ImageSizeResolved
		internal System.Drawing.Size ImageSizeResolved
		{
			get
			{
                bool useLargeImage;

                if (this.CurrentToolSizeInfo != null)
                    useLargeImage = this.CurrentToolSizeInfo.UseLargeImages;
                else
                    if (this.OwnerIsMenuInternal)
                    useLargeImage = this.UseLargeImagesOnMenuResolved;
                else
                    useLargeImage = UseLargeImagesOnToolbarResolved;

				UltraToolbarsManager tm = this.ToolbarsManagerInControl;
				
				// Without a manager the size falls back to 16 by 16.
				if (tm == null)
					return new System.Drawing.Size(16, 16);

				// Images on the QAT are sized 16x16 regardless of 
				// the actual size of the image when enforcing the
				// Office 2007 resolution.
				if (this.IsOnQat)
				{
					// QAT images are fixed at 16 by 16 only when the Office 2007 resolution is
					// enforced.
					if (tm.EnforceOffice2007Resolution)					
						return new System.Drawing.Size(16, 16);   					                        
				}

				if (useLargeImage == false)
					return tm.ImageSizeSmallResolved;

				return tm.ImageSizeLargeResolved;
			}
		}

		#endregion ImageSizeResolved

		#region Inherited

		internal bool Inherited
		{
			get{ return this.inherited; }
			set
			{	
				this.inherited = value;
            }
		}
		#endregion Inherited

		#region InheritedResolved
		internal bool InheritedResolved
		{
			get
			{
				if ( null != this.sharedProps && null != this.sharedProps.RootTool ) 
					return this.sharedProps.RootTool.Inherited;
				return this.inherited;
			}
		}
		#endregion InheritedResolved

		#region IsArrangedVertically

		internal bool IsArrangedVertically
		{
			get 
			{ 
				UltraToolbarBase ownerToolbar = this.OwningToolbarInternal;

				if (ownerToolbar != null)
					return ownerToolbar.IsVertical;

				return false;
			}
		}
		#endregion //IsArrangedVertically

		#region IsFirstVisibleTool
		internal bool IsFirstVisibleTool
		{
			get
			{
				if ( !this.VisibleResolved )
					return false;

				if ( this.parentCollection != null )
				{
					int count = parentCollection.Count;
					// Returns true only when this tool is the first visible one in its collection;
					// a later visible tool returns false at the first visible match.
					for ( int i = 0; i < count; i++ )
					{
						ToolBase tool = this.parentCollection[i];
						if ( tool.VisibleResolved )
							return tool == this;
					}
				}

				return false;
			}
		}
		#endregion IsFirstVisibleTool
		#region IsDesignMode
		internal bool IsDesignMode
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				if (manager != null)
					return manager.IsDesignMode;
				return false;
			}
		}
		#endregion IsDesignMode

		#region IsLabelHeader

		/// <summary>
		/// Determines when this tool is providing the label header for its ancestors.
		/// </summary>
		internal virtual bool IsLabelHeader { get { return false; } }
		#endregion //IsLabelHeader	
	
		#region IsHiddenByMdiMerge
		protected internal virtual bool IsHiddenByMdiMerge
		{
			get
			{
				// Unsynchronized tools defer entirely to the tool they resolve to, so the merge
				// state of that tool decides.
				ToolBase nunst = this.UnsynchronizedTool;

				// if this isn't a synchronized 
				if ( nunst != this )
					return nunst.IsHiddenByMdiMerge;

				// If the mdihidden flag is set then return true
				bool mdiState = ( this.MdiMergeState & MdiMergeState.HiddenByMdiMerge ) == MdiMergeState.HiddenByMdiMerge;

				if (mdiState)
				{
					// Don't hide here when we are on a tearaway toolbar. 
					// We will hide ourselves when there is no underlying tool.
					if (!this.OwnerIsToolbarInternal ||
						this.OwningToolbarInternal.ToolbarType != ToolbarType.Tearaway)
						return true;
				}
					
                // A merge tool whose child tool is gone has nothing to show, so it is hidden
                // regardless of its flags.
                if (this.IsMdiMergeTool && this.UnderlyingToolRaw == null)
                    return true;

                if (this.IsRootTool)
                    return mdiState;

				// Instances that are not the root tool take the hidden state from the root tool of
				// their shared props.
				if ( null != this.sharedProps && null !=  this.sharedProps.RootTool ) 
					return ( this.sharedProps.RootTool.MdiMergeState & MdiMergeState.HiddenByMdiMerge ) == MdiMergeState.HiddenByMdiMerge;

				return false;
			}
			set
			{
				if ( value ) 
					this.MdiMergeState |= MdiMergeState.HiddenByMdiMerge;
				else
					this.MdiMergeState &= ~( MdiMergeState.HiddenByMdiMerge | MdiMergeState.InitialHiddenByMdiMergeSet);
			}
		}
		#endregion IsHiddenByMdiMerge
		#region IsInstanceInherited
		// Related to serialization code of menus in windows form designer.
		// 
		internal bool IsInstanceInherited
		{
			get { return this.isInstanceInherited; }
			set
			{
				this.isInstanceInherited = value;

				// Only the root tool pushes the flag to every instance in its shared props, so all
				// clones agree.
				if ( this.IsRootTool )
				{
					ToolsCollection instances = this.SharedProps.ToolInstances;
					for ( int i = 0; i < instances.Count; i++ )
						instances[i].IsInstanceInherited = value;
				}
			}
		}
		#endregion // IsInstanceInherited

		#region IsOnBackStage

		/// <summary>
		/// Returns true if the the tool is displayed in the back stage.
		/// </summary>
		internal bool IsOnBackStage
		{
			get { return this.UltimateOwner is NavigationMenu; }
		}
		#endregion //IsOnBackStage

		#region IsOnQat
		internal bool IsOnQat
		{
			get
			{
				// we should also return true if placed into QAT only.
				if (this.Owner is QuickAccessToolbar)
					return true;

				UltraToolbarBase ownerToolbar = this.OwningToolbarInternal;
				
				return ownerToolbar == null ?
					false :
					ownerToolbar.IsBumpedToolsToolbar &&
					ownerToolbar.MainRootToolbar is QuickAccessToolbar;
			}
		}
		#endregion // IsOnQat

		#region IsOnVerticalToolbar
		internal bool IsOnVerticalToolbar	
		{
			get
			{
				if (this.OwnerIsToolbarInternal)
					return this.OwningToolbarInternal.IsVertical;

				return false;
			}
		}
		#endregion IsOnVerticalToolbar

		#region IsOrientationSwitched
		internal bool IsOrientationSwitched	
		{
			get
			{
				// True when the tool's own orientation differs from its toolbar's, for example a
				// horizontal tool on a vertical toolbar.
				return this.IsArrangedVertically != this.IsVertical;
			}
		}
		#endregion IsOrientationSwitched
		#region IsSerializing
		internal bool IsSerializing
		{
			get{ return this.isSerializing; }
			set{ this.isSerializing = value; }
		}
		#endregion IsSerializing

		#endregion Non-PublicProperties
	}
}
