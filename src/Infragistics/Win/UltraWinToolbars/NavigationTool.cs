using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using Infragistics.Win.AppStyling;
using System.Drawing.Imaging;
using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinToolbars
{
	#region TaskPaneNavigationTool Class

    internal class TaskPaneNavigationTool : ButtonTool
    {
        #region Private Data

        private UltraTaskPaneToolbar owner;
        private TaskPaneNavigationToolType toolType;

        #endregion Private Data

        #region Constructors
        
        internal TaskPaneNavigationTool( UltraTaskPaneToolbar owner, TaskPaneNavigationToolType toolType )
            : base(null)
        {
            this.owner = owner;
            this.toolType = toolType;

            // we can't call VerifyKeyNotUsedInCollection
            // because VerifyKeyNotUsedInCollection needs the Key_Prop to be set which won't
            // happen until after the AddingToCollection event completes
            //
            // we won't call the normal AddingToCollection since the user can't do anything with these tools
            base.OnAddedToCollection( owner.Tools );
            // The tool is registered as its own root tool so that shared properties resolve to
            // this instance; no separate root definition exists for these navigation tools.
            this.SharedProps.InternalSetRootTool( this );
        }

        #endregion Constructors

        #region ButtonStyle

        /// <summary>
        /// When a manager is present, the button style follows its resolved toolbar style, and any
        /// style not listed here falls back to PopupSoftBorderless. Without a manager the base
        /// style is used.
        /// </summary>
        internal override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;

                if (manager != null)
                {
                    ToolbarStyle style = manager.StyleResolved;

                    if (style == ToolbarStyle.OfficeXP)
                    {
                        return UIElementButtonStyle.OfficeXPToolbarButton;
                    }

                    if (style == ToolbarStyle.Office2003)
                    {
                        return UIElementButtonStyle.Office2003ToolbarButton;
                    }

                    if (style == ToolbarStyle.VisualStudio2005)
                    {
                        return UIElementButtonStyle.VisualStudio2005Button;
                    }

                    if (style == ToolbarStyle.Office2007)
                    {
                        return UIElementButtonStyle.Office2007RibbonButton;
                    }
                    if (style == ToolbarStyle.ScenicRibbon)
                        return UIElementButtonStyle.ScenicRibbonButton;

                    if (style == ToolbarStyle.Office2010)
                        return UIElementButtonStyle.Office2010Button;

                    if (style == ToolbarStyle.Office2013)
                    {
                        return UIElementButtonStyle.Office2013Button;
                    }

                    return UIElementButtonStyle.PopupSoftBorderless;
                }

                return base.ButtonStyle;
            }
        }

        #endregion // ButtonStyle

        #region OwningTaskPaneToolbar

        internal UltraTaskPaneToolbar OwningTaskPaneToolbar
        {
            get
            {
                return this.owner;
            }
        }

        #endregion // OwningTaskPaneToolbar

        #region ToolType

        public TaskPaneNavigationToolType ToolType
        {
            get
            {
                return this.toolType;
            }
        }

        #endregion //ToolType

        #region ToolTipText

        internal string ToolTipText
        {
            get
            {
                // Back and forward tooltips are used unless the owner uses Linear navigation,
                // where the buttons read as previous and next; with no owner the back/forward text
                // is the default.
                bool bBackForwardText = ( null == this.OwningTaskPaneToolbar || NavigationButtonStyle.Linear != this.OwningTaskPaneToolbar.NavigationButtonStyle );

                switch ( this.toolType )
                {
                    case TaskPaneNavigationToolType.Home: 
                        return SR.GetString( "TaskPaneHomeButtonToolTip" );
                    case TaskPaneNavigationToolType.Back: 
                        return bBackForwardText ? SR.GetString( "TaskPaneBackButtonToolTip" ) : SR.GetString( "TaskPanePreviousButtonToolTip" );
                    case TaskPaneNavigationToolType.Forward: 
                        return bBackForwardText ? SR.GetString( "TaskPaneForwardButtonToolTip" ) : SR.GetString( "TaskPaneNextButtonToolTip" );
                }

                // Reached only for a tool type not listed above, which yields an empty tooltip.
                return string.Empty;
            }
        }

        #endregion ToolTipText

        #region Base Class Overrides

            #region CalculateLogicalSizeOfToolInstance

        /// <summary>
        /// Used internally to calculate the (logical or unscaled) size of the tool instance (as opposed 
        /// MinimumSize which is the size of the tool definition)
        /// </summary>
        /// <returns>The (unscaled or logical) size of the tool instance.</returns>
		/// <remarks>
		/// <p class="body">Used internally to calculate the (logical or unscaled) size of the tool instance (as opposed 
		/// MinimumSize which is the size of the tool definition). The returned value from this method may be different
		/// from the tool definition size because this method can react to other settings such as SharedProps.Width and
		/// SharedProps.Height.</p>
		/// </remarks>
        protected internal override Size CalculateLogicalSizeOfToolInstance()
        {
            // If we are embedded in a button, menu or popup, we shouldn't resize ourselves.
            if (this.OwnerIsMenuInternal || this.OwnerIsApplicationMenuArea)
            {
                return base.CalculateLogicalSizeOfToolInstance();
            }
            else
            {
                // Otherwise use the minimum size for the TaskPaneNavigationTools...
                //
                return this.MinimumSize;
            }
        }

            #endregion CalculateLogicalSizeOfToolInstance

            #region Clone

        /// <summary>
        /// For internal use only. Returns a shallow copy of this tool.
        /// </summary>
		/// <remarks>
		/// <p class="body">Clone will create a shallow copy of this tool. 
		/// Note that this will not clone references to the Tools property.</p>
		/// </remarks>
        protected internal override ToolBase Clone( bool cloneNewInstance )
        {
            // Clone builds the copy through the same constructor, so the copy is registered with
            // the owner's Tools collection and shares the same owner and tool type.
            TaskPaneNavigationTool newTool = new TaskPaneNavigationTool(this.owner, this.toolType);
            
            newTool.InitializeFrom( this, cloneNewInstance );

            return newTool;
        }

            #endregion Clone

            #region Infragistics.Win.UltraWinToolbars.ToolBase.DefaultToolTipText

        internal override string DefaultToolTipText
        {
            get
            {
                return this.ToolTipText;
            }
        }

            #endregion Infragistics.Win.UltraWinToolbars.ToolBase.DefaultToolTipText

            #region GetColorRemapTable

		/// <summary>
		/// Overridden to make sure that the colors in the image list are properly mapped if the tool is hot tracked.
		/// </summary>
		/// <param name="image">The image to get the mapping colors for.</param>
		/// <param name="isOnToolbar">Whether the image is on a toolbar.</param>
		/// <param name="isHotTracked">Whether the image is for a hot tracked tool.</param>
		/// <returns>Array of ColorMap objects</returns>
		protected internal override ColorMap[] GetColorRemapTable(object image, bool isOnToolbar, bool isHotTracked)
		{
			// Without MSColors, images are recolored by a fixed remap: cyan becomes the control
			// text color and magenta becomes the grey 128,128,128, each adjusted for toolbar,
			// enabled and hot-track state.
			if ( null == this.ToolbarsManager.MSColors )
			{
				ColorMap[] imageMappingColors = new ColorMap[2];

				imageMappingColors[0] = new ColorMap();
				imageMappingColors[0].NewColor = GetImageMappingColor(isOnToolbar, true, isHotTracked, SystemColors.ControlText);
				imageMappingColors[0].OldColor = Color.Cyan;

				imageMappingColors[1] = new ColorMap();
				imageMappingColors[1].NewColor = GetImageMappingColor(isOnToolbar, false, isHotTracked, Color.FromArgb(128, 128, 128));
				imageMappingColors[1].OldColor =Color.Magenta;
				return imageMappingColors;
			}
			else
				return base.GetColorRemapTable( image, isOnToolbar, isHotTracked );
		}

            #endregion GetColorRemapTable

            #region IsVisibleOnToolbar

        /// <summary>
        /// Indicates whether this tool is visible. It is only visible if the toolbar's OwningTaskPaneToolbar property is not null.
        /// </summary>
        /// <param name="toolbar">Toolbar to check.</param>
        /// <returns>True if the tool is visible on the specified toolbar and false otherwise.</returns>
        internal override bool IsVisibleOnToolbar(UltraToolbarBase toolbar)
        {
            // Navigation tools appear only on toolbars that belong to a task pane; a null toolbar
            // is treated as not visible.
            return null != toolbar ? null != toolbar.OwningTaskPaneToolbar : false;
        }

            #endregion IsVisibleOnToolbar

            #region MinimumSize

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override Size MinimumSize
        {
            get
            {
                UltraToolbarsManager mgr = this.ToolbarsManager;

                if (mgr != null && 
                    mgr.TouchMetricsEnabledResolved)
                    return mgr.ImageSizeTouchSmall;

                // Touch metrics take priority over everything else. Otherwise the size is 17x17
                // when a manager has no MSColors and 19x19 in all other cases, including when
                // there is no manager.
                return null != mgr && null == mgr.MSColors ? new Size( 17, 17 ) : new Size( 19, 19 );
            }
        }

            #endregion MinimumSize

            #region OnShortcutKeyPressed

		
		/// <summary>
		/// Overridden. Called when the shortcut key for the ButtonTool	is pressed. Calls OnToolClick.
		/// </summary>
		/// <remarks>
		/// <p class="body">The OnShortcutKeyPressed method is called when the shortcut key for the ButtonTool
		/// is pressed. Overriding this method allows your tool to respond to the keypress, but note that
		/// OnToolClick will also be called from this method.</p>
		/// </remarks>
		protected internal override void OnShortcutKeyPressed()
		{
			// A shortcut key runs the same navigation as a click.
			this.OnToolClick();
		}

            #endregion OnShortcutKeyPressed

            #region OnToolClick

		/// <summary>
		/// Called when the item is clicked (this involves MouseDown followed by MouseUp).
		/// </summary>
		/// <remarks>
		/// <p class="body">Called when the item is clicked (this involves MouseDown followed by MouseUp).</p>
		/// </remarks>
		protected internal override void OnToolClick()
		{
			// Clicks are passed to the owning task pane toolbar, which performs the home, back or
			// forward navigation for this tool type.
			this.owner.ProcessNavigationButton( this.toolType );
		}

            #endregion OnToolClick

            #region ResolveAppearancePhase

		/// <summary>
		/// Called when a UIElement requests an appearance property from this tool's resolve order.
		/// </summary>
		/// <param name="phaseInfo">The current phase information.</param>
		/// <param name="appearance">The appearance object to resolve. The derived method may modify and resolve any property missing from requestedProps.</param>
		/// <param name="requestedProps">Flags indicating which properties need values.</param>
		protected override void ResolveAppearancePhase(
			ref ToolBase.ResolveAppearancePhaseInfo phaseInfo,
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            if ( ToolBase.AppearanceResolutionPhase.Tool == phaseInfo.Phase )
            {
                ResolutionOrderInfo orderInfo = phaseInfo.ResolutionOrder;

                if ( orderInfo.UseStyleBefore )
                {
                    // When the style resolves first, only the Image comes from the role here;
                    // every other property is left to the base resolution.
                    phaseInfo.UIRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal, AppearancePropFlags.Image );
                }

                if ( 0 != ( AppearancePropFlags.Image & requestedProps ) )
                {
                    // The image always comes from the manager's navigation bitmap for this tool
                    // type. The Image flag is cleared afterwards so later phases do not replace
                    // it.
                    appearance.Image = phaseInfo.Manager.GetTaskPaneNavigationBitmap( this.ToolType );

                    // clear the request prop flag
                    //
                    requestedProps &= ~AppearancePropFlags.Image;
                }
            }

            base.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );
		}

            #endregion ResolveAppearancePhase

            #region UIRoleOnMenus

        /// <summary>
		/// Indicates whether the UIElement will resolve its appearance to the AppStyling role in common.UIRoles.
		/// </summary>
		/// <remarks>
		/// UIRoleOnMenus specifies that the UIElement will resolve all of its appearance to the common.UIRoles object in the Ribbon theme. If this value is not null, the UIElement will always use that role to resolve appearance. It may return null if it has a corresponding ribbon control. In that case, the UIElement will always use the UIRoleOnToolbars value.
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
        {
            get
            {
                // Returning null means no menu role is used, so appearance resolves through
                // UIRoleOnToolbars.
                return null;
            }
        }

            #endregion UIRoleOnMenus

            #region  UIRoleOnToolbars
            /// <summary>
            /// Indicates whether the UIElement will resolve its appearance to the AppStyling role in common.UIRoles.
            /// </summary> 
			/// <remarks>
			/// UIRoleOnMenus specifies that the UIElement will resolve all of its appearance to the common.UIRoles object in the Ribbon theme. If this value is not null, the UIElement will always use that role to resolve appearance. It may return null if it has a corresponding ribbon control. In that case, the UIElement will always use the UIRoleOnToolbars value.
			/// </remarks>
            public override UIRole UIRoleOnToolbars
            {
                get
                {
                    StyleUtils.Role role;

                    switch ( this.toolType )
                    {
                        case TaskPaneNavigationToolType.Home:

                            role = StyleUtils.Role.ToolbarItemTaskPaneNavigationHome;
                            break;

                        case TaskPaneNavigationToolType.Back:

                            role = StyleUtils.Role.ToolbarItemTaskPaneNavigationBack;
                            break;

                        case TaskPaneNavigationToolType.Forward:

                            role = StyleUtils.Role.ToolbarItemTaskPaneNavigationForward;
                            break;

                        default:

                            // Any unlisted tool type falls back to the generic navigation role.
                            role = StyleUtils.Role.ToolbarItemTaskPaneNavigation;
                            break;
                    }

                    return StyleUtils.GetRole( this.ToolbarsManagerInControl, role );
                }
            }
            #endregion UIRoleOnToolbars
            #region CreateUIAutomationStub

            /// <summary>
            /// Creates UI automation stub for the tool's UI element.
            /// </summary>
            protected override ToolBaseUiaProviderStub CreateUIAutomationStub()
            {
                return new TaskPaneNavigationToolUiaProviderStub( this );
            }

            [SuppressMessage( "Microsoft.Usage", "CA2301:EmbeddableTypesMustNotHaveVirtualMembers" )]
            public class TaskPaneNavigationToolUiaProviderStub : ButtonToolUiaProviderStub
            {
                internal TaskPaneNavigationToolUiaProviderStub( TaskPaneNavigationTool tool )
                    : base( tool )
                {
                }

                protected override string CreateAutomationId()
                {
                    // The automation id is the default name, so it stays the same across instances
                    // of the same tool.
                    return this.GetDefaultName();
                }

                public override IRawElementProviderFragment GetParent()
                {
                    var tool = this.Tool as TaskPaneNavigationTool;
                    // The automation parent is the owning task pane toolbar rather than the
                    // toolbar that hosts the element.
                    return ( tool.OwningTaskPaneToolbar as IProvideUIAutomation ).UIAutomationProvider;
                }
            }
            #endregion CreateUIAutomationStub

        #endregion Base Class Overrides
    }

    #endregion // TaskPaneNavigationTool

    /// <summary>
    /// A Splitter class for the UltraTaskPaneToolbar's associated splitter
    /// </summary>
    public class TaskPaneSplitterUIElement : Infragistics.Win.SplitterUIElement
    {
        /// <summary>
        /// int.MinValue means no delta has been applied yet in the current drag.
        /// </summary>
        private int lastDelta = int.MinValue;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TaskPaneSplitterUIElement(TaskPaneToolbarUIElement taskPaneElement, bool vertical)
            : base(taskPaneElement, vertical)
        {
        }

        private UltraTaskPaneToolbar TaskPaneToolbar
        {
            get
            {
                // The parent element is assumed to be a TaskPaneToolbarUIElement; this returns
                // null only when there is no parent.
                return null != this.parentElement ? (this.parentElement as TaskPaneToolbarUIElement).Toolbar : null;
            }
        }

        private bool IsVerticalSplitterBar  // This returns true when bar is vertical. When it is Vertical I'm going to be handling Left and Right Mouse events.
        {
            get { return this.SupportsLeftRightAdjustments; }
        }

        private void OnNewDelta( int newDelta )
        {
            UltraTaskPaneToolbar taskPaneToolbar = this.TaskPaneToolbar;
            Debug.Assert( null != taskPaneToolbar );
            if ( null == taskPaneToolbar )
                return;

            // A repeated delta would change nothing; returning early skips the redundant extent
            // set, dock area refresh and repaint.
            if ( newDelta == this.lastDelta )
                return;

            int newSize = taskPaneToolbar.InternalDockedContentExtent;

            if ( DockedPosition.Top == taskPaneToolbar.DockedPosition
                || DockedPosition.Left == taskPaneToolbar.DockedPosition )
            {
                // lastDelta holds the cumulative delta already applied during this drag, so only
                // the change since the previous call is added; int.MinValue marks that nothing has
                // been applied yet and counts as zero. Example: deltas 10 then 25 grow the extent
                // by 10 and then by 15, not by 35.
                newSize += newDelta - ( int.MinValue != this.lastDelta ? this.lastDelta : 0 );
            }
            else
            {
                // For Bottom and Right docking the pane sits on the far side of the splitter, so a
                // positive delta shrinks the extent and the difference is subtracted instead of
                // added.
                newSize -= newDelta - ( int.MinValue != this.lastDelta ? this.lastDelta : 0 );
            }
            // Record the delta only after it has been used to compute the difference above;
            // storing it earlier would make the difference always zero.
            this.lastDelta = newDelta;

            taskPaneToolbar.DockedContentExtent = newSize;
            
            // The dock area does not pick up the new DockedContentExtent by itself, so its size is
            // recomputed before the control is repainted.
            taskPaneToolbar.DockArea.RefreshDockAreaSize();

            // After setting DockedContentExtent, update the control to make its size change visual.
            // 
            Control.Update( );
        }
        

            #region AdjustForControlPosition

        // Delta we get for the right and bottom taskpanes is opposite of the actual. This
        // returns true for such taskpanes so the taskpanes slide properly.
        // 
        /// <summary>
        /// Overridden. Returns true when the task pane is docked at the bottom or right to indicate the splitter bar should adjust for new control position.
        /// </summary>
        protected override bool AdjustForControlPosition
        {
            get
            {
                UltraTaskPaneToolbar taskPaneToolbar = this.TaskPaneToolbar;
                // The task pane toolbar is dereferenced without a null check, so this property
                // requires a parent element.
                DockedPosition pos = taskPaneToolbar.DockedPosition;
                return DockedPosition.Bottom == pos || DockedPosition.Right == pos;
            }
        }

            #endregion AdjustForControlPosition

            #region BorderStyle

        /// <summary>
        /// Overridden. Always returns UIElementBorderStyle.None.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.None;
            }
        }

            #endregion BorderStyle
            
            #region DrawAdjustmentBarWhileSizing

        /// <summary>
        /// Overridden. Returns false to prevent the splitter bar from drawing itself.
        /// </summary>
        protected override bool DrawAdjustmentBarWhileSizing
        {
            get
            {
                // The splitter does not draw a bar while sizing, because the pane itself is
                // resized live in OnNewDelta.
                return false;
            }
        }
            
            #endregion DrawAdjustmentBarWhileSizing
            
            #region Enabled

        /// <summary>
        /// Overridden. Indicates whether this UIElement is enabled. Checks of the parent
        /// TaskPaneToolbarUIElement is enabled.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                TaskPaneToolbarUIElement taskPaneElement = this.Parent as TaskPaneToolbarUIElement;
                // Resizing is turned off unless the parent task pane element and its toolbar exist
                // and the toolbar allows resizing; only then does the base setting apply.
                if ( null == taskPaneElement || null == taskPaneElement.Toolbar || !taskPaneElement.Toolbar.AllowResizeResolved )
                    return false;

                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
            
            #endregion Enabled

            #region InitAppearance
            
        /// <summary>
        /// Called when the resolution of the appearance properties on a particular
        /// ui element is required.
        /// </summary>
        /// <param name="appearance">The appearance object to resolve.
        /// The derived method may modify this appearance object.</param>
        /// <param name="requestedProps">Flags indicating which properties need values.
        /// The derived method may reset the flags on any properties that it is resolving.</param>
		/// <remarks>
		/// <p class="body">InitAppearance is a virtual method that is called when the resolution of the appearance properties on a
		/// particular ui element is required. The method is passed an AppearanceData object that it can modify. There is
		/// also a flag variable that indicates what appearance settings are being requested.</p>
		/// </remarks>
        protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
            // if the caller doesn't need BackColorAlpha then we're all done
            //
            if ( UltraToolbarsManager.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColorAlpha ) )
            {
                // The splitter background is transparent, so whatever lies behind it shows
                // through.
                appearance.BackColorAlpha = Alpha.Transparent;

                // clear the requestedProps flag
                requestedProps &= ~AppearancePropFlags.BackColorAlpha;
            }

            // The base call runs afterwards so it resolves only the properties still requested.
            base.InitAppearance( ref appearance, ref requestedProps );
        }

            #endregion InitAppearance

            #region ApplyAdjustment

        /// <summary>
        /// Overridden. Called when the UIElement has been adjusted.
        /// </summary>
        /// <param name="delta">Delta applied to the UIElement</param>
        public override void ApplyAdjustment(System.Drawing.Point delta)
        {
            // Call the OnResizeEnd method to indicate that the silder bar has completed sizing the dockarea
            if ( null != this.TaskPaneToolbar )
                this.TaskPaneToolbar.OnResizeEnd();
        }

            #endregion ApplyAdjustment

            #region GetAdjustmentRange

        /// <summary>
        /// Overridden. Called to get the adjustment range depending on the where the mouse was pressed.
        /// </summary>
        /// <param name="point">Client coordinates of the mouse when it was pressed.</param>
        /// <param name="range">Container structure that UIElement is to provide that specifies the minimum and maximum values
        /// (both negative and positive) to adjust the UIElement by (horizontally and/or vertically).</param>
		/// <remarks>
		/// <p class="body">GetAdjustmentRange is a virtual method that is used to get the adjustment range depending on the
		/// point when the mouse capture was initiated. The user may choose to override this method to provide custom
		/// adjustment range.</p>
		/// </remarks>
        public override void GetAdjustmentRange(System.Drawing.Point point, out UIElementAdjustmentRangeParams range)
        {
            // The base range is taken first so that only the axis matching the docked position is
            // overridden; with no toolbar or manager the base range is kept unchanged.
            base.GetAdjustmentRange(point, out range);

            UltraTaskPaneToolbar taskPaneToolbar = this.TaskPaneToolbar;
            UltraToolbarsManager manager = null != taskPaneToolbar ? taskPaneToolbar.ToolbarsManager : null;

            if ( null == taskPaneToolbar || null == manager )
                return;
            
            Rectangle rect = manager.InnerDockedControlsBounds;

            switch ( taskPaneToolbar.DockedPosition )
            {
                case DockedPosition.Top:
                    // Downward growth is limited by both MaximumDockedExtent and the inner docked
                    // bounds, so the pane can never grow past the area available to docked
                    // controls.
                    range.maxDeltaDown = Math.Min( taskPaneToolbar.MaximumDockedExtent, rect.Height );
                    // Upward delta is capped so the extent cannot fall below MinimumDockedExtent;
                    // Math.Min with 0 keeps it non-positive even when the toolbar is already
                    // smaller than the minimum. Example: Height 200, minimum 50 gives -150.
                    range.maxDeltaUp = Math.Min( 0, taskPaneToolbar.MinimumDockedExtent - taskPaneToolbar.Height );
                    break;
                case DockedPosition.Bottom:
                    // Bottom docking mirrors Top: growth happens by moving up, so the maximum is
                    // negated and shrinking happens by moving down.
                    range.maxDeltaUp = -Math.Min( taskPaneToolbar.MaximumDockedExtent, rect.Height );
                    // Math.Max with 0 keeps the shrink allowance non-negative when Height is
                    // already below MinimumDockedExtent.
                    range.maxDeltaDown = Math.Max( 0, taskPaneToolbar.Height - taskPaneToolbar.MinimumDockedExtent );
                    break;
                case DockedPosition.Left:
                    range.maxDeltaRight = Math.Min( taskPaneToolbar.MaximumDockedExtent, rect.Width );
                    // Left docking measures the minimum against Height in the same way as Top
                    // does.
                    range.maxDeltaLeft = Math.Min( 0, taskPaneToolbar.MinimumDockedExtent - taskPaneToolbar.Height );
                    break;
                case DockedPosition.Right:
                    // Right docking mirrors Left: growth goes leftward (negative delta) and
                    // shrinking goes rightward.
                    range.maxDeltaLeft = -Math.Min( taskPaneToolbar.MaximumDockedExtent, rect.Width );
                    range.maxDeltaRight = Math.Max( 0, taskPaneToolbar.Height - taskPaneToolbar.MinimumDockedExtent );
                    break;
            }            
        }

            #endregion //GetAdjustmentRange

            #region OnElementAdjustmentStart

        /// <summary>
        /// Called on a UIElement when it has captured mouse movement so it can react to the start of that event.
        /// </summary>
        /// <param name="isUpDownAdjustment">If the splitter is adjustable vertically.</param>
        /// <param name="initialUpDownAdjustmentPointInBottomBorder">Was UpDownAdjustment bar clicked on.</param>
        /// <param name="isLeftRightAdjustment">If the splitter is adjustable horizontally.</param>
        /// <param name="initialLeftRightAdjustmentPointInRightBorder">Was LeftRightAdjustment bar clicked on.</param>
		/// <remarks>
		/// <p class="body">OnElementAdjustmentStart is called on a UIElement when it has captured mouse movement, so it can
		/// react to the start of that event. Overriding this method provides the user with an opportunity to do something
		/// before the start of the mouse capture. The BaseClass OnElementAdjustmentStart needs to be called from within
		/// the overridding method.</p>
		/// </remarks>
        protected override void OnElementAdjustmentStart(bool isUpDownAdjustment, bool initialUpDownAdjustmentPointInBottomBorder, bool isLeftRightAdjustment, bool initialLeftRightAdjustmentPointInRightBorder)
        {
            // Reset at the start of every drag so the first delta of a new drag is taken from zero
            // and not from the end of the previous drag.
            this.lastDelta = int.MinValue;

            base.OnElementAdjustmentStart(isUpDownAdjustment, initialUpDownAdjustmentPointInBottomBorder, isLeftRightAdjustment, initialLeftRightAdjustmentPointInRightBorder);

            // Call the OnResizeBegin method to inform the toolbar that it is about to be sized.
            this.TaskPaneToolbar.OnResizeBegin();
        }

            #endregion OnElementAdjustmentStart

            #region OnNewDelta

        /// <summary>
        /// Overridden. Called with a new deltaX as the adjustment of the UIElement.
        /// </summary>
        protected override void OnNewDeltaX(int newDeltaX)
        {
            // The base method handles its own tracking first; the shared OnNewDelta then resizes
            // the pane using the same delta for either axis.
            base.OnNewDeltaX(newDeltaX);

            this.OnNewDelta( newDeltaX );
        }

        /// <summary>
        /// OverrideD. Called with a new deltaY as the adjustment of the UIElement.
        /// </summary>
        protected override void OnNewDeltaY(int newDeltaY)
        {
            base.OnNewDeltaY(newDeltaY);

            this.OnNewDelta( newDeltaY );
        }

            #endregion OnNewDelta

            #region GetAdjustableCursor

        /// <summary>
        /// Returns a Cursor for the specified point.
        /// </summary>
        /// <param name="point">Specifies the point in screen cordinates.</param>
        /// <returns>A Cursor for the specified point.</returns>
		/// <remarks>
		/// <p class="body">Called when a mouse enter event occurs on a UIElement. The virtual method GetAdjustableCursor allows
		/// the user to change the cursor from its default look. This should be used carefully as it can cause problems if you
		/// are setting the cursor to something, but there are no valid adjustments made.</p>
		/// </remarks>
        public override Cursor GetAdjustableCursor(System.Drawing.Point point)
        {
            // A vertical bar moves left and right, so it uses the west-east cursor; a horizontal
            // bar uses the north-south cursor.
            return this.IsVerticalSplitterBar ? Cursors.SizeWE : Cursors.SizeNS;
        }

            #endregion GetAdjustableCursor

        
        #region OnCaptureAborted

		/// <summary>
		/// Called when capturing the mouse is aborted.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// Call the OnResizeEnd method to indicate that the silder bar has completed sizing the taskPane
            if ( null != this.TaskPaneToolbar )
                this.TaskPaneToolbar.OnResizeEnd();

			// OnResizeEnd runs before the base abort, so an aborted drag ends the resize just as
			// ApplyAdjustment does on a completed drag.
			base.OnCaptureAborted();
		}

		#endregion // OnCaptureAborted
    }
}
