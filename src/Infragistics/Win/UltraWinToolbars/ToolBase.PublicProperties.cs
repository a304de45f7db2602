using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
#region using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Notifications;
#endregion // using directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An abstract class that defines what a tool does and how it looks.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// A <see cref="ToolBase"/> forms the basis for all of the items that may be displayed in a
	/// <see cref="UltraToolbarsManager"/> control.
	/// </para>
	/// </remarks>
	/// <seealso cref="CommandTool"/>
	/// <seealso cref="ButtonTool"/>
	/// <seealso cref="LabelTool"/>
	/// <seealso cref="PopupMenuTool"/>
	/// <seealso cref="MdiSystemButtonTool"/>
	/// <seealso cref="MdiSystemMenuTool"/>
	/// <seealso cref="ToolbarsManagerTool"/>
	/// <seealso cref="ControlContainerTool"/>
	/// <seealso cref="StateButtonTool"/>
	/// <seealso cref="GroupButtonTool"/>
	/// <seealso cref="ListTool"/>
	/// <seealso cref="ComboBoxTool"/>
	/// <seealso cref="UltraToolbarsManager"/>
	public abstract partial class ToolBase : KeyedSubObjectBase, IComparable, IKeyTipProvider, IProcessMnemonic, INotificationBadgeProvider, INotificationBadgeSettingsOwner
	{
		#region OnRemovedFromCollection

		/// <summary>
		/// Called after the item is removed from the collection, but before the owner and the parent collection
		/// references are cleared.
		/// </summary>
		/// <param name="collection"></param>
		protected override void OnRemovedFromCollection( KeyedSubObjectsCollectionBase collection )
		{
			base.OnRemovedFromCollection( collection );

			// Only popup tools can be showing content on the 2010 backstage, so they alone need
			// their entries taken off the active content list when they are removed.
			if ( this is PopupToolBase )
			{
				bool needDirty = false;

				ToolsCollectionBase toolsCollection = collection as ToolsCollection;

				UltraToolbarsManager manager = null != toolsCollection ? toolsCollection.ToolbarsManager : null;

				// The ribbon is used only when the manager reports one. This keeps the removal
				// path from touching the Ribbon property of a manager that has no ribbon.
				Ribbon ribbon = null != manager && manager.HasRibbon ? manager.Ribbon : null;

				if ( null != ribbon && null != toolsCollection && toolsCollection.ToolbarsManager.Ribbon.HasApplicationMenu2010 )
				{
					ApplicationMenu2010 appMenu2010 = toolsCollection.ToolbarsManager.Ribbon.ApplicationMenu2010;

					PopupToolBase popupTool = this as PopupToolBase;

					// A popup on the backstage is taken off the active content list directly. The
					// returned flag is kept but only acted on in the root tool branch below.
					if ( popupTool.IsOnBackStage )
					{
						needDirty = appMenu2010.BackStageManager.RemovePopupToolFromActiveContentList( popupTool );
					}
					else if ( popupTool.IsRootTool )
					{

						// The count is read once before the loop, so the loop assumes the instance
						// list does not change while entries are taken off the backstage.
						for ( int i = 0, count = popupTool.SharedProps.ToolInstances.Count; i < count; i++ )
						{
							PopupToolBase curTool = popupTool.SharedProps.ToolInstances[i] as PopupToolBase;

							if ( curTool.IsOnBackStage )
							{
								if ( appMenu2010.BackStageManager.RemovePopupToolFromActiveContentList( curTool ) )
								{
									needDirty = true;
								}
							}
						}

						// Redraw only when something was actually removed and the menu is open. A
						// closed menu will rebuild its elements the next time it opens.
						if ( needDirty && appMenu2010.IsOpen )
						{
							appMenu2010.DirtyUIElement();
						}
					}
				}
			}

			// Only clear the parent reference when the collection being left is the one this tool
			// records as its parent. A removal from some other collection leaves the link in
			// place. Before the link is cleared, the uncustomized state is cached while the
			// collection can still be read.
			if ( collection == this.parentCollection )
			{
				// The cache is taken only for tools the collection lists as uncustomized, so a
				// tool that was never in that list keeps its current cached info.
				if ( null != this.parentCollection && null != this.parentCollection.UnCustomizedTools && this.parentCollection.UnCustomizedTools.Contains( this ) )
					this.CacheUnCustomizedInfo( this.parentCollection );
				
				this.parentCollection = null;
			}
		}

		#endregion // OnRemovedFromCollection

		#region AccessibilityObject

		[ Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public AccessibleObject AccessibilityObject
		{
			get 
			{ 
				// The accessible object is created once and cached. Without a manager, the base
				// creation path is used. The cached object is kept even if a manager is attached
				// later.
				if (this.accessibleObject == null)
				{
                    if (this.ToolbarsManager != null)
                    {
                        this.accessibleObject = this.ToolbarsManager.CreateAccessibilityInstance(this);
                    }
                    else
                    {
                        // AS 2/23/09 Moved on to the base so we can do the
                        // basics when the tool doesn't know its manager.
                        //
                            this.accessibleObject = this.CreateAccessibilityInstance();
                    }
                }
                
				return this.accessibleObject;
			}
		}

		#endregion // AccessibilityObject

		#region AccessibleRoleResolved

		[ Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public AccessibleRole AccessibleRoleResolved
		{
			get 
			{ 
				ToolBase underlyingTool = this.UnderlyingTool;
                
				if( null != underlyingTool )
				{
					// A role that was set explicitly in the shared props wins. Otherwise the
					// underlying tool's default role is used.
					if ( null != underlyingTool.sharedProps && underlyingTool.sharedProps.ShouldSerializeAccessibleRole() )
						return underlyingTool.sharedProps.AccessibleRole;

					return underlyingTool.DefaultAccessibleRole;
				}
                
				return this.DefaultAccessibleRole;
			}
		}

		#endregion //AccessibleRoleResolved

		#region AllowMultipleInstancesResolved

		/// <summary>
		/// Returns if multiple instances of the tool are allowed.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool AllowMultipleInstancesResolved
		{
			get
			{ 
				ToolBase underlyingTool = this.UnderlyingTool;
				// With no underlying tool, multiple instances are not allowed.
				return null != underlyingTool ? underlyingTool.SharedProps.AllowMultipleInstances : false;
			}
		}

		#endregion // AllowMultipleInstancesResolved

		#region AttachedParentTool

		/// <summary>
		/// The popup tool, if any, that this item is part of.
		/// </summary>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> When a tool is part of a popup tool's dropdown, the owning tool is not the
		/// popup tool's owner. The <see cref="OwningToolbar"/>, <see cref="OwningMenu"/> and<b> 
		/// </b><see cref="OwningToolbarsManager"/> properties will return Nothing while the 
		/// <see cref="Owner"/> property will return the owner of the popup tool.
		/// </para>
		/// </remarks>
		[ EditorBrowsable(EditorBrowsableState.Never), Browsable(false) , DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public ToolBase AttachedParentTool
		{
			get { return this.attachedParentTool; }
		}

		#endregion // AttachedParentTool

		#region Bounds

		/// <summary>
		/// The bounding rectangle for the instance of this tool in screen coordinates.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public virtual Rectangle Bounds
		{
			get
			{
				UIElement elem = this.UIElement;
				
				// A tool with no UI element has empty bounds.
				if ( null == elem )
					return Rectangle.Empty;

				Rectangle r;

				// The screen conversion is wrapped so that any failure gives an empty rectangle
				// instead of an exception.
				try
				{
					r = elem.Control.RectangleToScreen( elem.Rect );
				}
				catch
				{
					r = Rectangle.Empty;
				}

				return r;
			}
		}

		#endregion // Bounds

		#region CaptionResolved

		/// <summary>
		/// Returns the resolved caption of the tool.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public string CaptionResolved
		{
			get
			{
				string rv = this.CaptionResolvedInternal;

				// Only trim the ellipsis in OwnerIsRibbonGroup case.
				// 
				if ( OwnerIsRibbonGroup && rv.Length > 2 
					&& rv.EndsWith( "..." ) 
					&& ( null != this.ToolbarsManagerInControl && this.ToolbarsManagerInControl.EnforceOffice2007Resolution ) )
				{
					rv = rv.Substring( 0, rv.Length - 3 );
				}

				return rv;
			}
		}

		/// <summary>
		/// Returns the resolved caption of the tool without trimming any ellipsis.
		/// </summary>
		private string CaptionResolvedInternal
		{
			get
			{
				if (this is TaskPaneToolbarMenuTool)
					return this.OwningToolbarInternal.OwningTaskPaneToolbar.HeaderMenuCaption;
				
				if (this is TaskPaneToolbarLabelTool)
					return this.OwningToolbarInternal.OwningTaskPaneToolbar.HeaderLabelCaption;

				// Return the customized caption if it was set via customization.
				// 
				if ( this.ShouldSerializeCustomizedCaption( true ) )
					return this.CustomizedCaption;

				// Changed the Caption into a resolved version.
				// 
				ToolBase underlyingTool = this.UnderlyingTool;
				if ( null != underlyingTool && null != underlyingTool.instanceProps 
					&& underlyingTool.instanceProps.ShouldSerializeCaption() )
					return underlyingTool.instanceProps.Caption;

				if ( null != underlyingTool && underlyingTool.SharedProps.ShouldSerializeCaption() )
					return underlyingTool.SharedProps.Caption;

				return this.DefaultCaption;
			}
		}

		#endregion // CaptionResolved

		#region ComponentRole

		/// <summary>
		/// Returns the component role associated with this item. The component role is resolved using <see cref="UltraToolbarsManager.ComponentRole"/> of the containing UltraToolbarsManagers.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ComponentRole ComponentRole
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManagerInControl;

				// A tool that is not in a manager has no component role.
				if (manager != null)
					return manager.ComponentRole;

				return null;
			}
		}

		#endregion // ComponentRole

		#region ContainsAllDisabledItems

		internal virtual bool ContainsAllDisabledItems
		{
			get { return false; }
		}

		#endregion // ContainsAllDisabledItems

		#region CustomizerCaptionResolved

		/// <summary>
		/// Caption to display in the <see cref="ToolbarsCustomizeDialog"/> for this tool.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public string CustomizerCaptionResolved
		{
			get
			{ 
				// SSP 3/18/03
				// The CustomizerCaption takes precedence over Caption.
				//
				ToolBase underlying = this.UnderlyingTool;
				// The customizer caption wins over the caption. If both are empty, the key is
				// shown so the entry is never blank.
				if ( null != underlying && underlying.SharedProps.ShouldSerializeCustomizerCaption( ) )
					return underlying.SharedProps.CustomizerCaption;

				string caption = string.Empty;
				
				if ( null != underlying )
					caption = underlying.CaptionResolved;

				if ( null != caption && caption.Length > 0 )
					return caption;

				// If caption and customizer caption both not specified then just return the key.
				//
				return this.Key;
			}
		}

		#endregion // CustomizerCaptionResolved

		#region CustomizerDescriptionResolved
		
		/// <summary>
		/// Description to display in the <see cref="ToolbarsCustomizeDialog"/> for this item.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public string CustomizerDescriptionResolved
		{
			get
			{ 
				// SSP 8/15/02
				// Use the underlying tool.
				//
				if ( null != this.UnderlyingTool )
					return this.UnderlyingTool.SharedProps.CustomizerDescription;

				return string.Empty;
			}
		}

		#endregion // CustomizerDescriptionResolved

		#region DisplayStyleResolved
	
		/// <summary>
		/// Returns the resolved display style of the tool. The resolution order is the customized display style,
		/// the instance props, the shared props and then the owning toolbar, menu or application menu area.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public ToolDisplayStyle DisplayStyleResolved
		{
			get
			{
				// Return the customized display style if it was set via customization.
				//
				if ( this.ShouldSerializeCustomizedDisplayStyle( true ) )
					return this.CustomizedDisplayStyle;

				ToolBase underlyingTool = this.UnderlyingTool;
				if ( null != underlyingTool && null != underlyingTool.instanceProps
					&& underlyingTool.instanceProps.ShouldSerializeDisplayStyle( ) )
					return underlyingTool.instanceProps.DisplayStyle;

				if ( null != underlyingTool && underlyingTool.SharedProps.ShouldSerializeDisplayStyle() )
					return underlyingTool.SharedProps.DisplayStyle;

				// SSP 3/7/04
				// Resolve the display style based on the owner.
				//
				// --------------------------------------------------------------------------------
				if ( null != underlyingTool )
				{
					// OwnerInternal is used here, while the application menu area check below uses
					// the underlying tool's owner.
					object owner = this.OwnerInternal;

					if ( owner is UltraToolbarBase )
					{
						UltraToolbarBase t = (UltraToolbarBase)owner;
						return t.ToolDisplayStyleResolved;
					}
					else if ( owner is PopupMenuTool )
					{
						PopupMenuTool menu = (PopupMenuTool)owner;
						// SSP 1/4/08 - NAS2008 Vol1 - Right To Left support
						// Use SettingsResolved instead of Settings.
						//
						return menu.SettingsResolved.ToolDisplayStyleResolved;
					}
						// AS 10/9/08
						// Let's use the app menu's settings.
						//
					else if (underlyingTool.OwningApplicationMenuAreaBase != null)
					{
						return underlyingTool.OwningApplicationMenuAreaBase.SettingsResolved.ToolDisplayStyleResolved;
					}
				}
				// --------------------------------------------------------------------------------

				return ToolDisplayStyle.DefaultForToolType;
			}
		}

		#endregion // DisplayStyleResolved

		#region DefaultSize

		/// <summary>
		/// The default size of the tool when it is not in a toolbar or has a default size that may be overriden.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Size DefaultSize
		{
			get
			{
				// In Windows 7, various locations are expecting an 
				// exact multitude of the 16x16. In this case we should
				// resolve the ImageSizeTouchSmall.
				//
				UltraToolbarsManager mgr = this.ToolbarsManager;
				// With touch metrics enabled, the default size follows the manager's small touch
				// image size instead of 16x16.
				if (mgr != null && mgr.TouchMetricsEnabledResolved)
					return mgr.ImageSizeTouchSmall;

				return new System.Drawing.Size(16, 16);
			}
		}

		#endregion // DefaultSize

		#region EnabledResolved

		/// <summary>
		/// Returns true if <see cref="Enabled"/> is true. If <see cref="UltraToolbarsManager"/>'s<b> 
		/// </b><see cref="UltraToolbarsManager.Enabled"/> is true and this tool's 
		/// <see cref="ToolBase.Enabled"/> property is true, then the tool is enabled and 
		/// this method returns true. If <see cref="ToolBase.Enabled"/> is false or 
		/// <see cref="UltraToolbarsManager.Enabled"/> is False then this method returns false.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool EnabledResolved
		{
			get
			{
				ToolBase tool = this.UnderlyingTool;

				// A tool with no underlying tool is always reported as disabled.
				if ( null == tool )
					return false;

				// System action tools report only their own Enabled flag and skip the rest of the
				// rules below.
				if ( this is SystemActionTool )
					return ( (SystemActionTool)this ).Enabled;

				UltraToolbarsManager manager = this.ToolbarsManager;

				// SSP 10/6/06
				// Added code to resolve the Enabled state to false if ContainsAllDisabledItems
				// is true.
				// 
				if ( null != manager && manager.EnforceOffice2007Resolution )
				{
					// Under Office 2007 resolution, a tool whose items are all disabled counts as
					// disabled. So does a ribbon group tool that is hidden by MDI merging, unless
					// it is always hidden.
					if ( this.ContainsAllDisabledItems )
						return false;

					if ( this.OwnerIsRibbonGroup && this.IsHiddenByMdiMerge && ! this.AlwaysHiddenByMdiMerge )
						return false;
				}

				// While the customize dialog is open at run time, the shared Enabled flag is
				// ignored so that disabled tools can still be worked with. This does not apply to
				// the quick customizer or to design mode.
				bool ignoreSharedEnabled = null != manager && ! manager.IsDesignMode && manager.Customizing
					&& ! ( manager.CustomizeDialog is QuickToolCustomizer );

				if ( ! ignoreSharedEnabled && ! tool.SharedProps.Enabled )				
					return false;

				// At run time, a control container tool with no control is disabled. The color
				// picker is the exception because it works without a hosted control.
				if ( this.IsControlContainer 
					// SSP 12/28/05 - Merged Cell Support
					// Added IsDesignMode condition as we always want to return false when one of
					// the ControlContainerTool related types is not in design mode and Control 
					// is null.
					// 
					&& null != manager && ! manager.IsDesignMode
					&& ! ( tool is PopupColorPickerTool )					
					&& null == this.Control )
					return false;

				// A disabled manager disables all of its tools.
				if ( null != manager && ! manager.Enabled )
					return false;

				// The remaining checks apply only while the manager is enabled.
				if ( null != manager )
				{                    
					// 
					if ( this.OwnerIsRibbonGroup && manager.EnforceOffice2007Resolution && ! this.IsVisible( true, false ) )
						return false;
					
					// SSP 9/14/07 - NAS 7.3 
					// Disable the QAT tools when the app menu is open and it disables the QAT.
					// 
					// --------------------------------------------------------------------------------
					if ( this.Owner is QuickAccessToolbar || this is RibbonPinButtonTool )
					{
						if ( ! manager.IsDesignMode )
						{
							Ribbon ribbon = manager.Ribbon;
							if ( null != ribbon && FileMenuStyle.ApplicationMenu2010 == ribbon.FileMenuStyleResolved
								&& ribbon.HasApplicationMenu2010 && ribbon.ApplicationMenu2010.DisableQAT
								&& ribbon.ApplicationMenu2010.IsOpen
								)
								return false;
						}
					}
					// --------------------------------------------------------------------------------

					// AS 10/2/07 Check the pin button in the Rendering mode
					//
					if (this is RibbonPinButtonTool 
						&& this.Owner is RibbonTabItemToolbar
						&& manager.StyleResolved == ToolbarStyle.Office2010)
					{
						Ribbon ribbon = manager.Ribbon;
						if ((ribbon.HasApplicationMenu2010 && ribbon.ApplicationMenu2010.IsOpen) ||
							(ribbon.HasApplicationMenu && ribbon.ApplicationMenu.IsOpen))
							return false;
					}
				}

				return true;
			}
		}

		#endregion // EnabledResolved

		#region Height

		/// <summary>
		/// The height of the tool
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Height
		{
			get
			{
				// SSP 8/14/02
				// Return the height of the calculated elements.
				//
				return this.CalculateHeightResolved( true );
			}
		}

		#endregion // Height

		#region Index

		/// <summary>
		/// Gets the index of this tool in the owning collection
		/// </summary>
		/// <returns>
		/// The zero-based index of the tool in the owning collection.
		/// </returns>
        [Browsable(false), MergableProperty(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Index
		{
			get
			{
				if ( null != this.parentCollection )
				{
					// The cached index is trusted only if it is in range and the collection still
					// holds this tool at that slot. Otherwise the index is looked up again and
					// cached. For example, if tool 3 moves to slot 1, the stale slot 3 fails the
					// identity check and IndexOf returns 1.
					if ( this.index >= 0 && this.index < this.parentCollection.Count &&
						this == this.parentCollection.GetItem( index ) )
					{
						return this.index;
					}
					else
					{
						this.index = this.parentCollection.IndexOf( this );
						return this.index;
					}
				}

				// A tool that is in no collection reports -1.
				return -1;
			}
		}

		#endregion // Index

		#region InstanceProps

		/// <summary>
		/// Properties that are specific to a particular instance of a tool.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The different instances of a tool share <see cref="ToolSharedProps"/> 
		/// and keep their own <see cref="InstanceProps"/>.
		/// </para>
		/// </remarks>
		[ LocalizedCategory("LC_Data"), LocalizedDescription("LD_ToolBase_P_InstanceProps"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public InstanceProps InstanceProps
		{
			get
			{
				// Root tools don't have instanceProps, except for popup menu tools.
				//
				if (this.IsRootTool)
				{
					// Root tools keep no instance props, except for popup menu tools. Asking for
					// them on any other root tool drops any existing object and returns null.
					if ( ! ( this.UnderlyingTool is PopupMenuTool ) )
					{
						// We need to remove the subscription for the prop change - otherwise it
						// won't be re-hooked when a property on the instance is changed.
						//
						if ( null != this.instanceProps )
							this.instanceProps.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

						this.instanceProps = null;
						return null;
					}
                }

				if (this.instanceProps == null)
				{
					// Instance props are created lazily on first access and hooked to this tool's
					// change handler. Code that must not create them reads the instanceProps field
					// or HasInstanceProps instead.
					this.instanceProps = new InstanceProps( this );
					this.instanceProps.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.instanceProps;
			}
		}

		// If ShouldSerializeInstanceProps() returns false then InstanceProps
		// shouldn't get serialized.
		// 
		protected bool ShouldSerializeInstanceProps( )
		{
			// This mirrors the getter: root tools other than popup menu tools never write instance
			// props.
			if ( this.IsRootTool && ! ( this is PopupMenuTool ) )
				return false;

			// Return false if instance props aren't created.
			if (this.instanceProps == null)
				return false;

			// If this tool is a clone, then don't serialize out the instance props.
			// 
			if ( null != this.clonedFromTool 
				&& this.clonedFromTool.instanceProps == this.instanceProps )
				return false;

			return this.instanceProps.ShouldSerialize( );
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetInstanceProps()
		{
			if (this.instanceProps != null)
				this.instanceProps.Reset();
		}

		/// <summary>
		/// Returns true if the InstanceProps has been created for this tool.
		/// </summary>
		internal bool HasInstanceProps
		{
			get { return null != this.instanceProps; }
		}

		#endregion // InstanceProps

		#region IsActiveTool

		/// <summary>
		/// Determines if this tool is the active tool. Setting this to true is equivalent to setting <see cref="UltraToolbarsManager.ActiveTool"/> property of <see cref="ToolbarsManagerInControl"/> to this tool. This property will always read/return false if the "this" tool is not part of an <see cref="UltraToolbarsManager"/>.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool IsActiveTool
		{
			get
			{
				UltraToolbarsManager mgr = this.ToolbarsManagerInControl;

				if ( null != mgr )
				{
					// The active tool may be another instance. Matching on the underlying tool
					// counts every copy of this root tool as active.
					ToolBase at = mgr.ActiveTool;

					if ( null != at )
					{
						if ( at != this )
							return at.UnderlyingTool == this;
						else
							return true;
					}
				}

				return false;
			}
			set
			{
				UltraToolbarsManager mgr = this.ToolbarsManagerInControl;

				// The setter needs a manager and throws without one. Setting false clears the
				// active tool even if some other tool was active.
				if ( null == mgr )
					throw new InvalidOperationException( Shared.SR.GetString("LE_V2_Exception_43" ));
				
				if ( value )
					this.ToolbarsManager.ActiveTool = this;
				else
					this.ToolbarsManager.ActiveTool = null;
			}
		}

		#endregion // IsActiveTool

		#region IsFirstInGroup

		/// <summary>
		/// Returns the resolved value of IsFirstInGroup. The resolution order is the customized value and then the <see cref="InstanceProps"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsFirstInGroupResolved
		{
			get
			{
				// The task pane menu tool never starts a group while the header label is shown in
				// the toolbar.
				if ( this is TaskPaneToolbarMenuTool && null != this.OwningToolbarInternal
					&& null != this.OwningToolbarInternal.OwningTaskPaneToolbar
					&& this.OwningToolbarInternal.OwningTaskPaneToolbar.ShowHeaderLabelInToolbar )
					return false;

				// Only return the value from the CustomizedSettings if it was set by the 
				// customization via Settings Dialog.
				// 
				if ( this.ShouldSerializeCustomizedIsFirstInGroup( true ) )
				{
					if ( DefaultableBoolean.True != this.CustomizedIsFirstInGroup )
						return false;
					return true;
				}

				// AS - 12/6/01
				// Use the InstanceProps.
				if ( null != this.instanceProps )
					return this.instanceProps.IsFirstInGroup;
				
				return this.DefaultIsFirstInGroup;
			}
		}

		#endregion // IsFirstInGroup

		#region IsPopularCommand

		/// <summary>
		/// Returns bool inidcating if the item is a popular command
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsPopularCommand
		{
			get
			{
				// Without shared props, the tool is not a popular command.
				if ( null == this.sharedProps )
					return false;

				return this.sharedProps.PopularCommand;
			}
		}

		#endregion // IsPopularCommand

		#region IsRootTool

		/// <summary>
		/// Returns true if this is a root tool. The underlying instance of a tool that is directly added to the <see cref="UltraToolbarsManager.Tools"/> collection of a <see cref="UltraToolbarsManager"/> is a root tool.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool IsRootTool
		{
			get 
			{
				// AS 12/7/07
				// The Owner of the root tool was RibbonGroup
				// which could lead to some issues in the tool looking up its ownertoolbarsmanager.
				//
				return this.ParentCollectionOwner is UltraToolbarsManager;
			}
		}

		/// <summary>
		/// Determines if this tool is one of the Infragistics stock items. <b>Not Used.</b>
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false) ]
		public virtual bool IsStockItem
		{
			get { return this.isStockItem; }
			set { this.isStockItem = value; }
		}

		#endregion // IsRootTool

		#region IsVisibleInCustomizer

		/// <summary>
		/// Returns true if the tool is visible in the customize dialog.
		/// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsVisibleInCustomizer
		{
			get
			{
				// The customizer flag counts only once it has been initialized. Until then, the
				// type's default decides.
				if ( null != this.sharedProps 
					&& this.sharedProps.IsShowInCustomizerInitialized )
					return this.sharedProps.ShowInCustomizer;

				return DefaultShowInCustomizer;
			}

		}

		#endregion // IsVisibleInCustomizer

		#region Key

		/// <summary>
		/// Overridden. <see cref="KeyedSubObjectBase"/>
		/// </summary>
		[ LocalizedCategory("LC_Data"), LocalizedDescription("LD_ToolBase_P_Key"), MergableProperty(false) ]
		public override string Key
		{
			get
			{
				return base.Key;
			}
			set
			{
				// SSP 8/15/02
				// Keep the key of the root tool and all its instances in sync.
				//
				if ( ToolbarsManagerUtilities.IsNullOrEmpty( value ) )
					throw new ArgumentNullException( Shared.SR.GetString("LE_V2_Exception_64" ));

				UltraToolbarsManager manager = this.ToolbarsManager;
				// Keys can only be changed at design time or when there is no manager. At run time
				// the setter throws even if the new value matches the old one.
				if ( null != manager && ! manager.IsDesignMode )
					throw new NotSupportedException( Shared.SR.GetString("LE_V2_Exception_54" ) );

				// Setting a key equal to the current one does nothing, so it raises no change
				// notification and does no validation.
				if ( !this.Key.Equals( value ) )
				{
					this.VerifyCanBeModified();

					// The new key is checked against the manager's tools through the root tool
					// before anything changes. If that check throws, no copy has been renamed.
					ToolBase rootTool = this.SharedProps.RootTool;
					if ( null != rootTool && null != manager )
						manager.Tools.ValidateKeyChange( rootTool, value );

					// Every copy of the tool has to carry the same key. The root and all shared
					// instances are updated through InternalSetKey, which does not run the checks
					// in this setter again.
					base.Key = value;

					if ( null != rootTool )
					{
						if ( ! this.IsRootTool )
							rootTool.InternalSetKey( value );

						foreach ( ToolBase instance in this.SharedProps.ToolInstances )
							instance.InternalSetKey( value );
					}

					// A single notification is raised for this tool after all the copies have been
					// updated.
					this.NotifyPropChange( PropertyIds.Key );
				}
			}
		}

		/// <summary>
		/// Overridden. See <see cref="SubObjectBase.ShouldSerialize"/> method for details.
		/// </summary>		
		public override bool ShouldSerializeKey( )
		{
			// SSP 8/6/02
			// Always return false just like all the other method with ShouldSerialize as prefix.
			//
			return false;
		}

		#endregion // Key

		#region KeyTipResolved

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string KeyTipResolved
		{
			get
			{
				// A key tip in the shared props takes precedence over the instance one. Reading
				// InstanceProps here can create instance props, or drop them for a root tool.
				if ( null != this.SharedProps.KeyTip )
					return this.SharedProps.KeyTip;

				if ( this.InstanceProps != null )
					return this.InstanceProps.KeyTip;

				return null;
			}
		}
		#endregion KeyTipResolved

		#region MaxWidthResolved

		/// <summary>
		/// Returns the resolved maximum width. If the InstanceProps or SharedProps has the MaxWidth initialized, then that value is returned. Otherwise zero is returned, which means the width of the tool is not restricted.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int MaxWidthResolved
		{
			get
			{
				// Zero means there is no width limit. The instance value is used before the shared
				// one, and only a value that was explicitly set counts.
				if ( null != this.UnderlyingTool && null != this.UnderlyingTool.instanceProps && this.UnderlyingTool.instanceProps.ShouldSerializeMaxWidth( ) )
					return this.UnderlyingTool.instanceProps.MaxWidth;

				if ( null != this.UnderlyingTool && this.UnderlyingTool.SharedProps.ShouldSerializeMaxWidth( ) )
					return this.UnderlyingTool.SharedProps.MaxWidth;

				return 0;
			}
		}

		#endregion // MaxWidthResolved

		#region MinWidthResolved

		/// <summary>
		/// Returns resolved the minimum width. If any of the InstanceProps or SharedProps has the MinWidth initialized, then the value is returned.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public int MinWidthResolved
		{
			get
			{ 
				ToolBase underlyingTool = this.UnderlyingTool;

				if ( null != underlyingTool && null != underlyingTool.instanceProps
					&& underlyingTool.instanceProps.ShouldSerializeMinWidth() )
					return underlyingTool.instanceProps.MinWidth;

				if ( null != underlyingTool && underlyingTool.SharedProps.ShouldSerializeMinWidth() )
					return underlyingTool.SharedProps.MinWidth;

				// If no minimum width is set, it falls back to the width of MinimumSize, which is
				// 16 unless a subclass overrides it.
				return this.MinimumSize.Width;
			}
		}

		#endregion // MinWidthResolved

		#region MinimumSize

		/// <summary>
		/// The minimum size of the tool.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Size MinimumSize
		{
			get
			{
                return new System.Drawing.Size(16, 16);
			}
		}

		#endregion // MinimumSize

		#region Owner

		///	<summary>
		///	Returns the owner of the tool. The owner of the tool may be an <see cref="UltraToolbarsManager"/>, an<b> 
		///	</b><see cref="UltraToolbarBase"/> or a <see cref="PopupMenuTool"/>. The <see cref="ToolBase.Owner"/> property may be Nothing when the tool is in the tools collection.<br />
		///	PLEASE NOTE: If the tool is part of a popup tool's popup (opened popup) then Owner returns the owner of the popup tool.
		///	</summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public object Owner
		{
			get 
			{
				// If the tool is parented under a popup opened under another tool,
				// then return the attachedParentTool's Owner.
				//
				if ( null != this.attachedParentTool )
					return this.attachedParentTool.Owner;

				object ownerCollection = this.ParentCollectionOwner;

				if ( null != ownerCollection )
					return ownerCollection;

				// System actions, application menu pin button and system menus
				// have their own actual owners.
				//
				// ------------------------------------------------------------------------------
				SystemActionTool systemActionTool = this as SystemActionTool;
				if ( null != systemActionTool )
					return systemActionTool.ActualOwner;

				RibbonPinButtonTool pinButtonTool = this as RibbonPinButtonTool;
				if ( null != pinButtonTool )
					return pinButtonTool.ActualOwner;

				SystemMenuTool sysMenuTool = this as SystemMenuTool;
				if ( null != sysMenuTool )
					return sysMenuTool.ActualOwner;
				// ------------------------------------------------------------------------------

				return null;
			}
		}

		#endregion // Owner

		#region OwnerIsApplicationMenuArea

		/// <summary>
		/// Boolean flag indicating if the owner is the ApplicationMenuArea
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsApplicationMenuArea
		{
			get 
			{
				return this.Owner is ApplicationMenuArea;
			}
		}

		#endregion // OwnerIsApplicationMenuArea

		#region OwnerIsApplicationMenuAreaBase

		/// <summary>
		/// Boolean flag indicating if the owner is an ApplicationMenuArea base class
		/// (ApplicationMenu, ApplicationMenu2010, ToolbarsManagerAlertTool, 
		/// ApplicationMenu2010SubArea)
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsApplicationMenuAreaBase
		{
			get 
			{
				return this.Owner is ApplicationMenuAreaBase;
			}
		}

		#endregion // OwnerIsApplicationMenuAreaBase

		#region OwnerIsMenu

		///	<summary>
		///	Returns true if the Owner of this tool is a <see cref="PopupMenuTool"/>.
		///	</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsMenu
		{
			get { return this.Owner is PopupMenuTool; }
		}

		#endregion // OwnerIsMenu

		#region OwnerIsApplicationMenu2010NavigationMenu

		/// <summary>
		/// Returns true if the Owner of this tool is a Ribbon <see cref="NavigationMenu"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsApplicationMenu2010NavigationMenu
		{
			get { return this.Owner is NavigationMenu; }
		}

		#endregion // OwnerIsApplicationMenu2010NavigationMenu

		#region OwnerIsApplicationMenu2010ContentArea
		/// <summary>
		/// Returns true if this tool is intended to be used a content area of the 
		/// Application Menu
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsApplicationMenu2010ContentArea
		{
			get
			{
				// Only a tool owned by a menu can sit in the 2010 content area, and then only
				// while it is on the backstage.
				if (this.OwnerIsMenuInternal)
				{
					return this.IsOnBackStage;
				}

				return false;
			}
		}
		#endregion OwnerIsApplicationMenu2010ContentArea
		
		#region OwnerIsNavigationToolbar

		/// <summary>
		/// Returns true if the Owner of this tool is a <see cref="NavigationToolbar"/>.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public bool OwnerIsNavigationToolbar
		{
			get 
			{
				return this.Owner is NavigationToolbar;
			}
		}

		#endregion // OwnerIsNavigationToolbar

		#region OwnerIsNull

		///	<summary>
		///	Returns true if the Owner is Nothing.
		///	</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsNull
		{
			get { return this.Owner == null; }
		} 

		#endregion // OwnerIsNull

		#region OwnerIsRibbonGroup

		/// <summary>
		/// Returns flag indicating if the owner is an <see cref="RibbonGroup"/>
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsRibbonGroup
		{
			get { return this.Owner is RibbonGroup; }
		}

		#endregion // OwnerIsRibbonGroup

		#region OwnerIsToolbar

		///	<summary>
		///	Returns true if the Owner of this tool is a <see cref="UltraToolbar"/>.
		///	</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsToolbar
		{
			get { return null != this.Owner as UltraToolbar; }
		}

		#endregion // OwnerIsToolbar

		#region OwnerIsToolbarBase

		///	<summary>
		///	Returns true if the Owner of this tool is a <see cref="UltraToolbarBase"/>.
		///	</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsToolbarBase
		{
            get { return this.Owner is UltraToolbarBase; }
		}

		#endregion // OwnerIsToolbarBase

		#region OwnerIsToolbarsManager

		///	<summary>
		///	Returns true if the Owner of this tool is an <see cref="UltraToolbarsManager"/>.
		///	</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool OwnerIsToolbarsManager
		{
			get { return this.Owner is UltraToolbarsManager; }
		}

		#endregion // OwnerIsToolbarsManager

		#region OwningApplicationMenuArea

		/// <summary>
		/// Gets the <see cref="ApplicationMenuArea"/> if this tool lives in ApplicationMenuArea.
		/// </summary>
		/// <value>Null if the tool doesn't live in <see cref="ApplicationMenuArea"/>.</value>
		/// <seealso cref="ToolBase.OwnerIsApplicationMenuArea"/>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public ApplicationMenuArea OwningApplicationMenuArea
		{
			get 
			{ 
				return this.Owner as ApplicationMenuArea;
			}
		}

		#endregion // OwningApplicationMenuArea

		#region OwningApplicationMenuAreaBase

		/// <summary>
		/// Gets the <see cref="ApplicationMenuAreaBase"/> if this tool lives in an<b> 
		/// </b>ApplicationMenuArea base class.
		/// </summary>
		/// <value>Null if the tool doesn't live in an ApplicationMenuArea base class.</value>
		/// <seealso cref="ToolBase.OwnerIsApplicationMenuAreaBase"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ApplicationMenuAreaBase OwningApplicationMenuAreaBase
		{
			get
			{
				return this.Owner as ApplicationMenuAreaBase;
			}
		}

		#endregion // OwningApplicationMenuAreaBase
		
		#region OwningMenu

		///	<summary>
		///	Gets the <see cref="PopupMenuTool"/> that owns this tool. The property will return
		///	Nothing if the <see cref="ToolBase.Owner"/> property is not a <see cref="PopupMenuTool"/>.
		///	</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PopupMenuTool OwningMenu
		{
			get { return this.Owner as PopupMenuTool; }
		}

		#endregion // OwningMenu

		#region OwningApplicationMenu2010NavigationMenu

		/// <summary>
		/// Gets the <see cref="NavigationMenu"/> that owns this tool. The property will return
		/// Nothing if the <see cref="ToolBase.Owner"/> property is not a <see cref="NavigationMenu"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NavigationMenu OwningApplicationMenu2010NavigationMenu
		{
			get { return this.Owner as NavigationMenu; }
		}

		#endregion // OwningApplicationMenu2010NavigationMenu

		#region OwningNavigationToolbar

		/// <summary>
		/// Gets the <see cref="NavigationToolbar"/> that owns this tool. The property will return Nothing if the <see cref="ToolBase.Owner"/> property is not a <see cref="NavigationToolbar"/>.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public NavigationToolbar OwningNavigationToolbar
		{
			get { return this.Owner as NavigationToolbar; }
		}

		#endregion // OwningNavigationToolbar

		#region OwningRibbonGroup

		/// <summary>
		/// Returns the <see cref="RibbonGroup"/> that owns this tool
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RibbonGroup OwningRibbonGroup
		{
			get { return this.Owner as RibbonGroup; }
		}

		#endregion // OwningRibbonGroup

		#region OwningToolbar

		///	<summary>
		///	Gets the <see cref="UltraToolbar"/> that owns this tool. The property will return 
		///	Nothing if the <see cref="ToolBase.Owner"/> property is not a <see cref="UltraToolbar"/>.
		///	</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraToolbar OwningToolbar
		{
            get { return this.Owner as UltraToolbar; }
		}

		#endregion // OwningToolbar

		#region OwningToolbarBase

		///	<summary>
		///	Gets the <see cref="UltraToolbarBase"/> that owns this tool. The property will return 
		///	Nothing if the <see cref="ToolBase.Owner"/> property is not a <see cref="UltraToolbarBase"/>.
		///	</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraToolbarBase OwningToolbarBase
		{
			get { return this.Owner as UltraToolbarBase; }
		}

		#endregion // OwningToolbarBase

		#region ParentCollection

		/// <summary>
		/// Returns the tools collection that this tool is contained in.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolsCollectionBase ParentCollection
		{
			get { return this.parentCollection; }	
		}

		#endregion // ParentCollection

		#region RecentlyUsedResolved

		/// <summary>
		/// Indicates if the tool is a was recently used.
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool RecentlyUsedResolved
		{
			get
			{
				// Only return the value from the CustomizedSettings if it was set by the 
				// customization via Settings Dialog.
				// 
				if ( this.ShouldSerializeCustomizedRecentlyUsed( true ) )
				{
					if ( DefaultableBoolean.True != this.CustomizedRecentlyUsed )
						return false;
					return true;
				}

				// When instance props exist, a tool counts as recently used if that flag is set or
				// if the underlying tool has been clicked at least once. Without instance props,
				// it always counts as recently used.
				if ( null != this.UnderlyingTool && null != this.UnderlyingTool.instanceProps )
				{
					if ( this.UnderlyingTool.instanceProps.RecentlyUsed )
						return true;
					else
						return this.UnderlyingTool.ClickCount > 0;
				}

				return true;				
			}
		}

		#endregion // RecentlyUsedResolved

		#region Ribbon Customized LargeImage/direction/MinimumSize/PreferredSize

		/// <summary>
		/// Gets or sets the customized RibbonLargeImage.
		/// </summary>
		/// <remarks>
		/// <seealso cref="RibbonLargeImage"/>
		/// </remarks>
		[ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ) ]
		public object RibbonCustomizedLargeImage
		{
			get 
			{ 
				return this.ribbonCustomizedLargeImage; 
			}
			set
			{
				// Assigning a new large image changes the metrics version, so cached metrics are
				// worked out again. Assigning the same reference does nothing.
				if ( value != this.ribbonCustomizedLargeImage )
				{
					this.ribbonCustomizedLargeImage = value;
					this.SharedProps.BumpMetricsVersion();
				}
			}
		}

		internal bool ShouldSerializeRibbonCustomizedLargeImage()
		{
			return null != this.RibbonCustomizedLargeImage;
		}

		/// <summary>
		/// The customized MinimumRibbonToolSize of the tool. Default value of the property is <b>RibbonToolSize.Default</b>.
		/// </summary>
		/// <remarks>
		/// <seealso cref="ToolBase.RibbonCustomizedPreferredSize"/>
		/// <seealso cref="ToolBase.RibbonCustomizedLargeImage"/>
		/// <seealso cref="RibbonGroup.LayoutStyle"/>
		/// </remarks>
		[ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ) ]
		public RibbonToolSize RibbonCustomizedMinimumSize
		{
			get 
			{ 
				return this.ribbonCustomizedMinimumSize; 
			}
			set
			{
				// Values that are not defined in RibbonToolSize are rejected before any state
				// changes.
				if ( ! Enum.IsDefined( typeof( RibbonToolSize ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( RibbonToolSize ) );

				// Metrics are marked dirty only when the value actually changes.
				if ( value != this.ribbonCustomizedMinimumSize )
				{
					this.ribbonCustomizedMinimumSize = value;

					this.DirtyMetrics();
				}
			}
		}

		internal bool ShouldSerializeRibbonCustomizedMinimumSize()
		{
			// Only a value other than Default is written out.
			return RibbonToolSize.Default != this.RibbonCustomizedMinimumSize;
		}

		/// <summary>
		/// The customized preferred size of the tool. Default value of the property is <b>RibbonToolSize.Default</b>.
		/// </summary>
		/// <remarks>
		/// <seealso cref="ToolBase.RibbonCustomizedMinimumSize"/>
		/// <seealso cref="ToolBase.RibbonCustomizedLargeImage"/>
		/// <seealso cref="RibbonGroup.LayoutStyle"/>
		/// </remarks>
		[ Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ), EditorBrowsable( EditorBrowsableState.Never ) ]
		public RibbonToolSize RibbonCustomizedPreferredSize
		{
			get 
			{ 
				return this.ribbonCustomizedPreferredSize; 
			}
			set
			{
				if ( ! Enum.IsDefined( typeof( RibbonToolSize ), value ) )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( RibbonToolSize ) );

				// As with the minimum size, only a real change marks the metrics dirty.
				if ( value != this.ribbonCustomizedPreferredSize )
				{
					this.ribbonCustomizedPreferredSize = value;

					this.DirtyMetrics();
				}
			}
		}
		#endregion // Ribbon Customized LargeImage/direction/MinimumSize/PreferredSize
	}
}
