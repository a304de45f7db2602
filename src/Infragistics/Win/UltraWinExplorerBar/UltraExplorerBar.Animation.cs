using System;
using Infragistics;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Resources;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using System.Configuration;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.IGControls;
using Infragistics.Win.Touch;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// A windows control for navigating data within an application, this component is capable of accomplishing
	/// the same tasks but far more flexible than a Treeview or the Outlook bar, while maintaining the
	/// simplicity and intuitiveness of those interfaces.
	/// </summary>
	public partial class UltraExplorerBar : 
		UltraControlBase, 
		Infragistics.Shared.IUltraLicensedComponent, 
		Infragistics.Win.IImageListProvider, 
		System.ComponentModel.ISupportInitialize, 
		Infragistics.Shared.Serialization.ICodeDomSerializableEX, 
		ISelectionManager, 
		IItemContainer,
		IPersistComponentSettings, 
		IValidatorClient,
		IGestureConsumer,
		INotificationBadgeSettingsOwner
	{
		#region Animation Member variables/Methods

		internal void AnimateGroupSelection(UltraExplorerBarGroup newSelectedGroup, bool animationEnabled)
		{
			if (this.IsExplorerBarStyle == true)
			{
				// This should only be called when the listbar style is active.
				return;
			}

            if (this.UIElement == null)
                return;

			if ( animationEnabled == false )
			{
				this.PerformListbarPreAnimationTasks( newSelectedGroup );

				if ( this.IsOutlookNavigationPaneStyle )
					this.ControlUIElement.Invalidate( true );

				this.PerformListbarPostAnimationTasks();
				return;
			}

			if (this.ControlUIElement == null)
			{
				this.PerformListbarPreAnimationTasks( newSelectedGroup );
				this.PerformListbarPostAnimationTasks();
				return;
			}

			// Use the cached graphics during the time that we are animating the control.
			// 
			this.BeginEndCacheGraphics( true, ref this.graphicsCacheCounter );

			try
			{
				this.animationPending = true;

				// Slide direction follows visible order: a group further down slides up into
				// place, a group above slides down. Both this and line 106 read SelectedGroup, so
				// they must run before line 108 replaces it with the new group.
				if (newSelectedGroup.VisibleIndex > this.SelectedGroup.VisibleIndex )
				{
					this.animationType = AnimationTypes.ListbarSlideUp;
				}
				else
				{
					this.animationType = AnimationTypes.ListbarSlideDown;
				}

				this.animationGroup = newSelectedGroup;

				// Save an image of the current state of the control before the group change takes place
				this.animationImageBefore = new Bitmap( this.Size.Width, this.Size.Height );
				Graphics g = Graphics.FromImage( this.animationImageBefore );
				g.TextRenderingHint = TextRenderingHint.AntiAlias;

				this.GetControlAsBitmap( g );

				// The animation rectangle is measured while the old group is still selected,
				// because it spans from the selected group's header to the new group's element;
				// measured afterwards, both ends would refer to the same group.
				this.SetAnimationRect( newSelectedGroup );

				this.PerformListbarPreAnimationTasks( newSelectedGroup );

				// Save an image of the current state of the control after the group change takes place
				this.animationImageAfter = new Bitmap( this.Size.Width, this.Size.Height );
				g = Graphics.FromImage( this.animationImageAfter );
				g.TextRenderingHint = TextRenderingHint.AntiAlias;

				this.GetControlAsBitmap( g );

				g.Dispose();

				// Hide visible container controls during animation.
				//
				newSelectedGroup.SetContainerControlVisibleStatus(false);

				this.InitializeAnimationVariables();


				// For a slide down the stages are swapped, so the "before" stage always holds the
				// image of the group that sits lower in the visible order.
				if ( this.animationType == AnimationTypes.ListbarSlideDown)
				{
					this.animationStageBefore = new AnimationStage( this.animationImageAfter );
					this.animationStageAfter = new AnimationStage( this.animationImageBefore );
				}
				else if (this.animationType == AnimationTypes.ListbarSlideUp)
				{
					this.animationStageBefore = new AnimationStage( this.animationImageBefore );
					this.animationStageAfter = new AnimationStage( this.animationImageAfter );
				}
			}
			finally
			{
				// animationPending is cleared even when capturing fails, so IsAnimationPending
				// never stays true after an exception.
				this.animationPending = false;

				System.Windows.Forms.Control parent = Utilities.GetParent( this );
				// With a parent, the graphics cache stays open here and the Begin call above is
				// not matched in this method; without one it is closed at once, so the counter is
				// left unbalanced only when a parent exists.
				if (parent == null)
				{					
					// Without a parent, end the use of the cached graphics here.
					//
					this.BeginEndCacheGraphics( false, ref this.graphicsCacheCounter );
				}
			}

			// The timer only starts after the try block, so each tick reads the images and stages
			// set up above.
			this.AnimationTimer.Interval = this.animationIntervalInitial;

			this.AnimationTimer.Enabled = true;
		}
        internal void AnimateGroupExpansion(UltraExplorerBarGroup group, bool animationEnabled)
		{
			if ( this.IsExplorerBarStyle == false )
			{
				// This should only be called when the explorer bar is active.
				return;
			}

            if (this.UIElement == null)
                return;

            if (group.ExplorerBar == null)
                return;          

			// Animation is skipped when it would show nothing, namely an empty non-container group
			// or an expanded group with no visible items, and also when groups are laid out in
			// more than one column. The expand state still toggles and the events still fire.
			if ( ! animationEnabled || 
				group.Items.Count == 0 && ! group.IsControlContainer ||
				group.Expanded && group.VisibleItems.Count == 0 && ! group.IsControlContainer ||
				this.ColumnCountResolved > 1 )
			{
				this.PerformExplorerBarPreAnimationTasks( group );
				this.PerformExplorerBarPostAnimationTasks( group );

                if (this.controlUIElement != null)
                    this.controlUIElement.VerifyChildElements();

				return;
			}


            if (this.ControlUIElement == null)
            {
                this.PerformExplorerBarPreAnimationTasks(group);
                this.PerformExplorerBarPostAnimationTasks(group);
                return;
            }

			// If we are already in the middle of an animation, we queue up the request and 
			// repeat it once the current animation is completed. 
			//
			if (this.IsAnimationActive)
			{
				// Queue the group's Key when it has one, otherwise the group itself.
				//
				if (group.Key != null && group.Key.Length > 0)
				{
					this.animationQueuedExpandCollapseRequests.Push(group.Key);
				}
				else
				{
					this.animationQueuedExpandCollapseRequests.Push(group);
				}
				return; 
			}

			// Use the cached graphics during the time that we are animating the control.
			// 
			this.BeginEndCacheGraphics( true, ref this.graphicsCacheCounter );

			try
			{
				this.animationPending = true;

				if ( group.Expanded )
					this.animationType = AnimationTypes.ExplorerBarCollapse;
				else
					this.animationType = AnimationTypes.ExplorerBarExpand;

				this.animationGroup = group;


				// NeedScrollBar is read before the expand state toggles, so this value describes
				// the layout before the change.
				bool originalHasScrollbars = this.NeedScrollBar;

				// Save an image of the surface area of the control that is going to be covered by the item area of the animated group.
				// If we are collapsing the group then grab the image before we actually collapse the group so that we can animate it.
				if ( this.animationType == AnimationTypes.ExplorerBarCollapse )
				{
					this.SetAnimationRect(group);
					this.SetAnimationImage(group);
				}

				this.PerformExplorerBarPreAnimationTasks( group );

				// We're tracking this status so we can refrain from a bit of UI processing once 
				// we're done animating. Because we change the ScrollBar mode on the fly, we need to 
				// reset this flag in cleanup *after* animation is complete.
				//
				this.animationScrollbarsValueChanged = true;
				this.animationScrollbarsValueOriginal = this.scrollbars;

				// While animating, the scrollbar style stays fixed to what the old layout needed.
				// The original value is kept so it can be restored after the animation.
				this.scrollbars = originalHasScrollbars ? ScrollbarStyle.NoAutoErase : ScrollbarStyle.Normal;

				this.VisibleGroupsManager.GroupPositionsDirty = true;

				// Get an image of the surface area of the control that is going to be revealed by the item area of the animated group.
				//
				this.ControlUIElement.VerifyChildElements();

				if ( this.animationType == AnimationTypes.ExplorerBarExpand ) 
				{
					this.SetAnimationRect(group);
					this.SetAnimationImage(group);
				}

				if ( group.IsControlContainer )
					group.IgnoreContainerControlResize = true;

				// Initialize various member variables needed for animation
				// 
				this.InitializeAnimationVariables();

				// The groups below are first pushed back to where they sat before the change, up
				// or down by the full item-area height. Each step of PerformNextAnimationStep then
				// moves them by the change in height. For a 100px area: a collapse starts at 100
				// and an expand starts at 0.
				if (this.animationType == AnimationTypes.ExplorerBarCollapse)
				{
					// animate groups that are lower in z-order upwards, so 
					// the lower group does not overlap the upper one.
					//
					for (int i = group.Index + 1; i < this.Groups.Count; i++)
					{
						if ( null != this.Groups[ i ].UIElement )
							this.Groups[ i ].UIElement.Offset(0, this.animationRect.Height, true );
					}

					this.animationLastGroupHeight = this.animationRect.Height;
				}
				else
				{
					// animate groups that are lower in z-order down, so 
					// the lower group does not overlap the upper one.
					//
					for (int i = group.Index + 1; i < this.Groups.Count; i++)
					{
						if ( null != this.Groups[ i ].UIElement )
							this.Groups[ i ].UIElement.Offset(0, -this.animationRect.Height, true );
					}
                    
					this.animationLastGroupHeight = 0;
				}
			}
			finally
			{
				this.animationPending = false;
			}

			this.AnimationTimer.Interval = this.animationIntervalInitial;

			// Start the animaton timer
			//
			this.AnimationTimer.Enabled = true;

			// If the container control is being animated, then we animate its height.
			if (this.animationGroup != null && this.animationGroup.SettingsResolved.Style == GroupStyle.ControlContainer)
			{
				Size size = animationGroup.Container.Size;
				size.Height = 0;
				animationGroup.Container.Size = size;
			}
		}

		/// <summary>
		/// This is the only place that tears the timer down: its handler is unhooked and it is
		/// disposed, so a later AnimationTimer access builds a new one. All three bitmaps are
		/// disposed and every stage reference is dropped.
		/// </summary>
		private void AnimationCleanup()
		{
			if (this.animationTimer != null)
			{
				this.animationTimer.Enabled = false;
				this.animationTimer.Tick -= new EventHandler(this.AnimationTimerTick);
				
				// Dispose the timer before it is set to null.
				//
				this.animationTimer.Dispose();

				this.animationTimer = null;
			}

			if (this.animationImageBefore != null)
			{
				this.animationImageBefore.Dispose();
				this.animationImageBefore = null;
			}

			if (this.animationImageAfter != null)
			{
				this.animationImageAfter.Dispose();
				this.animationImageAfter = null;
			}

            if (this.animationImage != null)
            {
                this.animationImage.Dispose();
                this.animationImage = null;
            }

			this.animationStageBefore = null;
			this.animationStageAfter = null;
		}

		internal UltraExplorerBarGroup AnimationGroup { get { return this.animationGroup; } }

		/// <summary>
		/// The timer is created lazily and is always disabled until an animation sets its interval
		/// and turns it on.
		/// </summary>
		private System.Windows.Forms.Timer AnimationTimer
		{
			get
			{
				if (this.animationTimer == null)
				{
					this.animationTimer = Utilities.CreateTimer();
					this.animationTimer.Enabled = false;
					this.animationTimer.Tick += new EventHandler(this.AnimationTimerTick);
				}

				return this.animationTimer;
			}
		}

		private void AnimationTimerTick(object source, EventArgs e)
		{
			// A tick can still arrive after the timer has been disabled; this guard makes that
			// tick do nothing.
			if (this.AnimationTimer.Enabled == false)
				return;

			this.isAnimationTickPaint = true;

			if (this.animationGroup != null && this.animationGroup.IsControlContainer && this.animationGroup.Container != null)
			{
				// Keep the container control positioned within the animated item area
				//
				if (this.animationGroup.Container.Location != this.animationRect.Location)
				{
					this.Invalidate();

					// The container is placed at the item area's origin plus the outer and inner
					// left and top margins, so it lines up with the items it stands in for.
					this.animationGroup.Container.Location = new Point(
						this.animationRect.Location.X + 
						this.animationGroup.SettingsResolved.ItemAreaOuterMargins.Left + 
						this.animationGroup.SettingsResolved.ItemAreaInnerMargins.Left,
						this.animationRect.Location.Y + 
						this.animationGroup.SettingsResolved.ItemAreaOuterMargins.Top + 
						this.animationGroup.SettingsResolved.ItemAreaInnerMargins.Top);
				}

				this.Invalidate();

				// Size the container control to the current height of the animated group
				//
				int verticalMargins = this.animationGroup.SettingsResolved.ItemAreaOuterMargins.Top + 
					this.animationGroup.SettingsResolved.ItemAreaInnerMargins.Top + 
					this.animationGroup.SettingsResolved.ItemAreaOuterMargins.Bottom + 
					this.animationGroup.SettingsResolved.ItemAreaInnerMargins.Bottom;

				UltraExplorerBarContainerControl container = this.animationGroup.Container;
				// Example: a group height of 60 with 2px on each of the four margins gives a
				// container height of 52. A group height smaller than the margins would give a
				// negative height.
				container.Size = new Size(container.Size.Width, this.AnimatedExplorerBarStyleGroupHeight - verticalMargins);

				this.Update();
				return;
			}

			this.Invalidate();
			this.Update();
		}

		internal AnimationTypes AnimationType { get { return this.animationType; } }

		internal void GetControlAsBitmap( Graphics g )
		{
			this.GetControlAsBitmap( g, Size.Empty );
		}

		/// <summary>
		/// Size.Empty means draw at the control's own size. Any other size draws the element as if
		/// the control had that size.
		/// </summary>
		internal void GetControlAsBitmap( Graphics g, Size controlElementSize )
		{
			if ( Size.Empty == controlElementSize )
				this.ControlUIElement.Draw(g, new Rectangle(new Point(0,0), this.Size ), false, this.AlphaBlendMode);
			else
				this.ControlUIElement.Draw(g, new Rectangle(new Point(0,0), controlElementSize ), false, this.AlphaBlendMode, controlElementSize );

			// Iterate through the controls and draw ones that derive from UltraControlBase
			IEnumerator enumerator = this.Controls.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Control control = (Control)enumerator.Current;

				// Only child controls deriving from UltraControlBase appear in the image, because
				// only those expose a main UI element that can draw itself. Other children are
				// left out of the snapshot.
				if (control is UltraControlBase)
				{
					Bitmap bitmap = new Bitmap( control.Size.Width, control.Size.Height );
					Graphics g2 = System.Drawing.Graphics.FromImage( bitmap );
					
					((IUltraControlElement)control).MainUIElement.Draw(g2, new Rectangle(0,0, control.Size.Width, control.Size.Height), false, AlphaBlendMode.Disabled );

					// Draw the Child control's image onto the parent
					g.DrawImageUnscaled( bitmap, control.Location.X, control.Location.Y, control.Size.Width, control.Size.Height );

					bitmap.Dispose();
					g2.Dispose();
				}
			}
		}

		/// <summary>
		/// animationStepCurrent starts at 1, not 0, so the first frame already shows some progress.
		/// For the explorer bar style the step count grows with the content: the number of item
		/// rows, or the container height for a control container.
		/// </summary>
		private void InitializeAnimationVariables()
		{
			// Set the initial step
			//
			this.animationStepCurrent = 1;

            if (this.IsExplorerBarStyle)
            {
                switch (this.AnimationSpeed)
                {
                    case AnimationSpeed.Slow:
                        {
                            // Set the interval of the first and last steps
                            //
                            this.animationIntervalInitial = 15;
                            this.animationIntervalFinal = 5;

							// In the C# language && binds tighter than ||, so each condition reads
							// as "(container and height test) or (items and row-count test)".
							if ( this.animationGroup.IsControlContainer && this.animationGroup.SettingsResolved.ContainerHeight < 15
								|| (false == this.animationGroup.IsControlContainer) && this.animationGroup.VisibleItemsManager.RowHeights.Count == 1 )
                            {
                                this.animationStepsInitial = 5;
                                this.animationStepsTotal = 6;
                            }
							else if ( this.animationGroup.IsControlContainer && this.animationGroup.SettingsResolved.ContainerHeight < 30
								|| ! this.animationGroup.IsControlContainer && this.animationGroup.VisibleItemsManager.RowHeights.Count == 2 )
                            {
                                this.animationStepsInitial = 7;
                                this.animationStepsTotal = 11;
                            }
							else if ( this.animationGroup.IsControlContainer )
							{
								this.animationStepsInitial = 5;
                                this.animationStepsTotal = 10;
							}
							else
							{
                                this.animationStepsInitial = 9;
                                this.animationStepsTotal = 16;
                            }

                            break;
                        }
                    case AnimationSpeed.Medium:
                        {
                            // Set the interval of the first and last steps
                            //
                            this.animationIntervalInitial = 15;
                            this.animationIntervalFinal = 5;

							if ( this.animationGroup.IsControlContainer && this.animationGroup.SettingsResolved.ContainerHeight < 15
								|| (false == this.animationGroup.IsControlContainer) && this.animationGroup.VisibleItemsManager.RowHeights.Count == 1 )
                            {
                                this.animationStepsInitial = 3;
                                this.animationStepsTotal = 5;
                            }
							else if ( this.animationGroup.IsControlContainer && this.animationGroup.SettingsResolved.ContainerHeight < 15
								|| ! this.animationGroup.IsControlContainer && this.animationGroup.VisibleItemsManager.RowHeights.Count == 2 )
                            {
                                this.animationStepsInitial = 4;
                                this.animationStepsTotal = 8;
                            }
							else if ( this.animationGroup.IsControlContainer )
							{
								this.animationStepsInitial = 4;
                                this.animationStepsTotal = 8;
							}
							else
							{
                                this.animationStepsInitial = 5;
                                this.animationStepsTotal = 12;
                            }

                            break;
                        }
                    case AnimationSpeed.Fast:
                        {
                            // Set the interval of the first and last steps
                            //
                            this.animationIntervalInitial = 15;
                            this.animationIntervalFinal = 5;

							if ( this.animationGroup.IsControlContainer && this.animationGroup.SettingsResolved.ContainerHeight < 15
								|| (false == this.animationGroup.IsControlContainer) && this.animationGroup.VisibleItemsManager.RowHeights.Count == 1 )
                            {
                                this.animationStepsInitial = 1;
                                this.animationStepsTotal = 2;
                            }
							else if ( this.animationGroup.IsControlContainer && this.animationGroup.SettingsResolved.ContainerHeight < 15
								|| ! this.animationGroup.IsControlContainer && this.animationGroup.VisibleItemsManager.RowHeights.Count == 2 )
                            {
                                this.animationStepsInitial = 2;
                                this.animationStepsTotal = 4;
                            }
							else if ( this.animationGroup.IsControlContainer )
							{
								this.animationStepsInitial = 1;
                                this.animationStepsTotal = 4;
							}
							else
							{
                                this.animationStepsInitial = 3;
                                this.animationStepsTotal = 8;
                            }

                            break;
                        }
                }
            }
            else
            {
                switch (this.AnimationSpeed)
                {
                    case AnimationSpeed.Slow:
                        {
                            // Set the interval of the first and last steps
                            //
                            this.animationIntervalInitial = 40;          
                            this.animationIntervalFinal = 10;
                            
                            this.animationStepsInitial  = 10;
                            this.animationStepsTotal    = 25;

                            break;
                        }
                    case AnimationSpeed.Medium:
                        {
                            // Set the interval of the first and last steps
                            //
                            this.animationIntervalInitial = 40;          
                            this.animationIntervalFinal = 10;

                            this.animationStepsInitial  = 6;
                            this.animationStepsTotal    = 16;

                            break;
                        }
                    case AnimationSpeed.Fast:
                        {
                            // Set the interval of the first and last steps
                            //
                            this.animationIntervalInitial = 40;          
                            this.animationIntervalFinal = 10;

                            this.animationStepsInitial  = 4;
                            this.animationStepsTotal    = 10;

                            break;
                        }
                }
            }
		}

		/// <summary>
		/// An animation counts as active only while its timer is enabled, not merely because
		/// animationType was set.
		/// </summary>
		internal bool IsAnimationActive 
		{ 
			get 
			{ 
				if (this.animationType != AnimationTypes.None && this.animationTimer != null)
					return this.animationTimer.Enabled;
				else
					return false;
			} 
		}

		internal bool IsAnimationPending { get { return this.animationPending; } }

		private void PerformExplorerBarPostAnimationTasks( UltraExplorerBarGroup group )
		{			
			group.InternalNotifyPropChange( PropertyIds.Expanded )	;

			// Notify the visible groups manager that the visible groups are dirty
			//
			this.VisibleGroupsManager.VisibleGroupsDirty = true;
			this.VisibleGroupsManager.VerifyVisibleGroups( );

			// Fire the expanded/collapsed event based on the group's Expanded state.
            if (group.Expanded)
				this.FireEvent(UltraExplorerBarEventIds.GroupExpanded, new GroupEventArgs( group) );
            else
				this.FireEvent(UltraExplorerBarEventIds.GroupCollapsed, new GroupEventArgs( group) );

			// If the need for a scrollbar changed during the animation, dirty the visible groups
			// and verify them later so the group elements get recalculated.
			if ((NeedScrollBar == false && this.hadScrollbarBeforeAnimation == DefaultableBoolean.True) || 
				(NeedScrollBar == true && this.hadScrollbarBeforeAnimation == DefaultableBoolean.False))
			{
				if ( this.UIElement != null )
				{
					this.VisibleGroupsManager.VisibleGroupsDirty = true;

					// The check is deferred with BeginInvoke so it runs after the current layout
					// pass, and only when a handle exists, because BeginInvoke needs one.
					if ( this.IsHandleCreated )
						this.BeginInvoke( new MethodInvoker( this.VisibleGroupsManager.VerifyVisibleGroups ) );
				}
			}

            if (this.UIElement != null)
                this.UIElement.DirtyChildElements(false);
		}

		private void PerformExplorerBarPreAnimationTasks( UltraExplorerBarGroup group )
		{
			this.hadScrollbarBeforeAnimation =  this.NeedScrollBar ? DefaultableBoolean.True : DefaultableBoolean.False;

			// This toggles Expanded without going through the public setter, which would start
			// another animation.
			group.InternalSetExpanded( !group.Expanded);

			// Notify the visible items manager that the visible items are dirty
        	group.VisibleItemsManager.VisibleItemsDirty = true;

			// Reset the scrollbar metrics so the scrollbar scrolling logic can set new values.
			//
			this.ResetScrollbarMetrics( );
			
            this.DirtyChildElements();
		}
		
		private void PerformListbarPostAnimationTasks()
		{
			this.SelectedGroup.InternalNotifyPropChange(PropertyIds.SelectedGroup);
			this.FireEvent(UltraExplorerBarEventIds.SelectedGroupChanged, new GroupEventArgs( this.SelectedGroup) );
		}

		private void PerformListbarPreAnimationTasks( UltraExplorerBarGroup newSelectedGroup )
		{
			// Change the selected object
			//
			this.selectedGroup = newSelectedGroup;
			// newSelectedGroup is used here before the null check on the next lines, so a null
			// group throws here first. Both lines mark the same group, because selectedGroup was
			// just set to it.
			newSelectedGroup.VisibleItemsManager.VisibleItemsDirty = true;
			
			if (this.selectedGroup != null)
				this.selectedGroup.VisibleItemsManager.VisibleItemsDirty = true;

			
			this.VisibleGroupsManager.VisibleGroupsDirty = true;

		    this.DirtyChildElements();
		}

		private void PerformNextAnimationStep( PaintEventArgs pe )
		{
			UltraExplorerBarGroup animationGroup = this.AnimationGroup;
			if ( null == animationGroup || null == animationGroup.ExplorerBar )
				return;

			switch( this.animationType )
			{
				case AnimationTypes.None:
				{
					break;
				}				/* Listbar related cases */
				case AnimationTypes.ListbarSlideUp:
				{
					if (this.animationImageAfter != null)
					{
						int currentHeight = 0;

						if ( this.animationStepCurrent == this.animationStepsTotal )
						{
							currentHeight = this.animationRect.Height;
						}
						else
						{
							// Slide up starts at the combined header height of the groups passed
							// over, and the remaining height is split evenly over the steps.
							// Example: height 200, offset 40, 10 steps gives an increment of 16,
							// so step 3 reaches 88. The last step snaps to the full height to
							// absorb rounding.
							currentHeight += this.animationSlideUpOffset;
							int heightIncrement = (this.animationRect.Height - this.animationSlideUpOffset) / this.animationStepsTotal;

							currentHeight += (this.animationStepCurrent * heightIncrement);
						}

						this.AnimationStageBefore.Initialize(255, this.DisplayRectangle, this.DisplayRectangle );


						Rectangle animationRectBefore = new Rectangle(this.animationRect.Location, new Size(this.animationRect.Width, currentHeight));

						Rectangle animationRectBeforeCleanRectangle = animationRectBefore;

						Rectangle animationRectAfter = new Rectangle(this.animationRect.Left, this.animationRect.Bottom - currentHeight, this.animationRect.Width, currentHeight);

						Rectangle animationRectAfterCleanRectangle = animationRectAfter;

						this.AnimationStageAfter.Initialize(255, animationRectBeforeCleanRectangle, animationRectAfterCleanRectangle);

						this.ControlUIElement.Draw(pe.Graphics, pe.ClipRectangle, this.GetStyle(ControlStyles.OptimizedDoubleBuffer) == false, this.AlphaBlendMode );
					}

					break;
				}
				case AnimationTypes.ListbarSlideDown:
				{
					if (this.animationImageAfter != null)
					{
						int currentHeight = 0;

						if ( this.animationStepCurrent == this.animationStepsTotal )
						{
							currentHeight = this.animationRect.Height;
						}
						else
						{
							// Example: height 200 over 16 steps uses integer division, giving 12
							// per step. Step 15 reaches 180, and the last step snaps to 200.
							int heightIncrement = this.animationRect.Height / this.animationStepsTotal;

							currentHeight =this.animationStepCurrent * heightIncrement;
						}


						Rectangle animationRectBefore = new Rectangle(this.animationRect.Location, new Size(this.animationRect.Width, currentHeight));

						Rectangle animationRectBeforeCleanRectangle = animationRectBefore;
						
						Rectangle animationRectAfter = new Rectangle(this.animationRect.Location, new Size(this.animationRect.Width, currentHeight));

						Rectangle animationRectAfterCleanRectangle = animationRectAfter;

						this.AnimationStageBefore.Initialize(255, this.DisplayRectangle, this.DisplayRectangle );

						// The two rectangles computed just above are overwritten here, so only the
						// remaining-height rectangles reach the stage.
						animationRectBefore = new Rectangle(this.animationRect.Location, 
							new Size(this.animationRect.Width, this.animationRect.Height - currentHeight));
						animationRectBeforeCleanRectangle = animationRectBefore;

						animationRectAfter = new Rectangle(new Point( this.animationRect.Left, this.animationRect.Top + currentHeight ), 
							new Size( this.animationRect.Width, this.animationRect.Height - currentHeight ) );
						animationRectAfterCleanRectangle = animationRectAfter;

						this.AnimationStageAfter.Initialize(255, animationRectBeforeCleanRectangle, animationRectAfterCleanRectangle);

						this.ControlUIElement.Draw(pe.Graphics, pe.ClipRectangle, this.GetStyle(ControlStyles.OptimizedDoubleBuffer) == false, this.AlphaBlendMode );
					}

					break;
				}				/* End listbar cases */				/* Explorer bar related cases */
				case AnimationTypes.ExplorerBarExpand:
				{
					if (this.animationIgnoreNextPaint)
					{
						this.animationIgnoreNextPaint = false;
					}
					else
					{
						if (this.animationImage != null)
						{
							int groupHeight = this.AnimatedExplorerBarStyleGroupHeight;

							Rectangle animationRectBefore = new Rectangle(new Point(0, this.animationRect.Height - groupHeight),
								new Size(this.animationRect.Width, groupHeight));
							Rectangle animationRectAfter = new Rectangle(this.animationRect.Location, new Size(this.animationRect.Width, groupHeight));

							// delta is the growth since the last frame, so groups below move by
							// increments and add up to the full height. Expanded container
							// controls are child windows, so they are moved separately from the UI
							// elements.
							int delta = groupHeight - this.animationLastGroupHeight;
							this.animationLastGroupHeight = groupHeight;

							for (int i = animationGroup.Index + 1; i < this.Groups.Count; i++)
							{
								if (null != this.Groups[ i ].UIElement)
								{
									this.Groups[i].UIElement.Offset(0, delta, true);

									if (this.Groups[i].IsControlContainer && this.Groups[i].Container != null && this.Groups[i].Expanded)
									{
										Point groupContainerLocation = this.Groups[i].Container.Location;
										this.Groups[i].Container.Location = new Point(groupContainerLocation.X, groupContainerLocation.Y + delta );
									}
								}							  
							}

                            // 255 / steps is computed in integers before multiplying. Example: 8
                            // steps gives 31 per step, so the last step is 248, not 255.
                            short percentage = (short)(255 / this.animationStepsTotal * this.animationStepCurrent);

							this.AnimationStageAfter.Initialize(percentage, animationRectBefore, animationRectAfter);

							this.ControlUIElement.Draw(pe.Graphics, pe.ClipRectangle, this.GetStyle(ControlStyles.OptimizedDoubleBuffer) == false, this.AlphaBlendMode );						  
						}
					}

                    break;
				}
				case AnimationTypes.ExplorerBarCollapse:
				{
					if (this.animationIgnoreNextPaint)
					{
						this.animationIgnoreNextPaint = false;
					}
					else
					{
						if (this.animationImage != null)
						{
							int groupHeight = this.AnimatedExplorerBarStyleGroupHeight;

							Rectangle animationRectBefore = new Rectangle(new Point(0, this.animationRect.Height - groupHeight),
								new Size(this.animationRect.Width, groupHeight));
							Rectangle animationRectAfter = new Rectangle(this.animationRect.Location, new Size(this.animationRect.Width, groupHeight));

							int delta = this.animationLastGroupHeight - groupHeight;
							this.animationLastGroupHeight = groupHeight;

							for (int i = animationGroup.Index + 1; i < this.Groups.Count; i++)
							{
								if (null != this.Groups[ i ].UIElement)
								{
									this.Groups[i].UIElement.Offset(0, -delta, true);

                                    if (this.Groups[i].IsControlContainer && this.Groups[i].Container != null && this.Groups[i].Expanded)
									{
										Point groupContainerLocation = this.Groups[i].Container.Location;
										this.Groups[i].Container.Location = new Point(groupContainerLocation.X, groupContainerLocation.Y - delta);
									}
								}
							}

                            // The collapse fade starts fully opaque at step 1 and drops by
                            // 255/steps each step. Example: 8 steps gives 255, then 224, and
                            // finally 38 at step 8.
                            short percentage = (short)(255 - 255 / this.animationStepsTotal * (this.animationStepCurrent - 1));
							this.AnimationStageAfter.Initialize(percentage, animationRectBefore, animationRectAfter);

							this.ControlUIElement.Draw(pe.Graphics, pe.ClipRectangle, this.GetStyle(ControlStyles.OptimizedDoubleBuffer) == false, this.AlphaBlendMode );
						}
					}

					break;
				}				/* End Explorer bar cases */
			}
		}

		private void SetAnimationImage( UltraExplorerBarGroup group )
		{
			GroupUIElement groupElement = UltraExplorerBarUtility.GetGroupUIElement(group);
			
			// When the group has no element or no item area, or the area has zero size,
			// animationImage stays null and the paint steps draw nothing for this group.
			ItemAreaOuterUIElement itemAreaOuterElement = groupElement == null ? null : groupElement.GetDescendant(typeof(ItemAreaOuterUIElement)) as ItemAreaOuterUIElement;
            
			if ( null != itemAreaOuterElement )
			{
				if ( itemAreaOuterElement.Rect.Width > 0 &&
					itemAreaOuterElement.Rect.Height > 0 )
				{
					this.animationImage = itemAreaOuterElement.DrawToBitmap( false, this.AlphaBlendMode );
                    this.animationStageAfter = new AnimationStage( this.animationImage );
				}
			}
		}

		private void SetAnimationRect( UltraExplorerBarGroup group )
		{
			// Initialize the rectangle to something that the constructor sets it to.
			this.animationRect = new Rectangle(0,0,0,0);

			GroupUIElement groupElement;
			switch(this.animationType)
			{
				case AnimationTypes.None:
					return;
				case AnimationTypes.ListbarSlideUp:
				{
					// Set the x and width to that of the control
					this.animationRect.X = this.ControlUIElement.Rect.Left;
					this.animationRect.Width = this.ControlUIElement.Rect.Width;

					// Get the groups involved
					GroupUIElement animationElement = UltraExplorerBarUtility.GetGroupUIElement(group);
					GroupUIElement selectedElement = UltraExplorerBarUtility.GetGroupUIElement(this.SelectedGroup);

					if ( null == animationElement || null == selectedElement ) 
						return;

					// Set the start
					this.animationRect.Y = selectedElement.Rect.Top + this.Metrics.Header.GetHeight(selectedElement.Group, selectedElement.Rect.Width );

					// Set the height
					this.animationRect.Height = animationElement.Rect.Bottom - animationRect.Y;

					// MaxOffset
					this.animationSlideUpOffset = 0;
					// The offset adds up the header heights from the new group's visible index
					// down to, but not including, the selected group's.
					for (int i = animationElement.Group.VisibleIndex; i > selectedElement.Group.VisibleIndex; i--)
					{
						this.animationSlideUpOffset += this.Metrics.Header.GetHeight(this.VisibleGroups[ i ], animationElement.Rect.Width );
					}

					break;
				}
				case AnimationTypes.ListbarSlideDown:
				{
					// Set the x and width to that of the control
					this.animationRect.X = this.ControlUIElement.Rect.Left;
					this.animationRect.Width = this.ControlUIElement.Rect.Width;

					// Get the groups involved
					GroupUIElement animationElement = UltraExplorerBarUtility.GetGroupUIElement(group);
					GroupUIElement selectedElement = UltraExplorerBarUtility.GetGroupUIElement(this.SelectedGroup);

					if ( null == animationElement || null == selectedElement ) return;

					// Set the start
					this.animationRect.Y = animationElement.Rect.Top + this.Metrics.Header.GetHeight(animationElement.Group, animationElement.Rect.Width );

					// Set the height
					this.animationRect.Height = selectedElement.Rect.Bottom - animationRect.Y;

					break;
				}
				case AnimationTypes.ExplorerBarExpand:
				case AnimationTypes.ExplorerBarCollapse:
					groupElement = UltraExplorerBarUtility.GetGroupUIElement(group);
					if ( null == groupElement )
						return;

					ItemAreaOuterUIElement itemAreaOuterElement = groupElement.GetDescendant(typeof(ItemAreaOuterUIElement)) as ItemAreaOuterUIElement;
					if ( null != itemAreaOuterElement )
						this.animationRect = itemAreaOuterElement.DrawingRect;

					break;
			}
		}

		#endregion // Animation Member variables/Methods	
  
		#region Internal and Protected Properties

		internal bool CanShowMoreNavigationButtons
		{
			get
			{
				// if we don't have any visible groups then we don't provide any means to make
				// more group headers visible
				//
				if ( this.VisibleGroups.Count <= 0 )
					return false;

				// -1 for NavigationMaxGroupHeaders means no cap, so there is nothing more to show.
				if ( this.NavigationMaxGroupHeaders == -1 )
					return false;

				return true;
			}
		}

		internal bool CanShowFewerNavigationButtons
		{
			get
			{
				// if we don't have any visible groups then we don't provide any means to make
				// fewer group headers visible
				//
				if ( this.VisibleGroups.Count <= 0 )
					return false;

				if ( this.Metrics.NavigationPane.NavigationGroupHeaderCount <= 0 )
					return false;

				return true;
			}
		}

		#endregion // Internal and Protected Properties

        #region GroupContextMenu

        internal Infragistics.Win.IGControls.IGContextMenu GroupHeaderContextMenu
        {
            get
			{
				if (this.groupHeaderContextMenu == null)
				{
					this.groupHeaderContextMenu = new IGContextMenu();

					// Call helper method to populate context menu with items and events
					this.PopulateGroupMenuWithStandardItems(this.groupHeaderContextMenu);
				}

				// TouchMetricsEnabled and RightToLeft are reapplied on every access, because the
				// menu is cached and these settings can change after it is built.
				this.groupHeaderContextMenu.TouchMetricsEnabled = AreTouchMetricsEnabled;
				this.groupHeaderContextMenu.RightToLeft = this.RightToLeft;

				return this.groupHeaderContextMenu;
			}
        }

        internal Infragistics.Win.IGControls.IGContextMenu GroupItemAreaContextMenu
        {
            get
            {

				if (this.groupItemAreaContextMenu == null)
				{
					this.groupItemAreaContextMenu = new IGContextMenu();

					// Call helper method to populate context menu with items and events
					this.PopulateGroupMenuWithStandardItems(this.groupItemAreaContextMenu);
				}

				this.groupItemAreaContextMenu.TouchMetricsEnabled = AreTouchMetricsEnabled;
				this.groupItemAreaContextMenu.RightToLeft = this.RightToLeft;

				return this.groupItemAreaContextMenu;
			}
        }


        #endregion

	}
}
