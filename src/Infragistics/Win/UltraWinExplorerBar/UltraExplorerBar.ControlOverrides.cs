namespace Infragistics.Win.UltraWinExplorerBar
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Design;
    using Infragistics.Shared;
    using Infragistics.Win;
    using System.Drawing.Drawing2D;
    using System.Resources;
    using System.Configuration;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win.UltraWinScrollBar;
    using Infragistics.Win.Touch;
    
    using Infragistics.Win.Notifications;

    /// <summary>
    /// ExplorerBar control that displays a tree of objects grouped by categories
    /// </summary>
	public partial class UltraExplorerBar : 
																						UltraControlBase,
																						Infragistics.Shared.IUltraLicensedComponent,
																						IImageListProvider,
																						System.ComponentModel.ISupportInitialize,
																						Infragistics.Shared.Serialization.ICodeDomSerializableEX,
																						ISelectionManager,
																						IItemContainer,
																						System.Configuration.IPersistComponentSettings,
                                                                                        IValidatorClient,
                                                                                        Infragistics.Win.Touch.IGestureConsumer,
                                                                                        Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		#region ControlUIElement

		/// <summary>
		/// Returns the main UIElement of the control, creating it if needed.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.controlUIElement )
					this.controlUIElement = new UltraExplorerBarUIElement( this );

				return this.controlUIElement;
			}
		}
		#endregion // ControlUIElement

		#region DefaultSize

		/// <summary>
		/// Returns the default size of the control.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size( 175, 230 );
			}
		}

		internal Size DefaultSizeInternal
		{
			get
			{
				return this.DefaultSize;
			}
		}
		#endregion // DefaultSize

		#region Dispose

		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Settings are saved before any child object is disposed, so the save still sees
				// the live state of the control.
				if ( this.saveSettings )
					this.SaveComponentSettings( );

				if ( null != this.controlUIElement )
				{
					this.controlUIElement.Dispose( );
					this.controlUIElement = null;
				}

				if ( null != this.defaultEmbeddableEditor )
				{
					// An editor that is still editing is taken out of edit mode before it is
					// disposed, so its pending edit is handled first.
					if ( !this.defaultEmbeddableEditor.Disposed )
					{
						if ( this.defaultEmbeddableEditor.IsInEditMode )
							this.defaultEmbeddableEditor.ExitEditMode( true, false );

						this.defaultEmbeddableEditor.Dispose( );
					}

					this.defaultEmbeddableEditor = null;
				}

				if ( null != this.license )
				{
					this.license.Dispose( );
					this.license = null;
				}

				this.DisposeDefaultButtonImages( );

				if ( null != this.expansionIndicatorCollapsedImage )
				{
					this.expansionIndicatorCollapsedImage.Dispose( );
					this.expansionIndicatorCollapsedImage = null;
				}

				if ( null != this.expansionIndicatorExpandedImage )
				{
					this.expansionIndicatorExpandedImage.Dispose( );
					this.expansionIndicatorExpandedImage = null;
				}

				if ( null != this.defaultItemImageSmall )
				{
					this.defaultItemImageSmall.Dispose( );
					this.defaultItemImageSmall = null;
				}

				if ( null != this.defaultItemImageLarge )
				{
					this.defaultItemImageLarge.Dispose( );
					this.defaultItemImageLarge = null;
				}

				if ( null != this.defaultItemImageStreamSmall )
				{
					this.defaultItemImageStreamSmall.Close( );
					this.defaultItemImageStreamSmall = null;
				}

				if ( null != this.defaultItemImageStreamLarge )
				{
					this.defaultItemImageStreamLarge.Close( );
					this.defaultItemImageStreamLarge = null;
				}

				if ( null != this.dragCursor )
				{
					this.dragCursor.Dispose( );
					this.dragCursor = null;
				}

				if ( null != this.dragPlusCursor )
				{
					this.dragPlusCursor.Dispose( );
					this.dragPlusCursor = null;
				}

				if ( null != this.dragHoverTimer )
				{
					// Each timer's Tick handler is detached before the timer is disposed, so a
					// pending tick cannot call back into a disposed control.
					this.dragHoverTimer.Tick -= new EventHandler( this.OnDragHover );
					this.dragHoverTimer.Dispose( );
					this.dragHoverTimer = null;
				}

				if ( null != this.dragScrollTimer )
				{
					this.dragScrollTimer.Tick -= new EventHandler( this.OnDragScroll );
					this.dragScrollTimer.Dispose( );
					this.dragScrollTimer = null;
				}

				if ( null != this.navigationPaneExpansionButtonImages )
				{
					// Each expansion button image is released together with the stream at the same
					// index, and both slots are cleared, so the two arrays stay in step.
					if ( null != this.navigationPaneExpansionButtonImages[0] )
					{
						this.navigationPaneExpansionButtonImages[0].Dispose( );
						this.navigationPaneExpansionButtonImageStreams[0].Close( );
						this.navigationPaneExpansionButtonImages[0] = null;
						this.navigationPaneExpansionButtonImageStreams[0] = null;
					}

					if ( null != this.navigationPaneExpansionButtonImages[1] )
					{
						this.navigationPaneExpansionButtonImages[1].Dispose( );
						this.navigationPaneExpansionButtonImageStreams[1].Close( );
						this.navigationPaneExpansionButtonImages[1] = null;
						this.navigationPaneExpansionButtonImageStreams[1] = null;
					}
				}

				if ( null != this.navigationPaneExpansionManager )
				{
					this.navigationPaneExpansionManager.Dispose( );
					this.navigationPaneExpansionManager = null;
				}

				if ( this.AnimationEnabled )
				{
					this.AnimationCleanup( );
					// Dispose only ends an animation when animation is enabled; the graphics cache
					// counter is released with the animation so no cached graphics outlive the
					// control.
					this.BeginEndCacheGraphics( false, ref this.graphicsCacheCounter, 0 );
					this.animationType = UltraExplorerBar.AnimationTypes.None;
				}
			}

			base.Dispose( disposing );
		}
		#endregion // Dispose

		#region Public Methods


		#region Public Methods (non-documented)

		/// <summary>
		/// Fires the MouseEnterElement event
		/// </summary>
		/// <param name="e">The MouseEnterElement's UIElementEventArgs object used by the event handlers to get information about the element</param>
		protected override void OnMouseEnterElement( UIElementEventArgs e )
		{
			// Check for CanFireEvent
			// 
			if ( ! this.EventManager.CanFireEvent( UltraExplorerBarEventIds.MouseEnterElement ) )
				return;

			// The in-progress counter is raised before the base call and lowered on both the
			// normal and the exception path, so it always returns to its earlier value.
			this.EventManager.IncrementInProgress( UltraExplorerBarEventIds.MouseEnterElement );

			try
			{
				base.OnMouseEnterElement (e);
			}
			catch (Exception ex) 
			{
				if (this == null)
					throw ex;

				// The counter is lowered before the exception is rethrown; a plain rethrow keeps
				// the original stack trace.
				this.EventManager.DecrementInProgress( UltraExplorerBarEventIds.MouseEnterElement );
				throw;
			}

			this.EventManager.DecrementInProgress( UltraExplorerBarEventIds.MouseEnterElement );
		}
        
		/// <summary>
		/// Fires the MouseLeaveElement event
		/// </summary>
		/// <param name="e">The MouseLeaveElement's UIElementEventArgs object used by the event handlers to get information about the element</param>
		protected override void OnMouseLeaveElement( UIElementEventArgs e )
		{
			// Check for CanFireEvent
			// 
			if ( ! this.EventManager.CanFireEvent( UltraExplorerBarEventIds.MouseLeaveElement ) )
				return;

			// Same counting rule as in OnMouseEnterElement: each increment is matched by exactly
			// one decrement, including when the base call throws.
			this.EventManager.IncrementInProgress( UltraExplorerBarEventIds.MouseLeaveElement );

			try
			{
				base.OnMouseLeaveElement (e);
			}
			catch (Exception ex) 
			{
				if (this == null)
					throw ex;

				this.EventManager.DecrementInProgress( UltraExplorerBarEventIds.MouseLeaveElement );
				throw;
			}

			this.EventManager.DecrementInProgress( UltraExplorerBarEventIds.MouseLeaveElement );

		} 
		#endregion // Public Methods (non-documented)


		#endregion Public Methods


		#region Protected Methods

		#region OnCreateControl

		/// <summary>
		/// Called when the control is created.
		/// </summary>
		protected override void OnCreateControl( )
		{
			base.OnCreateControl( );
		}
		#endregion // OnCreateControl
		
		/// <summary>
        /// Called when [mouse wheel].
        /// </summary>
        /// <param name="e">Determines whether the event signature is of the extended MouseEventArgs.</param>
		protected override void OnMouseWheel( MouseEventArgs e )
		{
			base.OnMouseWheel (e);

			// Do not adjust scrollbars if we don't have any groups
			// just let the default processing occur.
			bool hasGroups = this.VisibleGroups.Count > 0;

            // The user should be able to respond to MouseWheel from application if needed.
            System.Windows.Forms.HandledMouseEventArgs mwEventArgs = e as System.Windows.Forms.HandledMouseEventArgs;

            if (null != mwEventArgs)
            {
                if (mwEventArgs.Handled)
					return;

				// Marking the wheel event handled only when groups exist leaves an empty control's
				// wheel events to the default processing; an event a handler has already marked
				// handled is ignored here.
				mwEventArgs.Handled = hasGroups;
            }

			if (!hasGroups)
				return;

			// Styles without scrollable groups scroll the selected group's own list by one small
			// step per wheel notch, whatever the wheel delta.
			if ( !this.CurrentStyleSupportsScrollableGroups 
				&& null != this.SelectedGroup )
			{
				if (e.Delta < 0)
				{
					this.SelectedGroup.DoVerticalScroll_Listbar(ScrollEventType.SmallIncrement);
					
				}
				else
				{
					this.SelectedGroup.DoVerticalScroll_Listbar(ScrollEventType.SmallDecrement);
					
				}

				if (this.controlUIElement != null)
					this.ControlUIElement.ValidateLastElementEntered();
				return;
			}

			// A negative delta (wheel toward the user) scrolls down. For example, with SmallChange
			// 15 and 3 wheel scroll lines, one notch moves the position by 45 pixels.
			int direction = e.Delta <= 0 ? 1 : -1;

			int sc = ( null == this.ScrollBar ) ? 15 : this.ScrollBar.SmallChange;
			int offset = direction * sc * SystemInformation.MouseWheelScrollLines;

			// Reset the scrollbar's metrics since the SmallChange may have been recalculated
			// earlier and we want to use the new metrics. 
			//
			this.ResetScrollbarMetrics( );

			// setting the ScrollPosition property
			// properly validates the position
			this.ScrollPosition = this.ScrollPosition + offset;

			if (this.controlUIElement != null)
				this.ControlUIElement.ValidateLastElementEntered();
		}

		#region OnMouseDown and helpers

		/// <summary>
        /// Called when [mouse down].
        /// </summary>
        /// <param name="e">Determines whether the event signature is of the extended MouseEventArgs.</param>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			this.OnMouseDownHelper( this, e );
			base.OnMouseDown (e);
		}

		#region OnMouseDownHelper
		internal void OnMouseDownHelper( IItemContainer itemContainer, MouseEventArgs e )
		{
			Point pt = new Point(e.X, e.Y);
			UltraExplorerBarItem item = itemContainer.ItemFromPoint( pt );
			UltraExplorerBarGroup group = itemContainer.GroupFromPoint( pt );

			if (e.Button == MouseButtons.Left)
			{
                // The last two left-button mouse-down items are kept as weak references, so a
                // double click can check that both presses hit the same item without keeping a
                // removed item alive.
                this.secondTolastItemToReceiveMouseDown
                    = this.lastItemToReceiveMouseDown;
                this.lastItemToReceiveMouseDown = new WeakReference( item );

				this.lastGroupOrItemToReceiveMouseDown = null;
				if ( null != item )
					this.lastGroupOrItemToReceiveMouseDown = item;
				else if ( null != group )
				{
					// A group is recorded only when the press lands on its header, not on the rest
					// of the group's area.
					UIElement groupElem = UltraExplorerBarUtility.GetGroupUIElement( group );

					if ( null != groupElem )
					{
						UltraExplorerBarGroupHeaderUIElement h = 
							groupElem.GetDescendant( typeof( UltraExplorerBarGroupHeaderUIElement ) ) 
							as UltraExplorerBarGroupHeaderUIElement;
					
						if ( null != h && h.Rect.Contains( pt ) )
							this.lastGroupOrItemToReceiveMouseDown = group;
					}
				}
			}

			// Only change the active group or item in design mode.
			// 
			if ( this.IsDesignMode )
			{
				if ( null != item && item.IsActivateable )
					this.ActiveItem = item;
				else if ( null != group && group.IsActivateable )
					this.ActiveGroup = group;
			}

			// Edit mode is left on any press outside the element being edited; a press inside that
			// element keeps editing.
			if ( this.IsInEditMode )
			{
				bool exitEditMode = true;

				if ( null != this.ElementBeingEdited )
				{
					Rectangle r = this.ElementBeingEdited.Rect;
					if ( r.Contains( pt ) )
						exitEditMode = false;
				}

				if ( exitEditMode )
					this.ExitEditMode( );
			}

			// Display a default context menu when one should be shown.
			//
			if ( this.ShouldDisplayDefaultContextMenu )
			{
				// A temporary ContextMenu is assigned here and removed again in OnMouseUp, in a
				// finally block, so it never stays set after the button is released.
				this.dummyContextMenuIsSet = true;
				this.ContextMenu = new ContextMenu( );
			}
		}
		#endregion // OnMouseDownHelper

		/// <summary>
        /// Called when [mouse up].
        /// </summary>
        /// <param name="e">Determines whether the event signature is of the extended MouseEventArgs.</param>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			try
			{
				base.OnMouseUp (e);
			}
			finally
			{
				// If the dummy context menu is set, reset it.
				if ( this.dummyContextMenuIsSet )
					this.ContextMenu = null;

				this.dummyContextMenuIsSet = false;
			}
		}

        #region OnDoubleClick

        /// <summary>
        /// Called when [double click].
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnDoubleClick( EventArgs e )
		{
			base.OnDoubleClick (e);			
        
            Point point = this.PointToClient( Cursor.Position );

            // The double click is taken from the element of the last mouse-down, not from the
            // current cursor position. ItemDoubleClick fires only for an enabled StateButton item
            // that also received the press before it.
            UltraExplorerBarItem itemUnderCursor = this.lastGroupOrItemToReceiveMouseDown
                as UltraExplorerBarItem;
            
            // make sure the item under the mouse is an item and is enabled
            //
            if (null != itemUnderCursor
                && itemUnderCursor.SettingsResolved.Enabled
                && itemUnderCursor.SettingsResolved.Style ==  ItemStyle.StateButton)
            {
                UltraExplorerBarItem item = UltraExplorerBarUtility.GetWeakReferenceTarget(
                    this.secondTolastItemToReceiveMouseDown ) as UltraExplorerBarItem;

                if ( itemUnderCursor == item )
                    this.FireEvent(UltraExplorerBarEventIds.ItemDoubleClick, new ItemEventArgs(itemUnderCursor));
            }
		}

		#endregion // OnDoubleClick

		#region OnPaint and helpers

		/// <summary>
		/// Overridden. Not intended to be called directly but can be overridden in a 
		/// derived class to provide custom painting.
		/// </summary>
		/// <param name="pe"><see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains information about the paint event </param>
		protected override void OnPaint( PaintEventArgs pe )
		{
			// The earlier painting flag is saved and restored rather than cleared, so a nested
			// paint does not end the outer paint's state early.
			bool oldIsPainting = this.isPainting;
			this.isPainting = true;

			try
			{
				this.OnPaintHelper( pe );
			}
			finally 
			{

				this.isPainting = oldIsPainting;

				// Visibility changes requested during painting are applied only after painting is
				// done.
				this.ProcessPendingControlVisibleChanges( );
            }
        }

		private void OnPaintHelper( PaintEventArgs pe )
		{
			// No painting is done while an animation is pending.
			if ( this.animationPending )
				return;

			if ( this.IsAnimationActive )
			{
				bool paint = this.isAnimationTickPaint;
				this.isAnimationTickPaint = false;

				this.PerformNextAnimationStep( pe );

				// Only count the step for an animation tick paint, since paint
				// can occur at other times as well.
				//
				if ( paint )
					this.animationStepCurrent++;

				// check to see if we're done painting
				//
				if (this.animationStepCurrent > this.animationStepsTotal)
				{
					// When the last step has been painted, the timer is stopped and the animation
					// resources are released before the whole control is invalidated and drawn in
					// full.
					this.AnimationTimer.Enabled = false;

					this.AnimationCleanup();
                    this.BeginEndCacheGraphics( false, ref this.graphicsCacheCounter, null );

					this.EndAnimation( false );
					
					// call this to make the whole control redraw (not just the currently animated group)
					//
					this.DirtyChildElements( false );
					this.Invalidate( true );

					base.OnPaint( pe );

					// process any pending animation queued requests that were
					// added while an animation was in progress
					//
					if (this.animationQueuedExpandCollapseRequests.Count > 0)
					{
						bool animateAlweys = this.AnimationEnabledResolved && this.Visible;

						// Only one queued expand or collapse request starts per finished
						// animation; the next one runs when that animation ends. A queued key is
						// used only if a group with that key still exists.
						object o = this.animationQueuedExpandCollapseRequests.Pop();

						if (o is UltraExplorerBarGroup)
							this.AnimateGroupExpansion((UltraExplorerBarGroup)o, animateAlweys);
						else if (o is String)
						{
							String key = (String)o;
							if (this.Groups.Exists(key))
								this.AnimateGroupExpansion(this.Groups[key], animateAlweys);
						}
					}
				}
				else if ( paint && this.animationStepCurrent > this.animationStepsInitial 
					&& this.animationTimer.Interval == this.animationIntervalInitial )
				{
					// adjust the interval 
					this.animationTimer.Interval = this.animationIntervalFinal;
				}

				return;
			} // 	if (this.IsAnimationActive)

			if (!this.hasPainted)
			{
				try
				{
					// hasPainted is set only for the duration of the validation and then cleared,
					// so the visible groups computed here are not treated as final.
					this.hasPainted = true;

					// get the visible groups just to make sure we do it while we're not animating.  the
					// next time the groups are retrieved we want it to calculate for real
					//
					this.VisibleGroupsManager.VerifyVisibleGroups();

					// hide the child element and set them up to be validated before and OnPaint
					// since we validated and calculated the information when we retrieved the visible
					// groups
					this.ControlUIElement.DirtyChildElements(false);
					this.ControlUIElement.VerifyChildElements(true);
				}
				finally
				{
					this.hasPainted = false;
				}
			}

			// The standard paint process could cause the control's child elements to be
			// re-vaildated, which for us means that the visible groups could get re-validated, and that
			// the last calculated data would be lost.  
			// 
			base.OnPaint(pe);
			// hasPainted is set only after the base paint, because the base paint can re-validate
			// the child elements and recompute the visible groups.
			this.hasPainted = true;
        }

		#endregion // OnPaint and helpers

		#endregion // OnMouseDown and helpers

		#region OnResize

		/// <summary>
		/// override OnResize to dirty our visible groups when we're resized
		/// </summary>
		/// <param name="eventArgs"></param>
		protected override void OnResize( EventArgs eventArgs )
		{
			base.OnResize (eventArgs);

			// make sure we do recalc of visible groups on
			// next draw
			this.VisibleGroupsManager.GroupPositionsDirty = true;

			// this is needed to make sure the drawing is kept in sync since the scrollbar
			// may be disappearing.
			//
			if ( null != this.UIElement )
			{
				// The visible groups are computed twice, before and after the scrollbar metrics
				// are reset, because a scrollbar that appears or disappears changes the space left
				// for the groups.
				this.VisibleGroupsManager.VisibleGroupsDirty = true;
				this.VisibleGroupsManager.VerifyVisibleGroups();

				this.UIElement.DirtyChildElements( false );
			}

			this.ResetScrollbarMetrics( );

			if ( null != this.UIElement )
			{
				this.VisibleGroupsManager.VisibleGroupsDirty = true;
				this.VisibleGroupsManager.VerifyVisibleGroups( );
			}

			// Ensure that the checked item or the first item in the group is visible.
			if ( this.IsToolboxStyle && null != this.SelectedGroup )
				this.SelectedGroup.EnsureCheckedItemOrFirstItemVisible( );

			if ( null != this.UIElement )
				this.UIElement.DirtyChildElements( true );
		}

        #endregion // OnResize

        #region OnThemeChanged

        /// <summary>
        /// Called when runtime theme is enabled or disabled.
        /// </summary>
        protected override void OnThemeChanged()
        {
            base.OnThemeChanged();

            if ( this.metrics != null )
                this.metrics.ResetCachedMetrics();

        }
        #endregion //OnThemeChanged

        #region OnVisibleChanged

        /// <summary>
		/// Called when the the visibility has changed.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			// A hidden control stops any running animation, so no timer keeps painting it while it
			// is not shown.
			if (!this.Visible)
				this.StopAnimation();

			if (this.Visible && null != this.controlUIElement )
			{
				this.VisibleGroupsManager.VisibleGroupsDirty = true;
				this.UIElement.DirtyChildElements(false);
			}
		}
		#endregion // OnVisibleChanged

		#region ProcessMnemonic

        /// <summary>
        /// Processes a mnemonic character.
        /// </summary>
        /// <param name="charCode">The character to process for a mnemonic.</param>
        /// <returns>True is the character was processed as a mnemonic; otherwise; false.</returns>
		[ UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		[ UIPermission(SecurityAction.InheritanceDemand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessMnemonic( char charCode )
        {
			DefaultableBoolean result = this.ProcessMnemonicHelper( charCode );

			// Default hands the character to the base processing; True means it was handled here;
			// False means it was refused.
			switch ( result )
			{
				case DefaultableBoolean.Default: 
					return base.ProcessMnemonic( charCode );
				case DefaultableBoolean.True: 
					return true;
				default: 
					return false;
			}
		}

		internal DefaultableBoolean ProcessMnemonicHelper( char charCode )
		{
            if (this.DesignMode)
                return DefaultableBoolean.Default;


            // The call to ProcessMnemonic will be made by an ancestor
            // control when the ProcessMnemonic message is sent.
            // We don't want to send that call to the control if
            // the user cannot select the control.
            //
            if (!this.CanSelect)
                return DefaultableBoolean.False;

            if (this.UIElement == null)
                return DefaultableBoolean.Default;

            // The search starts after the active group, or else the active item, and wraps around
            // to the start. The count limits the search to one full pass over the list.
            if (this.Groups.Count == 0)
                return DefaultableBoolean.False;

			int startIndex = 0;
			if (null != this.ActiveGroup)
				startIndex = ActiveGroup.ActivateableIndex + 1;
			else if (null != this.ActiveItem)
				startIndex = ActiveItem.ActivateableIndex + 1;

			int count = 0;

            for (; count < this.ActivateableGroupsAndItems.Count; )
            {
				for (int i = startIndex; i < this.ActivateableGroupsAndItems.Count; i++ )
				{
					if (count >= this.ActivateableGroupsAndItems.Count)
						break;

					count++;

					// first try groups
					UltraExplorerBarGroup group = this.ActivateableGroupsAndItems[i] as UltraExplorerBarGroup;

					if (null != group 
                        && IsMnemonic(charCode, group.Text)
                        && group.SettingsResolved.UseMnemonics)
					{
                        if ( !this.Focused && this.AcceptsFocusResolved )
						{
							// Assert only if the control has same public key. In all other cases we
							// don't need the assert.
							// 
                            try
                            {
                                // Focus goes through the utility call only when this type has the
                                // same public key; a SecurityException from focusing is ignored
                                // and the mnemonic is still processed.
                                if ( DisposableObject.HasSamePublicKey( this.GetType( ) ) )
                                    UltraExplorerBarUtility.FocusControl( this );
                                else
                                    this.Focus( );
                            }
                            catch ( System.Security.SecurityException )
                            {
                            }

						}

						// Make sure the ActiveGroup setting sticks; it can fail (e.g. when the
						// group is disabled), in which case we keep searching.
						if ( group != this.ActiveGroup )
						{
							// Setting ActiveGroup can be refused, for example for a disabled
							// group. When it is refused, the search continues with the next entry.
							this.ActiveGroup = group;

							if ( group != this.ActiveGroup )
								continue;
						}

						// In explorer bar style a mnemonic toggles the group's expanded state; in
						// the other styles it selects the group.
						if (this.IsExplorerBarStyle)
							group.Expanded = !group.Expanded;
						else
							group.Selected = true;
						
						return DefaultableBoolean.True;
					}
					else
					{
						UltraExplorerBarItem item = this.ActivateableGroupsAndItems[i] as UltraExplorerBarItem;


                        if (null != item
                            && Control.IsMnemonic(charCode, item.Text)
                            && item.SettingsResolved.UseMnemonics)
                        {
							if ( item != this.ActiveItem )
							{
								// Items of collapsed groups don't respond to mnemonics, consistent
								// with UI navigation.
								if ( this.IsExplorerBarStyle && item.Group != null && !item.Group.Expanded )
									continue;

								this.ActiveItem = item;

								// check that the item is correct and if not continue searching
								//
								if ( item != this.ActiveItem )
									continue;
							}

                            ItemStyle style = item.SettingsResolved.Style;

                            switch (style)
                            {
                                case ItemStyle.Button:

                                    this.FireEvent(UltraExplorerBarEventIds.ItemClick, new ItemEventArgs(item));
                                    break;

                                case ItemStyle.StateButton:

                                    // A mnemonic only checks a StateButton and never unchecks it.
                                    if (!item.Checked)
                                        item.Checked = true;
                                    break;
                            }

                            return DefaultableBoolean.True;
                        }
					}
				}

				// wrap around
				startIndex = 0;
            }

			// Default is returned when a full pass finds no match, so the base processing still
			// gets the character.
			return DefaultableBoolean.Default;
		}
		#endregion // ProcessMnemonic

        #region OnEnabledChanged

        /// <summary>
        /// Called when the enabled status of the control has been changed.
        /// </summary>
        /// <param name="e">Event Args</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            if (null != this.UIElement)
                this.UIElement.DirtyChildElements(true);

            
            base.OnEnabledChanged( e );
        }
        #endregion // OnEnabledChanged

        #region OnGotFocus
        
        /// <summary>
        /// Called when the Group receives focus
        /// </summary>
        /// <param name="e">EventArgs are returned to the handler</param>
		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus (e);

			this.DirtyChildElements();
		}
		#endregion // OnGotFocus

        #region OnLostFocus

        /// <summary>
		/// Called when the Group loses focus
		/// </summary>
		/// <param name="e">EventArgs are returned to the handler</param>
		protected override void OnLostFocus(System.EventArgs e)
		{
			base.OnLostFocus (e);

			this.DirtyChildElements();
		}
        #endregion // OnLostFocus

        #endregion // Protected Methods

        #region OnKeyDown

        /// <summary>
        /// Called when a key is pressed and the control has focus.
        /// </summary>
        /// <param name="e">An instance of <b>KeyEventArgs</b> containing the key strokes.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape cancels a drag through the explicit ISelectionManager implementation, which
            // passes true to OnDragEnd.
            if (e.KeyData == Keys.Escape && this.isInDragOperation)
            {
                // end the drag; using ISelectionManager since we want to call
                // an explicit implementation
                //
                ISelectionManager me = this;

                me.OnDragEnd(true);
            }

			// Pressing Ctrl during a drag recomputes the drop info at once, so the cursor can
			// change without the mouse moving.
			if ( e.KeyCode == Keys.ControlKey && this.isInDragOperation )
			{
				Cursor cursor = System.Windows.Forms.Cursor.Current;
				Point cursorPoint = this.PointToClient( Cursor.Position );
				this.RefreshDragDropInfo( cursorPoint, ref cursor );
				if ( cursor != Cursor.Current )
					Cursor.Current = cursor;
			}

            base.OnKeyDown (e);
        }

        #endregion //OnKeyDown

        #region OnOffice2007ColorSchemeChanged

        /// <summary>
        /// Called when the Office 2007 color scheme has changed.
        /// </summary>
        protected override void OnOffice2007ColorSchemeChanged()
        {
            if ( this.ViewStyleResolved == UltraExplorerBarViewStyle.Office2007 )
                this.Invalidate( true );
        }
        #endregion //OnOffice2007ColorSchemeChanged

        #region OnPropertyChanged

		/// <summary>
        /// Notification when a property has been changed on a object in the UEB object model.
        /// </summary>
		/// <param name="e">PropertyChangedEventArgs that contains the property change notification</param>
		protected override void OnPropertyChanged( Infragistics.Win.PropertyChangedEventArgs e )
		{
			bool notifyBase = true;

			if ( this.DesignMode ) 
			{
				// don't trigger a serialization change if the active or selected group was changed.
				//
				if ( null != e.ChangeInfo.FindPropId( PropertyIds.ActiveGroup )
					|| null != e.ChangeInfo.FindPropId( PropertyIds.SelectedGroup ) )
				{
					notifyBase = false;
				}
			}

			if ( notifyBase )
				base.OnPropertyChanged( e );

            // Property changes that arrive while the control is being disposed are not processed.
            if (this.Disposing || this.IsDisposed)
                return;


            switch ((PropertyIds)e.ChangeInfo.PropId)
            {
                case PropertyIds.ActiveGroup:
                case PropertyIds.ActiveItem:
                case PropertyIds.Groups:
                case PropertyIds.Items:
                case PropertyIds.Style:
                case PropertyIds.SelectedGroup:

                    // A style change resets every group's item scroll position.
                    if ((PropertyIds)e.ChangeInfo.PropId == PropertyIds.Style)
                        this.ResetAllGroupItemScrollPositions();

					if ( (PropertyIds)e.ChangeInfo.PropId == PropertyIds.ActiveGroup )
					{
						// Only process this if UseLargeGroupHeaderImagesResolved is false
						if ( !(this.IsExplorerBarStyle && this.IsViewStyleExplorerBar && this.UseLargeGroupHeaderImagesResolved) && null != this.UIElement )
						{
							this.VisibleGroupsManager.GroupPositionsDirty = true;
							this.VisibleGroupsManager.VisibleGroupsDirty = true;
							this.VisibleGroupsManager.VerifyVisibleGroups();
							this.UIElement.DirtyChildElements( true );
						}
					}
                        
					try
					{
						if ( this.DesignMode )
							// set some status based on newly selected control and some
							// selection properties
							this.ContextMenuManager.SetVerbsEnabledStatus();
					}
					catch (Exception ex)
					{
						if (this == null) 
							throw ex;
					}

                    break;
                    
				case PropertyIds.NavigationOverflowButtonAreaAppearance:
					if ( this.IsOutlookNavigationPaneStyle && this.NavigationAreaUIElement != null )
						this.NavigationAreaUIElement.DirtyChildElements( true );
					break;

				case PropertyIds.NavigationSplitterAppearance:
					if ( this.IsOutlookNavigationPaneStyle && null != this.UIElement )
						this.UIElement.DirtyChildElements( true );
					break;

				case PropertyIds.ScrollBarLook:
					if ( null != this.UIElement )
						this.UIElement.DirtyChildElements( true );
					break;

                case PropertyIds.NavigationPaneExpansionMode:
                case PropertyIds.NavigationPaneExpandedState:
                    if ( null != this.UIElement )
                        this.UIElement.DirtyChildElements( true );
                    break;

                case PropertyIds.Appearance:
                case PropertyIds.NotificationBadgeSettings:
                    if (null != this.UIElement)
                        this.UIElement.DirtyChildElements(true);
                    break;
            }
            
            #region RefreshCommonContextMenu
            
            // The same property id is also checked against the base control's property ids, so the
            // SupportThemes change is handled separately from the ids above.
            switch ((UltraControlPropIds)e.ChangeInfo.PropId)
            {
                case UltraControlPropIds.SupportThemes:
                    this.AllContainerControlsNeedRefresh = true;

                    // We need to see whether we need to update our element tree based on the
                    // change to the theme
                    if (null != this.UIElement)
                        this.UIElement.DirtyChildElements(true);
                    break;
            }
            #endregion // RefreshCommonContextMenu
        }
		#endregion // OnPropertyChanged

        #region Private / Internal Methods

		#region IsInputKey
		/// <summary>
		/// Function called at the beginning of a WM_KEYDOWN message when the control is active.
		/// </summary>
		/// <param name="keyData">The key that was pressed.</param>
		/// <returns>true-if the key is mapped in the <see cref="KeyActionMappings">KeyActionMappings</see> collection, false otherwise.</returns>
		protected override bool IsInputKey( Keys keyData )
		{
			return this.IsInputKeyHelper( this, keyData );
		}

		#region IsInputKeyHelper
        
		internal bool IsInputKeyHelper( Control control, Keys keyData )
        {
            // if we don't have the focus the key must not belong to
            // us and shouldn't be processed
            //
            if ( !control.ContainsFocus )
                return false;

            if ( this.KeyActionMappings.IsKeyMapped( keyData, (long)this.CurrentState ) )
                return true;

            return base.IsInputKey( keyData );
		 } 
		#endregion // IsInputKeyHelper

		#endregion // IsInputKey

        #region IsPointDesignTimeActive

        /// <summary>
        /// Determines whether the specified point (in client coordinates) lies on a portion of the control which 
        /// would represent a portion of the control which could receive the mouse down. Used for determining if 
        /// the mouse has hit the control enough to move the control in toolboxes.
        /// </summary>
        /// <param name="pt">The client (control) coordinates of the point to check.</param>
        /// <returns>True if the point appears on the part of the control that normally would display a caption; 
        /// otherwise false.</returns>
        protected internal override bool IsPointDesignTimeActive(Point pt)
        {
			// Check if the point lies on an item, a group or one of the
			// interactive parts of the control.
			// 
			UIElement elem = this.ControlUIElement.ElementFromPoint( pt );
			// The point counts as active when it is on a group, an item, a scroll button, the
			// navigation splitter bar or an overflow button, so those parts take the click at
			// design time.
			if ( null != elem 
				&& ( null != elem.GetAncestor( typeof( GroupUIElement ) ) 
					|| null != elem.GetAncestor( typeof( ItemUIElement ) ) ) )
			{
				return true;
			}
			else if ( null != elem 
				&& ( elem is ScrollButtonUIElement
					|| elem is NavigationSplitterBarUIElement
					|| null != elem.GetAncestor( typeof( NavigationOverflowButtonUIElement ) ) ) )
			{
				return true;
			}

			return base.IsPointDesignTimeActive( pt );
        }
        #endregion // IsPointDesignTimeActive

		#endregion Private / Internal Methods
    }
}
