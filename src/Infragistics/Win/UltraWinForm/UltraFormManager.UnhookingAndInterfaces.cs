/*
 * Detaches the form manager from the forms, MDI children, dock areas and designer services it
 * listens to, keeps the form's window region and child redraw state in step with the resolved
 * border style, and exposes that style through the toolbars-manager interface. Each Unhook method
 * checks its hooked field, removes the handlers on that object, then nulls the field, so a second
 * call does nothing. SetRedraw(false) pauses child painting and records setRedrawPending, which
 * VerifyRedrawOn later reads to turn drawing back on. SynchronizeToolbarFormBorderStyle recomputes
 * the border style, reapplies the region through UpdateFormRegion and raises
 * ToolbarFormBorderStyleChanged. BeginInit and EndInit bracket designer loading with BeginUpdate
 * and EndUpdate.
 */
namespace Infragistics.Win.UltraWinForm {
	/// <summary>
	/// A component that provides form level customization and functionality.
	/// </summary>
	public partial class UltraFormManager : Infragistics.Win.UltraComponentControlManagerBase,
		Infragistics.Win.UltraWinToolbars.IToolbarsManager, 
		Infragistics.Win.IHandleUserPreferenceChanged,
		Infragistics.Shared.IUltraLicensedComponent, 
		System.ComponentModel.ISupportInitialize
	{
		#region InternalNonPublic

		/// <summary>
		/// Tracks an MDI child that is not managed itself, so its Layout and Closed events reach
		/// this manager. Passing null detaches the previous child and leaves nothing hooked. The
		/// old handlers are removed before the field is replaced, because the -= has to be applied
		/// to the same form that received the +=.
		/// </summary>
		private void SetNonManagedActiveMdiChildForm( System.Windows.Forms.Form childForm )
		{
			// The hook logic decides itself whether there is any work to do, so it is
			// called even when the form did not change.
			HookActiveMdiChildEvents( childForm );

			// Returning here when the form is unchanged keeps Layout and Closed subscribed once;
			// without it, repeated calls with the same form would add the handlers again and each
			// event would invoke OnFormLayout more than once.
			if ( childForm == nonManagedActiveMdiChildForm )
				return;

			if ( null != this.nonManagedActiveMdiChildForm )
			{
				this.nonManagedActiveMdiChildForm.Layout -= new System.Windows.Forms.LayoutEventHandler( this.OnFormLayout );
				this.nonManagedActiveMdiChildForm.Closed -= new System.EventHandler( this.OnMdiChildFormClosed );
			}

			this.nonManagedActiveMdiChildForm = childForm;

			if ( null != this.nonManagedActiveMdiChildForm )
			{
				this.nonManagedActiveMdiChildForm.Layout += new System.Windows.Forms.LayoutEventHandler( this.OnFormLayout );
				this.nonManagedActiveMdiChildForm.Closed += new System.EventHandler( this.OnMdiChildFormClosed );
			}
		}

		/// <summary>
		/// Sends WM_SETREDRAW only to the visible direct children of the form, not to the form
		/// itself and not to hidden children. A SecurityException is swallowed, in which case
		/// setRedrawPending keeps its previous value and no repaint is forced.
		/// </summary>
		private void SetRedraw( bool setRedrawOn )
		{
			if ( null == this.Form )
				return;

			try
			{
				foreach ( System.Windows.Forms.Control ctrl in this.Form.Controls )
				{
					if ( ctrl.Visible )
					{
						NativeWindowMethods.SendMessageApi( ctrl.Handle, NativeWindowMethods.WM_SETREDRAW, setRedrawOn ? NativeWindowMethods.TRUE : NativeWindowMethods.FALSE, System.IntPtr.Zero );
					}
				}

				// Remember whether drawing is paused and process any pending invalidation.
				// 
				this.setRedrawPending = !setRedrawOn;
				this.ProcessPendingInvalidation();

				// Re-enabling WM_SETREDRAW does not repaint on its own, so when drawing is turned
				// back on the whole form is invalidated and painted at once, including its frame
				// and every child window.
				if ( setRedrawOn )
					NativeWindowMethods.RedrawWindowApi( this.Form.Handle, System.IntPtr.Zero, System.IntPtr.Zero, NativeWindowMethods.RDW_INVALIDATE | NativeWindowMethods.RDW_INTERNALPAINT | NativeWindowMethods.RDW_ERASE | NativeWindowMethods.RDW_ALLCHILDREN | NativeWindowMethods.RDW_UPDATENOW | NativeWindowMethods.RDW_ERASENOW | NativeWindowMethods.RDW_FRAME );
			}
			catch ( System.Security.SecurityException )
			{
			}
		}

		/// <summary>
		/// Pushes Enabled to the four dock-area slots (indices 0 to 3, any of which may be null).
		/// SuspendLayout with ResumeLayout(true) in the finally lets the form lay out once after
		/// all changes, and layout is resumed even if a setter throws.
		/// </summary>
		private void SyncAssociatedObjectsEnabledState( )
		{
			if ( null == this.form )
				return;

			this.form.SuspendLayout();

			try
			{
				for ( int i = 0; i < 4; i++ )
				{
					if ( null != this.dockAreas[i] )
						this.dockAreas[i].Enabled = this.Enabled;
				}

				// Make sure the chromeless regions get re-drawn.
				//
				this.DirtyAllElements( );
			}
			finally
			{
				this.form.ResumeLayout( true );
			}
		}

		/// <summary>
		/// Same pattern as SyncAssociatedObjectsEnabledState but for Visible; unlike that method,
		/// it does not dirty the elements afterwards.
		/// </summary>
		internal void SyncAssociatedObjectsVisibleState( )
		{
			if ( null == this.form )
				return;

			this.form.SuspendLayout();

			try
			{
				for ( int i = 0; i < 4; i++ )
				{
					if ( null != this.dockAreas[i] )
					{
						this.dockAreas[i].Visible = this.Visible;
					}
				}
			}
			finally
			{
				this.form.ResumeLayout( true );
			}
		}

		/// <summary>
		/// Removes the four handlers from the hooked active MDI child and clears the field, so a
		/// second call returns at once.
		/// </summary>
		private void UnhookActiveMdiChildEvents( )
		{
			if ( null == this.hookedActiveMdiChild )
				return;

			this.hookedActiveMdiChild.Resize -= new System.EventHandler( this.OnActiveMdiChildResize );
			this.hookedActiveMdiChild.Disposed -= new System.EventHandler( this.OnActiveMdiChildDisposed );
			this.hookedActiveMdiChild.Closed -= new System.EventHandler( this.OnActiveMdiChildClosed );
			this.hookedActiveMdiChild.TextChanged -= new System.EventHandler( this.OnActiveMdiChildTextChanged );

			this.hookedActiveMdiChild = null;
		}

		/// <summary>
		/// Acts only when the hooked flag is set and the service can be found. If GetService
		/// returns null the flag stays true, so a later call tries again. The flag is cleared
		/// before the five handlers are removed.
		/// </summary>
		private void UnhookComponentChangeService( )
		{
			if ( this.hookedIntoComponentChangeService )
			{
				System.ComponentModel.Design.IComponentChangeService ccs = this.GetService( typeof ( System.ComponentModel.Design.IComponentChangeService ) ) as System.ComponentModel.Design.IComponentChangeService;

				if ( null != ccs )
				{
					this.hookedIntoComponentChangeService = false;

					ccs.ComponentRemoving -= new System.ComponentModel.Design.ComponentEventHandler( this.OnComponentRemoving );
					ccs.ComponentRename -= new System.ComponentModel.Design.ComponentRenameEventHandler( this.OnComponentRename );
					ccs.ComponentAdded -= new System.ComponentModel.Design.ComponentEventHandler( this.OnComponentAdded );
					ccs.ComponentChanged -= new System.ComponentModel.Design.ComponentChangedEventHandler( this.OnComponentChanged );
					ccs.ComponentChanging -= new System.ComponentModel.Design.ComponentChangingEventHandler( this.OnComponentChanging );
				}
			}
		}

		/// <summary>
		/// Designer teardown here consists only of leaving the component change service.
		/// </summary>
		private void UnhookDesignerEvents( )
		{
			this.UnhookComponentChangeService( );
		}

		/// <summary>
		/// Clears each dock area's FormManager back-reference and empties its slot, so the Sync
		/// methods above skip it afterwards.
		/// </summary>
		private void UnhookDockAreas( )
		{
			for ( int i = 0; i < 4; i++ )
			{
				UltraFormDockArea dockArea = this.dockAreas[i];

				if ( null != dockArea )
				{
					dockArea.FormManager = null;
					this.dockAreas[i] = null;
				}
			}
		}

		/// <summary>
		/// The container is read into a local before anything else, and MDI parent handlers are
		/// removed before the container's own. Four handlers are removed from any container; the
		/// six form-level handlers are removed only when it is a Form.
		/// </summary>
		private void UnhookFormEvents( )
		{
			// The ParentChanged hook on onParentChangedForm is tracked apart from the hooked
			// container, so it is removed on its own.
			if ( null != this.onParentChangedForm )
			{
				this.onParentChangedForm.ParentChanged -= new System.EventHandler( this.OnFormParentChanged );
				this.onParentChangedForm = null;
			}

			System.Windows.Forms.ContainerControl theForm = this.hookedContainerControl;

			this.UnhookMdiParentEvents();

			if ( null != theForm )
			{
				theForm.Layout -= new System.Windows.Forms.LayoutEventHandler( this.OnFormLayout );
				theForm.Resize -= new System.EventHandler( this.OnFormResize );
				theForm.ParentChanged -= new System.EventHandler( this.OnFormParentChanged );
				theForm.PaddingChanged -= new System.EventHandler( this.OnFormPaddingChanged );
			}

			// When theForm is null the is-test fails, so this block is skipped as well.
			if ( theForm is System.Windows.Forms.Form )
			{
				System.Windows.Forms.Form form2 = theForm as System.Windows.Forms.Form;

				form2.Activated			-= new System.EventHandler( this.OnFormActivated );
				form2.Closed			-= new System.EventHandler( this.OnFormClosed );
				form2.Deactivate		-= new System.EventHandler( this.OnFormDeactivate );
				form2.MdiChildActivate	-= new System.EventHandler( this.OnFormMdiChildActivated );
				form2.SizeChanged		-= new System.EventHandler( this.OnFormSizeChanged );
				form2.TextChanged		-= new System.EventHandler( this.OnFormTextChanged );

				// Resets the cached window state so a form hooked later starts from Normal rather
				// than from the state of this one.
				this.cachedFormWindowState = System.Windows.Forms.FormWindowState.Normal;
			}

			this.hookedContainerControl = null;	
		}

		/// <summary>
		/// Removes the Load, HandleCreated and MdiChildActivate hooks from the form. The MDI parent
		/// hooks are removed only when such a form was actually hooked.
		/// </summary>
		private void UnhookEndInitForm( )
		{
			if ( null != this.hookedEndInitForm )
			{
				this.hookedEndInitForm.Load					-= new System.EventHandler( this.OnFormLoad );
				this.hookedEndInitForm.HandleCreated		-= new System.EventHandler( this.OnFormHandleCreated );
				this.hookedEndInitForm.MdiChildActivate		-= new System.EventHandler( this.OnFormMdiChildActivated );

				this.hookedEndInitForm = null;

				// Also remove the hooks on the mdi parent.
				//
				this.UnhookMdiParentEvents();
			}
		}

		/// <summary>
		/// The UserControl counterpart of UnhookEndInitForm; here the field is cleared even when
		/// nothing was hooked.
		/// </summary>
		private void UnhookEndInitUserControl( )
		{
			if ( null != this.hookedUserControl )
			{
				this.hookedUserControl.Load					-= new System.EventHandler( this.OnFormLoad );
				this.hookedUserControl.HandleCreated		-= new System.EventHandler( this.OnFormHandleCreated );
			}
			this.hookedUserControl					= null;
		}

		/// <summary>
		/// All three parent events share one handler, so each of the three subscriptions is removed
		/// separately.
		/// </summary>
		private void UnhookMdiParentEvents( )
		{
			if ( null != this.hookedMdiParent )
			{
				this.hookedMdiParent.MdiChildActivate	-= new System.EventHandler( this.OnMdiParentFormActivationChanged );
				this.hookedMdiParent.Activated	-= new System.EventHandler( this.OnMdiParentFormActivationChanged );
				this.hookedMdiParent.Deactivate	-= new System.EventHandler( this.OnMdiParentFormActivationChanged );

				this.hookedMdiParent = null;
			}
		}

		/// <summary>
		/// Any exception from unregistering is ignored, so the rest of the teardown still runs.
		/// </summary>
		private void UnregisterForm( )
		{
			if ( null != this.form )
			{
				try
				{
					Infragistics.Win.UltraWinDock.DockingAreaManager.UnregisterDockingAreaParent( this.form );
				}
				catch{}
			}
		}

		/// <summary>
		/// Does nothing while preventSettingRoundedFormRegion is set. updatingFormRegion is set for
		/// the duration and then restored to its previous value rather than to false, so a nested
		/// call leaves an outer call's flag set.
		/// </summary>
		internal void UpdateFormRegion()
		{
			if ( this.preventSettingRoundedFormRegion )
				return;

			bool oldUpdatingFormRegion = this.updatingFormRegion;

			try
			{
				this.updatingFormRegion = true;
				this.UpdateFormRegionImpl();
			}
			finally
			{
				this.updatingFormRegion = oldUpdatingFormRegion;
			}
		}

		/// <summary>
		/// Chooses among three outcomes: remove the region, apply a rounded region, or apply a
		/// plain rectangle. When maximized, both region branches shrink the rectangle by
		/// RoundedFormBorderWidth on each side; for a 1000x800 form with a width of 4, the region
		/// is (4, 4, 992, 792).
		/// </summary>
		private void UpdateFormRegionImpl()
		{
			System.Windows.Forms.Form form = this.form;

			if ( null == form )
				return;

			// True for the Standard display style, a minimized form, a maximized form that is not
			// top level, or a form with a glass area.
			bool isDWMEnabled = Infragistics.Win.UltraWinToolbars.FormDisplayStyle.Standard == this.currentFormDisplayStyle
				|| System.Windows.Forms.FormWindowState.Minimized == form.WindowState 
				|| ( System.Windows.Forms.FormWindowState.Maximized == form.WindowState && ! form.TopLevel ) 
				|| this.FormStyleSettings.HasGlassArea;

			// A NonThemed border always gets a region, even when isDWMEnabled is true, and it
			// always takes the rectangular branch below.
			bool hasNonThemedToolbarFormBorderStyle = Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.NonThemed == this.CurrentToolbarFormBorderStyle;

			if ( isDWMEnabled && !hasNonThemedToolbarFormBorderStyle )
			{
				// No region is applied in this case, so remove the one we created.
				//
				if ( this.regionSet )
				{
					this.regionSet = false;
					form.Region = null;
				}

				return;
			}

			// The rounded shape is skipped for tabbed MDI children, the Office2013 style and
			// NonThemed borders; these take the rectangular branch.
			if ( ! this.IsTabbedMdiChild 
				&& UltraFormStyle.Office2013 != this.StyleResolved
				&& ! hasNonThemedToolbarFormBorderStyle )
			{
				// Add the rounded rect.
				System.Drawing.Rectangle rect = new System.Drawing.Rectangle( 0, 0, form.Size.Width, form.Size.Height );
				System.Drawing.Region region = null;

				// A maximized form gets a plain inset rectangle instead of rounded corners.
				if ( System.Windows.Forms.FormWindowState.Maximized == form.WindowState )
				{
					int i = this.RoundedFormBorderWidth;
					rect.Inflate( -i, -i );

					region = new System.Drawing.Region( rect );
				}
				// Apply the roundness only to the top corners in the StandardWithRibbon display style.
				//
				else if ( Infragistics.Win.UltraWinToolbars.FormDisplayStyle.StandardWithRibbon == this.CurrentFormDisplayStyle )
					region = UltraFormManager.CreateRoundedRegion( rect, Corners.Top, false );
				else
					region = UltraFormManager.CreateRoundedRegion( rect, Corners.All, false );

				// If assigning the region raises a SecurityException, regionSet keeps its earlier
				// value.
				try
				{
					form.Region = region;

					this.regionSet = true;
				}
				catch ( System.Security.SecurityException )
				{
				}
			}
			else
			{
				// Full-size rectangle, which clips nothing in the normal state. Setting regionSet
				// here means a later call that takes the DWM path will remove it.
				System.Drawing.Rectangle rect = new System.Drawing.Rectangle( System.Drawing.Point.Empty, form.Size );

				System.Drawing.Region region = null;

				if ( System.Windows.Forms.FormWindowState.Maximized == form.WindowState )
				{
					int i = this.RoundedFormBorderWidth;
					rect.Inflate( -i, -i );

					region = new System.Drawing.Region( rect );
				}
				else
				{
					region = new System.Drawing.Region( rect );
				}

				try
				{
					form.Region = region;

					this.regionSet = true;
				}
				catch ( System.Security.SecurityException )
				{
				}
			}
		}

		/// <summary>
		/// Rebuilds the small caption icon image when none exists, when the window state has
		/// changed, or when the dirty flag is set. The flag and cached state are updated even when
		/// the form has no icon; the old image is then kept until the next trigger. this.form must
		/// be non-null, since it is read without a check.
		/// </summary>
		private void VerifyControlBoxImage()
		{
			System.Windows.Forms.FormWindowState formWindowState = this.FormWindowState;

			if ( (null == this.controlBoxImage) ||
				( this.systemMenuCachedWindowState != formWindowState ) ||
				this.isSystemMenuDirty)
			{
				this.isSystemMenuDirty = false;

				// cache current state
				if (this.systemMenuCachedWindowState != formWindowState)
					this.systemMenuCachedWindowState = formWindowState;
			
				System.Drawing.Icon icon = this.form.Icon;
				if (icon != null)
				{
					// The old image and stream are released before the out parameters overwrite
					// the fields that hold them.
					this.DisposeControlBoxImage();

					UltraFormUtilities.GetImageFromIcon( icon, this.imageSizeSmall, out this.controlBoxImage, out this.controlBoxImageStream );
				}
			}
		}

		/// <summary>
		/// Unlike VerifyControlBoxImage there is no cache: the image is disposed on every call and
		/// rebuilt only for an MDI container whose active child is maximized and has an icon. In
		/// every other case it stays null.
		/// </summary>
		private void VerifyMdiChildControlBoxImage()
		{
			this.DisposeMdiChildControlBoxImage();
			
			System.Windows.Forms.Form form = this.Form;
			if (form == null || !form.IsMdiContainer)
				return;

			System.Windows.Forms.Form childForm = form.ActiveMdiChild;
			if (childForm == null || childForm.WindowState != System.Windows.Forms.FormWindowState.Maximized)
				return;

			// The image is taken from the active child's icon.
			System.Drawing.Icon icon = childForm.Icon;
			if ( icon != null)
			{
				UltraFormUtilities.GetImageFromIcon( icon, this.imageSizeSmall, out this.mdiChildControlBoxImage, out this.mdiChildControlBoxImageStream );
			}
		}

		/// <summary>
		/// ORs the paint event into the accumulated flags; this method only adds bits and never
		/// clears them.
		/// </summary>
		private void UpdateMdiParentInvalidationFlags( WmPaintEvents paintEvent )
		{
			mdiParentInvalidateFlags |= paintEvent;
		}

		/// <summary>
		/// Throws NotSupportedException if another manager already docks within this form. The
		/// container loop matches any IToolbarsManager, while the designer-host loop casts to
		/// UltraFormManager, so there it only matches managers of that type.
		/// </summary>
		private void VerifyNotAlreadyManaged( System.Windows.Forms.Form form )
		{
			bool isFormAlreadyManaged = false;

			if ( null != this.container )
			{
				foreach ( System.ComponentModel.IComponent component in this.container.Components )
				{
					Infragistics.Win.UltraWinToolbars.IToolbarsManager itoolbarsManager = component as Infragistics.Win.UltraWinToolbars.IToolbarsManager;

					if ( null != itoolbarsManager && itoolbarsManager != this && itoolbarsManager.DockWithinContainer == form )
					{
						isFormAlreadyManaged = true;
						break;
					}
				}
			}

			if ( ! isFormAlreadyManaged && null != this.DesignerHost ) 
			{
				System.ComponentModel.Design.IDesignerHost host = this.DesignerHost;

				for ( int i = 0; i < host.Container.Components.Count; i++ )
				{
					Infragistics.Win.UltraWinToolbars.IToolbarsManager itoolbarsManager = host.Container.Components[i] as UltraFormManager;

					if (null != itoolbarsManager && itoolbarsManager != this && itoolbarsManager.DockWithinContainer == form)
					{
						isFormAlreadyManaged = true;
						break;
					}
				}
			}

			if (isFormAlreadyManaged)
				throw new System.NotSupportedException( Infragistics.Shared.SR.GetString( "LE_V2_Exception_110" ) );
		}

		/// <summary>
		/// Turns drawing back on only if an earlier SetRedraw(false) left it pending; otherwise it
		/// does nothing.
		/// </summary>
		private void VerifyRedrawOn()
		{
			if ( this.setRedrawPending )
			{
				this.SetRedraw( true );

				// sometimes the last MenuStrip doesn't draw correctly - this fixes that.
				//
				if ( null != this.ActiveMdiChildManager )
				{

					System.Windows.Forms.Form childForm = this.ActiveMdiChildManager.Form;

					if ( null != childForm && childForm.WindowState == System.Windows.Forms.FormWindowState.Maximized )
						childForm.ResumeLayout( true );
				}
			}
		}
		#endregion
		#region Derived SubObjectPropChangeHandler

		/// <summary>
		/// Handles a subobject change. Dirty the manager and relay the notification.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			// Created on first use and then reused, so every subscription and removal goes through
			// the same delegate instance.
			get
			{
				if ( null == subObjectPropChangeHandler )
					subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return subObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// Used for sub object property change handling.
		/// </summary>
		/// <param name="propChangeInfo"></param>
		protected virtual void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChangeInfo )
		{
			// Ignored until the manager is initialized. Dirtying is skipped while loading or while
			// the active MDI child manager is changing, but notifications are still relayed. Only
			// changes from appearances and formStyleSettings are relayed; other sources only dirty
			// the elements.
			if ( this.Initialized )
			{
				if ( !this.Loading && !this.isActiveMdiChildManagerChanging )
					this.DirtyChildElements();

				if ( propChangeInfo.Source == this.appearances )
				{
					this.NotifyPropChange( UltraFormManagerPropertyIds.Appearances, propChangeInfo );
				}
				else if ( propChangeInfo.Source == this.formStyleSettings )
				{
					// For changes from formStyleSettings, PropId carries a
					// FormStyleSettingsPropertyIds value.
					FormStyleSettingsPropertyIds formStyleSettingsPropertyId = (FormStyleSettingsPropertyIds)propChangeInfo.PropId;

					// When Style is changed, make sure to reset all metrics on the FormStyleSettings
					// object as they are cached and may need to be renewed.
					// 
					if ( FormStyleSettingsPropertyIds.Style == formStyleSettingsPropertyId )
						this.FormStyleSettings.DirtyAllMetrics( );

					this.NotifyPropChange( UltraFormManagerPropertyIds.FormStyleSettings, propChangeInfo );
				}
			}
		}
		#endregion // Derived SubObjectPropChangeHandler

		#region IToolbarsManager Implementation

		/// <summary>
		/// These explicit interface members only forward to the manager's current state; for
		/// example, the display style comes from CurrentFormDisplayStyle.
		/// </summary>
		Infragistics.Win.UltraWinToolbars.FormDisplayStyle Infragistics.Win.UltraWinToolbars.IToolbarsManager.FormDisplayStyle
		{ 
			get 
			{ 
				return this.CurrentFormDisplayStyle; 
			} 
		}

		// Return whether or not the managed form is drawn as active.
		//
		bool Infragistics.Win.UltraWinToolbars.IToolbarsManager.IsFormActive 
		{ 
			get 
			{ 
				return this.DrawCaptionAsActive; 
			} 
		}

		/// <summary>
		/// Looks up the manager of the given child form; a child without one is reported as
		/// Standard.
		/// </summary>
		Infragistics.Win.UltraWinToolbars.FormDisplayStyle Infragistics.Win.UltraWinToolbars.IToolbarsManager.GetFormDisplayStyle( System.Windows.Forms.Form mdiCildForm ) 
		{
			UltraFormManager fm = FromForm( mdiCildForm );
			return null != fm ? fm.FormStyleSettings.FormDisplayStyleResolved : Infragistics.Win.UltraWinToolbars.FormDisplayStyle.Standard;
		}

		/// <summary>
		/// Interface events are stored in the component's Events list under static keys, and the
		/// matching On methods read the same keys to raise them.
		/// </summary>
		event System.EventHandler Infragistics.Win.UltraWinToolbars.IToolbarsManager.Disposed 
		{
			add { this.Events.AddHandler( UltraFormManager.EVENT_DISPOSED, value ); }
			remove { this.Events.RemoveHandler( UltraFormManager.EVENT_DISPOSED, value ); }
		}

		event System.EventHandler Infragistics.Win.UltraWinToolbars.IToolbarsManager.FormDisplayStyleChanged
		{
			add { this.Events.AddHandler( UltraFormManager.EVENT_FORMDISPLAYSTYLECHANGED, value ); }
			remove { this.Events.RemoveHandler( UltraFormManager.EVENT_FORMDISPLAYSTYLECHANGED, value ); }
		}

		event System.EventHandler Infragistics.Win.UltraWinToolbars.IToolbarsManager.FormActivationChanged
		{
			add { this.Events.AddHandler( EVENT_FORMACTIVATIONCHANGED, value ); }
			remove { this.Events.RemoveHandler( EVENT_FORMACTIVATIONCHANGED, value ); }
		}

		/// <summary>
		/// Resolves in this order: role style before, control settings, role style after, then
		/// fixed colors for the current border style. When the caption is drawn as active, the
		/// Active role state is applied before Normal.
		/// </summary>
		void Infragistics.Win.UltraWinToolbars.IToolbarsManager.ResolveFormBorderAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			Infragistics.Win.AppStyling.ResolutionOrderInfo roles;
			Infragistics.Win.AppStyling.UIRole role = UltraFormStyleUtils.GetRole( this, UltraFormStyleUtils.Role.UltraFormBorder, out roles );
			// If no role is found, neither the role stages nor the settings stage run, and only
			// the fixed colors below can apply.
			if ( null != role && roles.UseStyleBefore )
			{
				if ( this.DrawCaptionAsActive )
					role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Active );
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );
			}

			// Settings appearances are merged only when a role exists and the resolution order
			// allows control info.
			if ( null != role && roles.UseControlInfo && null != this.formStyleSettings )
			{
				// Merge only the form style settings' appearances that have been created.
				// 
				if ( this.FormStyleSettings.HasFormBorderAppearance )
					this.FormStyleSettings.FormBorderAppearance.MergeData( ref appearance, ref requestedProps );

				if ( this.DrawCaptionAsActive && this.FormStyleSettings.HasCaptionAreaActiveAppearance )
					this.FormStyleSettings.CaptionAreaActiveAppearance.MergeData( ref appearance, ref requestedProps );

				if ( this.FormStyleSettings.HasCaptionAreaAppearance )
					this.FormStyleSettings.CaptionAreaAppearance.MergeData( ref appearance, ref requestedProps );
			}
			if ( null != role && roles.UseStyleAfter )
			{
				if ( this.DrawCaptionAsActive )
					role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Active );
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );
			}

			// Hard-code some of the appearance for the office border styles.
			// 
			if ( Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Office2007 == this.CurrentToolbarFormBorderStyle )
			{
				bool hasFocus = this.DrawCaptionAsActive;
				// Each property is filled only when it is still requested, and the XOR then clears
				// exactly that bit because it is known to be set. For example, a request of
				// BackColor|BorderColor becomes BorderColor after this block.
				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor )
				{
					// Inner most border area.
					appearance.BackColor = hasFocus 
						? Office2007ColorTable.Colors.RoundedFormBorderInnermost
						: Office2007ColorTable.Colors.RoundedFormBorderInnermostInactive;

					requestedProps ^= AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor )
				{
					appearance.BorderColor = hasFocus
						? Office2007ColorTable.Colors.RoundedFormBorderOuter
						: Office2007ColorTable.Colors.RoundedFormBorderOuterInactive;

					requestedProps ^= AppearancePropFlags.BorderColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) == AppearancePropFlags.BorderColor2 )
				{
					appearance.BorderColor2 = hasFocus
						? Office2007ColorTable.Colors.RoundedFormBorderMiddle : Office2007ColorTable.Colors.RoundedFormBorderMiddleInactive;

					requestedProps ^= AppearancePropFlags.BorderColor2;
				}

				// Inner border which is the border next to the control box buttons.
				if ( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) == AppearancePropFlags.BorderColor3DBase )
				{
					appearance.BorderColor3DBase = hasFocus
						? Office2007ColorTable.Colors.RoundedFormBorderInner : Office2007ColorTable.Colors.RoundedFormBorderInnerInactive; 

					requestedProps ^= AppearancePropFlags.BorderColor3DBase;
				}
			}
			else if ( Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Office2010 == this.CurrentToolbarFormBorderStyle )
			{
				bool hasFocus = this.DrawCaptionAsActive;

				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor )
				{
					appearance.BackColor = hasFocus 
						? Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor2
						: Office2010ColorTable.Colors.RibbonCaptionAreaInactiveBackColor;

					requestedProps ^= AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor )
				{
					appearance.BorderColor = hasFocus
						? Office2010ColorTable.Colors.RoundedFormBorderOuter
						: Office2010ColorTable.Colors.RoundedFormBorderOuterInactive;

					requestedProps ^= AppearancePropFlags.BorderColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BorderColor2 ) == AppearancePropFlags.BorderColor2 )
				{
					// Under the Office2010 style the inactive BorderColor2 reuses the inactive
					// caption back color instead of a border color.
					appearance.BorderColor2 = hasFocus
						? Office2010ColorTable.Colors.RoundedFormBorderInner : Office2010ColorTable.Colors.RibbonCaptionAreaInactiveBackColor;

					requestedProps ^= AppearancePropFlags.BorderColor2;
				}

				// Inner border which is the border next to the control box buttons.
				if ( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) == AppearancePropFlags.BorderColor3DBase )
				{
					appearance.BorderColor3DBase = hasFocus
						? Office2010ColorTable.Colors.RibbonCaptionAreaActiveBackColor2 : Office2010ColorTable.Colors.RibbonCaptionAreaInactiveBackColor; 

					requestedProps ^= AppearancePropFlags.BorderColor3DBase;
				}
			}
			else if ( Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Office2013 == this.CurrentToolbarFormBorderStyle )
			{
				// The Office2013 style fixes only BackColor and BorderColor; BorderColor2 and
				// BorderColor3DBase are left to the earlier stages.
				bool hasFocus = this.DrawCaptionAsActive;

				if ( ( requestedProps & AppearancePropFlags.BackColor ) == AppearancePropFlags.BackColor )
				{
					appearance.BackColor = hasFocus 
						? Office2013ColorTable.Colors.RibbonCaptionAreaActiveBackColor2
						: Office2013ColorTable.Colors.RibbonCaptionAreaInactiveBackColor;

					requestedProps ^= AppearancePropFlags.BackColor;
				}

				if ( ( requestedProps & AppearancePropFlags.BorderColor ) == AppearancePropFlags.BorderColor )
				{
					appearance.BorderColor = hasFocus
						? Office2013ColorTable.Colors.RoundedFormBorderOuter
						: Office2013ColorTable.Colors.RoundedFormBorderOuterInactive;

					requestedProps ^= AppearancePropFlags.BorderColor;
				}
			}
			else if ( Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.NonThemed == this.CurrentToolbarFormBorderStyle )
			{
				// Do this only if the BorderColor3DBase is requested since it conflicts with
				// BorderStyle.InSet from the styles set in FormStyleSettings above.
				// 
				if ( ( requestedProps & AppearancePropFlags.BorderColor3DBase ) == AppearancePropFlags.BorderColor3DBase && null != this.Form )
				{
					appearance.BorderColor3DBase = this.Form.BackColor;
					requestedProps ^= AppearancePropFlags.BorderColor3DBase;
				}
			}
		}

		/// <summary>
		/// Returns the value cached by SynchronizeToolbarFormBorderStyle, not a freshly resolved
		/// one.
		/// </summary>
		Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle Infragistics.Win.UltraWinToolbars.IToolbarsManager.ToolbarFormBorderStyle
		{
			get 
			{ 
				return this.CurrentToolbarFormBorderStyle; 
			}
		}

		event System.EventHandler Infragistics.Win.UltraWinToolbars.IToolbarsManager.ToolbarFormBorderStyleChanged
		{
			add { this.Events.AddHandler( UltraFormManager.EVENT_TOOLBARFORMBORDERSTYLECHANGED, value ); }
			remove { this.Events.RemoveHandler( UltraFormManager.EVENT_TOOLBARFORMBORDERSTYLECHANGED, value ); }
		}

		System.Windows.Forms.Control Infragistics.Win.UltraWinToolbars.IToolbarsManager.DockWithinContainer
		{
			get { return this.Form; }
		}

		/// <summary>
		/// Never handles a message; it always returns false.
		/// </summary>
		bool Infragistics.Win.UltraWinToolbars.IToolbarsManager.ProcessPreFilterMessage( ref System.Windows.Forms.Message msg )
		{
			return false;
		}

		bool Infragistics.Win.UltraWinToolbars.IToolbarsManager.IsGlassSupported
		{
			get
			{
				return this.FormStyleSettings.IsGlassSupportedResolved;
			}
		}

		/// <summary>
		/// Invokes the <see cref="ToolbarFormBorderStyleChanged"/> event.
		/// </summary>
		protected virtual void OnToolbarFormBorderStyleChanged( )
		{
			// The delegate is null when nobody has subscribed, in which case nothing is raised.
			System.EventHandler eDelegate = (System.EventHandler)this.Events[UltraFormManager.EVENT_TOOLBARFORMBORDERSTYLECHANGED];
			if ( null != eDelegate )
				eDelegate.Invoke( this, System.EventArgs.Empty );
		}

		/// <summary>
		/// Needs a created form handle. Only a real change updates the cached style, reapplies the
		/// region and raises the event, in that order, so handlers see the new region already in
		/// place.
		/// </summary>
		internal void SynchronizeToolbarFormBorderStyle( )
		{
			if ( null == this.Form || ! this.Form.IsHandleCreated )
				return;

			Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle resolved = this.GetResolvedToolbarFormBorderStyle( );

			if ( this.currentToolbarFormBorderStyle != resolved )
			{
				this.currentToolbarFormBorderStyle = resolved;

				this.UpdateFormRegion( );

				this.OnToolbarFormBorderStyleChanged( );
			}
		}

		internal Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle CurrentToolbarFormBorderStyle
		{
			get { return this.currentToolbarFormBorderStyle; }
		}

		/// <summary>
		/// With a glass area, the style maps to its own border and any other style maps to
		/// Office2007. Without glass, the Office styles map only outside StandardWithRibbon.
		/// Everything else falls through: None if not rounded, otherwise Themed or NonThemed.
		/// Example: no glass, Office2010 with StandardWithRibbon, rounded form and themes active
		/// gives Themed.
		/// </summary>
		internal Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle GetResolvedToolbarFormBorderStyle( )
		{
			if ( this.FormStyleSettings.HasGlassArea )
			{
				switch ( this.StyleResolved )
				{
					case UltraFormStyle.ScenicRibbon:
						return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.ScenicRibbon;

					case UltraFormStyle.Office2010:
						return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Office2010;

					case UltraFormStyle.Office2013:
						return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Office2013;

					default:
						return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Office2007;
				}
			}
			else
			{
				// In the ribbon display style the role isn't used, so fall through to the
				// default resolution.
				// 
				switch ( this.StyleResolved )
				{
					case UltraFormStyle.Office2007:
						if ( this.FormStyleSettings.FormDisplayStyleResolved != Infragistics.Win.UltraWinToolbars.FormDisplayStyle.StandardWithRibbon )
							return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Office2007;
						break;

					case UltraFormStyle.Office2010:
						if ( this.FormStyleSettings.FormDisplayStyleResolved != Infragistics.Win.UltraWinToolbars.FormDisplayStyle.StandardWithRibbon )
							return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Office2010;
						break;

					case UltraFormStyle.Office2013:
						if ( this.FormStyleSettings.FormDisplayStyleResolved != Infragistics.Win.UltraWinToolbars.FormDisplayStyle.StandardWithRibbon )
							return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Office2013;
						break;
				}
			}

			// A form that is not rounded gets no custom border at all.
			if ( ! this.IsFormRounded )
				return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.None;

			if ( this.ThemesActive )
				return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.Themed;
			else
				return Infragistics.Win.UltraWinToolbars.ToolbarFormBorderStyle.NonThemed;
		}

		#endregion

		#region ISupportInitialize Implementation
		/// <summary>
		/// Invoked by the designer to indicate that it's going to start adding objects
		/// to the control. Until EndInit is invoked by the designer, the dependent properties
		/// and methods should not be invoked.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.BeginInit( )
		{
			// BeginUpdate here is balanced by EndUpdate in EndInit's finally block.
			this.BeginUpdate();
			this.initializing = true;

			// Track whether the designer called BeginInit.
			//
			if ( this.DesignMode && !this.designModeBeginInitCalled )
				this.DesignModeBeginInitCalled = true;

			// Runs after the initializing flags are set, so an override already sees
			// initialization in progress.
			this.OnBeginInit( );
		}

		/// <summary>
		/// This is intended to be called by the Forms designer.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.EndInit( )
		{
			// EndInitImpl runs with graphics caching enabled. The finally block ends caching and
			// calls EndUpdate even if EndInitImpl throws, keeping the update count balanced.
			try
			{
				DrawUtility.BeginGraphicsCaching();

				this.EndInitImpl();

			}
			finally
			{
				DrawUtility.EndGraphicsCaching();
				
				this.EndUpdate();
			}
		}

		#endregion
	}
}
