using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.InteropServices;
using System.Threading;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars.Design;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable 1690
namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager
	/// <summary>
    /// Components which allow the user to create, control and manage toolbars.
	/// </summary>
	/// <remarks>
    /// <p class="body">A ToolbarsManager is a drop in component which allows users to create Toolbars, like the toolbars you see in Microsoft Word or Outlook. Dragging the toolbars allows them to be docked in the toolbar area. The Settings Object is the engine that drives the UltraToolbarsManager. It has many different properties that can be used on each toolbar item. </p>
	/// </remarks>
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase
	{
		#region Public properies

		#region ToolSortingPrecedence

		/// <summary>
		/// Determines how tools are pushed down when there is not enough room to display all of the tools. The default is to push the item that has been used least recently.
		/// </summary>
		[
		LocalizedCategory("LC_Behavior"),
		LocalizedDescription("LD_UltraToolbarsManager_P_ToolSortingPrecedence"),
		DefaultValue(ToolSortingPrecedence.UsageDataBeforePriority),
		]
		public ToolSortingPrecedence ToolSortingPrecedence 
		{
			get { return this.toolSortingPrecedence; }

			set
			{ 
				// Validation runs only when the value changes, so assigning the current value
				// never throws, even if it is undefined.
				if (value != this.toolSortingPrecedence)
				{
					if (!Enum.IsDefined(typeof(ToolSortingPrecedence), value))
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_94") );

					this.toolSortingPrecedence = value; 

					this.NotifyPropChange( PropertyIds.ToolSortingPrecedence );
				}
			}
		}

		#endregion ToolSortingPrecedence

		#region ToolTipDisplayStyle

		/// <summary>
		/// Determines the default <see cref="Infragistics.Win.UltraWinToolbars.ToolTipDisplayStyle"/> applied to tooltips that are displayed for tools.
		/// </summary>
		[
		LocalizedCategory("LC_Appearance"),
		LocalizedDescription("LD_UltraToolbarsManager_P_ToolTipDisplayStyle")
		]
		public ToolTipDisplayStyle ToolTipDisplayStyle 
		{
			get { return this.toolTipDisplayStyle; }

			set
			{ 
				// Same rule as above: an unchanged value is neither validated nor reported.
				if (value != this.toolTipDisplayStyle)
				{
					if (!Enum.IsDefined(typeof(ToolTipDisplayStyle), value))
						throw new InvalidEnumArgumentException (SR.GetString("LE_V2_Exception_127") );

					this.toolTipDisplayStyle = value; 

					this.NotifyPropChange( PropertyIds.ToolTipDisplayStyle );
				}
			}
		}

		/// <summary>
		/// this will be called if the property is not the default
		/// </summary>
		protected internal bool ShouldSerializeToolTipDisplayStyle() 
		{
			return default(ToolTipDisplayStyle) != this.toolTipDisplayStyle;
		}

		/// <summary>
		/// this will be called from the designer via, userTextDefinitionCodedom serializer..
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetToolTipDisplayStyle() 
		{
			this.ToolTipDisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Formatted;
		}

		#endregion ToolTipDisplayStyle

		#region Tools

		/// <summary>
		/// Returns the collection of tools contained by this control manager.
		/// </summary>
		[
		LocalizedCategory("LC_Data"),
		LocalizedDescription("LD_UltraToolbarsManager_P_Tools"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public RootToolsCollection Tools
		{
			get
			{
				// The collection is created on first read, and its change handler is hooked
				// exactly once at that point.
				if ( null == this.tools )
				{
					this.tools = new RootToolsCollection(this);

					// hook into the events..
					this.tools.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.tools;
			}
		}

		/// <summary>
		/// Indicates whether the collection needs to be serialized.
		/// </summary>
		/// <returns>True if the collection contains any tools</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeTools()
		{
			// This checks the field rather than the Tools property, so asking whether to serialize
			// never creates the collection. Null and empty both give false.
			if (this.tools != null && this.tools.Count > 0)
				return true;

			return false;
		}

		/// <summary>
		/// Resets the collection of tools.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ResetTools() 
		{
			if (this.tools != null)
			{
				// In design mode with inherited tools, only the tools that were not
				// inherited are removed.
				if (this.DesignMode && this.hasInheritedTools)
				{
					// Removing at i shifts the next tool into slot i. The decrement below makes
					// the loop re-examine that slot rather than skip it.
					for (int i = 0; i < this.tools.Count; i++)
					{
						ToolBase tool = this.tools[i];

						if (tool.Inherited == false)
						{
							this.tools.RemoveAt(i);

							// Since we removed the tool, reduce the loop index by 1.
							i--;
						}
					}

					// The early return skips Clear, so inherited tools always survive a reset in
					// this mode.
					return;
				}

				this.tools.Clear();
			}
		}

		#endregion Tools 

		#region TouchEnabled
		
		/// <summary>
		/// Gets or sets a value indicating whether to support touch.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_TouchEnabled")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(DefaultableBoolean.Default)]
        public DefaultableBoolean TouchEnabled
		{
			get
			{
				return this.touchEnabled;
			}
			set
			{
				// An unchanged value is neither validated nor reported.
				if (value != this.touchEnabled)
				{
					if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
						throw new InvalidEnumArgumentException("TouchEnabled", (int)value, typeof(DefaultableBoolean));

					this.touchEnabled = value;

					this.NotifyPropChange(PropertyIds.TouchEnabled);
				}
			}
		}
		#endregion //TouchEnabled	

		#region UseLargeImagesOnMenu

		/// <summary>
		/// Controls the size of the images used on menu items. Setting this to false will cause menu item images to be 16x16. The default is false.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_UseLargeImagesOnMenu")]
		public bool UseLargeImagesOnMenu
		{
			get	{ return this.useLargeImagesOnMenu; }
			set
			{ 
				if (value != this.useLargeImagesOnMenu)
				{
					// Image size affects the cached bitmaps, so the cache is cleared before
					// listeners hear of the change and redraw.
					this.useLargeImagesOnMenu = value;

					// we may need to invalidate some of the cached bitmaps
					this.ClearBitmapCache(false);

					this.NotifyPropChange(PropertyIds.UseLargeImagesOnMenu);
				}
			}
		}

		/// <summary>
		/// this will be called if the property is not the default
		/// </summary>
		protected bool ShouldSerializeUseLargeImagesOnMenu() 
		{
			// The default is false, so only true is serialized.
			return this.useLargeImagesOnMenu;
		}

		/// <summary>
		/// this will be called from the designer via, userTextDefinitionCodedom serializer..
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetUseLargeImagesOnMenu() 
		{
			this.UseLargeImagesOnMenu = false;
		}

		#endregion UseLargeImagesOnMenu
	
		#region UseLargeImagesOnToolbar

		/// <summary>
		/// Controls the size of the images used on toolbar items. Setting this to false will cause toolbar item images to be 16x16. The default is false.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_UseLargeImagesOnToolbar")]
		public bool UseLargeImagesOnToolbar
		{
			get	{ return this.useLargeImagesOnToolbar; }
			set
			{ 
				if (value != this.useLargeImagesOnToolbar)
				{
					this.useLargeImagesOnToolbar = value;

					// we may need to invalidate some of the cached bitmaps
					this.ClearBitmapCache(false);

					this.NotifyPropChange(PropertyIds.UseLargeImagesOnToolbar);
				}
			}
		}

		/// <summary>
		/// this will be called if the property is not the default
		/// </summary>
		protected bool ShouldSerializeUseLargeImagesOnToolbar() 
		{
			// The default is false, so only true is serialized.
			return this.useLargeImagesOnToolbar;
		}

		/// <summary>
		/// this will be called from the designer via, userTextDefinitionCodedom serializer..
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetUseLargeImagesOnToolbar() 
		{
			this.UseLargeImagesOnToolbar = false;
		}

		#endregion UseLargeImagesOnToolbar

		#region VerticalToolbarGrabHandleAppearance

		/// <summary>
		/// Returns or sets the appearance of the grab handle for vertically docked toolbars.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		LocalizedDescription("LD_UltraToolbarsManager_P_VerticalToolbarGrabHandleAppearance")]
		public AppearanceBase VerticalToolbarGrabHandleAppearance
		{
			get 
			{ 
				if ( null == this.verticalToolbarGrabHandleAppearanceHolder )
				{
					this.verticalToolbarGrabHandleAppearanceHolder = new AppearanceHolder();
					this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// The holder's appearance collection is re-applied on every read, not only when
				// the holder is created.
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.verticalToolbarGrabHandleAppearanceHolder, this );	
		
				return this.verticalToolbarGrabHandleAppearanceHolder.Appearance; 
			}

			set
			{ 
				// The appearance is assigned when no holder exists, when the holder has no
				// appearance yet, or when the value differs. Passing the current appearance to an
				// empty holder therefore still assigns it and raises a change notification.
				if ( null == this.verticalToolbarGrabHandleAppearanceHolder ||
					false == this.verticalToolbarGrabHandleAppearanceHolder.HasAppearance ||
					value != this.verticalToolbarGrabHandleAppearanceHolder.Appearance )
				{
					if ( null == this.verticalToolbarGrabHandleAppearanceHolder )
					{
						this.verticalToolbarGrabHandleAppearanceHolder = new AppearanceHolder();
						this.verticalToolbarGrabHandleAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

					ToolbarsManagerUtilities.SetAppearanceHolderCollection( this.verticalToolbarGrabHandleAppearanceHolder, this );	
			
					this.verticalToolbarGrabHandleAppearanceHolder.Appearance = value;

					this.NotifyPropChange( PropertyIds.VerticalToolbarGrabHandleAppearance );
				}
			}
		}


		/// <summary>
		/// Returns true if the control has an appearance.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasVerticalToolbarGrabHandleAppearance
		{
			get
			{
				if ( null == this.verticalToolbarGrabHandleAppearanceHolder )
					return false;
				else 
					return this.verticalToolbarGrabHandleAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// this will be called from the designer via the shouldPersistAppearanceMethod. It is also used
		/// by the property grid to determine if a cast value exists
		/// </summary>
		protected bool ShouldSerializeVerticalToolbarGrabHandleAppearance()
		{
			if ( this.HasVerticalToolbarGrabHandleAppearance)
				return this.verticalToolbarGrabHandleAppearanceHolder.ShouldSerialize();
			else
				return false;
		}

		/// <summary>
		/// Resets the Appearance back to uninitialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVerticalToolbarGrabHandleAppearance()
		{
			if ( true == this.HasVerticalToolbarGrabHandleAppearance)
			{
				this.verticalToolbarGrabHandleAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.VerticalToolbarGrabHandleAppearance );
			}
		}

		#endregion VerticalToolbarGrabHandleAppearance

		#region VerticalToolbarGrabHandleHeight

		/// <summary>
		/// Gets or Sets the height of the handle at the top of vertical docked toolbars. Setting this property to 0 will cause a default value to be used.
		/// </summary>
		/// <seealso cref="VerticalToolbarGrabHandleHeightResolved"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_VerticalToolbarGrabHandleHeight")]
		public int VerticalToolbarGrabHandleHeight
		{
			get { return this.verticalToolbarGrabHandleHeight; }
			set
			{ 
				if (value != this.verticalToolbarGrabHandleHeight)
				{
					// Negative heights are rejected. Zero is allowed and means the resolved height
					// comes from GetResolvedVerticalToolbarGrabHandleHeight instead.
					if (value < 0)
						throw new System.ArgumentOutOfRangeException("VerticalToolbarGrabHandleHeight can not be negative");

					this.verticalToolbarGrabHandleHeight = value;
					this.NotifyPropChange(PropertyIds.VerticalToolbarGrabHandleHeight);
				}
			}
		}

		/// <summary>
		/// Indicates whether the VerticalToolbarGrabHandleHeight has been changed from its default value.
		/// </summary>
		protected bool ShouldSerializeVerticalToolbarGrabHandleHeight() 
		{
			// Only a non-zero height is written out, matching the zero reset value.
			return 0 != this.verticalToolbarGrabHandleHeight;
		}

		/// <summary>
		/// Resets the VerticalToolbarGrabHandleHeight back to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVerticalToolbarGrabHandleHeight() 
		{
			this.VerticalToolbarGrabHandleHeight = 0;
		}

		/// <summary>
		/// Returns the actual height of the grab handle used when a toolbar is docked vertically.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int VerticalToolbarGrabHandleHeightResolved
		{
			get { return this.GetResolvedVerticalToolbarGrabHandleHeight(null); }
		}
		#endregion VerticalToolbarGrabHandleHeight

		#region NotificationBadgeSettings
		/// <summary>
		/// Returns an object that defines the appearance of a notification badge on a <see cref="ToolBase"/>. 
		/// </summary>
		/// <seealso cref="ToolBase.NotificationBadgeSettings"/>
		[LocalizedCategory("LC_Appearance ")]
		[LocalizedDescription("LD_UltraToolbarsManager_P_NotificationBadgeSettings")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ToolNotificationBadgeSettings NotificationBadgeSettings
		{
			get
			{
				if (this.notificationBadgeSettings == null)
				{
					this.notificationBadgeSettings = new ToolNotificationBadgeSettings();
					this.notificationBadgeSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}


				return this.notificationBadgeSettings;
			}
			set
			{
				// The old settings object is unhooked before the swap, so it no longer raises
				// SubObjectPropChanged into this manager.
				if (this.notificationBadgeSettings != value)
				{
					if (this.notificationBadgeSettings != null)
						this.notificationBadgeSettings.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

					this.notificationBadgeSettings = value;
					if (this.notificationBadgeSettings != null)
						this.notificationBadgeSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

					this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
				}
			}
		}

		/// <summary>
		/// Indicates whether the property should be serialized.
		/// </summary>
		/// <returns>Indicates whether the property should be serialize.</returns>
		protected bool ShouldSerializeNotificationBadgeSettings()
		{
			if (this.notificationBadgeSettings != null)
				return this.notificationBadgeSettings.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Restores the <see cref="NotificationBadgeSettings"/> property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNotificationBadgeSettings()
		{
			// After a reset the field is null. Nothing is serialized until the getter lazily
			// creates a fresh default object with its handler hooked.
			this.NotificationBadgeSettings = null;
		}
		#endregion //NotificationBadgeSettings	
		
		#region MultiMonitorDropDownBehavior
		/// <summary>
		/// Determines whether dropdowns are restricted to the screen on which the owner control is located. When the behavior is set to <b>Default</b> dropdowns will be restricted by default.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_P_MultiMonitorDropDownBehavior")]
		[LocalizedCategory("LC_Behavior")]
		public MultiMonitorDropDownBehavior MultiMonitorDropDownBehavior
		{
			get
			{
				return this.multiMonitorDropDownBehavior;
			}
			set
			{
				// An unchanged value is neither validated nor reported.
				if (value != this.multiMonitorDropDownBehavior)
				{
					if (!Enum.IsDefined(typeof(MultiMonitorDropDownBehavior), value))
						throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_129"));

					this.multiMonitorDropDownBehavior = value;

					this.NotifyPropChange(PropertyIds.MultiMonitorDropDownBehavior);
				}
			}
		}

		/// <summary>
		/// this will be called if the property is not the default
		/// </summary>
		protected bool ShouldSerializeMultiMonitorDropDownBehavior()
		{
			// Only a value other than Default is serialized, matching what the reset assigns.
			return (this.multiMonitorDropDownBehavior != MultiMonitorDropDownBehavior.Default);
		}

		/// <summary>
		/// this will be called from the designer via, userTextDefinitionCodedom serializer..
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMultiMonitorDropDownBehavior()
		{
			this.MultiMonitorDropDownBehavior = Infragistics.Win.UltraWinToolbars.MultiMonitorDropDownBehavior.Default;
		}
		#endregion //MultiMonitorDropDownBehavior	
		#endregion Public properies

		#region Internal Properies

		#region ActiveControlOfActiveForm
		/// <summary>
		/// Returns the active control of the active form.
		/// </summary>
		protected virtual Control ActiveControlOfActiveForm
		{
			get { return GetActiveControl(ToolbarsManagerUtilities.ActiveForm); }
		}
		#endregion // ActiveControlOfActiveForm

		#region ActiveMdiChildForm
		
		internal Form ActiveMdiChildForm
		{
			get 
			{ 
				// A container that is not a Form has no MDI child, so the result is null.
				Form form = this.DockWithinContainer as Form;

				if (null == form)
					return null;

				return form.ActiveMdiChild;
			}
		}
		#endregion ActiveMdiChildForm

		#region AllowToolbarCaptureRelease
		internal bool AllowToolbarCaptureRelease
		{
			get { return this.allowToolbarCaptureRelease; }
			set { this.allowToolbarCaptureRelease = value; }
		}

		#endregion //AllowToolbarCaptureRelease	

		#region AreKeyTipsShown

		internal bool AreKeyTipsShown
		{
			get
			{
				// Key tips count as shown only when a ribbon exists, is visible and has a key tip
				// manager.
				if (this.HasRibbon && this.Ribbon.VisibleResolved && this.Ribbon.HasKeyTipManager)
					return this.Ribbon.KeyTipManager.IsActive;

				return false;
			}
		}

		#endregion //AreKeyTipsShown

		#region CanCustomizerAffectRibbon

		internal bool CanCustomizerAffectRibbon
		{
			// The customizer may change the ribbon only at design time.
			get { return this.DesignMode; }
		}
		#endregion //CanCustomizerAffectRibbon

		#region CanHotTrackWhileInEditMode

		internal bool CanHotTrackWhileInEditMode
		{
			get
			{
				// don't allow hot tracking of the tabs outside of the ribbon area since that would
				// put us in a different mode
				if (this.HasRibbon)
					return this.Ribbon.VisibleResolved;

				return false;
			}
		}
		#endregion //CanHotTrackWhileInEditMode	

		#region CaptionSystemMenu
		internal SystemMenuTool CaptionSystemMenu
		{
			get
			{
				FormWindowState newWindowState = this.FormWindowState;

				// The menu is rebuilt when a Form container has none yet, when the window state
				// differs from the one it was built for, or when it was marked dirty. A state
				// change also drops the old menu, so CheckFormSystemMenu builds a new one for the
				// current state instead of refreshing the old one.
				if ((null == this.captionSystemMenu &&
					this.dockWithinContainer is Form) ||

					this.captionSystemMenuCachedWindowState != newWindowState ||
					this.isCaptionSystemMenuDirty)
				{
					// The dirty flag is cleared before CheckFormSystemMenu runs, so if that call
					// marks the menu dirty again, the next read rebuilds it once more.
					this.isCaptionSystemMenuDirty = false;

					if (this.captionSystemMenuCachedWindowState != newWindowState)
					{
						this.captionSystemMenu = null;

						this.captionSystemMenuCachedWindowState = newWindowState;
					}

					this.CheckFormSystemMenu();
				}

				return this.captionSystemMenu;
			}
		}
		#endregion CaptionSystemMenu

		#region CheckMarkBitmap
		internal Image CheckMarkBitmap
		{
			get
			{
				ToolbarStyle style = this.StyleResolved;

				// Office2007 has its own check mark. The Vista image is shared by the Windows7,
				// Vista and both XP styles, and every other style falls back to the plain check
				// mark.
				switch (style)
				{
					case ToolbarStyle.Office2007:
						return this.GetCachedBitmap(CachedBitmapIndex.CheckMarkOffice2007);

					case ToolbarStyle.Windows7:
					case ToolbarStyle.WindowsVista:
					case ToolbarStyle.WindowsXPToolbar:
					case ToolbarStyle.WindowsXPMenus:
						return this.GetCachedBitmap(CachedBitmapIndex.CheckMarkWindowsVista);
				}

				return this.GetCachedBitmap(CachedBitmapIndex.CheckMark);
			}
		}

		#endregion //CheckMarkBitmap

		#region CheckMarkElementSize

		internal Size CheckMarkElementSize
		{
			// The size is fixed and does not depend on style, font or touch mode.
			get { return new Size(21, 20); }
		}

		#endregion //CheckMarkElementSize	

		#region CloseWindowBitmap

		internal Image CloseWindowBitmap
		{
			get { return this.GetCachedBitmap(CachedBitmapIndex.CloseWindow);}
		}

		#endregion //CloseWindowBitmap	
	
		#region CloseWindowTooltip

		internal string CloseWindowTooltip
		{
			get
			{
				// A non-null cached tooltip skips the native system menu lookup below.
				string closeWindowTooltip = SystemActionTool.CachedCloseWindowTooltip;

				if (null != closeWindowTooltip)
					return closeWindowTooltip;

				// Any exception while reading the system menu is swallowed. The property then
				// returns whatever the cache holds, which may still be null.
				try 
				{
					IntPtr pPopupMenu = IntPtr.Zero;
					Form form = this.FindForm();
					// Outside a Form, the handle comes from the WPF host window. A zero handle
					// skips GetSystemMenuApi, and the cached value is returned unchanged.
					IntPtr hwnd = null != form 
									? form.Handle
									: WPFInteropUtilities.GetWpfWindowHandle(this.dockWithinContainer);

					if (hwnd != IntPtr.Zero)
						pPopupMenu = NativeWindowMethods.GetSystemMenuApi(hwnd, false);	
			
					if (pPopupMenu != IntPtr.Zero)
					{
						// The tool built here is not kept. Only its PopuplateMenu call is made
						// before the cache is read again.
						SystemMenuTool sysTool = new SystemMenuTool(this.Toolbars[0], pPopupMenu, SystemMenuSource.ActiveMdiChild);	

						sysTool.PopuplateMenu(false );	
					}		
				}
				catch {}
				

				return SystemActionTool.CachedCloseWindowTooltip;
			}
		}


		#endregion //CloseWindowTooltip

		#region ComboEditor

        internal EditorWithCombo ComboEditor
		{
			get 
			{ 
				if (null == this.editorWithCombo)
				{
					this.editorWithCombo = new EditorWithCombo();
					// The editor's events are hooked once, when it is first created.
					this.HookEditorEvents(this.editorWithCombo);
				}

                return this.editorWithCombo;
			}
		}

		#endregion //ComboEditor	

		#region ContainersMdiParentFormManager
		internal UltraToolbarsManager ContainersMdiParentFormManager
		{
			get 
			{ 
				Form form = this.DockWithinContainer as Form;

				// A form without a handle yet yields null rather than looking up an MDI parent.
				if (null == form || form.IsHandleCreated == false)
					return null;

				Form mdiParent = ToolbarsManagerUtilities.GetMdiParent(form);

				if (null == mdiParent)
					return  null;

				// The parent's manager comes from FromForm and may be null if the parent has none.
				return FromForm(mdiParent);
			}
		}
		#endregion ContainersMdiParentFormManager

		#region CurrentFormDisplayStyle
		internal FormDisplayStyle CurrentFormDisplayStyle
		{
			get { return this.currentFormDisplayStyle; }
		}
		#endregion //CurrentFormDisplayStyle	
	
		#region CurrentPopupControl
		internal PopupControlBase CurrentPopupControl
		{
			get
			{
				if (null == this.popupControls ||
					this.popupControls.Count < 1)
					return null;

				// The last entry in popupControls is taken as the current popup. An empty or
				// missing list gives null, and so does an entry that is not a PopupControlBase.
				return this.popupControls[this.popupControls.Count - 1];
			}
		}
		#endregion //CurrentPopupControl

		#region CustomizeDialog

		internal Design.IToolbarCustomizer CustomizeDialog
		{
			get { return this.customizeDialog; }
		}

		#endregion //CustomizeDialog

		#region CustomizeDialogBeingExited

		internal Design.IToolbarCustomizer CustomizeDialogBeingExited
		{
			get { return this.customizeDialogBeingExited; }
		}

		#endregion //CustomizeDialogBeingExited	

		#region CustomizeDialogHasCapture
		internal bool CustomizeDialogHasCapture
		{
			get { return this.customizeDialogHasCapture; }
		}
		#endregion CustomizeDialogHasCapture

		#region ToolDragPointInfo

		internal ToolDragPointInfo ToolDragPointInfo
		{
			get
			{
				// Created on first read and reused afterwards.
				if (this.toolDragPointInfo == null)
					this.toolDragPointInfo = new ToolDragPointInfo();

				return this.toolDragPointInfo;
			}
		}

		#endregion ToolDragPointInfo

		#region CustomizeToolCopyCursor
		internal Cursor CustomizeToolCopyCursor
		{
			get 
			{ 
				if (this.customizeToolCopyCursor == null)
				{
					Type t = typeof(UltraToolbarsManager);
					// The cursor is read from an embedded resource on first use and the stream is
					// closed once the Cursor is built. If the resource is missing, the field stays
					// null and the lookup is retried on every read.
					Stream s = t.Module.Assembly.GetManifestResourceStream(t, "CustomizeToolCopy.cur");

					if (null != s)
					{
						this.customizeToolCopyCursor = new Cursor(s);
						s.Close();
					}
				}
				return this.customizeToolCopyCursor; }
		}
		#endregion CustomizeToolCopyCursor

		#region CustomizeToolMoveCursor
		internal Cursor CustomizeToolMoveCursor
		{
			get 
			{ 		
				if ( null == this.customizeToolMoveCursor )
				{
					Type t = typeof(UltraToolbarsManager);

					// Same loading rule as the copy cursor: built once, retried while the resource
					// is missing.
					Stream s = t.Module.Assembly.GetManifestResourceStream( t, "CustomizeToolMove.cur" );

					if ( null != s )
					{
						this.customizeToolMoveCursor = new Cursor( s );
						s.Close();
					}
				}
				return this.customizeToolMoveCursor; }
		}
		#endregion CustomizeToolMoveCursor

		#region CustomizeToolNoDropCursor
		internal Cursor CustomizeToolNoDropCursor
		{
			get 
			{ 					
				if ( null == this.customizeToolNoDropCursor )
				{
					Type t = typeof(UltraToolbarsManager);

					// Same loading rule as the copy cursor: built once, retried while the resource
					// is missing.
					Stream s = t.Module.Assembly.GetManifestResourceStream( t, "CustomizeToolNoDrop.cur" );

					if ( null != s )
					{
						this.customizeToolNoDropCursor = new Cursor( s );
						s.Close();
					}
				}

				return this.customizeToolNoDropCursor; 
			}
		}
		#endregion CustomizeToolNoDropCursor

		#region CustomizeToolResizeCursorEW
		internal Cursor CustomizeToolResizeCursorEW
		{
			get 
			{ 				
				if ( null == this.customizeToolResizeCursorEW )
				{
					Type t = typeof(UltraToolbarsManager);

					// Same loading rule as the copy cursor: built once, retried while the resource
					// is missing.
					Stream s = t.Module.Assembly.GetManifestResourceStream( t, "CustomizeToolResizeEW.cur" );

					if ( null != s )
					{
						this.customizeToolResizeCursorEW = new Cursor( s );
						s.Close();
					}
				}
				return this.customizeToolResizeCursorEW; 
			}
		}
		#endregion CustomizeToolResizeCursorEW

		#region CustomizeToolResizeCursorNS
		internal Cursor CustomizeToolResizeCursorNS
		{
			get 
			{ 					
				if ( null == this.customizeToolResizeCursorNS )
				{			
					Type t = typeof(UltraToolbarsManager);

					// Same loading rule as the copy cursor: built once, retried while the resource
					// is missing.
					Stream s = t.Module.Assembly.GetManifestResourceStream( t, "CustomizeToolResizeNS.cur" );

					if ( null != s )
					{
						this.customizeToolResizeCursorNS = new Cursor( s );
						s.Close();
					}
				}
				return this.customizeToolResizeCursorNS; 
			}
		}
		#endregion CustomizeToolResizeCursorNS

		#region Customizing
		internal bool Customizing
		{
			get { return this.customizing; }
			set { this.customizing = value; }
		}
		#endregion //Customizing

		#region DefaultBackColor
		internal Color DefaultBackColor
		{
			get
			{
				// With no container the system control color is used. Otherwise the default
				// follows the container's current BackColor.
				return null != this.dockWithinContainer ? 
					this.dockWithinContainer.BackColor :
					SystemColors.Control;
			}
		}
		#endregion //DefaultBackColor

		#region DefaultForeColor
		internal Color DefaultForeColor
		{
			get
			{
				// With no container the system text color is used. Otherwise the default follows
				// the container's current ForeColor.
				return null != this.dockWithinContainer ? 
					this.dockWithinContainer.ForeColor :
					SystemColors.ControlText;
			}
		}
		#endregion //DefaultForeColor

		#region DefaultToolBarPadding
		internal int DefaultToolBarPadding
		{
			get
			{
				ToolbarStyle toolbarStyle = this.StyleResolved;

				// Professional, Custom, VS2005 and Office2007 use 1, Windows7 uses 2, and
				// Office2003 and all other styles use 0.
				switch(toolbarStyle)
				{
					
					case ToolbarStyle.Professional:
					{
						return 1;
					}
					case ToolbarStyle.Custom:
					case ToolbarStyle.VS2005:
					case ToolbarStyle.Office2007:
					{
						return 1;
					}
					case ToolbarStyle.Office2003:
						return 0;

					case ToolbarStyle.Windows7:
						return 2;

					default:
						return 0;
				}
			}
		}
		#endregion DefaultToolBarPadding	
	
		#region DefaultTransitionSettings
		internal static TransitionSettings DefaultTransitionSettings
		{
			get { return defaultTransitionSettings; }
		}
		#endregion DefaultTransitionSettings

		#region DesignerHost
		internal IDesignerHost DesignerHost
		{
			// This is null when no designer host service is available, for example at run time.
			get { return this.GetService(typeof(IDesignerHost)) as IDesignerHost; }
		}
		#endregion DesignerHost

		#region DesignMiniToolbarButtonSize

		internal Size DesignMiniToolbarButtonSize
		{
			get
			{
				// An empty size means not yet calculated. The measured size is then cached for the
				// life of the manager.
				if (this.designMiniToolbarButtonSize.IsEmpty)
					this.designMiniToolbarButtonSize = this.CalculateDesignerButtonSize(SR.GetString("DesignMiniToolbar"));

				return this.designMiniToolbarButtonSize;
			}
		}

		#endregion DesignMiniToolbarButtonSize

		#region DesignModeBeginInitCalled
		internal bool DesignModeBeginInitCalled
		{
			get 
			{
				return this.designModeBeginInitCalled;
			}

			set
			{
				// Only the first assignment has any effect. The assigned value is ignored, the
				// flag can never return to false, and the marking below runs at most once per
				// instance.
				if (this.designModeBeginInitCalled)
					return;

				this.designModeBeginInitCalled = true;

			
				// check for any toolbars in the collection. If there are any,
				// mark them as inherited. Any toolbars added to the manager
				// through code later will not be marked as inherited.
				//
				if(this.toolbars != null && this.toolbars.Count > 0)
				{
					this.hasInheritedToolbars = true;

					ToolbarsCollection.ToolbarEnumerator enumerator = this.toolbars.GetEnumerator();

					try
					{
						while (enumerator.MoveNext())
						{
							UltraToolbar toolbar = enumerator.Current;

							toolbar.Inherited = true;

							// Inherited floating toolbars are taken out of the dock area right
							// after being marked.
							if (toolbar.DockedPosition == DockedPosition.Floating)
								RemoveToolbarFromDockArea(toolbar);
						}
					}
					finally
					{
						IDisposable disposableEnumerator = enumerator;
						if (null != disposableEnumerator)
							disposableEnumerator.Dispose();
					}
				}

				if ( this.ribbon != null )
					this.ribbon.MarkInheritedItems();

				if ( this.miniToolbar != null )
					this.miniToolbar.Inherited = true;

				if(this.tools != null && this.tools.Count > 0)
				{
					this.hasInheritedTools = true;

					ToolEnumerator toolEnum = this.tools.GetEnumerator();

					try
					{
						while (toolEnum.MoveNext())
						{
							ToolBase t = toolEnum.Current;

							t.Inherited = true;

							// Tools get both Inherited and IsInstanceInherited. Toolbars and
							// option sets get only Inherited.
							t.IsInstanceInherited = true;
						}
					}
					finally
					{
						IDisposable disposableToolEnum = toolEnum;
						if (null != disposableToolEnum)
							disposableToolEnum.Dispose();
					}
				}

				if(this.optionSets != null && this.optionSets.Count > 0)
				{
					this.hasInheritedOptionSets = true;
					OptionSetsCollection.OptionSetEnumerator optionSetEnum = this.optionSets.GetEnumerator();

					try
					{
						while (optionSetEnum.MoveNext())
						{
							OptionSet o = optionSetEnum.Current;

							o.Inherited = true;
						}
					}
					finally
					{
						IDisposable disposableOptionSetEnum = optionSetEnum;
						if (null != disposableOptionSetEnum)
							disposableOptionSetEnum.Dispose();
					}
				}

				// This is recorded only if a container was already assigned when the flag was
				// first set.
				if (null != this.dockWithinContainer)				
					this.containerSetOnAncestorForm = true;
				
			}
		} 
		#endregion DesignModeBeginInitCalled

		#region DesignerEventService
		internal IDesignerEventService DesignerEventService
		{
			// This is null when the service is not available.
			get { return this.GetService(typeof(IDesignerEventService)) as IDesignerEventService; }
		}
		#endregion DesignerEventService

		#region DockAreaToolbarsInitialized
		internal bool DockAreaToolbarsInitialized
		{
			get { return this.dockAreaToolbarsInitialized; }
		}
		#endregion DockAreaToolbarsInitialized

		#region DrawInsertionPointAtFarEnd

		internal bool DrawInsertionPointAtFarEnd
		{
			get
			{
				// Outside a tool drag the answer is always false, and ToolDragPointInfo is not
				// created.
				if (false == this.IsToolBeingDragged())
					return false;

				return this.ToolDragPointInfo.DrawInsertionPointAtFarEnd;
			}
		}

		#endregion //DrawInsertionPointAtFarEnd

		#region DrawCaptionAsActive
		internal bool DrawCaptionAsActive
		{
			get
			{
				// if someone has bypassed automatic active behavior, only check the flag
				if ( this.forceDrawCaptionAsActive ) 
					return true;

				// if the form is not active, don't draw the caption as active
				if ( false == this.IsFormActiveInternal )
					return false;

				return this.IsApplicationActive;
			}
		}
		#endregion //DrawCaptionAsActive

		#region DropdownCloseupManager

		internal DropdownCloseupManager DropdownCloseupManager
		{
			get
			{
				// Created on first read and reused afterwards.
				if (this.dropdownCloseupManager == null)
					this.dropdownCloseupManager = new DropdownCloseupManager(this);

				return this.dropdownCloseupManager;
			}
		}

		#endregion //DropdownCloseupManager	

		#region EmbeddableEditorOwner
		internal EmbeddableEditorOwnerBase EmbeddableEditorOwner
		{
			get 
			{ 
				if (null == this.editorOwner)
				{
					// Created on first read and reused afterwards.
					this.editorOwner = new EditorOwner(this);
				}
				return this.editorOwner; 
			}
		}
		#endregion EmbeddableEditorOwner

		#region EnforceOffice2007Resolution
		internal bool EnforceOffice2007Resolution
		{
			get
			{
				// Resolution is enforced only when compatibility mode is on and a ribbon exists,
				// and then it follows the ribbon's Visible flag.
				if (this.office2007UICompatibility && this.ribbon != null)
					return this.ribbon.Visible;

				return false;
			}
		}
		#endregion //EnforceOffice2007Resolution

		#region FloatingToolbarCaptionHeight
		internal int FloatingToolbarCaptionHeight
		{
			get
			{
				// A height below 1 means the font has not been measured yet. Once measured, the
				// value is reused until the field is set below 1 again.
				if (this.floatingCaptionFontTextHeight < 1)
				{
					AppearanceData appData = new AppearanceData();
					// "Wy" is measured so the height covers both a tall capital and a descender.
					Size measureSize = this.MeasureString(ref appData, FloatingCaptionFont, "Wy");
					this.floatingCaptionFontTextHeight = measureSize.Height;
				}

				int height = this.floatingCaptionFontTextHeight;

				height = this.AdjustHeightForTouchMode( height, false );

				// Example: a measured and touch-adjusted height of 13 gives 17 for non-Office2000
				// styles and 14 otherwise.
				if (this.IsNonOffice2000Style)
					height = height + 4;
				else
					height = height + 1;

				return height;
			}
		}
		#endregion FloatingToolbarCaptionHeight

		#region FloatingToolbarCloseButtonBitmap
		internal Image FloatingToolbarCloseButtonBitmap
		{
			// this returns the close window but these are used for the floating
			// toolbars so it's easier to keep track that we are using this for
			// that specific purpose
			get { return this.GetCachedBitmap(CachedBitmapIndex.CloseWindow);}
		}
		#endregion FloatingToolbarCloseButtonBitmap	

		#region FloatingToolbarFadeTimer
		/// <summary>
		/// The timer is created disabled. Its interval is re-applied on every read with a floor of
		/// 250 ms, so a delay of 100 gives 250 and a delay of 400 gives 400.
		/// </summary>
		internal System.Windows.Forms.Timer FloatingToolbarFadeTimer
		{
			get 
			{ 
				if ( null == this.floatingToolbarFadeTimer )
				{
					this.floatingToolbarFadeTimer = Utilities.CreateTimer();
					this.floatingToolbarFadeTimer.Tick += new EventHandler( this.OnFloatingToolbarFadeTimer );
					this.floatingToolbarFadeTimer.Enabled = false;
				}

				// make sure the interval is correct
				this.floatingToolbarFadeTimer.Interval = Math.Max(250, this.floatingToolbarFadeDelay);

				return this.floatingToolbarFadeTimer; 
			}
		}
		#endregion FloatingToolbarFadeTimer

		#region FontEditor
		internal FontNameEditor FontEditor
		{
			get 
			{ 
				if (null == this.fontEditor)
				{
					this.fontEditor = new FontNameEditor();
					this.HookEditorEvents(this.fontEditor);

					// ShowFontNamesInFont is copied only when the editor is first created. Later
					// reads return the existing editor without re-copying it.
					this.fontEditor.ShowFontNamesInFont = this.ShowFontNamesInFont;
				}

				return this.fontEditor; 
			}
		}
		#endregion //FontEditor

		#region FloatingWindowBeingDragged
		internal FloatingToolbarWindowBase FloatingWindowBeingDragged
		{
			get { return this.floatingWindowBeingDragged; }
		}
		#endregion //FloatingWindowBeingDragged

		#region FloatingWindows
		internal List<FloatingToolbarWindowBase> FloatingWindows
		{
			get 
			{
				// The capacity of 10 only preallocates space and does not limit how many floating
				// windows the list holds.
				if (null == this.floatingWindows)
					this.floatingWindows = new List<FloatingToolbarWindowBase>(10);

				return this.floatingWindows; 
			}

		}
		#endregion FloatingWindows

		#region ForceControlNameToExtraSharedProps
		internal bool ForceControlNameToExtraSharedProps
		{
			get { return this.forceControlNameToExtraSharedProps; }
			set { this.forceControlNameToExtraSharedProps = value; }
		}
		#endregion ForceControlNameToExtraSharedProps

		#region ForceDrawCaptionAsActive

		internal bool ForceDrawCaptionAsActive
		{
			get { return this.forceDrawCaptionAsActive; }
			set { this.forceDrawCaptionAsActive = value; }
		}

		#endregion //ForceDrawCaptionAsActive

		#endregion Internal Properies

		#region Private Properies

		#region ShouldCreateDockingAreas

        /// <summary>
        /// Indicates whether the docking areas should be created.
        /// </summary>
        protected virtual bool ShouldCreateDockingAreas
		{
			get { return true; }
		}
		#endregion //ShouldCreateDockingAreas
	
		#region ShowBuiltInToolTypesInCustomizer

		internal protected virtual bool ShowBuiltInToolTypesInCustomizer
		{
			get { return true; }
		}

		#endregion //ShowBuiltInToolTypesInCustomizer

		#endregion Private Properies
	}
	#endregion //UltraToolbarsManager
}
