using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	internal class RibbonGroupMenuAgent : RibbonMenuAgentBase
	{
		private RibbonGroup group;

		private RibbonGroupLayoutItem groupLayout;
		private RibbonTabPageLayoutItem tabLayout;

		internal RibbonGroupMenuAgent( RibbonGroup group )
			: base( group.ToolbarsManager )
		{
			this.group = group;
		}

		internal RibbonGroup Group
		{
			get
			{
				return this.group;
			}
		}

		internal RibbonGroupLayoutItem GroupLayout
		{
			get
			{
				if ( this.groupLayout == null )
				{
					// The layout is cached on first use: it is built from the group itself when
					// the group is embedded, or taken from the popup tool's group when one exists.
					// A later change of PopupTool does not refresh it.
					if ( this.PopupTool == null )
						this.groupLayout = new RibbonGroupLayoutItem( this.group );
					else
						this.groupLayout = ((PopupRibbonGroupTool)this.PopupTool).Group.Layout;
				}

				return this.groupLayout;
			}
		}

		internal RibbonTabPageLayoutItem TabLayout
		{
			get
			{
				if ( this.tabLayout == null )
				{
					this.tabLayout = new RibbonTabPageLayoutItem( this.group.Tab, this );

					// The tab layout only ever measures here, which is why it is pinned to the
					// preferred size phase.
					this.tabLayout.LayoutPhase = RibbonLayoutPhase.PreferredSize;
				}

				return this.tabLayout;
			}
		}

		/// <summary>
		/// Invoked after the popup is opened
		/// </summary>
		protected internal override void AfterDropDown()
		{
			this.group.InvalidateElements();

			PopupToolBase toolDropDown = this.PopupTool;

			if ( toolDropDown == null )
			{
				// fire after the group has dropped down
				ToolbarsManager.FireEvent( ToolbarEventIds.AfterRibbonGroupDropDown, new RibbonGroupEventArgs(this.Group) );
			}
			else
				this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolDropdown, new ToolDropdownEventArgs(toolDropDown, null ) );

			base.AfterDropDown();
		}

		internal override bool AllowCreatePopupToolbar
		{
			get { return false; }
		}

		/// <summary>
		/// Invoked before the popup is opened
		/// </summary>
		protected internal override void BeforeDropDown( ref bool cancel )
		{
			PopupToolBase popupTool = this.PopupTool;

			// When enforcing office 2007 resolution the event may not cancel 
			// the open since that could leave the group hidden while it is 
			// still expanded.
			//
			if ( popupTool == null )
			{
				BeforeRibbonGroupDropDownEventArgs args = new BeforeRibbonGroupDropDownEventArgs(this.Group);

				this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeRibbonGroupDropDown, args );

				// Under Office 2007 resolution the handler's Cancel is ignored for the group
				// drop-down, so the open always proceeds.
				if ( !this.ToolbarsManager.EnforceOffice2007Resolution )
					cancel = args.Cancel;
			}
			else
			{
				BeforeToolDropdownEventArgs args = new BeforeToolDropdownEventArgs(popupTool, null);

				this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeToolDropdown, args );

				// For a popup tool the handler's Cancel is only ignored when the tool belongs to
				// the application menu area and Office 2007 resolution is enforced; in every other
				// case it is honoured.
				if (!popupTool.OwnerIsApplicationMenuArea || !this.ToolbarsManager.EnforceOffice2007Resolution)
					cancel = args.Cancel;
			}

			base.BeforeDropDown( ref cancel );
		}

		protected internal override UIElementBorderStyle BorderStyleRegion
		{
			get 
			{
				if ( Group.Ribbon.Style == RibbonStyle.Scenic )
					return UIElementBorderStyle.Rounded1;

				return this.Group.Ribbon.GroupBorderStyleResolved; 
			}
		}

		internal override void CalculateRequiredDropDownSize(
			out Size minSize,
			out Size preferredMinSize, 
			out Size preferredSize,
			out Size maxSize)
		{
			Size size;

			RibbonTabPageLayoutItem tabPageLayout = TabLayout;
			// The extent must be set before PreferredSize is read so the tab layout measures
			// against the current width constraint.
			tabPageLayout.SetCurrentExtent(this.GetWidthConstraint(DefaultContext));
			size = ((Infragistics.Win.Layout.ILayoutItem)tabPageLayout).PreferredSize;

			UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths(this.DropDownBorderStyle, this.DropDownBorderSides, this.ToolbarsManager.UseFlatModeResolved);

			// use the preferred size since that will have the min 
			// set by that layout as well
			//
			size.Width += widths.Left + widths.Right;
			size.Height += widths.Top + widths.Bottom;

			// The drop-down has one fixed size: max, preferred min and preferred are all the
			// layout's preferred size plus the border, and there is no minimum. For example, a
			// preferred size of 200x90 with 1 pixel borders gives 202x92.
			maxSize = preferredMinSize = preferredSize = size;
			minSize = Size.Empty;
		}

		internal override bool ContainsTool(Infragistics.Win.UltraWinToolbars.ToolBase tool)
		{
			if ( tool != null && tool.IsRootTool && this.Group.DialogBoxLauncherTool == tool )
				return true;

			// We need to look at the child tools to determine if they are over the popup.
			//
			if (tool != null && tool.OwnerIsRibbonGroup == true)
				return tool.IsWithinOwner(this.Group);

			return false;
		}

		internal override UIElementBorderStyle DropDownBorderStyle
		{
			get
			{
				if ( Group.Ribbon.Style == RibbonStyle.Scenic )
					return UIElementBorderStyle.Rounded1;

				return base.DropDownBorderStyle;
			}
		}

		protected internal override bool OkToDropDown
		{
			get 
			{ 
				// A visible popup tool on a visible group may always drop down; otherwise only a
				// collapsed group on a ribbon with a tab may.
				if (this.PopupTool != null && this.PopupTool.VisibleResolved && this.group.VisibleResolved)
					return true;

				if (this.group != null && this.group.Layout.IsCollapsed && this.group.Ribbon != null)
				{
					return null != this.group.Tab;
				}

				return false; 
			}
		}

		protected internal override void OnPopupClosed(object sender, EventArgs e)
		{
			// make sure to notify the base class first so it can cleanup 
			// references as necessary
			//
			base.OnPopupClosed(sender, e);

			this.group.InvalidateElements();

			if ( null != this.ToolbarsManager )
			{
				PopupToolBase toolDropDown = this.PopupTool;

				if ( toolDropDown == null )
				{
					this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterRibbonGroupCloseUp, new RibbonGroupEventArgs(this.group));
					return;
				}
				else
					this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterToolCloseup, new ToolDropdownEventArgs(toolDropDown, null ) );
			}
		}

		internal override void PerformCleanup()
		{
			base.PerformCleanup();

			// clear the controls if the popup has a tool
			PopupToolBase popupTool = PopupTool;

			if (popupTool != null)
			{
				UltraToolbarsDockArea container = null;
			
				if (group != null && group.Ribbon != null)
					container = group.Ribbon.RibbonContainer;

				if (container != null)
				{
					// Controls hosted by a popup tool are handed back to the ribbon container
					// before the layouts below are emptied.
					container.ReparentContainedControls(true);
					container.DirtyChildElements();
				}
			}

			// Clear the layout.
			//
			this.TabLayout.InvalidateLayoutItems();
			this.TabLayout.Items.Clear();

			this.GroupLayout.InvalidateLayoutItems();
			this.GroupLayout.Items.Clear();
		}

		/// <summary>
		/// Returns the popup tool that represents our popup. This may be null (for an embedded popup).
		/// </summary>
		protected internal override PopupToolBase PopupTool
		{
			// overriden because this is the specific popup menu.
			get { return this.Group.OwningPopupTool; }
		}

		protected internal override bool ProcessMnemonic( char charCode )
		{
			System.Collections.Generic.List<IProcessMnemonic> matchingTools = new System.Collections.Generic.List<IProcessMnemonic>();
			
			this.Group.GetToolsThatMatchMnemonic( charCode, matchingTools );
			
			return this.ToolbarsManager.ProcessMnemonicForTools( matchingTools, matchingTools.Count );
		}

		protected internal override bool ProcessNavigationKey(Keys keyCode)
		{
			switch (keyCode)
			{
				case Keys.Tab:
				case Keys.Down:
				case Keys.Up:
				case Keys.Left:
				case Keys.Right:

					RibbonItem itemWithFocus = this.ItemWithFocus;

					// if no item has the focus and the proper navigation key 
					// is pressed then select the first item
					//
					if (null == itemWithFocus)
					{
						// With no focused item, only Tab and Down move into the group's first
						// activatable item. The other arrows go to the ribbon itself, or to the
						// tab popup when the ribbon is minimized and that popup is open, and
						// return false when neither applies.
						if (keyCode == Keys.Tab || keyCode == Keys.Down)
						{
							itemWithFocus = this.GroupLayout.GetFirstActivatableItem(true);
						}
						else
						{
							Ribbon ribbon = this.Group.Ribbon;

							if (ribbon != null)
							{
								if (false == ribbon.IsMinimized_Legacy)
									return ribbon.ProcessNavigationKey(keyCode);
								else
								{
									if (ribbon.IsTabPopupOpen)
										return ribbon.TabMenuAgent.ProcessNavigationKey(keyCode);
								}
							}

							return false;
						}
					}
					else
					{
						RibbonLayoutItemDirection direction = Ribbon.GetDirection(keyCode);

						// Tab keys move through the ribbon's own tab order; arrow keys stay inside
						// this group and wrap around.
						if (Ribbon.IsTabKey(direction))
							itemWithFocus = this.Group.Ribbon.ProcessTabKey(itemWithFocus, this.Group);
						else
							itemWithFocus = RibbonGroupMenuAgent.GetRelatedRibbonItem(this.Group, this.GroupLayout, itemWithFocus, direction, true/*requireSelectable*/, true/*wrap*/);
					}

					// The focus is set even when navigation returned null, which clears it, and
					// the key is reported as handled.
					this.ItemWithFocus = itemWithFocus;

					return true;

				case Keys.Enter:
				case Keys.Space:

					if (null != this.ItemWithFocus)
					{
						RibbonItemType itemType = this.ItemWithFocus.ItemType;

						if (itemType == RibbonItemType.RibbonTool || itemType == RibbonItemType.RibbonGroupDialogBoxLauncher)
						{
							ToolBase tool = this.ItemWithFocus.Context as ToolBase;

							// Enter and Space only act on an enabled tool or dialog box launcher;
							// anything else goes on to base processing.
							if (tool != null && tool.EnabledResolved)
								return tool.OnEnterKeyPressed();
						}
					}
					break;
			}

			return base.ProcessNavigationKey(keyCode);
		}

		protected override object RootToolOwner
		{
			get { return this.group; }
		}

		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{
				UltraToolbarsManager mgr = this.group.ToolbarsManager;

				if ( null == mgr )
					return null;

				return StyleUtils.GetRole( mgr, StyleUtils.Role.RibbonGroupDropDown );
			}
		}

		// Shared with the group ui element so both navigate the 
		// group items the same way.
		//
		internal static RibbonItem GetRelatedRibbonItem(
			RibbonGroup ribbonGroup,
			RibbonGroupLayoutItem ribbonGroupLayoutItem,
			RibbonItem ribbonItem,
			RibbonLayoutItemDirection direction,
			bool requireSelectable,
			bool wrap)
		{
			// DBLauncher case is somewhat unique in that, from right, left and above
			// it needs to go to the last tool layout item (if any).  Only from below
			// does it need to go to the dblauncher.
			//
			if (ribbonItem.ItemType == RibbonItemType.RibbonGroupDialogBoxLauncher)
			{
				if (direction == RibbonLayoutItemDirection.Right ||
					direction == RibbonLayoutItemDirection.Left ||
					direction == RibbonLayoutItemDirection.Above)
				{
					// note we just let the consumer decide if it should change the 
					// item its typed as a tool
					RibbonToolLayoutItem last = ribbonGroupLayoutItem.FindClosestToolLayoutItem(null, direction, requireSelectable, false);

					if ( null != last )
						ribbonItem = new RibbonItem( RibbonItemType.RibbonTool, last.Tool );
					else
						ribbonItem = null;
				}
			}
			else
			{
				ToolBase tool = ribbonItem.Context as ToolBase;

				if (tool != null)
				{
					RibbonToolLayoutItem closestToolLayoutItem = ribbonGroupLayoutItem.FindToolLayoutItem(tool);
					RibbonToolLayoutItem otherToolLayoutItem = ribbonGroupLayoutItem.FindClosestToolLayoutItem(closestToolLayoutItem, direction, requireSelectable, wrap);

					if (null == otherToolLayoutItem)
					{
						// Moving down off the last tool reaches the dialog box launcher, but only
						// when it can be activated or when selectability is not required.
						if ((!requireSelectable ||
							ribbonGroup.IsDialogBoxLauncherActivatable) &&
							direction == RibbonLayoutItemDirection.Below)
						{
							ribbonItem = new RibbonItem(RibbonItemType.RibbonGroupDialogBoxLauncher, ribbonGroup);
						}
					}

					if (null != otherToolLayoutItem)
						ribbonItem = new RibbonItem(RibbonItemType.RibbonTool, otherToolLayoutItem.Tool);
					else if (direction == RibbonLayoutItemDirection.Left ||
						direction == RibbonLayoutItemDirection.Right)
						ribbonItem = null;
				}
			}

			return ribbonItem;
		}
	}

	internal class RibbonAutoHideMenuAgent : RibbonMenuAgentBase
	{
		private Ribbon ribbon;

		internal RibbonAutoHideMenuAgent( Ribbon ribbon )
			: base( ribbon.ToolbarsManager )
		{
			this.ribbon = ribbon;
		}

		internal Ribbon Ribbon
		{
			get
			{
				return ribbon;
			}
		}

		/// <summary>
		/// Invoked after the popup is opened
		/// </summary>
		protected internal override void AfterDropDown()
		{
			UltraToolbarsManager mgr = this.ToolbarsManager;
			mgr.FireEvent( ToolbarEventIds.AfterAutoHideRibbonDropDown, EventArgs.Empty );

			base.AfterDropDown();

			// Only when the manager has applied a region is the popup form given the main form's
			// region, so the drop-down is clipped the same way as the main window.
			if ( mgr.RegionSet )
			{
				Form form = UltraToolbarsManager.FindFormHelper( this.PopupControl );
				if ( form != null )
				{
					// We need to match the form's region with the ToolbarsManager's form (which will be the main application window)
					Form parentForm = mgr.DockWithinContainer as Form;
					if ( parentForm != null )
						form.Region = parentForm.Region;
				}
			}
		}

		/// <summary>
		/// Invoked before the popup is opened
		/// </summary>
		protected internal override void BeforeDropDown( ref bool cancel )
		{
			System.ComponentModel.CancelEventArgs args = new CancelEventArgs();

			this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeAutoHideRibbonDropDown, args );
			cancel = args.Cancel;

			base.BeforeDropDown( ref cancel );
		}

		protected internal override UIElementBorderStyle BorderStyleRegion
		{
			get { return UIElementBorderStyle.None; }
		}

		internal override void CalculateRequiredDropDownSize(
			out Size minSize,
			out Size preferredMinSize,
			out Size preferredSize,
			out Size maxSize)
		{
			// Full container width by the ribbon height from the metrics, used as a fixed size
			// with no minimum.
			Size size = new Size(ribbon.RibbonContainer.Width, ribbon.Metrics.GetRibbonHeight(true));

			maxSize = preferredMinSize = preferredSize = size;
			minSize = Size.Empty;
		}

		internal override bool ContainsTool(ToolBase tool)
		{
			RibbonTab tab = this.Ribbon.SelectedTab;

			if (tab == null)
				return false;

			if (tool != null && tool.IsRootTool)
			{
				for (int i = 0, count = tab.Groups.Count; i < count; i++)
				{
					if (tab.Groups[i].DialogBoxLauncherTool == tool)
						return true;
				}
			}

			// We need to look at the child tools to determine if they are over the popup.
			//
			if (tool != null && tool.OwnerIsRibbonGroup == true)
				return tool.IsWithinOwner(tab);

			return false;
		}

		internal override UIElementBorderStyle DropDownBorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		protected internal override PopupControlBase GetPopupControl()
		{
			PopupControlBase popup = base.GetPopupControl();

			// The docked position must be set for the drop down so the 
			// ribbon is laid out as docked at the top.
			this.DockArea.Initialize(DockedPosition.Top);

			return popup;
		}

		protected internal override bool OkToDropDown
		{
			get 
			{ 
				return ( null != this.Ribbon) ? 
					this.ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide : 
					false; 
			}
		}

		protected internal override void OnPopupClosed(object sender, EventArgs e)
		{
			Form form = UltraToolbarsManager.FindFormHelper( this.PopupControl );

			// clear the form's region
			if ( null != form )
				form.Region = null;

			base.OnPopupClosed( sender, e );

			this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterAutoHideRibbonCloseUp, EventArgs.Empty );
		}

		internal override void PerformCleanup()
		{
			base.PerformCleanup();

			// clear the tool with capture as there's a chance that 
			// the popup will be destroyed before the mouse leave is 
			// sent
			//
			this.ToolbarsManager.ToolOwnerWithCapture = null;

			// Invalidate the tab manager object as there's a chance 
			// that it has references that we need to clear.
			//
			this.Ribbon.DisposeTabManager();
		}

		protected internal override bool ProcessMnemonic( char charCode )
		{
			System.Collections.Generic.List<IProcessMnemonic> tools		= new System.Collections.Generic.List<IProcessMnemonic>();
			System.Collections.Generic.List<RibbonGroup> groups			= new System.Collections.Generic.List<RibbonGroup>();
			System.Collections.Generic.List<RibbonTab> tabs				= new System.Collections.Generic.List<RibbonTab>();

			this.Ribbon.GetToolsThatMatchMnemonic( charCode, tools );
			this.Ribbon.GetGroupsThatMatchMnemonic( charCode, groups );
			this.Ribbon.GetTabsThatMatchMnemonic( charCode, tabs );

			// The count covers tools, groups and tabs together, so tool matching knows whether
			// other kinds of item also share the access key.
			int itemCount = tools.Count + groups.Count + tabs.Count;

			// check tools first
			if ( this.ToolbarsManager.ProcessMnemonicForTools( tools, itemCount ) )
				return true;

			if ( this.ToolbarsManager.ProcessMnemonicForGroups( groups ) )
				return true;

			return this.ToolbarsManager.ProcessMnemonicForTabs( tabs );
		}


		protected override object RootToolOwner
		{
			get { return this.Ribbon; }
		}

		protected override bool ShouldFadeOnClose
		{
			// fading looks real weird when the ribbon opens like a flyout over 
			// the tab and group
			get { return false; }
		}

		protected override bool ShowDropShadows
		{
			// don't show the drop shadows since this is technically a flyout but 
			// not really as it is a remnant of the ribbon
			get { return false; }
		}

		internal override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{
				UltraToolbarsManager mgr = this.ToolbarsManager;

				if ( null == mgr )
					return null;

				return StyleUtils.GetRole( mgr, StyleUtils.Role.Ribbon );
			}
		}
	}

	[ToolboxItem( false )]
	internal class RibbonMenuControl : PopupControlBase
	{
		private RibbonMenuControlUIElement controlElement;

		internal RibbonMenuControl( RibbonMenuAgentBase agent )
			: base( agent )
		{
		}

		internal static RibbonMenuControl Create( RibbonMenuAgentBase menuAgent )
		{
			try
			{
				// Use AllWindows since we're using SafeNativeWindow which 
				// we don't call anything that requires unmanaged code.
				//
				UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows);

				ToolbarsManagerUtilities.VerifyPermission(permission);

				// Only reached once the UI permission check passed; only that path builds the
				// subclass that overrides dialog key handling.
				return RibbonMenuControl.CreateRibbonMenuControlFull(menuAgent);
			}
			catch (Exception)
			{
			}

			// Reached when the permission check or the full creation throws; the exception is
			// swallowed and a plain RibbonMenuControl is returned, so a popup control always comes
			// back.
			return new RibbonMenuControl(menuAgent);
		}

		private static RibbonMenuControl CreateRibbonMenuControlFull(RibbonMenuAgentBase menuAgent)
		{
			try
			{
				return new RibbonMenuControlTrusted(menuAgent);
			}
			catch (Exception)
			{
			}

			// Fallback when constructing the key-handling subclass throws, so callers never get
			// null.
			return new RibbonMenuControl(menuAgent);
		}

		private void SynchronizeFormRegion()
		{
			try
			{
				RibbonMenuAgentBase agent = this.MenuAgent as RibbonMenuAgentBase;

				if (agent != null)
				{
					// sync the region
					if ( agent.IsOpening || agent.IsOpen )
					{
						// Only rounded border styles need a clipped region; for square styles the
						// form keeps its default rectangle.
						if ( DrawUtility.IsRoundedBorderStyle( agent.BorderStyleRegion ) )
						{
							Form form = UltraToolbarsManager.FindFormHelper( this );

							// The region is only applied to a live drop-down form with a handle; a
							// disposed or disposing form, or one not yet created, is skipped until
							// a later handle or parent change calls this again.
							if ( form is DropDownManager.DropDownFormBase && false == form.IsDisposed && false == form.Disposing && form.IsHandleCreated )
								form.Region = DrawUtility.CreateBorderRegion( form.ClientRectangle, agent.BorderStyleRegion );
						}
					}
				}
			}
			catch ( SecurityException )
			{
			}
		}

		protected internal override ControlUIElementBase GetControlUIElement()
		{
			if ( this.controlElement == null )
				this.controlElement = new RibbonMenuControlUIElement( this );

			return this.controlElement;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			this.SynchronizeFormRegion();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			this.SynchronizeFormRegion();
		}
	}

	[ToolboxItem( false )]
	internal class RibbonMenuControlTrusted : RibbonMenuControl
	{
		internal RibbonMenuControlTrusted( RibbonMenuAgentBase agent )
			: base( agent )
		{
		}
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Modifiers are stripped so Shift, Ctrl or Alt with an arrow, Return or Escape still
			// reach the navigation handling below.
			Keys keyCode = keyData & ~(Keys.Shift | Keys.Control | Keys.Alt);

			switch (keyCode)
			{
				case Keys.Right:
				case Keys.Up:
				case Keys.Left:
				case Keys.Down:
				case Keys.Return:
					return this.MenuAgent.ToolbarsManager.ProcessNavigationKey(keyCode, false);

				case Keys.Escape:
					// Escape is only taken while the agent is open; otherwise it falls through to
					// the base dialog key processing.
					if (this.MenuAgent.IsOpen)
						return this.MenuAgent.ToolbarsManager.ProcessEscapeKey(false);
					break;
			}

			return base.ProcessDialogKey(keyData);
		}
	}

    /// <summary>
    /// The custom UIElement for the <see cref="RibbonMenuControl"/> control.
    /// </summary>	
    /// <seealso cref="RibbonMenuControl"/>
    public class RibbonMenuControlUIElement : PopupMenuControlUIElement
    {
        internal RibbonMenuControlUIElement(RibbonMenuControl popupControl)
            : base(popupControl)
        {
        }
      
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            RibbonGroupMenuAgent rgma = this.MenuAgent as RibbonGroupMenuAgent;
            if (rgma != null && rgma.ToolbarsManager.StyleResolved == ToolbarStyle.ScenicRibbon)
            {
                AppearancePropFlags flags = AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BorderColor | AppearancePropFlags.BackGradientStyle;
                // In Scenic style, each colour the caller asked for and has not set gets a Scenic
                // default and is removed from the request. Anything not requested or already set
                // is left alone, and the base class then resolves what is still requested.
                if ((flags & requestedProps) != 0)
                {                  
                     if ((requestedProps & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
                     {
                         appearance.BackColor = ScenicRibbonColorTable.Colors.RibbonGroupDropDownGradientLight;
                         requestedProps &= ~AppearancePropFlags.BackColor;
                     }
                     if ((requestedProps & AppearancePropFlags.BackColor2) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor2))
                     {
                         appearance.BackColor2 = ScenicRibbonColorTable.Colors.RibbonGroupDropDownGradientDark;
                         requestedProps &= ~AppearancePropFlags.BackColor2;
                     }
                     if ((requestedProps & AppearancePropFlags.BackGradientStyle) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackGradientStyle))
                     {
                         appearance.BackGradientStyle = GradientStyle.Vertical;
                         requestedProps &= ~AppearancePropFlags.BackGradientStyle;
                     }
                     if ((requestedProps & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
                     {
                         appearance.BorderColor = ScenicRibbonColorTable.Colors.RibbonGroupDropDownBorderColor;
                         requestedProps &= ~AppearancePropFlags.BorderColor;
                     }
                }

                base.InitAppearance(ref appearance, ref requestedProps);
            }
            else
            {
                base.InitAppearance(ref appearance, ref requestedProps);
            }
        }
    }
}
