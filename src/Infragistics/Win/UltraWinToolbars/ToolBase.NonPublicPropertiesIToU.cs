namespace Infragistics.Win.UltraWinToolbars
{
	#region Using directives

	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using Infragistics.Shared;
	using Infragistics.Win;
	using System.Collections;
	using Infragistics.Win.AppStyling;
	using System.Windows.Automation;
	using System.Linq;
	using Infragistics.Win.Notifications;
    using Infragistics.Shared.Serialization;

	#endregion // Using directives

	#region ToolBase

	/// <summary>
	/// An abstract class that is base class to all tools.
	/// </summary>
	/// <remarks>
	/// <p class="body">Classes of this type are used to describe the characterisitics of a particular tool. <see cref="UltraToolbar"/>, <see cref="PopupMenuTool"/>, or <see cref="RibbonGroup"/> are examples of objects that uses objects of this type to describe the characterisitics of its tools.
	/// <see cref="UltraToolbarsManager"/> is also an object that consumes the behavior of this object by proxy.</p>
	/// </remarks>
	public abstract partial class ToolBase : KeyedSubObjectBase, IComparable, IProcessMnemonic, IKeyTipProvider, INotificationBadgeProvider, INotificationBadgeSettingsOwner
	{
		
		#region Constructor

		
		internal bool IsToolInEditMode
		{
			get
			{
				if (this.ToolbarsManager == null || this.Editor == null || !this.Editor.IsInEditMode)
					return false;

				// Only the tool whose editor area owns the element being edited counts; tools
				// match by SharedProps, so several instances of one tool all report edit mode
				// together.
				ToolEditorAreaUIElement editorArea = this.Editor.ElementBeingEdited.OwnerContext as ToolEditorAreaUIElement;
				ToolBase tool = null != editorArea ? editorArea.Tool : null;
				if ( tool != null && tool.SharedProps == this.SharedProps)
					return true;
				// An MDI-merged tool wraps the child tool, so the comparison is retried against
				// its underlying tool before giving up.
				if (tool != null && tool.IsMdiMergeTool)
					tool = tool.UnderlyingTool;
				return tool != null && tool.SharedProps == this.SharedProps;
			}
		}

		internal LargeRibbonButtonTextInfoCache LargeRibbonButtonTextInfo
		{
			get
			{
				// An attached child tool shares the text info of the parent it is displayed
				// within, for both reading and writing.
				if ( null != this.AttachedParentTool )
					return this.AttachedParentTool.LargeRibbonButtonTextInfo;

				// The cached text info is only valid for large ribbon tools, so it is dropped as
				// soon as the tool is not large.
				if ( !this.IsLargeRibbonTool )
					this.largeRibbonButtonTextInfo = null;

				return this.largeRibbonButtonTextInfo;
			}
			set
			{
				if ( null != this.AttachedParentTool )
				{
					this.AttachedParentTool.LargeRibbonButtonTextInfo = value;
					return;
				}

				this.largeRibbonButtonTextInfo = value;
			}
		}

		internal bool IsSpecialTool
		{
			get
			{
				return this is QuickCustomizeToolBase
					|| this is SystemActionTool
					|| this is Infragistics.Win.UltraWinToolbars.Design.NewToolPlaceHolderTool
					|| this is TaskPaneToolbarMenuTool
					|| this is ToolbarCloseButtonTool
					|| this is TaskPaneNavigationTool
					|| this is TaskPaneToolbarLabelTool
					|| this is QatQuickCustomizeTool
					|| this is SystemMenuTool
					|| this is RibbonPinButtonTool;
			}
		}

		#region InstanceDisplaysImage
		/// <summary>
		/// Returns a value indicating if the tool instance displays an image.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns a boolean value indicating if the tool displays an image. This value is used by the UltraToolbarsManager to determine if an image layout area is needed on drop down menus and to determine how an image should be placed on tools displayed on toolbars.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool InstanceDisplaysImage
		{
			get
			{
				return this.InstanceDisplaysImageInternal;
			}
		}

		internal virtual bool InstanceDisplaysImageInternal
		{
			get			
			{


				// Defaults come from the underlying tool so an instance behaves like the tool it
				// was created from; the tool itself is used when there is no underlying tool.
				ToolBase utool = this.UnderlyingTool;
				if (null == utool)
					utool = this;

				// A size info set by ribbon layout takes priority over every owner and display
				// style rule below.
				if (null != this.CurrentToolSizeInfo)
					return this.CurrentToolSizeInfo.DisplayImage;


				Object owner = this.Owner;
				Object ownerToUse = this.OwnerInternal;
				
				// System and task pane label tools ignore DisplayStyle and use only their type
				// defaults for the owner kind.
				if (this is SystemActionTool ||
					this is SystemMenuTool ||
					this is TaskPaneToolbarLabelTool)
				{
					if (	ownerToUse is PopupMenuTool ||
						owner is ApplicationMenuAreaBase)
						return utool.DefaultInstanceDisplaysImageOnMenus;
					else if (	ownerToUse is UltraToolbarBase)
						return utool.DefaultInstanceDisplaysImageOnToolbars;
					return false;
				}

				// If the tool appears on a vertical toolbar and its popup has 'Segmented'
				// DisplayDropDownArrow then return true.
				//
				if ( ownerToUse is UltraToolbarBase && this.IsVertical )
				{
					PopupToolBase popupTool = this.PopupTool;
					if ( null != popupTool && popupTool.DisplayDropDownArrowSegmented )
						return true;
				}
		
				// DefaultForToolType and the conditional styles that do not apply here break out
				// and fall through to the owner based defaults below.
				switch ( this.DisplayStyleResolved )
				{
					case ToolDisplayStyle.DefaultForToolType:
						// This case will fall to the second switch case.
					break;
					case ToolDisplayStyle.TextOnlyAlways:
						return false;
					case ToolDisplayStyle.TextOnlyInMenus:
						if ( ownerToUse is PopupMenuTool || owner is ApplicationMenuAreaBase )
							return false;
						else
							break;
					case ToolDisplayStyle.ImageAndText:
						return true;
					case ToolDisplayStyle.ImageOnlyOnToolbars:
						if ( ownerToUse is UltraToolbarBase  )
							return true;
						else
							// This case will fall to the second switch case.
							break;
				}
		
				// Use the underlying tool for default values.
				//
				if ( ownerToUse is PopupMenuTool || owner is ApplicationMenuArea || owner is ContentArea)
					return utool.DefaultInstanceDisplaysImageOnMenus;
				else if ( ownerToUse is NavigationMenu )
					return utool.DefaultInstanceDisplaysImageOnNavigationMenu;
				else if ( ownerToUse is UltraToolbarBase )
					return utool.DefaultInstanceDisplaysImageOnToolbars;

				return false;
			}
		}
		#endregion //InstanceDisplaysImage

		#region InstanceDisplaysText
		/// <summary>
		/// Returns a value indicating if the tool instance displays text.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns a boolean value indicating if the tool displays text. This value is used by the UltraToolbarsManager to determine when and how to display text on the tools.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool InstanceDisplaysText
		{
			get
			{


				ToolBase utool = this.UnderlyingTool;
				if (null == utool)
					utool = this;

				if (null != this.CurrentToolSizeInfo)
					return this.CurrentToolSizeInfo.DisplayText;

				// QAT tools show only their image, except a state button drawn as a glyph, which
				// needs its text beside the glyph.
				if ( this.IsOnQat && ! ( this is StateButtonTool && ( (StateButtonTool)this ).ToolbarDisplayStyle == StateButtonToolbarDisplayStyle.Glyph ) )
					return false;

				Object owner = this.Owner;
				Object ownerToUse = this.OwnerInternal;
				UltraToolbarBase toolbarToUse = ownerToUse as UltraToolbarBase;

				bool isPopupMenu = ownerToUse is PopupMenuTool;
                bool isApplicationMenu = owner is ApplicationMenuAreaBase;

                if (this is SystemActionTool ||
                    this is SystemMenuTool ||
                    this is ToolbarCloseButtonTool ||
                    this is TaskPaneNavigationTool ||
                    this is TaskPaneToolbarLabelTool)
                {
                    if (isPopupMenu || isApplicationMenu)
                        return utool.DefaultInstanceDisplaysTextOnMenus;
                    else if (null != toolbarToUse)
                        return utool.DefaultInstanceDisplaysTextOnToolbars;
                    return false;
                }

				// If the tool appears on a vertical toolbar and its popup has 'Segmented'
				// DisplayDropDownArrow and the tool displays image, then don't show the text.
				//
				if ( null != toolbarToUse && this.IsVertical )
				{
					PopupToolBase popupTool = this.PopupTool;
					if ( null != popupTool && popupTool.DisplayDropDownArrowSegmented 
						&& this.InstanceDisplaysImage )
					{
						return false;
					}				
				}

				switch ( this.DisplayStyleResolved )
				{
					case ToolDisplayStyle.TextOnlyAlways:
					case ToolDisplayStyle.ImageAndText:
						return true;
					case ToolDisplayStyle.ImageOnlyOnToolbars:
						if ( null != toolbarToUse  )
							return false;
				
						// This case will fall to the second switch case.
						break;					
				}

				// Use the underlying tool for default values.
				//
				if ( isPopupMenu || isApplicationMenu)
					return utool.DefaultInstanceDisplaysTextOnMenus;
				else if ( null != toolbarToUse )
					return utool.DefaultInstanceDisplaysTextOnToolbars;


				return false;
			}
        }
        #endregion //InstanceDisplaysText

        internal bool IsLargeRibbonTool
        {
            get
            {
                // Equality against the shared Large size info identifies large ribbon tools; a
                // null size info is never large.
                return RibbonToolSizeInfo.Large.Equals(this.CurrentToolSizeInfo);
            }
        }

        internal virtual bool IsMdiMergeTool
		{
			get
			{
				return false;
			}
		}

		// Indicates if the toolbar owning the tool is being dragged.
		//
		internal bool IsToolbarBeingDragged
		{
			get
			{
				if ( this.OwnerIsToolbarInternal )
				{
					UltraToolbarsManager tbsMgr = this.ToolbarsManagerInControl;
					if ( null != tbsMgr )
						return tbsMgr.IsToolbarBeingDragged( this.OwningToolbarInternal );
				}
				return false;
			}
		}

		internal bool IsVertical
		{
			get
			{
				if ( this is QuickCustomizeToolBase )
				return this.IsArrangedVertically;

				UltraToolbarBase toolbar = this.OwningToolbarInternal;
				if ( null != toolbar && ToolOrientation.BaseOnToolbarOrientation != toolbar.ToolOrientationResolved )
					return ToolOrientation.Vertical == toolbar.ToolOrientationResolved;
			
				return this.IsArrangedVertically;
			}
		}

		internal string KeyboardShortcut
		{
			get
			{
				if ( !this.EnabledResolved || !this.VisibleResolved )
					return null;

				Shortcut shortCut ;
				// While the owning menu is the open popup being navigated, the mnemonic letter
				// from the caption is returned instead of the shortcut string.
				if ( this.OwnerIsMenuInternal && this.OwningMenuInternal.IsOpen
					&& this.ToolbarsManagerInControl.CurrentPopupControl.MenuAgent == this.OwningMenuInternal.MenuAgent )
				{
					// Without text on the menu, no caption letter is visible to press, so no
					// mnemonic is reported.
					if ( null == this.InstanceProps || !this.InstanceDisplaysText )
						return null;

					string caption = this.CaptionResolved;
					int i = caption.IndexOf( '&' );
					if ( i < 0 )
						return null;

					// The loop stops one character short of the end, so a trailing '&' or "&&"
					// pair at the end never yields a mnemonic. "&&" escapes a literal ampersand:
					// for "Save && E&xit" the first '&' is followed by '&', the search resumes
					// past the pair and returns "x".
					while ( i < caption.Length - 1 )
					{
						char ch = caption[i + 1];
						if ( char.IsLetterOrDigit( ch ) )
							return new string( ch, 1 );

						int previous = i;
						i = caption.IndexOf( '&', i + 2 );
						// IndexOf returns -1 when no further '&' exists, which is never greater
						// than the previous index, so this check also ends the loop.
						if ( i <= previous )
							break;
					}

					return null;
				}
				else
				{
					shortCut = this.ShortcutResolved;
					if ( Shortcut.None != shortCut && null != this.UnderlyingTool )				
						return this.UnderlyingTool.SharedProps.ShortcutString;

					return null;
				}
			}
		}

		internal virtual string KeyTipResolvedInternal
		{
			get
			{
				if ( this.IsOnQat )
				{
					ToolBase thisTool = this;
					QuickAccessToolbar qat = this.OwningToolbarInternal as QuickAccessToolbar;

					// When the manager is MDI-merged and we're merging the tools in the QAT, the QAT will
					// bump the tools to a bumped tools toolbar on the child manager, but those tools will still
					// be on the QAT. In that case use the tool this one was cloned from and the main QAT.
					if (this.OwningToolbarInternal.IsBumpedToolsToolbar
						&& this.OwningToolbarInternal.MainRootToolbar is QuickAccessToolbar)
					{
						thisTool = this.clonedFromTool;
						qat = (QuickAccessToolbar)this.OwningToolbarInternal.MainRootToolbar;
					}

					// Key tips on the QAT are positional: the visible index of the tool selects
					// the tip, so hidden tools take no slot.
					return qat.GetKeyTipAtIndex( qat.Tools.VisibleIndexOf( thisTool ) );
				}

				return this.KeyTipResolved;
			}
		}

		internal bool LimitSpringUsingMaxWidth
		{
			get
			{
				// TaskPaneToolbarLabelTool's minimum size is zero since it can become really small.
				// 
				return this is TaskPaneToolbarMenuTool || this is TaskPaneToolbarLabelTool;
			}
        }

        internal MdiMergeState MdiMergeState
		{
            get { return this.mdiMergeState; }
            set { this.mdiMergeState = value; }
        }

		internal bool WasInstanceCreatedToHostChildTool
        {
			get
			{
				// Merge data on the Tag marks a temporary merge instance; one with no parent tool
				// exists only to host the child tool.
				ToolsCollectionBase.MergeToolData mergeData = this.Tag as ToolsCollectionBase.MergeToolData;
				if ( null != mergeData )
					return null == mergeData.ParentTool;

                return (this.MdiMergeState & MdiMergeState.CreatedInstanceToHostChildTool) == MdiMergeState.CreatedInstanceToHostChildTool;
			}
		}

		internal int MergeOrderResolved
		{
			get
			{
				// Always return the merge order from the underlying tool.
				// 
				ToolBase underlyingTool = this.UnderlyingTool;
				// Merge order always comes from the underlying tool so every instance of a tool
				// sorts the same way during merging.
				if ( null != underlyingTool && underlyingTool != this )
					return underlyingTool.MergeOrderResolved;

				// A negative cached merge order means none was cached, so SharedProps supplies the
				// value.
				if ( this.IsMdiMergeTool && this.cachedMergeOrder >= 0 )
					return this.cachedMergeOrder;

				return this.SharedProps.MergeOrder;
			}
		}

		internal virtual void OnToolbarsManagerInitialized()
		{
			this.SyncControlAfterLoad();
		}

		internal int OwnerIndex
		{
			get
			{
				ToolsCollectionBase.MergeToolData mergeData = this.Tag as ToolsCollectionBase.MergeToolData;
				if ( null != mergeData )
				{
					// A merge instance reports the owner index of the parent tool when present,
					// otherwise that of the child tool.
					return null != mergeData.ParentTool ? mergeData.ParentTool.OwnerIndex : mergeData.ChildTool.OwnerIndex;
				}
					
				// A negative cached index means no cache; root tools then have no owner index and
				// report -1.
				if ( this.cachedOwnerIndex < 0 )
				{
					if ( this.IsRootTool )
						return -1;
					else
						return this.Index;
				}
				else
				{
					return this.cachedOwnerIndex;
				}
			}
		}

		internal int OwnerOccurrence
		{
			get
			{
				// Zero means no cached occurrence; it is then taken from the underlying tool for
				// merged tools or counted in the parent collection.
				if ( 0 == this.cachedOwnerOccurrence )
				{
					if ( this.IsMdiMergeTool && null != this.UnderlyingToolRaw )
						return this.UnderlyingToolRaw.OwnerOccurrence;

					if ( null != this.parentCollection )
						return this.parentCollection.GetOccurrenceNumber( this );
				}

				return this.cachedOwnerOccurrence;
			}
		}

		internal SettingsBase OwnerSettings
		{
			get
			{
                object ownerInternal = this.OwnerInternal;

				if( ownerInternal is PopupMenuTool )
					return ((PopupMenuTool)ownerInternal).Settings;

				// In Office2000 style every toolbar, popup or not, uses its own settings.
				if( ownerInternal is UltraToolbarBase && this.ToolbarsManagerInControl.StyleResolved == ToolbarStyle.Office2000 )
					return ((UltraToolbarBase)ownerInternal).SettingsInternal;
				
				// We need to get the settings to determine the preferred size
				// for the tool.
				if( ownerInternal is UltraToolbarBase )
				{
					UltraToolbarBase toolbar = (UltraToolbarBase)ownerInternal;

					// if the toolbar is a popup tab toolbar then return the
					// settings from the popup's settings collection
					if (toolbar.ToolbarType == ToolbarType.Popup)
					{
						PopupMenuTool popup = null;

						if (toolbar.TearawayToolOwnerInternal != null)
							popup = toolbar.TearawayToolOwnerInternal.UnderlyingTool as PopupMenuTool;
						
						if (popup != null)
							return popup.Settings;
					}
					else
						return toolbar.SettingsInternal;
				}

				if( ownerInternal is RibbonGroup )
					return ((RibbonGroup)ownerInternal).Settings;

				if( ownerInternal is ApplicationMenuAreaBase )
					return ((ApplicationMenuAreaBase)ownerInternal).Settings;

				return null;
			}
		}

		internal Object OwnerInternal
		{
			get
			{
				Object ownerToUse = this.Owner;

				// In 2010 we place 2 toolbars inside a TaskPaneToolbar.
				// The header toolbar should be used when the tool is any supported TaskPane tool
				// The HeaderToolbar cannot contain navigation, label and menu tools
				// so if the tool is one of those we should return the Minimized toolbar.
				//
				UltraTaskPaneToolbar taskPaneToolbar = ownerToUse as UltraTaskPaneToolbar;
				if (null != taskPaneToolbar)
				{
					// The task pane header toolbar cannot hold ordinary tools, so those resolve to
					// the navigation menu tool while the close, navigation, label and menu tools
					// use the header toolbar.
					if (! (this is ToolbarCloseButtonTool) && ! (this is TaskPaneNavigationTool)
						&& ! (this is TaskPaneToolbarLabelTool) 
						&& ! (this is TaskPaneToolbarMenuTool)
						)
					{
						return ((UltraTaskPaneToolbar)ownerToUse).NavigationMenuTool;
					}
					else
						return taskPaneToolbar.HeaderToolbar;
				}

				return ownerToUse;
			}
		}

		internal bool OwnerIsMenuInternal
		{
			get
			{
				return this.OwnerInternal is PopupMenuTool;
			}
		}
		
		internal bool OwnerIsPopup
		{
			get
			{
				return UltraToolbarsManager.OwnerIsPopup( this.OwnerInternal );
			}
		}

		internal bool OwnerIsRibbonTabItemToolbarInternal
		{
			get
			{
				return this.OwnerInternal is RibbonTabItemToolbar;
			}
		}

		internal bool OwnerIsToolbarInternal
		{
			get
			{
				return this.OwnerInternal is UltraToolbarBase;
			}
		}

		internal ToolBase ToolBeingDisplayed
		{
			get
			{
				return null != this.attachedParentTool ? this.attachedParentTool : this;
			}
		}

		internal Infragistics.Win.AppStyling.UIRole OwnerUIRoleInternal
		{
			get
			{
				object owner = this.OwnerInternal;

				UltraToolbarBase toolbar = owner as UltraToolbarBase;
				if ( null != toolbar )
					return toolbar.UIRole;

				PopupMenuTool popupTool = owner as PopupMenuTool;
				if ( null != popupTool )
					return popupTool.MenuUIRole;

				RibbonGroup ribbonGroup = owner as RibbonGroup;
				if ( null != ribbonGroup )
					return ribbonGroup.UIRole;

				ApplicationMenuArea applicationMenuArea = owner as ApplicationMenuArea;
				if (null != applicationMenuArea)
					return applicationMenuArea.UIRole;
                
                NavigationMenu navMenu = owner as NavigationMenu;
                if (null != navMenu)
                    return navMenu.UIRole;

				return null;
			}
		}

		internal PopupMenuTool OwningMenuInternal
		{
			get
			{
				return this.OwnerInternal as PopupMenuTool;
			}
		}

		internal UltraToolbarBase OwningToolbarInternal
		{
			get
			{
				return this.OwnerInternal as UltraToolbarBase;
			}
		}

		protected internal object ParentCollectionOwner
		{
			get
			{
				if ( null == parentCollection )
					return null;

				return parentCollection.Owner;
			}
		}

		// Returns the popup tool that triggered the popup to be displayed.
		// This is the one that has Settings used to display the popup.
		// 
		internal PopupToolBase PopupTool
		{
			get
			{
				return this is PopupMenuTool ? (PopupToolBase)this : this.UnderlyingTool as PopupToolBase;
			}
		}

		// Not overridden by anything for now.
		//
		internal virtual bool RequiresOffice2007Support
		{
			get
			{
				return false;
			}
		}

		internal int ResizableExtentResolved
		{
			get
			{
				if ( this.IsOrientationSwitched )
					return this.Height;

				return this.WidthResolved;
			}
		}

		// Used by ToolsCollection to automatically change the large images for 
		// ribbon tools when ApplyImageStyle is called to change the image style of the tools.
		// 
		internal object RibbonCustomizedStockLargeImage
		{
			get
			{
				return this.ribbonCustomizedStockLargeImage;
			}
			set
			{
				this.ribbonCustomizedStockLargeImage = value;
			}
		}

		internal bool ShouldSerializeRibbonCustomizedStockLargeImage( )
		{
			return null != this.RibbonCustomizedStockLargeImage;
		}

		// Used by ToolsCollection to automatically change the small images for 
		// ribbon tools when ApplyImageStyle is called to change the image style of the tools.
		// 
		internal object RibbonCustomizedStockSmallImage
		{
			get
			{
				return this.ribbonCustomizedStockSmallImage;
			}
			set
			{
				this.ribbonCustomizedStockSmallImage = value;
			}
		}

		internal bool ShouldSerializeRibbonCustomizedStockSmallImage( )
		{
			return null != this.RibbonCustomizedStockSmallImage;
		}

		internal int SpringWidth
		{
			get
			{
				// Only a springing tool on a toolbar has a spring width; elsewhere it is 0.
				if ( this.OwnerIsToolbarInternal &&
					this.SpringResolved )
				{					
					// Use the spring width of the underlying tool. Since spring widths may change due to 
					// fillers getting added/removed, spring width always needs to be kept updated on the 
					// underlying tool.
					// 
					if ( null != this.underlyingTool && this.underlyingTool != this )
						return this.underlyingTool.springWidth;

					return this.springWidth;
				}
				
				return 0;
			}
			set
			{
				if ( null != this.underlyingTool && this.underlyingTool != this )
					this.underlyingTool.SpringWidth = value;

				this.springWidth = value;
			}
		}

		internal string StatusTextResolved
		{
			get
			{
				// Status text is taken only where it was explicitly set, first on this tool then
				// on the underlying tool, before falling back to the tooltip text.
				if ( null != this.sharedProps && this.sharedProps.ShouldSerializeStatusText( )  )
					return this.sharedProps.StatusText;

				if ( null != this.UnderlyingTool && null != this.UnderlyingTool.sharedProps
					&& this.UnderlyingTool.sharedProps.ShouldSerializeStatusText( ) )
					return this.UnderlyingTool.sharedProps.StatusText;

				// Fall back on the tooltip text.
				//
				return this.ToolTipTextResolved;
			}
		}

		internal UltraToolbarsManager ToolbarsManagerInControl
		{
			get
			{
				UltraToolbarsManager tbsMgr = null;
				if ( null != this.attachedParentTool )
					tbsMgr = this.attachedParentTool.ToolbarsManager;

				if ( null == tbsMgr )
				{
					tbsMgr = this.ToolbarsManager;

					if ( null == tbsMgr )
						return null;
				}

				// If it's a system menu tool or system action tool, don't return the mdi parent manager's manager.
				// 
				if ( this is SystemMenuTool || this is SystemActionTool )
					return tbsMgr;

				// Use the property that caches the MDI parent manager.
				//
				if ( tbsMgr.MdiParentManagerInternal != null && tbsMgr.IsMdiMerged )
					tbsMgr = tbsMgr.MdiParentManagerInternal;

				return tbsMgr;
			}
		}

        protected internal object UltimateOwner
        {
            get
            {
                object parent = this.OwnerInternal;

                // We need to move beyond the first tools that is not a list item tool.
                // 
                while (null != parent)
                {
                    PopupMenuTool popupTool = parent as PopupMenuTool;

                    if (null != popupTool)
                    {
                        Object parentsParent = popupTool.OwnerInternal;

                        if (parentsParent == null)
                            return popupTool;

                        parent = parentsParent;
                    }
                    else
                    {
                        // If we have a group then use the popup its displayed on if there
                        // is one
                        RibbonGroup group = parent as RibbonGroup;

                        if (group != null && group.OwningPopupTool != null)
                            parent = group.OwningPopupTool;
                        else
                        {
                            UltraToolbar toolbar = parent as UltraToolbar;

                            if (toolbar != null)
                                return toolbar;

                            break;
                        }
                    }
                }

                return parent;
            }
        }

		internal int UnCustomizedIndex
		{
			get
			{
				if ( null == this.unCustomizedParentCollection )
					return -1;

				ArrayList list = this.unCustomizedParentCollection.UnCustomizedTools;
				if ( null == list )
					return -1;

				// The cached index is trusted only if it is still in range and still points at
				// this tool; otherwise the list is searched again, giving -1 when absent.
				if ( ( 0 <= this.cachedUnCustomizedIndex ) && ( this.cachedUnCustomizedIndex < list.Count ) && 
					this == list[this.cachedUnCustomizedIndex] )
					return this.cachedUnCustomizedIndex;

				this.cachedUnCustomizedIndex = list.IndexOf( this );
				return this.cachedUnCustomizedIndex;
			}
		}

		internal ToolBase UnderlyingToolRaw
		{
			get
			{
				// PopupMenuTool gets bumped to popup tools collection if all of its children
				// get bumped.
				//
                if (this is PopupMenuTool && !this.IsRootTool
                    && null != this.sharedProps && null != this.sharedProps.RootTool )
                    return this.sharedProps.RootTool.underlyingTool;

				return this.underlyingTool;
			}
		}

		internal int UnderlyingToolOwnerOccurrence
		{
			get
			{
				return this.underlyingToolOwnerOccurrence;
			}
		}

		internal ToolTypeID UnderlyingToolTypeID
		{
			get
			{
				// The type ID is computed once and cached; it stays null while there is no
				// underlying tool, so it is retried later.
				if ( null == this.underlyingToolTypeID )
				{
					if ( null == this.UnderlyingTool )
						return null;

					this.underlyingToolTypeID = ToolTypeID.GetToolTypeIDFromType( this.UnderlyingTool.GetType( ) );
				}

				return this.underlyingToolTypeID;
			}
		}

		// A Menu will use large images for its children in the following order - 
		//	1. If the menu's (i.e. the popup tool) settings' is not set to Default then use the popup tool's setting.
		//		Note: this applies to app menus too
		//	2. if the tool that the menu is displayed on's - its owner - settings' setting is not default then use it.
		//		Note: In 2010 this will be the parent app menu general settings
		//	3. if running 2007 emulation mode then the app menu setting at the app menu area level is used.
		//
		// So if we just return the manager's setting we will be wrong in 2010 so we need to check the parent tool.
		// 
		internal bool UseLargeImagesOnMenuResolved
		{
			get
			{
				UltraToolbarsManager tbsMgr = this.ToolbarsManagerInControl;

				if (tbsMgr == null)
					return false; 

				// check the popup tool's setttings
				PopupMenuTool popup = this.OwningMenuInternal;

				if (popup != null)
				{
					DefaultableBoolean setting = popup.Settings.UseLargeImages;

					// The first non-Default setting wins, from the owning popup, then the left
					// application menu area, then the 2010 application menu, then the manager.
					if (setting != DefaultableBoolean.Default)
						return setting == DefaultableBoolean.True;

					// next check the parent app menu area
					ApplicationMenuArea appMenuArea = popup.OwningApplicationMenuArea;
					if (appMenuArea is ApplicationMenuLeftArea)
					{
						setting = appMenuArea.Settings.UseLargeImages;

						if (setting != DefaultableBoolean.Default)
							return setting == DefaultableBoolean.True;

						return appMenuArea.SettingsResolved.UseLargeImagesResolved;
					}
				}

				ApplicationMenuAreaBase appMenu2010 = this.OwningApplicationMenuAreaBase;

				if (appMenu2010 != null)
				{
					DefaultableBoolean setting = appMenu2010.Settings.UseLargeImages;

					if (setting != DefaultableBoolean.Default)
						return setting == DefaultableBoolean.True;

					
					// otherwise - fall through to the managers setting
				}
				// If the tool is in the content area's Tools collection of the app menu
				// return the resolved setting of it.
				else if (this.OwnerIsApplicationMenu2010ContentArea)
					return this.ToolbarsManager.Ribbon.ApplicationMenu2010.ContentArea.SettingsResolved.UseLargeImagesResolved;

				// otherwise use the app's default
				return tbsMgr.UseLargeImagesOnMenuResolved;
			}
		}

		internal bool UseLargeImagesOnToolbarResolved
		{
			get
			{
				UltraToolbarsManager tbsMgr = this.ToolbarsManagerInControl;

				if (tbsMgr != null)
				{
					UltraToolbarBase toolbar = this.OwningToolbarInternal;

					if (toolbar != null)
					{
						// Large images are never used on the QAT when Office 2007 resolution is
						// enforced.
						if ( tbsMgr.EnforceOffice2007Resolution && ( toolbar is QuickAccessToolbar ) )
							return false;
						
						// If this toolbar is contained within a TaskPaneToolbar, the large images should never be used.
						if (toolbar.OwningTaskPaneToolbar != null)
							return false;

						// If the toolbar is bumped tools only and has a main root toolbar - use the main toolbar
						// so we get a consistent UseLargeImages value
						if (toolbar.BumpedToolsOnly && toolbar.MainRootToolbar != null)
							return toolbar.MainRootToolbar.UseLargeImagesResolved;

						return toolbar.UseLargeImagesResolved;
					}

					return tbsMgr.UseLargeImagesOnToolbarResolved;
				}

				return false;
			}
		}

		internal bool UseVerticalInsertionBar
		{
			get
			{
				if ( this.OwnerIsRibbonGroup )
					return this.OwningRibbonGroup.LayoutDirection == RibbonGroupToolLayoutDirection.Horizontal;

				return ! this.IsArrangedVertically;
			}
		}

		internal bool WasReplacedDuringMerge
		{
			get
			{
				return this.wasReplacedDuringMerge;
			}

			set
			{
				this.wasReplacedDuringMerge = value;
			}
		}



		// Overridden in StateButtonTool and RadioButtonTool because they
		// use the focus to determine if they should be checked or not.
		//
		
		internal virtual bool HasControlWithFocus
		{
			get
			{
				return false;
			}
		}

		internal bool UseLargeImages
		{
			get
			{
				Object ownerInternal = this.OwnerInternal;

				if (ownerInternal is PopupMenuTool || ownerInternal is ApplicationMenuAreaBase)
					return this.UseLargeImagesOnMenuResolved;
				else if (ownerInternal is UltraToolbarBase)
					return this.UseLargeImagesOnToolbarResolved;
				else if ( ownerInternal is RibbonGroup)
					return ToolBase.RibbonToolSizeInfo.Large.Equals( this.CurrentToolSizeInfo );

				return false;
			}
		}

		// Use this property instead of calling resolved caption placement on the
		// toolbar (when the owner is a toolbar) because different values need to be
		// returned from it (overriden in QuickCustomizeToolBase).
		//
		protected internal TextPlacement CaptionPlacement
		{
			get
			{
				if ( this.OwnerIsToolbarInternal )
					return this.OwningToolbarInternal.CaptionPlacementResolved; 
				else if (null != this.CurrentToolSizeInfo)
					return this.CurrentToolSizeInfo.CaptionPlacement;

				return TextPlacement.RightOfImage;
			}
		}

		// Use this property to get the ToolSizeInfo object
		//
		protected internal 	ToolSizeInfo CurrentToolSizeInfo
		{
			get
			{
				ToolBase atool = this.AttachedParentTool;

				// If the tool is currently being displayed as an attached child
				// tool use its one
				if (atool != null)
					return atool.currentToolSizeInfo;

				return this.currentToolSizeInfo;
			}
		}

		#endregion //Constructor



		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual int ExtraSharedPropsCount
		{
			get
			{
				return 0;
			}
		}

		private bool IsToolWithCustomizeSettings
		{
			get
			{
				ToolBase toolWithCustomizeSettings = this.ToolWithCustomizeSettings;
				return toolWithCustomizeSettings == this;
			}
		}

		/// <summary>
		/// Returns the resolved minimum size on the ribbon for this tool.
		/// </summary>
		private RibbonToolSize MinimumSizeOnRibbonResolved
		{
			get
			{
				RibbonToolSize minimumSize = RibbonToolSize.Default;

				// Priority: runtime customization, then the explicitly set instance value, then
				// the type default; Default resolves to ImageOnly, the smallest size.
				if (this.ShouldSerializeRibbonCustomizedMinimumSize())
				{
					minimumSize = this.RibbonCustomizedMinimumSize;
				}
					// Test MinimumSizeOnRibbon explicitly since we need to check
					// the value on the manager and don't want to use the default if
					// it is not set.
					else if (this.HasInstanceProps && this.instanceProps.ShouldSerializeMinimumSizeOnRibbon())
				{
					minimumSize = this.instanceProps.MinimumSizeOnRibbon;
				}
				else
				{
					minimumSize = this.DefaultMinimumSizeOnRibbon;				
				}

				// ImageOnly is the first type supported
				//
				if (minimumSize == RibbonToolSize.Default)
					minimumSize = RibbonToolSize.ImageOnly;

				return minimumSize;
			}
		}

		private RibbonToolSize PreferredSizeOnRibbonResolved
		{
			get
			{
				RibbonToolSize preferredSize;

				// Priority: runtime customization, explicit instance value, the owning group's
				// non-Default size, then the type default; Default resolves to Normal.
				if ( this.ShouldSerializeRibbonCustomizedPreferredSize() )
				{
					preferredSize = this.RibbonCustomizedPreferredSize;
				}
				// Test PreferredSizeOnRibbon explicitly since we need to check
				// the value on the manager and don't want to use the default if
				// it is not set.
				else if ( this.HasInstanceProps && this.instanceProps.ShouldSerializePreferredSizeOnRibbon( ) )
				{
					preferredSize = this.instanceProps.PreferredSizeOnRibbon;
				}
				// Only honor the group's PreferredToolSize if not set to default
				else if (this.OwnerIsRibbonGroup && this.OwningRibbonGroup.PreferredToolSize != RibbonToolSize.Default)
				{
					preferredSize = this.OwningRibbonGroup.PreferredToolSize;
				}
				else
				{
					preferredSize = this.DefaultPreferredSizeOnRibbon;				
				}

				// Normal should be the default for all tools.
                if (preferredSize == RibbonToolSize.Default)
                    preferredSize = RibbonToolSize.Normal;

				RibbonToolSize minSize = this.MinimumSizeOnRibbonResolved;

				// The preferred size is raised to respect the minimum: a Large minimum forces
				// Large, and a Normal minimum lifts ImageOnly to Normal, so preferred is never
				// below minimum.
				if (preferredSize != minSize )
				{
					// If the minimum size is set to Large then the preferred size must also be large
					if (minSize == RibbonToolSize.Large)
						preferredSize = RibbonToolSize.Large;
					else
						// If the minsize is normal and the preferredsize is imageonly then the preferred size should be normal
						if (minSize == RibbonToolSize.Normal && preferredSize == RibbonToolSize.ImageOnly)
							preferredSize = RibbonToolSize.Normal;
				}

				return preferredSize;
			}
		}

		// Returns the tool that was customized. If this
		// tool wasn't customized then it returns itself. 
		// 
		private ToolBase ToolWithCustomizeSettings
		{
			get
			{
				// An attached child tool reports the customization of the parent it is displayed
				// within.
				if ( null != this.attachedParentTool )
					return this.attachedParentTool.ToolWithCustomizeSettings;

				// Mdi merged tools are not customizable so return the unsynchronized tool that this tool
				// was merged from.
				//
				if ( this.IsMdiMergeTool )
					return this.UnsynchronizedTool;

				// Only tools on menus, application menu areas or torn-away menus keep
				// customization on their instance props tool; all others hold it themselves.
				if ( ! ( this.OwnerIsMenuInternal 
					|| this.OwnerIsApplicationMenuArea
					|| ( this.OwnerIsToolbar && this.OwningToolbar.TearawayToolOwner != null ) ) )
					return this;

				if( null == this.InstanceProps )
					return this;

				ToolBase tool = this.InstanceProps.Tool;

				return tool;
			}
		}

		// Returns the unsynchronized tool for an mdi merged tool.
		// 
		private ToolBase UnsynchronizedTool
		{
			get
			{
				// See if this tool was instantiated by a merge manager. If yes, return the
				// unsynchronized version.
				//
				if ( 0 <= this.Index )
				{
					ToolBase unsynchronizedTool = this.ParentCollection.GetUnsynchronizedTool( this.Index, false );
					if ( null != unsynchronizedTool )
						return unsynchronizedTool;
				}

				// If a tool gets removed from the Toolbase, it gets removed from the ParentCollection, but it will
				// stay in the UnCustomizedTools collection.
				//
				if ( 0 <= this.UnCustomizedIndex )
				{
					ToolBase unsynchronizedTool = this.unCustomizedParentCollection.GetUnsynchronizedTool( this.UnCustomizedIndex, true );
					if ( null != unsynchronizedTool )
						return unsynchronizedTool;
				}

				return this;
			}
		}

		protected internal virtual int AccessibleChildCount
		{
			get
			{
				return 0;
			}
		}

		internal int AccessibleChildCountInternal
		{
			get
			{
				return this.AccessibleChildCount;
			}
		}

		protected internal virtual AccessibleStates AccessibleState
		{
			get
			{
				AccessibleStates state = AccessibleStates.None;

				if ( !this.VisibleResolved )
					state |= AccessibleStates.Invisible;

				// Focusable is set only for tools that are both enabled and visible.
				if ( !this.EnabledResolved )
					state |= AccessibleStates.Unavailable;
				else if ( this.VisibleResolved )
					state |= AccessibleStates.Focusable;

				if ( this.IsActiveTool && this.HasFocus )
					state |= AccessibleStates.Focused;

				return state;
			}
		}

		protected internal virtual string AccessibleValue
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool CanActivate
		{
			get
			{
				return this.EnabledResolved;
			}
		}

		protected internal virtual bool CanAddToQuickAccessToolbar
		{
			get
			{
				// Only tools allowed multiple instances and visible on toolbars may be added to
				// the QAT; special system and placeholder tools never are.
				return this.AllowMultipleInstancesResolved && this.IsVisibleOnToolbars && !this.IsSpecialTool;
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanAddToQuickAccessToolbarsInternal
		{
			get
			{
				return this.CanAddToQuickAccessToolbar;
			}
		}

		protected internal virtual bool CanSetDisplayStyle
		{
			get
			{
				return false;
			}
		}

		protected internal virtual bool CanSetToolWidth
		{
			get
			{
				return false;
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public virtual Control Control
		{
			get
			{
				return null;
			}
			set
			{
				// The base tool hosts no control, so setting one always throws; tools that host
				// controls override this.
				throw new NotSupportedException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_66" ) );
			}
		}

		internal AccessibleRole DefaultAccessibleRoleInternal
		{
			get
			{
				return this.DefaultAccessibleRole;
			}
		}

		internal string DefaultActionInternal
		{
			get
			{
				return this.DefaultAction;
			}
		}

		protected internal virtual bool DefaultAllowMultipleInstances
		{
			get
			{
				return true;
			}
		}

		protected internal virtual Color DefaultBackColor
		{
			get
			{
				// OfficeXP toolbars other than the main menu bar use a lightened back color; with
				// MS colors such toolbars are transparent so the toolbar background shows through.
				if ( this.ToolbarsManagerInControl.StyleResolved == ToolbarStyle.OfficeXP
					&& null != this.OwningToolbarInternal && !this.OwningToolbarInternal.IsMainMenuBarInternal )
					return UltraToolbarsManager.LightenColor( this.ToolbarsManagerInControl.DefaultBackColor );

				if ( null != this.ToolbarsManagerInControl.MSColors
					&& null != this.OwningToolbarInternal && !this.OwningToolbarInternal.IsMainMenuBarInternal )
					return Color.Transparent;

				return this.ToolbarsManagerInControl.DefaultBackColor;
			}
		}

		protected internal virtual string DefaultCaption
		{
			get
			{
				return string.Empty;
			}
		}

		protected internal virtual Color DefaultForeColor
		{
			get
			{
				return this.ToolbarsManagerInControl.DefaultForeColor;
			}
		}

		protected internal virtual Image DefaultImage
		{
			get
			{
				return this.ToolbarsManager.GetDefaultButtonBitmap();
			}
		}

		protected internal virtual bool DefaultInstanceDisplaysImageOnMenus
		{
			get
			{
				return true;
			}
		}

		protected internal virtual bool DefaultInstanceDisplaysImageOnNavigationMenu
		{
			get
			{
				// Popup tools show no image on the navigation menu by default.
				return !( this is PopupToolBase );
			}
		}

		protected internal virtual bool DefaultInstanceDisplaysImageOnToolbars
		{
			get
			{
				return true;
			}
		}

		protected internal virtual bool DefaultInstanceDisplaysTextOnMenus
		{
			get
			{
				return true;
			}
		}

		protected internal virtual bool DefaultInstanceDisplaysTextOnToolbars
		{
			get
			{
				// Toolbar tools show only their image by default, while menus show text.
				return false;
			}
		}

		protected internal virtual bool DefaultIsFirstInGroup
		{
			get
			{
				return false;
			}
		}

		protected internal virtual MenuMergeType DefaultMergeType
		{
			get
			{
				return MenuMergeType.Replace;
			}
		}

		protected internal virtual RibbonToolSize DefaultMinimumSizeOnRibbon
		{
			get
			{
				return RibbonToolSize.ImageOnly;
			}
		}
    }

	#endregion // ToolBase
}
