using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.AppStyling;
using static Infragistics.Win.UltraWinToolbars.Ribbon;
using System.Security.Permissions;
using Infragistics.Win.Notifications;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase
		, Infragistics.Shared.IUltraLicensedComponent
		, ISupportInitialize
		, IToolsCollectionOwner										// This interface is defined only in this assembly and is used to relieve the controlling assembly of much tools management work.
		, IExtenderProvider, IMessageFilter
		, IImageListProvider
		, IPopupItemProvider
		, IToolbarsManager
		, Infragistics.Shared.Serialization.ICodeDomSerializableEX
		, Infragistics.Shared.Serialization.ICodeDomSerializable
		, IValidatorClient
		, System.Configuration.IPersistComponentSettings
		, IHandleUserPreferenceChanged
		, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		/// <summary>
		/// Indicates whether a <see cref="DockAreaAppearance"/> object has been associated with the <see cref="UltraToolbarsManager"/>.
		/// </summary>
		/// <seealso cref="DockAreaAppearance"/>
		/// <seealso cref="ResetDockAreaAppearance"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasDockAreaAppearance
		{
			get
			{
				// This returns false when no holder exists, and it never creates one. The
				// Appearance getter, by contrast, creates the holder as a side effect.
				if (this.dockAreaAppearanceHolder != null)
					return this.dockAreaAppearanceHolder.HasAppearance;
				else
					return false;
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="DockAreaAppearanceHolder" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		protected bool ShouldSerializeDockAreaAppearance()
		{
			// The holder is asked whether it should be serialized only when it actually holds an
			// appearance.
			if (this.HasDockAreaAppearance)
				return this.dockAreaAppearanceHolder.ShouldSerialize();
			else
				return false;
		}

		/// <summary>
		/// Removes the <see cref="DockAreaAppearance"/> created for the <see cref="UltraToolbarsManager"/>.
		/// </summary>
		/// <seealso cref="DockAreaAppearance"/>
		/// <seealso cref="HasDockAreaAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDockAreaAppearance()
		{
			// Nothing is notified when there is no appearance to reset.
			if ( this.HasDockAreaAppearance )
			{
				this.dockAreaAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.DockAreaAppearance );

			}
		}


		/// <summary>
		/// Returns or sets the appearance associated with the <see cref="UltraToolbarsManager"/>'s DockAreaVertical docking areas.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_DockAreaVerticalAppearance"), LocalizedCategory("LC_Appearance")]
		public AppearanceBase DockAreaVerticalAppearance
		{
			get
			{
				// The holder is created on first read and hooked to SubObjectPropChangeHandler.
				// Changes made to the returned appearance's own properties then reach the manager.
				if ( this.dockAreaVerticalAppearanceHolder == null )
				{
					this.dockAreaVerticalAppearanceHolder = new AppearanceHolder();
					this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The holder's collection is set on every read, not only when the holder is
				// created.
				ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.dockAreaVerticalAppearanceHolder, this);

				return this.dockAreaVerticalAppearanceHolder.Appearance;
			}
			set
			{					
				// The assignment runs when there is no holder, when the holder has no appearance,
				// or when a different object is passed. Reassigning the current appearance
				// therefore raises no notification.
				if ( ( this.dockAreaVerticalAppearanceHolder       == null      ) || 
					!this.dockAreaVerticalAppearanceHolder.HasAppearance		|| 
					(value != this.dockAreaVerticalAppearanceHolder.Appearance) )   
				{
					// If the AppearanceHolder doesn't exist, create a new one.
					//
					if ( this.dockAreaVerticalAppearanceHolder == null )
					{
						this.dockAreaVerticalAppearanceHolder = new AppearanceHolder();
						this.dockAreaVerticalAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.dockAreaVerticalAppearanceHolder, this);
					
					// Set the new Appearance in the Appearance holder.
					//
					this.dockAreaVerticalAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.DockAreaVerticalAppearance, null );
				}

			}
		}
		

		/// <summary>
		/// Indicates whether a <see cref="DockAreaVerticalAppearance"/> object has been associated with the <see cref="UltraToolbarsManager"/>.
		/// </summary>
		/// <seealso cref="DockAreaVerticalAppearance"/>
		/// <seealso cref="ResetDockAreaVerticalAppearance"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasDockAreaVerticalAppearance
		{
			get
			{
				if (this.dockAreaVerticalAppearanceHolder != null)
					return this.dockAreaVerticalAppearanceHolder.HasAppearance;
				else
					return false;
			}
		}
		/// <summary>
		/// Returns a boolean indicating whether the <see cref="DockAreaVerticalAppearanceHolder" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>

		protected bool ShouldSerializeDockAreaVerticalAppearance()
		{
			if (this.HasDockAreaVerticalAppearance)
				return this.dockAreaVerticalAppearanceHolder.ShouldSerialize();
			else
				return false;
		}


		/// <summary>
		/// Removes the <see cref="DockAreaVerticalAppearance"/> created for the <see cref="UltraToolbarsManager"/>.
		/// </summary>
		/// <seealso cref="DockAreaVerticalAppearance"/>
		/// <seealso cref="HasDockAreaVerticalAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDockAreaVerticalAppearance()
		{
			if ( this.HasDockAreaVerticalAppearance )
			{
				this.dockAreaVerticalAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.DockAreaVerticalAppearance );

			}
		}

		/// <summary>
		/// Returns or sets the <see cref="Control"/> within which the <see cref="UltraToolbarsManager"/> is created upon.
		/// </summary>
		/// <remarks>
		/// <p class="body">When set, the <see cref="UltraToolbarsManager"/> will automatically dock (align itself along the Top, Bottom, Left and Right edges of 
		/// the parent container) to the parent control.</p> 
		/// <p class="body">If this property is not set, then the <see cref="UltraToolbarsManager"/> will created in within the parent container of the first component created on the <see cref="System.Windows.Forms.Control"/> or <see cref="System.Windows.Forms.Form"/>.</p>
		/// </remarks>
		[TypeConverter(typeof(Infragistics.Win.UltraWinToolbars.Design.DockWithinContainerConverter))]
		[LocalizedDescription("LD_UltraToolbarsManager_P_DockWithinContainer")]
		[LocalizedCategory("LC_Behavior")]
		public System.Windows.Forms.Control DockWithinContainer
		{
			get
			{
				return this.dockWithinContainer;
			}
			set
			{
				if (value != this.dockWithinContainer)
				{
					// Once the container has been set on an ancestor form, any later change
					// throws, even a change to null. The only exception is assigning the value it
					// already has.
					if (this.containerSetOnAncestorForm)
						throw new NotSupportedException(SR.GetString("LE_V2_Exception_112"));

					if (value != null)
					{
						try
						{
							// A container that another manager already uses is rejected only at
							// run time. In design mode the failure is swallowed and the setter
							// returns before anything is torn down, so the old container stays in
							// place.
							this.VerifyNotAlreadyManaged(value);
						}
						catch
						{
							if (this.DesignMode)
								return;

							throw;
						}

						if (this.EnforceOffice2007Resolution == true)
						{
							Form form = value as Form;

							// When EnforceOffice2007Resolution is true, the container must be a
							// Form. At run time it must also be a top-level form, while at design
							// time a child form is accepted. A null value skips this check.
							if (form == null || (!this.IsDesignMode && !form.TopLevel))
								throw new InvalidOperationException(SR.GetString("DockWithinContainerNotTopLevelForm"));
						}
					}

					// Both values are captured before any teardown, while the old container is
					// still attached. If the hidden-controls parent differs from the container, it
					// is detached from its own parent. It is moved and disposed further down.
					Control existingContainer = this.FindContainer();
					Control parent = this.GetParentForHiddenContainedControls();

					// AS - VS2005 Windows Forms Designer Support
					if (parent == existingContainer)
						parent = null;
					else
					{
						// clear the parent
						parent.Parent = null;
					}

					bool origSetting;

					// Teardown of the old container runs in this order: leave edit mode (run time
					// only), unhook the form events, destroy the docking areas, unregister, and
					// fix up the border. Only after that is the field cleared. With no old
					// container, docking areas are still destroyed unless the manager is
					// initializing.
					if (this.dockWithinContainer != null)
					{	// AS - VS2005 Windows Forms Designer Support
						if (!this.DesignMode)
							this.ForceExitEditMode();

						this.UnhookFormEvents();

						this.DestroyDockingAreas();

						this.UnregisterDockWithinContainer();

						// The standard display style is forced for the duration of this call so
						// that the outgoing form's border is put back to normal. The finally block
						// restores the flag even when the call throws.
						if (this.IsFormRounded)
						{
							origSetting = this.forceStandardDisplayStyle;
							this.forceStandardDisplayStyle = true;
							
							try
							{
								this.SynchronizeFormBorderStyle(false);
							}
							finally
							{
								this.forceStandardDisplayStyle = origSetting;
							}
						}

						this.dockWithinContainer = null;
					}
					else if ( !this.initializing )
						this.DestroyDockingAreas( );

					#region DontAssociateFormParentWithHiddenControls

					// since we're disconnected from the container, any areas
					// that used the old container's form as their parent should
					// go back to the null parent so they will use the new
					// container's form when the hiddencontrols land
					for (int i = 0; i < 4; i++)
					{
						UltraToolbarsDockArea da = this.dockAreas[i];

						if (da != null)
						{
							Control daParent = da.GetParentForHiddenContainedControls(false);

							// Only dock areas whose hidden parent is the one detached above are
							// cleared. This lets them pick up the new container's form later.
							if (daParent == parent)
							{
								da.ClearParentForHiddenContainedControls();
							}
						}
					}

					#endregion //DontAssociateFormParentWithHiddenControls

					// clean up old container
					this.InitializeDockWithinContainer( value );

					// only do if we're not in intialization
					if ( this.Initialized && value != null)
					{
						// AS - VS2005 Windows Forms Designer Support
						this.CheckForFillControl(value);

						// MBS 6/20/08 - Ribbon Speed Optimizations - For ChromeLess UIElements, we never want to create
						// any docking areas
						if (this.ShouldCreateDockingAreas)
							this.CreateDockingAreas(value);

						this.InitializeDockAreaToolbars();
				
						// The target is re-read after the docking areas are created, so hidden
						// controls move under the new container's parent. When the manager is not
						// yet initialized, FindContainer is used instead. When value is null,
						// existingContainer still holds the container found before teardown.
						existingContainer = this.GetParentForHiddenContainedControls();

						// AS - 12/13/01
						// if the container is a form, that form may not be
						// visible. If so, then wait until the form becomes
						// visible before we finish docking the tools as it
						// may be destroyed
						Form f = value as Form;
						// A form without a handle may not be shown yet. Finishing the docking is
						// therefore deferred to HookEndInitForm instead of being done now.
						if (f != null && !f.IsHandleCreated)
							this.HookEndInitForm(f);
					}
					else if (value != null)
						existingContainer = this.FindContainer();

					#region MoveHiddenControls

					// move the old hiddencontrols to the new parent
					if (parent != null)
					{
						if (existingContainer != null)
						{
							existingContainer.SuspendLayout();
							// This loop walks backwards because setting Parent removes the control
							// from parent.Controls. Layout is suspended so that one pass covers
							// all the moves, and ResumeLayout(false) does not force that pass
							// immediately.
							for (int i = parent.Controls.Count - 1; i >= 0; i--)
							{
								Control c = parent.Controls[i];
								c.Parent = existingContainer;
							}
							existingContainer.ResumeLayout(false);
						}

						// The detached parent is always disposed. If existingContainer is null,
						// its child controls are still attached to it and are disposed with it.
						parent.Dispose();
					}

					#endregion //MoveHiddenControls

					// This runs after InitializeDockWithinContainer, so FindForm reflects the new
					// container.
					this.CheckIfMdiClientSubclasserNeeded(this.FindForm());

					#region Ribbon related work
					if (this.ribbon != null)
					{
						this.ribbon.Metrics.Dirty(RibbonMetricsFlags.DockWithinContainer);
					}
					#endregion //Ribbon related work

					this.SynchronizeFormBorderStyle(false);

					this.SyncAssociatedObjectsEnabledState();
					this.SyncAssociatedObjectsVisibleState();

					// The hook is installed only when the new container has no handle yet, and it
					// is removed when the container is cleared. The message filter follows the
					// same null rule.
					if( value != null )
					{
						if ( value.IsHandleCreated == false )
							this.InstallHook( );
					}
					else 
						this.RemoveHook( );

					this.NotifyPropChange( PropertyIds.DockWithinContainer );

					if( value != null )
						this.AddMessageFilter();
					else
						this.RemoveMessageFilter();
				}
			}
		}


		/// <summary>
		/// Returns a boolean indicating whether the <see cref="DockWithinContainer" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDockWithinContainer()
		{
			// Any non-null container is written. Null is the default.
			return null != this.dockWithinContainer;
		}

		/// <summary>
		/// Clear the container property to force default behavior.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method resets <see cref="DockWithinContainer"/> property.</p> 
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDockWithinContainer()
		{
			// This goes through the setter so the full teardown runs. It does nothing when no
			// container is set.
			if ( this.dockWithinContainer != null )
				this.DockWithinContainer = null;
		}

		/// <summary>
		/// Returns or sets the Type to which the <see cref="UltraToolbarsManager"/> is to bind when it looks for its <see cref="Form"/>.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public Type DockWithinContainerBaseType
		{
			get 
			{
				return this.dockWithinContainerBaseType;
			}
			set
			{
				// The type is stored without validation or notification. Only Form-derived types
				// are serialized.
				this.dockWithinContainerBaseType = value;
			}
		}


		/// <summary>
		/// Returns a boolean indicating whether the <see cref="DockWithinContainerBaseType" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeDockWithinContainerBaseType()
		{
			// A type that does not derive from Form is kept in memory but is never written, so it
			// is lost on the next load.
			if ( this.dockWithinContainerBaseType != null )
				return typeof(System.Windows.Forms.Form).IsAssignableFrom( this.dockWithinContainerBaseType );

			return false;
		}

		/// <summary>
		/// Returns the <see cref="ToolbarsEventManager">object</see> that can be used to disable toolbars functionality.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ToolbarsEventManager EventManager
		{
			get 
			{
				// The event manager is created on first access and the same instance is returned
				// afterwards.
				if ( null == this.eventManager )
					this.eventManager = new ToolbarsEventManager( this );

				return this.eventManager;
			}
		}

		/// <summary>
		/// Returns or sets whether the manager-provided <see cref="Form"/> frame will be ultra-rounded to match the Logo 8.1 / XP style. This member is not supported on the Macintosh, and setting it on that platform-type has no effect.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> Setting this property to UltraRounded will have no effect if the current operating system 
		/// is not Windows XP. This is because ultra-Rounding is an Extended User Interface feature, and is not supported by 
		/// any other platform than Windows XP and above.</p>
		/// </remarks>
		/// <seealso cref="ToolbarsManagerSettings.AreFormsRoundedAndManagerProvided"/>
		[LocalizedDescription("LD_MouseHookEventArgs_P_FormDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public FormDisplayStyle FormDisplayStyle
		{
			get
			{
				return this.formDisplayStyle;
			}
			set
			{
				if (value != this.formDisplayStyle)
				{
					// The glass state is read before the new style is stored. Comparing it with
					// HasGlassArea afterwards detects a change from no glass to glass.
					bool wasGlassArea = this.HasGlassArea;

					// save the new value
					this.formDisplayStyle = value;

					if (this.ribbon != null)
					{
						this.ribbon.Metrics.Dirty(RibbonMetricsFlags.QatBottomAreaWidthAvailable);
						// The caption metrics are dirtied only when at least one of the two ribbon
						// captions is null.
						if (null == ribbon.Caption || null == ribbon.CaptionInactive)
							this.ribbon.Metrics.Dirty(RibbonMetricsFlags.RibbonCaptionChanged);
					}

					// The cached resolved style is cleared before the border is synchronized, so
					// the sync uses the new value.
					this.ResetCachedResolvedStyle();

					this.SynchronizeFormBorderStyle(false);

					Form form = this.dockWithinContainer as Form;

					// reset the glass when glass is newly requested
					if (form != null && form.IsHandleCreated && !wasGlassArea && this.HasGlassArea)
					{
						this.RemoveGlass(form.Handle);

						// force the form to repaint
						ForceRecreateHandle(form);
					}

					// Ensure the hook is installed when the form displaystyle changes. There are certain
					// cases such as the Xp_QuiteSilver style where we need to insert a non-client
					// area around the form.
					//
					// Just call the HookGlowManager which will take care of the other code that
					// was here.
					//
					this.HookGlowManager();

					this.NotifyPropChange( PropertyIds.FormDisplayStyle );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="FormDisplayStyle" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		public bool ShouldSerializeFormDisplayStyle()
		{
			// Only a style other than Default is written.
			return this.formDisplayStyle != FormDisplayStyle.Default;
		}

		/// <summary>
		/// Resets the FormDisplayStyle property back to its default value.
		/// </summary>
		/// <seealso cref="FormDisplayStyle"/>
		public void ResetFormDisplayStyle()
		{
			// This assigns through the setter so that the glass, border and hook work runs. If the
			// style is already Default, nothing happens.
			this.FormDisplayStyle = FormDisplayStyle.Default;
		}
	
        // JDN 6/3/04
		/// <summary>
		/// Returns or sets the Fade delay in milliseconds for floating ToolbarsManager toolbars.
		/// </summary>
		/// <remarks>
		/// <p class="body">If a negative value is specified, an <b>ArgumentOutOfRangeException</b> 
		/// is thrown.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_P_FloatingToolbarFadeDelay")]
		[LocalizedCategory("LC_Appearance")]
		public int FloatingToolbarFadeDelay
		{
			get
			{
				return this.floatingToolbarFadeDelay;
			}

			set
			{
				if (value != this.floatingToolbarFadeDelay)
				{
					// The range check comes after the equality check. Assigning the current value
					// therefore never throws. Zero is allowed and is the default.
					if (value < 0)
						throw new ArgumentOutOfRangeException(SR.GetString("LE_V2_Exception_97"), SR.GetString("LE_V2_Exception_98"));

					this.floatingToolbarFadeDelay = value;

					this.NotifyPropChange(PropertyIds.FloatingToolbarFadeDelay);

					// The timer state is re-checked after the notification, so it sees the new
					// delay. For example, moving from 0 to 500 may start the timer.
					this.CheckFloatingToolbarFadeTimerState();
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="FloatingToolbarFadeDelay ToolbarsManager" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		protected internal bool ShouldSerializeFloatingToolbarFadeDelay()
		{
			// Zero is the default and is not written. Any positive delay is written.
			return this.floatingToolbarFadeDelay != 0;
		}

		/// <summary>
		/// Resets the <see cref="FloatingToolbarFadeDelay"/> property back to its default value.
		/// </summary>
		/// <seealso cref="FloatingToolbarFadeDelay"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetFloatingToolbarFadeDelay()
		{
			this.FloatingToolbarFadeDelay = 0;
		}

        // AS 3/12/05 NA 2005 Vol2
		/// <summary>
		/// Returns a boolean indicating whether a restore point has been set.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasRestorePoint
		{
			// This is true while a restore point stream is held, whatever that stream contains.
			get { return this.restorePointStream != null; }
		}


		/// <summary>
		/// Returns or sets a value determining whether no toolbars or menubars managed by the <see cref="UltraToolbarsManager"/> are displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting this property temporarily disables the <see cref="UltraToolbarsManager"/>. This property only has effect in the Visual Studio .NET Designer.</p>
		/// </remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_HideToolbars")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool HideToolbars
		{
			get 
			{
				return this.hideToolbars;
			}
			set 
			{
				if ( value != this.hideToolbars )
				{
                    // Outside design mode, assignments are ignored without an error, so the value
                    // can only change in the designer.
                    if ( !this.DesignMode )
                        return;

					this.hideToolbars = value;

					this.EvaluateToolbarVisibility();
                    // The designer is told the component changed with no member or values. That is
                    // enough to mark it dirty so the value is serialized.
                    IComponentChangeService service = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;

					if (service != null) 
						service.OnComponentChanged(this, null, null, null);
				}

				
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="HideToolbars" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeHideToolbars()
		{
			return this.hideToolbars;
		}

		/// <summary>
		/// Clear the <see cref="HideToolbars"/> property to default value
		/// </summary>
		/// <remarks>
		/// <p class="body">This method resets <see cref="HideToolbars"/> property to its default value.</p> 
		/// </remarks>
		[EditorBrowsable( EditorBrowsableState.Never)]
		public virtual void ResetHideToolbars()
		{
			// This writes the field directly. Unlike the setter, it neither re-evaluates toolbar
			// visibility nor raises a component change.
			this.hideToolbars = false;
		}

		/// <summary>
		/// Returns or sets the appearance of a grab handle used to drag a toolbar to a new position within a horizontal dock area.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_HorizontalToolbarGrabHandleAppearance"), LocalizedCategory("LC_Appearance")]
		public AppearanceBase HorizontalToolbarGrabHandleAppearance
		{
			get
			{
				// The holder is created on first read and wired to SubObjectPropChangeHandler, as
				// with the dock area appearances.
				if ( this.horizontalToolbarGrabHandleAppearanceHolder == null )
				{
					this.horizontalToolbarGrabHandleAppearanceHolder = new AppearanceHolder();
					this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.horizontalToolbarGrabHandleAppearanceHolder, this);

				return this.horizontalToolbarGrabHandleAppearanceHolder.Appearance;
			}
			set
			{					
				// Assigning the same appearance object that is already held is a no-op.
				if ( ( this.horizontalToolbarGrabHandleAppearanceHolder       == null      ) || 
					!this.horizontalToolbarGrabHandleAppearanceHolder.HasAppearance		|| 
					(value != this.horizontalToolbarGrabHandleAppearanceHolder.Appearance) )   
				{
					// If the AppearanceHolder doesn't exist, create a new one.
					//
					if ( this.horizontalToolbarGrabHandleAppearanceHolder == null )
					{
						this.horizontalToolbarGrabHandleAppearanceHolder = new AppearanceHolder();
						this.horizontalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					ToolbarsManagerUtilities.SetAppearanceHolderCollection(this.horizontalToolbarGrabHandleAppearanceHolder, this);
					
					// Set the new Appearance in the Appearance holder.
					//
					this.horizontalToolbarGrabHandleAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.HorizontalToolbarGrabHandleAppearance, null );
				}

			}
		}
		

		/// <summary>
		/// Indicates whether a <see cref="HorizontalToolbarGrabHandleAppearance"/> object has been associated with the <see cref="UltraToolbarsManager"/>.
		/// </summary>
		/// <seealso cref="HorizontalToolbarGrabHandleAppearance"/>
		/// <seealso cref="ResetHorizontalToolbarGrabHandleAppearance"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHorizontalToolbarGrabHandleAppearance
		{
			get
			{
				if (this.horizontalToolbarGrabHandleAppearanceHolder != null)
					return this.horizontalToolbarGrabHandleAppearanceHolder.HasAppearance;
				else
					return false;
			}
		}
		/// <summary>
		/// Returns a boolean indicating whether the <see cref="HorizontalToolbarGrabHandleAppearanceHolder" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		protected bool ShouldSerializeHorizontalToolbarGrabHandleAppearance()
		{
			if (this.HasHorizontalToolbarGrabHandleAppearance)
				return this.horizontalToolbarGrabHandleAppearanceHolder.ShouldSerialize();
			else
				return false;
		}


		/// <summary>
		/// Removes the <see cref="HorizontalToolbarGrabHandleAppearance"/> created for the <see cref="UltraToolbarsManager"/>.
		/// </summary>
		/// <seealso cref="HorizontalToolbarGrabHandleAppearance"/>
		/// <seealso cref="HasHorizontalToolbarGrabHandleAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHorizontalToolbarGrabHandleAppearance()
		{
			if ( this.HasHorizontalToolbarGrabHandleAppearance )
			{
				this.horizontalToolbarGrabHandleAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.HorizontalToolbarGrabHandleAppearance );
			}
		}

		/// <summary>
		/// Gets / sets the width of grab handles on tools that support reordering.
		/// <para class="body"><seealso cref="HorizontalToolbarGrabHandleWidthResolved"/>.</para>
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting this property to 0 will cause the toolbars themselves to determine the grab handle width. Negative values are not supported and will cause an exception.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_P_HorizontalToolbarGrabHandleWidth"), LocalizedCategory("LC_Appearance")]
		public int HorizontalToolbarGrabHandleWidth
		{
			get
			{
				return this.horizontalToolbarGrabHandleWidth;
			}
			set
			{
				if (value != this.horizontalToolbarGrabHandleWidth)
				{
					// Zero lets the toolbars choose the width and is the default. The check
					// follows the equality test, so only a real change to a negative value throws.
					if (value < 0)
                        throw new ArgumentOutOfRangeException("HorizontalToolbarGrabHandleWidth can not be negative"); // MD 8/2/07 - FxCop

					this.horizontalToolbarGrabHandleWidth = value;
					this.NotifyPropChange( PropertyIds.HorizontalToolbarGrabHandleWidth );

				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="HorizontalToolbarGrabHandleWidth" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		protected bool ShouldSerializeHorizontalToolbarGrabHandleWidth()
		{
			return this.horizontalToolbarGrabHandleWidth != 0;
		}

		/// <summary>
		/// Resets the HorizontalToolbarGrabHandleWidth property back to its default value.
		/// </summary>
		/// <seealso cref="HorizontalToolbarGrabHandleWidth"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHorizontalToolbarGrabHandleWidth()
		{
			// This assigns through the setter, so a change from a non-zero width raises a
			// notification.
			this.HorizontalToolbarGrabHandleWidth = 0; // (default) value is 0
		}

		/// <summary>
		/// Returns a resolved value representing the width of grab handles on tools that support reordering.
		/// </summary>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int HorizontalToolbarGrabHandleWidthResolved
		{
			get
			{
				// The resolved width comes from GetResolvedHorizontalToolbarGrabHandleWidth called
				// with null, not from the raw property, so a zero setting can still resolve to a
				// non-zero width.
				return this.GetResolvedHorizontalToolbarGrabHandleWidth( null );
			}
		}

		/// <summary>
		/// Returns or sets the ImageList used to associate images with toolbar or menus with small images.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_ImageListSmall")]
		[LocalizedCategory("LC_Behavior")]
		public ImageList ImageListSmall 
		{
			get
			{
				return this.imageListSmall;
			}

			set
			{
				// The comparison is by reference. Replacing the list notifies, but adding images
				// to the list already assigned does not.
				if ( value != this.imageListSmall )
				{
					this.imageListSmall = value;

					this.NotifyPropChange( PropertyIds.ImageListSmall );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ImageListSmall" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeImageListSmall()
		{
			// Only a non-null list is written. A null value is the default and is what the reset
			// assigns.
			return this.imageListSmall != null;
		}

		/// <summary>
		/// Resets the ImageListSmall property back to its default value.
		/// </summary>
		/// <seealso cref="ImageListSmall"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetImageListSmall()
		{
			this.ImageListSmall = null; // (default) value is null
		}

		/// <summary>
		/// Returns or sets the ImageList used to associate images with toolbar or menus with large images.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_ImageListLarge")]
		[LocalizedCategory("LC_Behavior")]
		public ImageList ImageListLarge 
		{
			get
			{
				return this.imageListLarge;
			}

			set
			{
				// Only replacing the list notifies. Changes made inside the same ImageList raise
				// nothing here.
				if ( value != this.imageListLarge )
				{
					this.imageListLarge = value;

					this.NotifyPropChange( PropertyIds.ImageListLarge );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ImageListLarge" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeImageListLarge()
		{
			return this.imageListLarge != null;
		}

		/// <summary>
		/// Resets the ImageListLarge property back to its default value.
		/// </summary>
		/// <seealso cref="ImageListLarge"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetImageListLarge()
		{
			this.ImageListLarge = null; // (default) value is null
		}

		/// <summary>
		/// Returns or sets the ImageList used to associate images when touch support is enabled and the <see cref="ImageListSmall"/> returns an image list with no images. This ImageList is used to obtain small images for toolbar or menus.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_ImageListTouchSmall")]
		[LocalizedCategory("LC_Behavior")]
		public ImageList ImageListTouchSmall 
		{
			get
			{
				return this.imageListTouchSmall;
			}

			set
			{
				// This list is stored even when it is empty. The resolved getters ignore it until
				// it holds images.
				if ( value != this.imageListTouchSmall )
				{
					this.imageListTouchSmall = value;

					this.NotifyPropChange( PropertyIds.ImageListTouchSmall );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ImageListTouchSmall" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeImageListTouchSmall()
		{
			return this.imageListTouchSmall != null;
		}

		/// <summary>
		/// Resets the ImageListTouchSmall property back to its default value.
		/// </summary>
		/// <seealso cref="ImageListTouchSmall"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetImageListTouchSmall()
		{
			this.ImageListTouchSmall = null; // (default) value is null
		}

		/// <summary>
		/// Returns or sets the ImageList used to associate images when touch support is enabled and the <see cref="ImageListLarge"/> returns an image list with no images. This member is used to obtain large images for toolbar or menus.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraToolbarsManager_P_ImageListTouchLarge")]
		[LocalizedCategory("LC_Behavior")]
		public ImageList ImageListTouchLarge 
		{
			get
			{
				return this.imageListTouchLarge;
			}

			set
			{
				// An empty list can be assigned, but ImageListLargeResolved skips it until it has
				// images.
				if ( value != this.imageListTouchLarge )
				{
					this.imageListTouchLarge = value;

					this.NotifyPropChange( PropertyIds.ImageListTouchLarge );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ImageListTouchLarge" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeImageListTouchLarge()
		{
			return this.imageListTouchLarge != null;
		}

		/// <summary>
		/// Resets the ImageListTouchLarge property back to its default value.
		/// </summary>
		/// <seealso cref="ImageListTouchLarge"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetImageListTouchLarge()
		{
			this.ImageListTouchLarge = null; // (default) value is null
		}

		/// <summary>
		/// Returns the <see cref="ImageList"/> currently being used to provide the small images.
		/// </summary>
		/// <remarks>
		/// <p class="body">This member is read-only. To set the property that it reflects, set the <see cref="UltraToolbarsManager.ImageListSmall ImageListSmall"/> property.</p>
		/// </remarks>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageList ImageListSmallResolved
		{
			get
			{
				// The touch list wins only when touch metrics are resolved on and the touch list
				// exists and holds at least one image. For example, with touch on and an empty
				// touch list, the result is ImageListSmall, which may be null.
				if (this.TouchMetricsEnabledResolved && this.imageListTouchSmall != null && this.imageListTouchSmall.Images.Count > 0)
					return this.imageListTouchSmall;

				return this.imageListSmall;
			}
		}

		/// <summary>
		/// Returns the <see cref="ImageList"/> currently being used to provide the large images.
		/// </summary>
		/// <remarks>
		/// <p class="body">This member is read-only. To set the property that it reflects, set the <see cref="UltraToolbarsManager.ImageListLarge ImageListLarge"/> property.</p>
		/// </remarks>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageList ImageListLargeResolved
		{
			get
			{
				// The same rule as the small list applies: an empty or missing touch list falls
				// back to ImageListLarge.
				if (this.TouchMetricsEnabledResolved && this.imageListTouchLarge != null && this.imageListTouchLarge.Images.Count > 0)
					return this.imageListTouchLarge;

				return this.imageListLarge;
			}
		}

		/// <summary>
		/// Returns the <see cref="ImageList"/> currently being used to provide the menu-type tool images.
		/// </summary>
		/// <remarks>
		/// <p class="body">This member is read-only. To set the properties that it reflects, set the <see cref="UltraToolbarsManager.ImageListSmall ImageListSmall"/> and the <see cref="UltraToolbarsManager.ImageListLarge ImageListLarge"/> properties.</p>
		/// </remarks>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageList ImageListMenuResolved
		{
			get
			{
				// This uses the resolved large-image flag. ImageSizeMenuResolved reads
				// UseLargeImagesOnMenu directly, so the list and the size can follow different
				// flags while those two values differ.
				return this.GetImageList( this.UseLargeImagesOnMenuResolved );
			}
		}

		/// <summary>
		/// Returns the <see cref="ImageList"/> currently being used to provide the toolbar-type tool images.
		/// </summary>
		/// <remarks>
		/// <p class="body">This member is read-only. To set the properties that it reflects, set the <see cref="UltraToolbarsManager.ImageListSmall ImageListSmall"/> and the <see cref="UltraToolbarsManager.ImageListLarge ImageListLarge"/> properties.</p>
		/// </remarks>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageList ImageListToolbarResolved
		{
			get
			{
				// This uses the resolved flag, whereas ImageSizeToolbarResolved reads
				// UseLargeImagesOnToolbar.
				return this.GetImageList( this.UseLargeImagesOnToolbarResolved );
			}
		}

		/// <summary>
		/// Returns or sets the size of the large image to be displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ImageSizeLarge")]
		[LocalizedCategory("LC_Appearance")]
		public Size ImageSizeLarge
		{
			get
			{
				return this.imageSizeLarge;
			}
			set
			{
                if (value != this.imageSizeLarge)
				{
                    this.imageSizeLarge = value;

					this.NotifyPropChange( PropertyIds.ImageSizeLarge );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ImageSizeLarge" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		protected internal bool ShouldSerializeImageSizeLarge()
		{
			// The size is written only when it differs from DefaultImageSizeLarge in either width
			// or height.
			return this.imageSizeLarge != UltraToolbarsManager.DefaultImageSizeLarge;
		}

		/// <summary>
		/// Resets the ImageSizeLarge property back to its default value.
		/// </summary>
		/// <seealso cref="ImageSizeLarge"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageSizeLarge()
		{
			this.ImageSizeLarge = UltraToolbarsManager.DefaultImageSizeLarge; // (default) value is DefaultImageSizeLarge
		}

		/// <summary>
		/// Returns or sets the size of a small image to be displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ImageSizeSmall")]
		[LocalizedCategory("LC_Appearance")]
		public Size ImageSizeSmall
		{
			get
			{
				return this.imageSizeSmall;
			}
			set
			{

				if (value != this.imageSizeSmall)
				{
					this.imageSizeSmall = value;

					this.NotifyPropChange( PropertyIds.ImageSizeSmall );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ImageSizeSmall" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		protected internal bool ShouldSerializeImageSizeSmall()
		{
			// The size is written only when it differs from DefaultImageSizeSmall in either
			// dimension.
			return this.imageSizeSmall != UltraToolbarsManager.DefaultImageSizeSmall;
		}

		/// <summary>
		/// Resets the ImageSizeSmall property back to its default value.
		/// </summary>
		/// <seealso cref="ImageSizeSmall"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageSizeSmall()
		{
			this.ImageSizeSmall = UltraToolbarsManager.DefaultImageSizeSmall; // (default) value is DefaultImageSizeSmall
		}

		/// <summary>
		/// Returns or sets the size of the large image to be displayed when touch support is enabled.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ImageSizeTouchLarge")]
		[LocalizedCategory("LC_Appearance")]
		public Size ImageSizeTouchLarge
		{
			get
			{
				return this.imageSizeTouchLarge;
			}
			set
			{
				if (value != this.imageSizeTouchLarge)
				{
					// The cached resolved touch size is emptied after storing the value and before
					// notifying. A handler that resolves the size then does not get one derived
					// from the old value.
					this.imageSizeTouchLarge = value;

					this.resolvedImageTouchSizeLarge = Size.Empty;

					this.NotifyPropChange( PropertyIds.ImageSizeTouchLarge );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ImageSizeTouchLarge" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		protected internal bool ShouldSerializeImageSizeTouchLarge()
		{
			return this.imageSizeTouchLarge != UltraToolbarsManager.DefaultImageSizeTouchLarge;
		}

		/// <summary>
		/// Resets the ImageSizeTouchLarge property back to its default value.
		/// </summary>
		/// <seealso cref="ImageSizeTouchLarge"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageSizeTouchLarge()
		{
			this.ImageSizeTouchLarge = UltraToolbarsManager.DefaultImageSizeTouchLarge; // (default) value is DefaultImageSizeTouchLarge
		}

		/// <summary>
		/// Returns or sets the size of a small image to be displayed when touch support is enabled.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ImageSizeTouchSmall")]
		[LocalizedCategory("LC_Appearance")]
		public Size ImageSizeTouchSmall
		{
			get
			{
				return this.imageSizeTouchSmall;
			}
			set
			{
				if (value != this.imageSizeTouchSmall)
				{
					// The resolved touch small size cache is emptied before the notification for
					// the same reason as the large one.
					this.imageSizeTouchSmall = value;

					this.resolvedImageTouchSizeSmall = Size.Empty;

					this.NotifyPropChange( PropertyIds.ImageSizeTouchSmall );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ImageSizeTouchSmall" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		protected internal bool ShouldSerializeImageSizeTouchSmall()
		{
			return this.imageSizeTouchSmall != UltraToolbarsManager.DefaultImageSizeTouchSmall;
		}

		/// <summary>
		/// Resets the ImageSizeTouchSmall property back to its default value.
		/// </summary>
		/// <seealso cref="ImageSizeTouchSmall"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetImageSizeTouchSmall()
		{
			this.ImageSizeTouchSmall = UltraToolbarsManager.DefaultImageSizeTouchSmall; // (default) value is DefaultImageSizeTouchSmall
		}

		/// <summary>
		/// Returns the size of the small image currently being used.
		/// </summary>
		/// <remarks>
		/// <p class="body">This member is read-only. To set the property that it reflects, set the <see cref="UltraToolbarsManager.ImageSizeSmall ImageSizeSmall"/> property.</p>
		/// </remarks>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size ImageSizeSmallResolved
		{
			get
			{
				// Unlike the image lists, the touch size is used whenever touch metrics are on,
				// even if the touch image list is empty or missing.
				if (this.TouchMetricsEnabledResolved)
					return this.ResolvedImageSizeTouchSmall;
				else
					return this.imageSizeSmall;
			}
		}

		/// <summary>
		/// Returns the size of the large image currently being used.
		/// </summary>
		/// <remarks>
		/// <p class="body">This member is read-only. To set the property that it reflects, set the <see cref="UltraToolbarsManager.ImageSizeLarge ImageSizeLarge"/> property.</p>
		/// </remarks>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size ImageSizeLargeResolved
		{
			get
			{
				// As with the small size, touch metrics alone pick the touch size, regardless of
				// which image list is in use.
				if (this.TouchMetricsEnabledResolved)
					return this.ResolvedImageSizeTouchLarge;
				else
					return this.imageSizeLarge;
			}
		}

		/// <summary>
		/// Returns the size of the image to be used for menu-type tools.
		/// </summary>
		/// <remarks>
		/// <p class="body">This member is read-only. To set the property that it reflects, set the <see cref="UltraToolbarsManager.ImageSizeSmall ImageSizeSmall"/> and the <see cref="UltraToolbarsManager.ImageSizeLarge ImageSizeLarge"/> properties.</p>
		/// </remarks>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size ImageSizeMenuResolved
		{
			get
			{
				// Get the value of this property from the mdi parent component, because that is what will be used anyway
				if (this.MdiParentManagerInternal != null && this.IsMdiMerged)
					return this.MdiParentManagerInternal.ImageSizeMenuResolved;

				// MD 10/26/07 - VS2005 Windows Forms Designer Support
				// We can't trust that parsed custom props have been set yet.
				if (!this.UseLargeImagesOnMenu)
					return this.ImageSizeSmallResolved;

				return this.ImageSizeLargeResolved;
			}
		}

		/// <summary>
		/// Returns the size of the image used for toolbar-type tools.
		/// </summary>
		/// <remarks>
		/// <p class="body">This member is read-only. To set the property that it reflects, set the <see cref="UltraToolbarsManager.ImageSizeSmall ImageSizeSmall"/> and the <see cref="UltraToolbarsManager.ImageSizeLarge ImageSizeLarge"/> properties.</p>
		/// </remarks>
		[ Browsable(false) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size ImageSizeToolbarResolved
		{
			get
			{
				// Get the value of this property from the mdi parent component, because that is what will be used anyway
				if (this.MdiParentManagerInternal != null && this.IsMdiMerged)
					return this.MdiParentManagerInternal.ImageSizeToolbarResolved;

				// MD 10/26/07 - VS2005 Windows Forms Designer Support
				// We can't trust that parsed custom props have been set yet.
				if (!this.UseLargeImagesOnToolbar)
					return this.ImageSizeSmallResolved;

				return this.ImageSizeLargeResolved;
			}
		}

		/// <summary>
		/// Returns or sets the color that will be used as a transparency key for images obtained from associated ImageList(s).
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_ImageTransparentColor")]
		[LocalizedCategory("LC_Appearance")]
		public Color ImageTransparentColor 
		{
			get
			{
				return this.imageTransparentColor;
			}

			set
			{
				// Color equality compares names as well as ARGB values. Assigning
				// Color.FromArgb(255, 0, 0) in place of Color.Red therefore counts as a change and
				// notifies.
				if (value != this.imageTransparentColor)
				{
					this.imageTransparentColor = value;

					this.NotifyPropChange( PropertyIds.ImageTransparentColor );
				}
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether the <see cref="ImageTransparentColor" /> should be serialized. This method is used at design-time by the code-serializer or the property browser.
		/// </summary>
		protected internal bool ShouldSerializeImageTransparentColor()
		{
			// Only Color.Empty counts as the default. Color.Transparent is not empty, so it is
			// serialized.
			return this.imageTransparentColor.IsEmpty == false;
		}
	}
}
