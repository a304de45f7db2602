using Infragistics.Shared;
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Helper methods for tools that contain a control.
	/// </summary>
	internal static class ControlContainerUtilities
	{ 
		/// <summary>
		/// False means no name was given or there is no manager; true means a lookup was done, even
		/// when it found no control.
		/// </summary>
		public static bool InitializeControl( ToolBase tool, string controlName )
		{
			if( null == controlName )
				return false;

			UltraToolbarsManager toolbarsManager;
			
			// if there is no ToolbarsManager then we can't go any further.
			if( null == ( toolbarsManager = tool.ToolbarsManager ) )
				return false;

			tool.Control = toolbarsManager.GetControlFromName( controlName ); 

			return true;
		}

		public static void OnToolbarManagerDisposing( ToolBase tool )
		{
			if( tool.Control != null )
			{
				// The tool gives up the control before the reference is cleared, so ownership is
				// released while the control is still known.
				tool.SetToolWithContainedControl( false, null );

				// If the ToolbarManager is being disposed, then set the Control to null
				// as well.
				// 
				tool.Control = null;
			}
		}

		public static bool SetControl( ToolBase tool,
			IControlContainerExtraSharedProps extraSharedProps,
			Control control )
		{
			// Assigning the same control is a no-op and returns false.
			bool controlChanged = control != extraSharedProps.Control;

			if ( controlChanged )
			{
				UltraToolbarsManager toolbarsManager = tool.ToolbarsManager;

				// Don't allow hosting a control that is already contained by
				// a tool with different shared props.
				// 
				if ( null != toolbarsManager && null != control && ! toolbarsManager.Loading 
					&& null != tool.SharedProps.RootTool )
				{
					// Get the control container tool for the control we are changing.
                    ToolBase existingCtrlTool = toolbarsManager.GetControlContainerTool(control);

                    // A control may be shared only by tools with the same shared props; other
                    // sharing throws NotSupportedException.
                    if ( null != existingCtrlTool && existingCtrlTool.SharedProps != tool.SharedProps )
						throw new NotSupportedException( SR.GetString( "LER_Exception_2", existingCtrlTool.ToString() ) );
				}

					extraSharedProps.Control = control;
			}
					
			return controlChanged;
		}

		public static void SyncControlWithName( ToolBase tool,  IControlContainerExtraSharedProps extraSharedProps )
		{
			extraSharedProps.SyncControlWithName( true );
																				  
			// When no instance owns the control, the manager's record of this tool as its owner is
			// cleared.
			if ( null == tool.ToolWithContainedControl )
			{
				// reset mgr.toolWithControl if it's set to us
				tool.ToolbarsManager.InternalSetToolWithControlHelper( null, tool, null );
			}
		}

		public static void SynchronizeVisibleSetting( ToolBase sourceTool, 
			IControlContainerExtraSharedProps extraSharedProps,
			System.Type expectedParentType, bool checkForUIElement )
		{
			UltraToolbarsManager toolbarsManager = sourceTool.ToolbarsManager;
			// Nothing changes before the manager has been initialized or while it is loading.
			if ( null == toolbarsManager || !toolbarsManager.Initialized || toolbarsManager.Loading )
				return;

			// if we don't have a control to work from, bail out
			Control control = extraSharedProps.Control;
			if ( null == control )
				return;

			// calculate whether we will be visible or not
			ToolBase resolvedTool = sourceTool.ToolBeingDisplayed;

			// A hidden tool always hides the control; a visible tool shows it only when its parent
			// is of the expected type.
			bool calculateVisible = resolvedTool.VisibleResolved;
			if ( !calculateVisible )
			{
				// if we're hidden and our contained control is visible, make it hidden
				if ( control.Visible )
					control.Visible = false;
				return;
			}

			// if the contained control isn't visible
			if ( !control.Visible )
			{
				// When the check is asked for, the control stays hidden until the displayed tool
				// has a UI element.
				if ( checkForUIElement && null == resolvedTool.UIElement	)
					return;

				Control parent = ToolbarsManagerUtilities.GetParent(control);

				// if the control has a parent of the specified type and we are visible
				// (we may not yet have an ui element), then we become visible
				if  ( null != parent && expectedParentType.IsAssignableFrom( parent.GetType() )  )
					control.Visible = true;
			}
		}
	}
}
