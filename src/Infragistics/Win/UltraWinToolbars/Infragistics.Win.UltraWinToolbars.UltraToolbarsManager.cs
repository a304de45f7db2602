/*
 * Resolves the manager's internal view of its host form and its own state: whether the form is
 * drawn rounded, on glass or with glow borders, whether toolbars are hidden by MDI merging, and
 * how hotkey prefixes and tooltips behave. Several results depend on others:
 * FormDisplayStyleResolved feeds HasGlassArea, HasGlowBorders, IsFormRounded,
 * IsGlassSupportedResolved and the rounded border width. MDI answers defer to a linked parent or
 * active child manager when one is set, and IsTabbedMdi also rewires its event subscriptions as a
 * side effect. Metrics, popup lists, the popup manager, button sizes and bitmaps are built lazily
 * on first read and cached in fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, System.Configuration.IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
	{
		/// <summary>
		/// Any failed guard (not visible, disposing, forced standard, no docking areas, explicit
		/// Standard, or not docked in a Form) yields Standard; otherwise an explicit style wins. A
		/// Default style then defers to a mergeable MDI parent manager, or derives from a visible
		/// ribbon. For example, with Default style, a visible non-Scenic ribbon and a Sizable
		/// border, the result is RoundedSizable.
		/// </summary>
		internal FormDisplayStyle FormDisplayStyleResolved
		{
			get
			{
				if (!this.CanInitializeRoundedForm || !base.Visible || this.isDisposing || this.isDisposed || this.forceStandardDisplayStyle || !this.ShouldCreateDockingAreas || this.formDisplayStyle == FormDisplayStyle.Standard || !(this.dockWithinContainer is Form))
				{
					return FormDisplayStyle.Standard;
				}
				UltraToolbarsManager containersMdiParentFormManager = this.ContainersMdiParentFormManager;
				if (base.Visible)
				{
					if (this.formDisplayStyle != FormDisplayStyle.Default)
					{
						return this.formDisplayStyle;
					}
					// A merged MDI child takes the parent manager's resolved style, so both frames
					// are drawn the same way.
					if (this.MdiMergeable && containersMdiParentFormManager != null && containersMdiParentFormManager.Visible && containersMdiParentFormManager.MdiMergeable)
					{
						return containersMdiParentFormManager.FormDisplayStyleResolved;
					}
					if (this.ribbon != null && this.ribbon.VisibleResolved)
					{
						if (this.StyleResolved == ToolbarStyle.ScenicRibbon)
						{
							return FormDisplayStyle.StandardWithRibbon;
						}
						Form form = this.dockWithinContainer as Form;
						// Sizable borders map to RoundedSizable; fixed borders, None and any
						// unlisted value map to RoundedFixed.
						switch (form.FormBorderStyle)
						{
						case FormBorderStyle.FixedSingle:
						case FormBorderStyle.Fixed3D:
						case FormBorderStyle.FixedDialog:
						case FormBorderStyle.FixedToolWindow:
						case FormBorderStyle.None:
							return FormDisplayStyle.RoundedFixed;
						case FormBorderStyle.Sizable:
						case FormBorderStyle.SizableToolWindow:
							return FormDisplayStyle.RoundedSizable;
						default:
							return FormDisplayStyle.RoundedFixed;
						}
					}
				}
				return FormDisplayStyle.Standard;
			}
		}
		/// <summary>
		/// Returns the first MainMenu among the container's components, or null. Any exception
		/// thrown while enumerating, including the NullReferenceException raised when Container is
		/// null, also yields null.
		/// </summary>
		internal MainMenu FormMainMenu
		{
			get
			{
				MainMenu result;
				try
				{
					MainMenu mainMenu = null;
					IEnumerator enumerator = this.Container.Components.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							object obj = enumerator.Current;
							mainMenu = (obj as MainMenu);
							if (mainMenu != null)
							{
								result = mainMenu;
								return result;
							}
						}
					}
					finally
					{
						// Disposes the enumerator on both the early return and normal completion,
						// as a foreach would.
						IDisposable disposable = enumerator as IDisposable;
						if (disposable != null)
						{
							disposable.Dispose();
						}
					}
				}
				catch
				{
					result = null;
					return result;
				}
				return null;
			}
		}
		/// <summary>
		/// Gathers the ToolBar controls under the containing form through GetToolbarControls. It
		/// returns null, not an empty array, when there is no form, when none are found, or when an
		/// exception is thrown.
		/// </summary>
		internal ToolBar[] FormToolbarControls
		{
			get
			{
				ToolBar[] result;
				try
				{
					Form form = this.FindForm();
					if (form == null)
					{
						result = null;
					}
					else
					{
						List<ToolBar> list = new List<ToolBar>(5);
						this.GetToolbarControls(list, form.Controls);
						if (list.Count > 0)
						{
							result = list.ToArray();
						}
						else
						{
							result = null;
						}
					}
				}
				catch
				{
					result = null;
				}
				return result;
			}
		}
		/// <summary>
		/// Returns the cached window state, not a live read of the form.
		/// </summary>
		internal FormWindowState CurrentFormWindowState
		{
			get
			{
				return this.cachedFormWindowState;
			}
		}
		internal GdiDrawStringFlags GdiDrawStringFlags
		{
			get
			{
				return DrawUtility.GetGdiDrawStringFlags(this);
			}
		}
		internal bool HasBeenMergedAtLeastOnce
		{
			get
			{
				return this.hasBeenMergedAtLeastOnce;
			}
		}
		internal bool HasBeenRibbonCustomized
		{
			get
			{
				return this.hasBeenRibbonCustomized;
			}
			set
			{
				this.hasBeenRibbonCustomized = value;
			}
		}
		/// <summary>
		/// True when a visible ribbon or navigation toolbar sits on glass, or when glass is
		/// supported and the resolved display style calls for a custom-rendered glass area.
		/// </summary>
		internal bool HasGlassArea
		{
			get
			{
				return (this.HasRibbon && this.Ribbon.IsOnGlassArea) || (this.HasNavigationToolbar && this.NavigationToolbar.IsOnGlassArea) || (this.IsGlassSupportedResolved && ToolbarsManagerUtilities.ShouldToolbarsManagerRenderCustomGlassArea(this.FormDisplayStyleResolved));
			}
		}
		/// <summary>
		/// Glow borders appear only at run time, for the Office2013 style with a non-Standard
		/// resolved display style.
		/// </summary>
		internal bool HasGlowBorders
		{
			get
			{
				return !this.IsDesignMode && this.StyleResolved == ToolbarStyle.Office2013 && this.FormDisplayStyleResolved != FormDisplayStyle.Standard;
			}
		}
		internal bool HasMdiParentManagerBeenSet
		{
			get
			{
				return this.hasMdiParentManagerBeenSet;
			}
		}
		/// <summary>
		/// The stored flag is ignored while menus are always shown expanded or while customizing.
		/// The setter stores the raw value, so the flag takes effect again once those states end.
		/// </summary>
		internal bool HideNonRecentlyUsedItems
		{
			get
			{
				return !this.AlwaysShowMenusExpandedResolved && !this.Customizing && this.hideNonRecentlyUsedItems;
			}
			set
			{
				this.hideNonRecentlyUsedItems = value;
			}
		}
		/// <summary>
		/// In the designer this simply mirrors HideToolbars. At run time a set MDI parent manager
		/// hides toolbars, and so does a form docked directly as an MDI child that is already
		/// merged or whose parent manager is also mergeable. A SecurityException falls through to
		/// false.
		/// </summary>
		internal bool HideToolbarsResolved
		{
			get
			{
				if (base.DesignMode)
				{
					return this.HideToolbars;
				}
				if (this.HasMdiParentManagerBeenSet)
				{
					return true;
				}
				Form form = this.FindForm();
				if (form != null && form == this.DockWithinContainer)
				{
					try
					{
						// Asserts window permission, where allowed, before reading MdiParent.
						UIPermission uIPermission = new UIPermission(UIPermissionWindow.AllWindows);
						if (Utilities.CanAssert)
						{
							uIPermission.Assert();
						}
						Form mdiParent = form.MdiParent;
						if (mdiParent == null)
						{
							return false;
						}
						if (this.MdiParentManagerInternal != null && this.IsMdiMerged)
						{
							return true;
						}
						if (this.MdiMergeable)
						{
							UltraToolbarsManager ultraToolbarsManager = UltraToolbarsManager.FromForm(mdiParent);
							if (ultraToolbarsManager != null && ultraToolbarsManager.MdiMergeable)
							{
								return true;
							}
						}
					}
					catch (SecurityException)
					{
					}
				}
				return false;
			}
		}
		internal bool HotkeyModeExitPendingForLeftClick
		{
			get
			{
				return this.hotkeyModeExitPendinForLeftClick;
			}
			set
			{
				this.hotkeyModeExitPendinForLeftClick = value;
			}
		}
		/// <summary>
		/// Prefixes are shown while a ribbon is visible, when the system underlines access keys, in
		/// the designer, or in hotkey mode; otherwise they are hidden.
		/// </summary>
		internal HotkeyPrefix HotkeyPrefix
		{
			get
			{
				if (this.HasRibbon && this.Ribbon.VisibleResolved)
				{
					return HotkeyPrefix.Show;
				}
				if (MenuAccessKeysUnderlined || base.DesignMode)
				{
					return HotkeyPrefix.Show;
				}
				if (!this.isInHotkeyMode)
				{
					return HotkeyPrefix.Hide;
				}
				return HotkeyPrefix.Show;
			}
		}
		/// <summary>
		/// Setting true applies at once and shows the tooltip of the tool currently drawn as
		/// active. Setting false does not change the field here. It arms the delay timer with a 10
		/// ms interval, so the switch back is left to that timer's handling.
		/// </summary>
		internal bool ImmediateToolTipDisplayMode
		{
			get
			{
				return this.immediateToolTipDisplayMode;
			}
			set
			{
				if (value)
				{
					this.immediateToolTipDisplayMode = value;
					ToolBase toolDrawnAsActive = this.ToolDrawnAsActive;
					if (toolDrawnAsActive != null)
					{
						toolDrawnAsActive.DisplayToolTip();
						return;
					}
				}
				else
				{
					this.ToolTipDisplayModeDelayTimer.Interval = 10;
					this.ToolTipDisplayModeDelayTimer.Enabled = true;
				}
			}
		}
		internal bool IsInHotkeyMode
		{
			get
			{
				return this.isInHotkeyMode;
			}
		}
		/// <summary>
		/// Computes the area of the container's display rectangle that visible Left, Top, Right and
		/// Bottom docked children leave free; Fill and None docking are ignored. For example, in an
		/// 800x600 display area with a top control ending at y=50 and a left control ending at
		/// x=120, the result is LTRB(120, 50, 800, 600).
		/// </summary>
		internal Rectangle InnerDockedControlsBounds
		{
			get
			{
				if (this.DockWithinContainer == null)
				{
					return Rectangle.Empty;
				}
				Control dockWithinContainer = this.DockWithinContainer;
				Rectangle displayRectangle = dockWithinContainer.DisplayRectangle;
				// -1 marks an edge that no docked control has set yet. The variables hold the
				// bottom, top, right and left edges, in that order after num.
				int num = -1;
				int num2 = num;
				int num3 = num;
				int num4 = num;
				int num5 = num;
				foreach (Control control in dockWithinContainer.Controls)
				{
					if (control.Visible)
					{
						DockStyle dock = control.Dock;
						switch (dock)
						{
						case DockStyle.Left:
							if (num5 == -1 || control.Right > num5)
							{
								num5 = control.Right;
							}
							break;
						case DockStyle.Top:
							if (num3 == -1 || control.Bottom > num3)
							{
								num3 = control.Bottom;
							}
							break;
						case DockStyle.Right:
							if (num4 == -1 || control.Left < num4)
							{
								num4 = control.Left;
							}
							break;
						case DockStyle.Bottom:
							if (num2 == -1 || control.Top < num2)
							{
								num2 = control.Top;
							}
							break;
						}
					}
				}
				// An edge with no docked control falls back to the matching display-rectangle
				// edge.
				if (num5 == -1)
				{
					num5 = displayRectangle.Left;
				}
				if (num4 == -1)
				{
					num4 = displayRectangle.Right;
				}
				if (num3 == -1)
				{
					num3 = displayRectangle.Top;
				}
				if (num2 == -1)
				{
					num2 = displayRectangle.Bottom;
				}
				return Rectangle.FromLTRB(num5, num3, num4, num2);
			}
		}
		internal bool Initialized
		{
			get
			{
				return !this.initializing;
			}
		}
		internal bool Initializing
		{
			get
			{
				return this.initializing;
			}
		}
		internal bool IsApplicationActive
		{
			get
			{
				return this.isApplicationActive;
			}
			// Repaints the controls and dirties the ribbon caption only when the value actually
			// changes.
			set
			{
				if (value != this.isApplicationActive)
				{
					this.isApplicationActive = value;
					this.InvalidateControls();
					this.Ribbon.DirtyRibbonCaptionElement();
				}
			}
		}
		internal bool IsCustomizerToolbarManager
		{
			get
			{
				return this.isCustomizerToolbarManager;
			}
			set
			{
				this.isCustomizerToolbarManager = value;
			}
		}
		internal bool IsDisposed
		{
			get
			{
				return this.isDisposed;
			}
		}
		internal bool IsDisposing
		{
			get
			{
				return this.isDisposing;
			}
		}
		internal bool IsForceExitRequested
		{
			get
			{
				return this.isForceExitRequested;
			}
			set
			{
				this.isForceExitRequested = value;
			}
		}
		/// <summary>
		/// Uses the current style at run time and the resolved style while the host is being
		/// designed. A tabbed MDI child is never treated as rounded.
		/// </summary>
		internal bool IsFormRounded
		{
			get
			{
				FormDisplayStyle displayStyle;
				if (!this.IsDockWithinContainerBeingDesigned)
				{
					displayStyle = this.CurrentFormDisplayStyle;
				}
				else
				{
					displayStyle = this.FormDisplayStyleResolved;
				}
				if (displayStyle == FormDisplayStyle.Standard)
				{
					return false;
				}
				return !this.IsTabbedMdiChild;
			}
		}
		/// <summary>
		/// Glass requires DWM composition, a non-MDI-child Form outside the designer, a
		/// non-RoundedFixed style, a style other than Office2013, and visual styles enabled for
		/// both client and non-client areas. IsGlassSupported has the final say.
		/// </summary>
		internal bool IsGlassSupportedResolved
		{
			get
			{
				Form form = this.DockWithinContainer as Form;
				if (this.IsDockWithinContainerBeingDesigned || !NativeWindowMethods.IsDWMCompositionEnabled || form == null || form.IsMdiChild || this.FormDisplayStyleResolved == FormDisplayStyle.RoundedFixed)
				{
					return false;
				}
				if (this.StyleResolved == ToolbarStyle.Office2013)
				{
					return false;
				}
				if (this.FormDisplayStyleResolved == FormDisplayStyle.StandardWithRibbon)
				{
					// With StandardWithRibbon, fixed borders rule out glass; Sizable, None and the
					// other border styles fall through.
					switch (form.FormBorderStyle)
					{
					case FormBorderStyle.FixedSingle:
					case FormBorderStyle.Fixed3D:
					case FormBorderStyle.FixedDialog:
					case FormBorderStyle.FixedToolWindow:
						return false;
					}
				}
				if (Application.VisualStyleState != VisualStyleState.ClientAndNonClientAreasEnabled)
				{
					return false;
				}
				return this.IsGlassSupported;
			}
		}
		internal bool IsInBeforeExitEditMode
		{
			get
			{
				return this.isInBeforeExitEditMode;
			}
		}
		internal bool IsInEditMode
		{
			get
			{
				ToolBase activeTool = this.ActiveTool;
				return activeTool != null && activeTool.Editor != null && activeTool.Editor.IsInEditMode;
			}
		}
		/// <summary>
		/// Asks the design-time inheritance service; without that service the result is false.
		/// </summary>
		internal bool IsInherited
		{
			get
			{
				IInheritanceService inheritanceService = this.GetService(typeof(IInheritanceService)) as IInheritanceService;
				if (inheritanceService != null)
				{
					InheritanceAttribute inheritanceAttribute = inheritanceService.GetInheritanceAttribute(this);
					if (inheritanceAttribute != null && inheritanceAttribute.Equals(InheritanceAttribute.Inherited))
					{
						return true;
					}
				}
				return false;
			}
		}
		internal bool IsInResize
		{
			get
			{
				return this.isInResize;
			}
		}
		/// <summary>
		/// Merged means the linked manager's MdiMergeable matches this one's. The parent link is
		/// checked before the active-child link.
		/// </summary>
		internal bool IsMdiMerged
		{
			get
			{
				if (this.mdiParentManager != null)
				{
					return this.mdiParentManager.MdiMergeable == this.mdiMergeable;
				}
				if (this.activeMdiChildManager != null)
				{
					return this.activeMdiChildManager.MdiMergeable == this.mdiMergeable;
				}
				return false;
			}
		}
		internal bool IsMergingMdiChild
		{
			get
			{
				return this.isMergingMdiChild;
			}
		}
		internal bool IsNonOffice2000Style
		{
			get
			{
				return this.StyleResolved != ToolbarStyle.Office2000;
			}
		}
		/// <summary>
		/// A child with a parent manager asks the parent. Otherwise it climbs from an MDI child to
		/// its parent form and looks up that container's tabbed MDI manager. The result is true
		/// only when such a manager exists and is enabled.
		/// </summary>
		internal bool IsTabbedMdi
		{
			get
			{
				if (this.mdiParentManager != null)
				{
					return this.mdiParentManager.IsTabbedMdi;
				}
				Infragistics.Win.UltraWinTabs.ITabbedMdiManager currentTabbedMdiManager = null;
				if (this.dockWithinContainer != null)
				{
					Form form = this.FindForm();
					if (form != null && form.IsMdiChild)
					{
						form = form.MdiParent;
					}
					if (form != null && form.IsMdiContainer)
					{
						currentTabbedMdiManager = Infragistics.Win.UltraWinTabs.MdiParentManager.GetTabbedMdiManager(form);
					}
				}
				// When the tabbed MDI manager changes, handlers are removed from the old one
				// before being attached to the new one. This keeps a single subscription and
				// releases the old manager.
				if (currentTabbedMdiManager != this.tabbedMdiManager)
				{
					if (this.tabbedMdiManager != null)
					{
						this.tabbedMdiManager.EnabledChanging -= new EventHandler(this.OnTabbedMdiManagerEnabledChanging);
						this.tabbedMdiManager.EnabledChanged -= new EventHandler(this.OnTabbedMdiManagerEnabledChanged);
					}
					this.tabbedMdiManager = currentTabbedMdiManager;
					if (this.tabbedMdiManager != null)
					{
						this.tabbedMdiManager.EnabledChanging += new EventHandler(this.OnTabbedMdiManagerEnabledChanging);
						this.tabbedMdiManager.EnabledChanged += new EventHandler(this.OnTabbedMdiManagerEnabledChanged);
					}
				}
				return this.tabbedMdiManager != null && this.tabbedMdiManager.Enabled;
			}
		}
		internal bool IsTabbedMdiChild
		{
			get
			{
				Form form = this.dockWithinContainer as Form;
				if (form == null)
				{
					return false;
				}
				return form.IsMdiChild && this.IsTabbedMdi;
			}
		}
		internal bool IsToolbarListMenuAgentOpen
		{
			get
			{
				return this.toolbarListMenuAgent != null && this.toolbarListMenuAgent.IsOpen;
			}
		}
		internal int LastNCHitTestCode
		{
			get
			{
				return this.lastNCHitTestCode;
			}
			set
			{
				this.lastNCHitTestCode = value;
			}
		}
		internal bool LeftButtonDownOnMenuItem
		{
			get
			{
				return this.leftButtonDownOnMenuItem;
			}
			set
			{
				this.leftButtonDownOnMenuItem = value;
			}
		}
		internal bool Loading
		{
			get
			{
				return this.loading;
			}
		}
		internal int LoadVersion
		{
			get
			{
				return this.loadVersion;
			}
		}
		/// <summary>
		/// Returns the first toolbar flagged as the main menu bar, or null.
		/// </summary>
		internal UltraToolbar MainMenuBar
		{
			get
			{
				foreach (UltraToolbar toolbar in this.Toolbars)
				{
					if (toolbar.IsMainMenuBar)
					{
						return toolbar;
					}
				}
				return null;
			}
		}
		internal MdiParentMainMenuBar MdiParentMainMenuBar
		{
			get
			{
				if (this.mdiParentMainMenuBar == null)
				{
					this.mdiParentMainMenuBar = new MdiParentMainMenuBar(this);
				}
				return this.mdiParentMainMenuBar;
			}
		}
		internal Image InsertToolBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.InsertTool);
			}
		}
		/// <summary>
		/// With a visible ribbon, MDI buttons go on the ribbon's tab item toolbar. Otherwise the
		/// main menu bar is used, falling back to the internal MdiParentMainMenuBar when there is
		/// none and the form is rounded or a navigation toolbar is visible. The result can be null.
		/// </summary>
		internal UltraToolbarBase SystemMenuToolbar
		{
			get
			{
				if (this.ShowMdiButtonsInRibbon)
				{
					return this.Ribbon.TabItemToolbar;
				}
				UltraToolbarBase toolbar = this.MainMenuBar;
				if (toolbar == null && (this.IsFormRounded || (this.HasNavigationToolbar && this.NavigationToolbar.VisibleResolved)))
				{
					toolbar = this.MdiParentMainMenuBar;
				}
				return toolbar;
			}
		}
		internal bool MenuAnimationEnabled
		{
			get
			{
				return this.menuAnimationEnabled;
			}
			set
			{
				this.menuAnimationEnabled = value;
			}
		}
		/// <summary>
		/// Draws the button once and caches it. The gradient ellipse is inflated to the bounds'
		/// diagonal so the corners stay inside it. For a 16x16 size the diagonal is about 22.6,
		/// giving a diameter of 24 and an inflation of 4 per side. The gradient centre is moved a
		/// quarter of the size toward the top-left, so (8,8) becomes (4,4).
		/// </summary>
		internal Image MenuExpandButton2003
		{
			get
			{
				if (this.menuExpandButton2003 == null)
				{
					Size buttonSize = this.Metrics.MenuExpandButton2003Size;
					Bitmap bitmap = new Bitmap(buttonSize.Width, buttonSize.Height);
					Graphics graphics = Graphics.FromImage(bitmap);
					Rectangle bounds = new Rectangle(new Point(0, 0), this.Metrics.MenuExpandButton2003Size);
					double diagonal = Math.Sqrt((double)bounds.Width * bounds.Width + (double)bounds.Height * bounds.Height);
					int gradientDiameter = (int)diagonal + 2;
					Rectangle gradientBounds = bounds;
					gradientBounds.Inflate((gradientDiameter - bounds.Width) / 2, (gradientDiameter - bounds.Height) / 2);
					GraphicsPath path = new GraphicsPath();
					path.AddEllipse(gradientBounds);
					PathGradientBrush brush = new PathGradientBrush(path);
					brush.CenterColor = MSColors.MenuExpandButtonGradientLight;
					brush.SurroundColors = new Color[] { MSColors.MenuExpandButtonGradientDark };
					Point centerPoint = new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
					centerPoint.Offset(-(bounds.Width / 2 / 2), -(bounds.Height / 2 / 2));
					brush.CenterPoint = centerPoint;
					SmoothingMode previousSmoothingMode = graphics.SmoothingMode;
					graphics.SmoothingMode = SmoothingMode.AntiAlias;
					graphics.FillEllipse(brush, bounds);
					graphics.SmoothingMode = previousSmoothingMode;
					brush.Dispose();
					// Draws two chevrons, at y=5 and y=9. Each is a V from x to x+4 with its apex
					// 2 pixels lower, stroked twice one pixel apart for thickness.
					Point chevronOrigin = new Point(6, 5);
					for (int i = 0; i < 2; i++)
					{
						Point start = chevronOrigin;
						Point middle = chevronOrigin;
						middle.Offset(2, 2);
						Point end = chevronOrigin;
						end.Offset(4, 0);
						graphics.DrawLine(Pens.Black, start, middle);
						graphics.DrawLine(Pens.Black, middle, end);
						start.Offset(0, 1);
						middle.Offset(0, 1);
						end.Offset(0, 1);
						graphics.DrawLine(Pens.Black, start, middle);
						graphics.DrawLine(Pens.Black, middle, end);
						chevronOrigin.Offset(0, 4);
					}
					graphics.Dispose();
					this.menuExpandButton2003 = bitmap;
				}
				return this.menuExpandButton2003;
			}
		}
		/// <summary>
		/// Captured from SystemInformation on first use and reused afterwards.
		/// </summary>
		internal Font MenuFont
		{
			get
			{
				if (this.menuFont == null)
				{
					this.menuFont = SystemInformation.MenuFont;
				}
				return this.menuFont;
			}
		}
		internal PopupMenuMetrics Metrics
		{
			get
			{
				if (this.metrics == null)
				{
					this.metrics = new PopupMenuMetrics(this);
				}
				return this.metrics;
			}
		}
		internal Image MinimizeWindowBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.MinimizeWindow);
			}
		}
		internal MiniToolbarDesigner MiniToolbarDesigner
		{
			get
			{
				return this.miniToolbarDesigner;
			}
			set
			{
				this.miniToolbarDesigner = value;
			}
		}
		internal Image NavigationToolbarButtonAreaImage
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.NavigationToolbarButtonArea);
			}
		}
		/// <summary>
		/// Falls back to "(none)" when the resource is missing or empty.
		/// </summary>
		internal static string NoneLiteral
		{
			get
			{
				string text = Shared.SR.GetString("NoneLiteral");
				if (text != null && text.Length > 0)
				{
					return text;
				}
				return "(none)";
			}
		}
		internal UltraToolbarsManager NewMdiChildInitializing
		{
			get
			{
				return this.newMdiChildInitializing;
			}
		}
		internal Size NewRibbonGroupButtonSize
		{
			get
			{
				// A zero size means not yet measured. The measurement of the caption is cached on
				// first read.
				if (this.newRibbonGroupButtonSize.IsEmpty)
				{
					this.newRibbonGroupButtonSize = this.CalculateDesignerButtonSize(Shared.SR.GetString("AddRibbonGroupButtonCaption"));
				}
				return this.newRibbonGroupButtonSize;
			}
		}
		internal Size NewToolbarButtonSize
		{
			get
			{
				if (this.newToolbarButtonSize.IsEmpty)
				{
					this.newToolbarButtonSize = this.CalculateDesignerButtonSize(Shared.SR.GetString("NewToolbarButtonCaption"));
				}
				return this.newToolbarButtonSize;
			}
		}
		/// <summary>
		/// Ribbon focus takes precedence over a focused tool; null when neither has focus.
		/// </summary>
		internal object ObjectWithFocus
		{
			get
			{
				if (this.HasRibbon && this.Ribbon.ItemWithFocus != null)
				{
					return this.Ribbon;
				}
				if (this.ToolWithFocus != null)
				{
					return this.ToolWithFocus;
				}
				return null;
			}
		}
		internal Image OptionSetBitmap
		{
			get
			{
				if (this.StyleResolved == ToolbarStyle.WindowsVista)
				{
					return this.GetCachedBitmap(CachedBitmapIndex.CheckMarkOptionWindowsVista);
				}
				return this.CheckMarkBitmap;
			}
		}
		internal List<PopupControlBase> PopupControls
		{
			get
			{
				if (this.popupControls == null)
				{
					this.popupControls = new List<PopupControlBase>(5);
				}
				return this.popupControls;
			}
		}
		/// <summary>
		/// A merged MDI child shares its parent manager's popup manager; otherwise its own is
		/// created lazily.
		/// </summary>
		internal PopupManager PopupManager
		{
			get
			{
				if (this.MdiParentManagerInternal != null && this.IsMdiMerged)
				{
					return this.MdiParentManagerInternal.PopupManager;
				}
				if (this.popupManager == null)
				{
					this.popupManager = new PopupManager(this);
				}
				return this.popupManager;
			}
		}
		internal bool ProcessingSysCommand
		{
			get
			{
				return this.processingSysCommand;
			}
			set
			{
				// Every assignment, even an unchanged value, flushes any pending invalidation.
				this.processingSysCommand = value;
				this.ProcessPendingInvalidation();
			}
		}
		internal Image QatTopSeparatorBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.QATTopSeparator);
			}
		}
		internal Image Office2010QATTopSeparatorBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.Office2010QATTopSeparator);
			}
		}
		internal static string QatCustomizeHeader
		{
			get
			{
				return Shared.SR.GetString("QatQuickCustomizeHeader");
			}
		}
		internal static string QatQuickCustomizeToolTip
		{
			get
			{
				return Shared.SR.GetString("QatQuickCustomizeToolTip");
			}
		}
		internal static string QatQuickCustomizeToolTipBumped
		{
			get
			{
				return Shared.SR.GetString("QatQuickCustomizeToolTipBumped");
			}
		}
		internal string QuickCustomizeToolTipText
		{
			get
			{
				if (this.StyleResolved == ToolbarStyle.Office2000)
				{
					return Shared.SR.GetString("QuickCustomizeToolTip2000");
				}
				return Shared.SR.GetString("QuickCustomizeToolTipXP");
			}
		}
		internal Image Office2010RibbonPinButtonCollapseBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.Office2010RibbonPinButtonCollapse);
			}
		}
		internal Image Office2010RibbonPinButtonExpandBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.Office2010RibbonPinButtonExpand);
			}
		}
		internal Image Office2010RibbonPinButtonPinBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.Office2010RibbonPinButtonPin);
			}
		}
		internal Image Office2013RibbonPinButtonCollapseBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.Office2013RibbonPinButtonCollapse);
			}
		}
		internal Image Office2013RibbonPinButtonPinBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.Office2013RibbonPinButtonPin);
			}
		}
		internal Image RibbonAutoHideBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.RibbonAutoHide);
			}
		}
		internal Image ApplicationMenuBackBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.ApplicationMenuBack);
			}
		}
		internal bool RegionSet
		{
			get
			{
				return this.regionSet;
			}
		}
		internal Image RestoreWindowBitmap
		{
			get
			{
				return this.GetCachedBitmap(CachedBitmapIndex.RestoreWindow);
			}
		}
		/// <summary>
		/// Public for other assemblies but hidden from the property grid, IntelliSense and designer
		/// serialization.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool RibbonCustomizationInProgress
		{
			get
			{
				return this.ribbonCustomizationInProgress;
			}
			set
			{
				this.ribbonCustomizationInProgress = value;
			}
		}
		/// <summary>
		/// Null when the capture owner is not a ribbon group.
		/// </summary>
		internal RibbonGroup RibbonGroupWithCapture
		{
			get
			{
				return this.toolOwnerWithCapture as RibbonGroup;
			}
		}
		internal bool RightAlignedMenusResolved
		{
			get
			{
				// Default follows the system right-aligned menu setting; True and False override
				// it.
				DefaultableBoolean defaultableBoolean = this.rightAlignedMenus;
				if (defaultableBoolean == DefaultableBoolean.Default)
				{
					return SystemInformation.RightAlignedMenus;
				}
				return defaultableBoolean == DefaultableBoolean.True;
			}
		}
		/// <summary>
		/// Always measured as if the window were in the Normal state, whatever its current state.
		/// </summary>
		int IToolbarsManager.RoundedFormBorderWidth
		{
			get
			{
				return this.GetRoundedFormBorderWidth(FormWindowState.Normal);
			}
		}
		internal int RoundedFormBorderWidth
		{
			get
			{
				return this.GetRoundedFormBorderWidth(this.FormWindowState);
			}
		}
		/// <summary>
		/// Checks in order: glass gives 0, Office2013 when not maximized gives 1, a rounded form
		/// gives the theme frame width, otherwise 0. For example, a maximized Office2013 rounded
		/// form without glass gets the theme width.
		/// </summary>
		private int GetRoundedFormBorderWidth(FormWindowState windowState)
		{
			if (this.HasGlassArea)
			{
				return 0;
			}
			if (this.StyleResolved == ToolbarStyle.Office2013 && windowState != FormWindowState.Maximized)
			{
				return 1;
			}
			if (this.IsFormRounded)
			{
				return XPThemes.FrameBorderSize.Width;
			}
			return 0;
		}
		internal bool ShouldToolImagesReserveShadowSpace
		{
			get
			{
				return this.StyleResolved == ToolbarStyle.OfficeXP;
			}
		}
		internal bool ShowMdiButtonsInRibbon
		{
			get
			{
				return this.ribbon != null && this.ribbon.VisibleResolved;
			}
		}
		/// <summary>
		/// Takes the larger width and height of the show and hide captions, so the button keeps its
		/// size when the text toggles. For example, 80x20 and 75x22 give 80x22.
		/// </summary>
		internal Size ShowRibbonButtonSize
		{
			get
			{
				if (this.showRibbonButtonSize.IsEmpty)
				{
					Size size = this.CalculateDesignerButtonSize(Shared.SR.GetString("ShowRibbonButtonCaption"));
					Size size2 = this.CalculateDesignerButtonSize(Shared.SR.GetString("HideRibbonButtonCaption"));
					this.showRibbonButtonSize = new Size(Math.Max(size.Width, size2.Width), Math.Max(size.Height, size2.Height));
				}
				return this.showRibbonButtonSize;
			}
		}
		/// <summary>
		/// Tooltips are suppressed in the designer even when ShowToolTips is set.
		/// </summary>
		internal bool ShowToolTipsResolved
		{
			get
			{
				return this.ShowToolTips && !this.IsDesignMode;
			}
		}
	}
}
