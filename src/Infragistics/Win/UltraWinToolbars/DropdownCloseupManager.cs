/*
 * Delays menu dropdowns and closeups on one shared WinForms timer so that they run after a pause
 * instead of at once. Callers queue closeups as a list of distinct menu agents, plus at most one
 * dropdown request. Each add starts the timer only if it is idle, so the first interval in a burst
 * wins. When the timer fires, it may keep an open popup container that is under the mouse;
 * otherwise it closes every pending agent and then opens the pending dropdown.
 * ClearPendingRequests runs the closeups at once, and Dispose releases the timer, which DelayTimer
 * recreates on its next use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// This class manages the pending dropdown and closeup requests.
	/// </summary>
	internal class DropdownCloseupManager
	{
		#region Private Variables

		/// <summary>
		/// Read only through DelayTimer so the timer is created and wired before use.
		/// </summary>
		private Timer							delayTimer;
		/// <summary>
		/// Only one dropdown can wait at a time; a newer request replaces the older one.
		/// </summary>
		private DropDownRequest					pendingDropdownRequest;
		/// <summary>
		/// Pending closeups, kept free of duplicates by the Equals check in AddCloseupRequest.
		/// </summary>
		private List<MenuAgentBase>				pendingCloseups = new List<MenuAgentBase>( 3 );
		private UltraToolbarsManager			manager;

		#endregion Private Variables

		#region Constructor

		internal DropdownCloseupManager( UltraToolbarsManager manager )
		{
			this.manager = manager;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Creates the timer on first access, disabled and with Tick wired to DelayTimerExpired;
		/// later reads return that instance until Dispose sets the field to null.
		/// </summary>
		private Timer DelayTimer
		{
			get
			{
				if ( this.delayTimer == null )
				{
					this.delayTimer = Utilities.CreateTimer();
					this.delayTimer.Enabled			= false;
					this.delayTimer.Tick			+= new EventHandler( DelayTimerExpired );
				}

				return this.delayTimer;
			}
		}

		#endregion Properties

		#region Methods
		
		#region Public Methods

		/// <summary>
		/// Queues the agent once and asks for the default 500 ms delay; if the timer is already
		/// running, its interval is left alone, so the closeup runs at the tick already scheduled.
		/// </summary>
		internal void AddCloseupRequest( MenuAgentBase menuAgent )
		{
			bool alreadyExists = false;
			foreach ( MenuAgentBase agent in this.pendingCloseups )
			{
				if ( agent.Equals( menuAgent ) )
				{
					alreadyExists = true;
					break;
				}
			}

			if ( !alreadyExists )
			{
				this.pendingCloseups.Add( menuAgent );
			}
			
			this.StartTimer( );
		}

		/// <summary>
		/// The agent's AutoDropDownDelay only takes effect when the timer is idle; otherwise the
		/// request waits for the tick that is already scheduled.
		/// </summary>
		internal void AddDropdownRequest( DropDownRequest dropdownRequest )
		{
			this.pendingDropdownRequest = dropdownRequest;
			this.StartTimer( dropdownRequest.menuAgent.AutoDropDownDelay );
		}

		/// <summary>
		/// Removing and then breaking at once keeps the list from being enumerated after it
		/// changes.
		/// </summary>
		internal void CancelPendingCloseup( MenuAgentBase menuAgent )
		{
			foreach ( MenuAgentBase agent in this.pendingCloseups )
			{
				if ( agent.Equals( menuAgent ) )
				{
					this.pendingCloseups.Remove( menuAgent );
					break;
				}
			}
		}

		/// <summary>
		/// The timer keeps running; if nothing else is pending when it fires, it only switches
		/// tooltips to immediate display.
		/// </summary>
		internal void CancelPendingDropdownRequest( )
		{
			this.pendingDropdownRequest = null;
		}

		/// <summary>
		/// Clears the request only when it belongs to this exact agent (reference comparison).
		/// </summary>
		internal void CancelPendingDropdownRequest( MenuAgentBase menuAgent )
		{
			if ( this.pendingDropdownRequest != null && this.pendingDropdownRequest.menuAgent == menuAgent )
			{
				this.pendingDropdownRequest = null;
			}
		}

		/// <summary>
		/// Disabling the timer first stops a pending tick from running after the closeups have
		/// already been run here.
		/// </summary>
		internal void ClearPendingRequests( )
		{
			this.DelayTimer.Enabled = false;

			this.ProcessCloseups( );

			this.pendingDropdownRequest = null;
		}

		/// <summary>
		/// Does nothing when the timer was never created; otherwise unhooks Tick before disposing
		/// it.
		/// </summary>
		internal void Dispose( )
		{
			if ( this.delayTimer != null )
			{
				this.delayTimer.Enabled		= false;
				this.delayTimer.Tick		-= new EventHandler( this.DelayTimerExpired );

				this.delayTimer.Dispose( );
				this.delayTimer				= null;
			}
		}

		internal bool IsCloseUpPending( MenuAgentBase menuAgent )
		{
			foreach ( MenuAgentBase agent in this.pendingCloseups )
			{
				if ( agent.Equals( menuAgent ) )
					return true;
			}

			return false;
		}

		internal bool IsDropdownPending( MenuAgentBase menuAgent )
		{
			if ( this.pendingDropdownRequest != null )
				return this.pendingDropdownRequest.menuAgent == menuAgent;
			else
				return false;
		}
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Runs once per tick because it disables the timer first. The popup-keeping path applies
        /// only when exactly one closeup is pending, that closeup is the current popup's container
        /// agent, and the mouse is inside the popup's form, or inside the popup itself when no form
        /// is found.
        /// </summary>
        private void DelayTimerExpired( object source, EventArgs e )
		{
			// we do this check to not permit the user to disable the timer
			// by setting DelayTimer.Enabled = false
			if ( !this.DelayTimer.Enabled )
				return;

			this.DelayTimer.Enabled = false;

			if ( this.pendingCloseups.Count == 1 )
			{
				try
				{
					PopupControlBase popup = this.manager.CurrentPopupControl;

					// The pendingCloseup may have been created for a popup control in the list of 
					// the manager but it may not necessarily be the current popup control.
					//
					if ( popup != null && popup.MenuAgent is PopupControlContainerAgent && popup.MenuAgent == this.pendingCloseups[ 0 ] )
					{
						Point pt = Control.MousePosition;

						// FindForm is allowed to throw; the popup itself then stands in as the
						// target.
						Control target = null;

                        try
                        {
                            target = popup.FindForm();
                        }
                        catch
                        {
                        }

					    if (target == null)
						    target = popup;

                        // A control being disposed may cause the RectangleToScreen call to throw.
                        //
                        if	(
                            target == null  || 
                            target.IsDisposed ||
                            target.Disposing 
                            )
                            return;

					    // Control.MousePosition is in screen coordinates, so the client area is
					    // converted to screen space before the hit test.
					    Rectangle rect = target.RectangleToScreen( target.ClientRectangle );

					    if ( rect.Contains( pt ) )
					    {
                            // Maintain the old popup if the mouse hovers over it so the user
                            // can move the mouse over the old popup in order to interact with it.
                            //
						    ((PopupControlContainerAgent)popup.MenuAgent).InvalidateParentMenuItem( true );

						    // Since we're ignoring the pending closeups, clear them out.
						    this.pendingCloseups.Clear();

						    // as well as any pending dropdown requests
						    this.pendingDropdownRequest = null;

						    return;
					    }
					}
				}
				catch
				{
					// There may have been an issue where the control
					// was disposed.
				}
			}

			// Closeups run before the dropdown, so old menus are closed before the new one opens.
			this.ProcessCloseups();

			// With no dropdown pending, the tick only turns on immediate tooltip display.
			if ( this.pendingDropdownRequest != null )
			{
				// An agent that is already open is not dropped down again, but its request is
				// still cleared below.
				if (!this.pendingDropdownRequest.menuAgent.IsOpen)
				{
					// Ribbon key tips are hidden before the menu opens.
					if (this.manager.AreKeyTipsShown)
						this.manager.Ribbon.KeyTipManager.HideKeyTips();

					this.pendingDropdownRequest.menuAgent.DropDown( this.pendingDropdownRequest.owningControl, this.pendingDropdownRequest.point, this.pendingDropdownRequest.exclusionRect, this.pendingDropdownRequest.dropDownPosition, false, this.pendingDropdownRequest.closeIfAlreadyOpen, this.pendingDropdownRequest.alignRight, this.pendingDropdownRequest.autocloseDropdown, this.pendingDropdownRequest.splitMonitorAction, this.pendingDropdownRequest.showMiniToolbar );
				}

				this.pendingDropdownRequest = null;
			}
			else
				this.manager.ImmediateToolTipDisplayMode = true;
		}

		/// <summary>
		/// Works on a snapshot so that list changes made during CloseDropDown cannot break the
		/// loop. Only agents in the snapshot are removed, so any agent added in the meantime stays
		/// pending.
		/// </summary>
		private void ProcessCloseups( )
		{
			MenuAgentBase[] agents = this.pendingCloseups.ToArray( );

			foreach ( MenuAgentBase menuAgent in agents )
				menuAgent.CloseDropDown( false );

			foreach ( MenuAgentBase menuAgent in agents )
				this.pendingCloseups.Remove( menuAgent );
		}

		private void StartTimer( )
		{
			this.StartTimer( 500 );
		}

		/// <summary>
		/// The delay is applied only when the timer is idle. For example, a 300 ms dropdown request
		/// made while a 500 ms closeup delay is running still fires on the 500 ms tick.
		/// </summary>
		private void StartTimer( int delay )
		{
			if ( !this.DelayTimer.Enabled )
			{
				this.DelayTimer.Interval = delay;
				this.DelayTimer.Enabled	 = true;
			}
		}

		#endregion Private Methods
		
		#endregion Methods
	}
}
