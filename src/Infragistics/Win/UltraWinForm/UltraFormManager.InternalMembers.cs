/*
 * Supplies the form manager's internal helpers: style-dependent drawing resources (gradient blend,
 * color table, caption button images), lookups that find managers and toolbars managers through a
 * form's controls or container, rounded window regions, a shared tooltip, and glow borders. Most
 * members branch on StyleResolved, so one change of resolved style changes the blend, colors,
 * tooltip look and caption images together. Dock areas register themselves in the dockAreas array,
 * indexed by their docked position, and GetDockAreas, GetValidDockArea and the refresh helpers
 * read that array back. Tooltips flow from DisplayToolTip through the two DisplayToolTipHelper
 * overloads into InitializeToolTip and then ToolTip.Show. HideToolTip detaches the current
 * instance and disposes it. Display-style and tabbed-MDI changes dirty cached metrics and the
 * resolved style so that elements are rebuilt.
 */
namespace Infragistics.Win.UltraWinForm
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinToolbars;
    using System.Security.Permissions;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinTabs;

	/// <summary>
	/// The UltraFormManager object provides additional functionality for both standard and Infragistics based .NET forms. The FormStyle property enables a form to take on the native look-and-feel from flavors of Windows and from Microsoft Office. The UltraFormManager ToolbarsManager property, once set, enables menus and toolbars to be merged and moved between the form rows, or dockings, to a following form.
	/// </summary>
    public partial class UltraFormManager : UltraComponentControlManagerBase, 
                                    Shared.IUltraLicensedComponent,
                                    System.ComponentModel.ISupportInitialize,
                                    Infragistics.Win.UltraWinToolbars.IToolbarsManager,
                                    IHandleUserPreferenceChanged
	{
		#region FormGradientBlendHelper

        /// <summary>
        /// Yields a blend only for the VisualStudio2005 resolved style with themes active, and null
        /// in every other case, so callers must handle null. The blend is built once and cached in
        /// gradientBlend; the cache outlives style changes but is returned only while those two
        /// conditions hold.
        /// </summary>
        internal Blend GradientBlend
        {
            get
            {
                if (this.StyleResolved == UltraFormStyle.VisualStudio2005 &&
                    this.ThemesActive)
                {
                    if (null == this.gradientBlend)
                    {
                        this.gradientBlend = new Blend();

                        // Both arrays hold five entries, matching what a GDI+ Blend needs, and
                        // positions run from 0 to 1. At position 0.5 the blend is 10% of the way
                        // to the end color. It jumps to 35% at 0.6 and reaches 100% at 0.95, so
                        // most of the color change is packed near the far edge.
                        this.gradientBlend.Factors = new float[] { 0.0f, 0.1f, 0.35f, 1f, 1f };
                        this.gradientBlend.Positions = new float[] { 0.0f, 0.5f, 0.6f, 0.95f, 1f };
                    }

                    return this.gradientBlend;
                }

                return null;
            }
        }
		#endregion

		#region MicrosoftColorTableHelper

        /// <summary>
        /// An MDI child with a parent manager always takes the parent's table, whatever its own
        /// style. Resolved styles not listed here, such as Default, Office2000 and OfficeXP, yield
        /// null, so callers must handle a missing table.
        /// </summary>
        internal MicrosoftColorTable MSColors
        {
            get
            {
                UltraFormStyle style = this.StyleResolved;

				// If Mdi then get Colors off the MdiParentManager
				if (this.MdiParentManagerInternal != null)
                    return this.MdiParentManagerInternal.MSColors;
				else if (style == UltraFormStyle.Office2003)
					return Office2003ColorTable.Colors;
				else if (style == UltraFormStyle.VisualStudio2005)
					return VisualStudio2005ColorTable.Colors;
                else if (style == UltraFormStyle.Office2007)
                    return Office2007ColorTable.Colors;
                else if (style == UltraFormStyle.WindowsVista)  
                    return WindowsVistaColorTable.Colors;   
                else if (style == UltraFormStyle.ScenicRibbon)
                    return ScenicRibbonColorTable.Colors;
                else if (style == UltraFormStyle.Office2010)
                    return Office2010ColorTable.Colors;   
                else if (style == UltraFormStyle.Office2013)
                    return Office2013ColorTable.Colors;   

                return null;
            }
		}
		#endregion
        
        /// <summary>
        /// True only when all four checks pass: the resolved UseOsThemes setting, theme support, an
        /// active theme, and themed application controls. Short-circuit evaluation skips the later
        /// XPThemes queries once an earlier one is false.
        /// </summary>
        internal bool ThemesActive
        {
            get
            {
				// Use the resolved UseOsThemes setting since the resolved style can be reset at runtime.
                if (this.UseOsThemesResolved &&
                    XPThemes.ThemesSupported &&
                    XPThemes.IsThemeActive)
                {	
					if (XPThemes.AppControlsThemeThemed)
						return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Get the Image for drawing Caption buttons (Close, Maximize, Minimize, Restore, and ContextHelp)
        /// </summary>
        internal Image ControlBoxImage
        {
            get
            {
                // The verification step runs before the field is read, so this getter returns the
                // image as VerifyControlBoxImage leaves it. Reading the controlBoxImage field
                // directly elsewhere skips that step.
                this.VerifyControlBoxImage();
                return this.controlBoxImage;
            }
        }

        /// <summary>
        /// Get the Image for drawing Caption buttons (Close, Maximize, Minimize, Restore, and ContextHelp) on an MdiChild
        /// </summary>
        internal Image MdiChildControlBoxImage
        {
            get
            {
                // Unlike ControlBoxImage there is no verification step. The getter returns
                // whatever was last stored, which may be null.
                return this.mdiChildControlBoxImage;
            }
        }

        internal int MdiChildMenuBarHeight
        {
            get
            {
                // The Office2000 resolved style gives a height of 14; every other style gives 16.
                bool isOfficeStubStyle = this.StyleResolved == UltraFormStyle.Office2000;

                int height = (isOfficeStubStyle) ? 14 : 16;

                return height;
            }
        }

        /// <summary>
        /// Gets the dictionary containing the SystemButtonIds which should not display the glow when active/hovering
        /// </summary>
        internal Dictionary<SystemButtonId, bool> SuppressGlowDictionary
        {
            get
            {
                // The dictionary is created lazily on first access, so this getter never returns
                // null. Callers add and read entries on the shared instance.
                if (null == this.suppressGlowDictionary)
                    this.suppressGlowDictionary = new Dictionary<SystemButtonId, bool>();

                return this.suppressGlowDictionary;
            }
        }
        /// <summary>
        /// Returns true when the Form can be initialized with a rounded shape.
        /// </summary>
        internal bool CanInitializeRoundedForm
        {
            get
            {
                // Outside an ISupportInitialize Initialize phase the answer is always true. During
                // initialization the answer is false while the designer host is loading, or while
                // the form is missing or has no handle yet.
                if (!this.Initializing)
                    return true;

                if (this.DesignerHost != null && this.DesignerHost.Loading)
                    return false;

                if (this.form == null || !this.form.IsHandleCreated)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Design mode is taken from the managed form's site, not from this component's own
        /// DesignMode. An unsited form reports false.
        /// </summary>
        internal bool IsFormBeingDesigned
        {
            get
            {
                if (this.form == null || this.form.Site == null)
                    return false;
                return this.form.Site.DesignMode;
            }
        }

        /// <summary>
        /// Returns the handle of the subclassed mdi parent window, or IntPtr.Zero.
        /// </summary>
        private IntPtr MdiParentHandle
        {
            get
            {
                // The handle comes back only when the subclasser is a NativeWindow. A null
                // subclasser fails the type test, so it also yields IntPtr.Zero.
                if (this.mdiParentSubClasser is System.Windows.Forms.NativeWindow)
                    return ((System.Windows.Forms.NativeWindow)this.mdiParentSubClasser).Handle;

                return IntPtr.Zero;
            }
        }
		#region OnTabbedMdiManagerEnabledChanging

		private void OnTabbedMdiManagerEnabledChanging(object sender, System.EventArgs e)
		{
		}
		#endregion 
	
		#region OnTabbedMdiManagerEnabledChanged
	
		/// <summary>
		/// Senders that are not an ITabbedMdiManager are ignored. An MDI child with no recorded
		/// parent manager refreshes itself. An MDI container refreshes each child that has a
		/// manager. A form that is neither does nothing.
		/// </summary>
		private void OnTabbedMdiManagerEnabledChanged( object sender, System.EventArgs e )
		{
			ITabbedMdiManager tabbedMdiManager = sender as ITabbedMdiManager;

			if ( null != tabbedMdiManager )
			{
				Form thisForm = this.Form;

				if ( null == thisForm )
					return;

				if ( thisForm.IsMdiChild && null == this.mdiParentManager )
				{
					// The caption-height metric is dirtied first, so that UpdateFormRegion and the
					// element rebuild work from a recomputed caption height rather than the cached
					// one.
					if ( null != this.formStyleSettings )
						this.formStyleSettings.Metrics.Dirty( FormStyleSettings.UltraFormMetricsFlags.CaptionAreaHeight );

					// Update the form region
					// 
					this.UpdateFormRegion();

					this.DirtyAllElements( );
				}
				else if ( thisForm.IsMdiContainer )
				{
					// Dirty all the mdi children as well.
					//
					Form[] mdiChildren = thisForm.MdiChildren;
					for ( int i = 0; i < mdiChildren.Length; i++ )
					{
						Form childForm = mdiChildren[i];
						// A child is found only through a dock area among its direct controls.
						// Children for which FromForm returns null are skipped without change.
						UltraFormManager mgr = UltraFormManager.FromForm( childForm );

						if ( null != mgr )
						{
							if ( null != mgr.formStyleSettings )
								mgr.formStyleSettings.Metrics.Dirty( FormStyleSettings.UltraFormMetricsFlags.CaptionAreaHeight );

							// Update the form region
							// 
							mgr.UpdateFormRegion( );

							mgr.DirtyAllElements( );
						}
					}
				}
			}
		}

		#endregion OnTabbedMdiManagerEnabledChanged

        /// <summary>
        /// Gets a value indicating whether we should not do any painting processing on the mdi
        /// parent.
        /// </summary>
        private bool PreventMdiParentPaintProcessing
        {
            // True while any of the three flags (pending redraw, MDI child activation in progress,
            // or system command processing) is set.
            get
            {
                // If system commands are being processed then don't allow
                // the mdi parent to paint until we have finished processing
                // the sys command.
                if (this.setRedrawPending || this.isInMdiChildActivate || this.processingSysCommand)
                    return true;

                return this.processingSysCommand;
            }
        }

        #region GetIToolbarsManagerFromForm

        /// <summary>
        /// Static method for getting the ToolbarsManager docked within the following container.
        /// </summary>
        /// <param name="form">The following form or container that a ToolbarsManager has
        /// been set to dock within.</param>
        /// <returns>The ToolbarsManager set to dock within the passed in form object. Null if no
        /// ToolbarsManager is found</returns>
        public static Infragistics.Win.UltraWinToolbars.IToolbarsManager GetIToolbarsManagerFromForm(Form form)
        {
            // Searches the form's IContainer, the components collection a sited form belongs to,
            // and not its child controls. A form with no container gives null. When several
            // managers dock within the form, the first in component order wins.
            if (form == null)
                return null;

            IContainer container = form.Container;
            if (form.Container == null)
            {
                return null;
            }

            // iterate the components of the form containter looking for all toolbars managers. 
            // Then check to see if they are set to dock within the passed in form
            foreach (IComponent component in container.Components)
            {
                Infragistics.Win.UltraWinToolbars.IToolbarsManager manager = component as Infragistics.Win.UltraWinToolbars.IToolbarsManager;
                if (manager != null && (manager.DockWithinContainer == form))
                {
                    return manager;
                }
            }

            return null;
        }
        #endregion //GetIToolbarsManagerFromForm

		#region FromContainer

		/// <summary>
		/// Static method for getting the UltraFormManager docked within the formContainer
		/// </summary>
		/// <param name="container">Component on a Windows form that may contain an UltraFormManager</param>
		/// <returns>The UltraFormManager docked within the Windows form, else null if no UltraFormManager is docked within this formContainer</returns>
		public static UltraFormManager FromContainer(Control container)
		{            
			// iterate the controls on the form looking for all UltraFormDockAreas. Then check
			// to see if they are set to dock within the formContainer
            if (container != null && container.Controls.Count > 0)
            {
                UltraFormDockArea dockArea = null;
                foreach (Control control in container.Controls)
                {
                    dockArea = control as UltraFormDockArea;
                    if (dockArea != null && 
                        dockArea.FormManager != null && 
						dockArea.FormManager.Form == container)
                    {
                        return dockArea.FormManager;
                    }
                }
            }

			return null;
		}
        #endregion //FromContainer

        /// <summary>
        /// Static method for getting the UltraFormManager docked within the given form
        /// </summary>
        /// <param name="form">Windows form that can contain an UltraFormManager</param>
        /// <returns>The UltraFormManager docked within the Windows form, else null if no UltraFormManager is docked within this form</returns>
		public static UltraFormManager FromForm( System.Windows.Forms.Form form )
		{
			// A manager that has no dock area among the form's direct controls is not found, so
			// this returns null for it.
			return UltraFormManager.FromContainer( form );            
		}
        #region CanControlBeForm

        /// <summary>
        /// A null candidate returns allowNullControl. Anything that is not a Form returns false. A
        /// form passes only when FromContainer finds no existing manager through its dock areas, so
        /// a form already served by one is rejected.
        /// </summary>
        internal static bool CanControlBeForm( object controlCandidate, bool allowNullControl )
		{
			if ( null == controlCandidate )
				return allowNullControl;

			// only forms can be ultraforms, other controls can not
			if ( !(controlCandidate is Form) )
				return false;

			if ( !(controlCandidate is IContainerControl ) && 
				!(controlCandidate is ScrollableControl )  
				)
				return false;

			return null == UltraFormManager.FromContainer( controlCandidate as Control );
		}
        #endregion //CanControlBeForm

        #region CreateRoundedRegion

        /// <summary>
        /// With the file menu button visible and corners exactly TopLeft, the shape starts as a
        /// plain rectangle. Otherwise it starts as a rounded border region for the requested
        /// corners. The caller owns the returned Region and must dispose it.
        /// </summary>
        internal static Region CreateRoundedRegion(Rectangle rect, Corners corners, bool fileMenuButtonVisible)
        {
            Region shape;
            if (fileMenuButtonVisible && corners == Corners.TopLeft)
                shape = new Region(rect);
            else
                shape = DrawUtility.CreateBorderRegion(rect, UIElementBorderStyle.Rounded4Thick, corners);

            // The top-left corner is clipped to the application menu button's circle. The ellipse
            // is united with two rectangles shifted right and down by unusedArea, which leaves
            // only a top-left square of side unusedArea where the curve applies. Suppose the
            // button were 40 wide: unusedArea is 16, and inside the 16×16 corner square only the
            // pixels within the 40-pixel circle survive the Intersect.
            if (fileMenuButtonVisible && (corners & Corners.TopLeft) == Corners.TopLeft)
            {
                Size fileMenuButtonSize = Infragistics.Win.UltraWinForm.FormStyleSettings.UltraFormMetrics.ApplicationMenuButtonSize;
                int elipseSize = fileMenuButtonSize.Width;
                int unusedArea = (elipseSize / 2) - 4; // Avoid squareing off within 4 pixels of the curved edge of the elipse

                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddEllipse(rect.Left,
                                    rect.Top,
                                    elipseSize,
                                    elipseSize);
                    // The temporary region and path are disposed by their using blocks. Only the
                    // shape, already intersected, outlives this method.
                    using (Region fileMenu = new Region(path))
                    {
                        fileMenu.Union(new Rectangle(rect.Left + unusedArea,
                                                     rect.Top,
                                                     rect.Width,
                                                     rect.Height));

                        fileMenu.Union(new Rectangle(rect.Left,
                                                     rect.Top + unusedArea,
                                                     rect.Width,
                                                     rect.Height));
                        
                        shape.Intersect(fileMenu);
                    }
                }
            }

            return shape;
        }
        #endregion //CreateRoundedRegion

        #region DarkenColor

        /// <summary>
        /// The default overload subtracts 5 from each color channel.
        /// </summary>
        internal static Color DarkenColor(Color color)
        {
            return UltraFormManager.DarkenColor(color, 5);
        }
        /// <summary>
        /// Each RGB channel is reduced by amount and clamped at 0, and alpha is kept. For example,
        /// ARGB (255, 3, 100, 200) with amount 5 gives (255, 0, 95, 195). A negative amount raises
        /// channels with no clamp at 255, and Color.FromArgb throws ArgumentException for a channel
        /// above 255.
        /// </summary>
        internal static Color DarkenColor(Color color, int amount)
        {
            return Color.FromArgb(
                color.A,
                Math.Max(color.R - amount, 0),
                Math.Max(color.G - amount, 0),
                Math.Max(color.B - amount, 0));
        }
        #endregion //DarkenColor

        #region DirtyAllElements

        /// <summary>
        /// The cached resolved style is reset before the child elements are dirtied, so the rebuilt
        /// elements resolve against the current settings rather than the stale cache.
        /// </summary>
        internal void DirtyAllElements()
        {
            this.FormStyleSettings.ResetCachedResolvedStyle();
            this.DirtyChildElements();
        }
		#endregion 

		#region DisplayToolTip

        /// <summary>
        /// Shows text only, with no title or shortcut and no exclusion rectangle, positioned just
        /// below the cursor.
        /// </summary>
        internal void DisplayToolTip(String toolTipText)
        {
			DisplayToolTipHelper( toolTipText, null, null, null, false );
		}

		/// <summary>
		/// Similar to DisplayToolTip except caller can specify a title and the rectangle to be exempted from 
		/// the tooltip popping over. That is the bounding rectangle of the tooltip will not 
		/// overlap the exempted rectangle.
		/// </summary>
		/// <param name="toolTipText"></param>
		/// <param name="toolTipTitle"></param>
		/// <param name="toolTipTextFormatted"></param>
		/// <param name="shortCutString"></param>
		/// <param name="suppressShortcuts"></param>
		internal void DisplayToolTipHelper( String toolTipText, String toolTipTitle, 
			String toolTipTextFormatted, String shortCutString, bool suppressShortcuts
			)
		{
			// The tooltip is anchored 20 pixels below the cursor. A cursor at screen (300, 200)
			// anchors it at (300, 220). The empty rectangle selects the overload of Show that
			// takes no exclusion rectangle.
			Rectangle exclusionRect = Rectangle.Empty;
			Point point = Cursor.Position; 
			point.Offset( 0, 20 );

			this.DisplayToolTipHelper( toolTipText, toolTipTitle, toolTipTextFormatted, shortCutString,
				suppressShortcuts, exclusionRect, point );
		}

		/// <summary>
		/// Similar to DisplayToolTip except caller can specify a title and the rectangle to be exempted from 
		/// the tooltip popping over. That is the bounding rectangle of the tooltip will not 
		/// overlap the exempted rectangle.
		/// </summary>
		/// <param name="toolTipText"></param>
		/// <param name="toolTipTitle"></param>
		/// <param name="shortCutString"></param>
		/// <param name="suppressShortcuts"></param>
		/// <param name="exclusionRect"></param>
		/// <param name="point"></param>
		internal void DisplayToolTipHelper( String toolTipText, String toolTipTitle, 
			String toolTipTextFormatted, String shortCutString, bool suppressShortcuts,
			Rectangle exclusionRect, Point point )
		{
			// The method exits without showing anything in design mode, after disposal, when
			// tooltips are turned off, or when both text and title are null or empty. Either a
			// text or a title alone is enough to show a tooltip.
			if ( this.IsDesignMode || this.IsDisposed )
				return;

			if ( !this.ShowToolTipsResolved )
				return;

			if ( ( null == toolTipText || 0 == toolTipText.Length )
				&& ( null == toolTipTitle || 0 == toolTipTitle.Length ) )
				return;

			bool toolTipTitleSpecified = null != toolTipTitle && toolTipTitle.Length > 0;
            
			string textForShortcut = toolTipText;


			// initialize the tooltip
			this.InitializeToolTip( textForShortcut, toolTipTitle );


			// If an exclusion rect was passed in then pass it to
			// the tooltip's show method so we can position but not
			// cover the exclusion rect
			if ( exclusionRect.IsEmpty )
				this.ToolTip.Show( point, 0, true, true, true, System.Drawing.Rectangle.Empty,
					false,
					false, false);
			else
				this.ToolTip.Show( point, 0, true, true, true,
					exclusionRect, true, true );
		}
        #endregion //DisplayToolTip

        #region InitializeToolTip

        /// <summary>
        /// Configures the one shared ToolTip instance fresh on each call. Every property it sets
        /// overwrites values left by the previous display.
        /// </summary>
        internal void InitializeToolTip(String toolTipText, String toolTipTitle) 
		{
			// A margin greater than 0 will cause all tooltip text to be
			// indented, while text with no spaces needs a right margin
			// so it isn't clipped. Therefore set the right margin to the 
			// proper value before calling show or setting the 
			// initial delay.
			string text = (toolTipText ?? string.Empty).Trim();
			// Text with no inner space after trimming, and whose raw form does not end with a
			// space, gets a margin of 1. "Close" and null text both get 1. "Close window" gets 5
			// when ClearType is on and 0 otherwise. "Close " has no space after trimming but ends
			// with one, so it takes the ClearType branch.
			if ( text.IndexOf(" ") < 0 && 
				(toolTipText == null || !toolTipText.EndsWith(" ")) ) 
			{
				this.ToolTip.RightMargin = 1;
			} 
			else if (UltraFormManager.IsClearTypeEnabled())
			{
				this.ToolTip.RightMargin = 5;
			} 
			
			else {
				this.ToolTip.RightMargin = 0;
			}

			// Set the tooltip style based on the resolved form style.
			UltraFormStyle style = this.StyleResolved;
			switch (style)
			{
				case UltraFormStyle.Default:
				case UltraFormStyle.Office2000:
				case UltraFormStyle.Office2003:
				case UltraFormStyle.VisualStudio2005:
				case UltraFormStyle.OfficeXP:
					this.ToolTip.DisplayStyle = ToolTipDisplayStyle.Standard;
					this.ToolTip.BorderStyle = UIElementBorderStyle.Raised;
					break;
				case UltraFormStyle.Office2007:
                case UltraFormStyle.WindowsVista:
                case UltraFormStyle.ScenicRibbon:
                case UltraFormStyle.Office2010:
					this.ToolTip.DisplayStyle = ToolTipDisplayStyle.Office2007;
					this.ToolTip.BorderStyle = UIElementBorderStyle.Default;
					break;
                // Only DisplayStyle is set in this case, so BorderStyle keeps whatever value an
                // earlier call left on the shared tooltip.
                case UltraFormStyle.Office2013:
                    this.ToolTip.DisplayStyle = ToolTipDisplayStyle.Office2013;
					break;
				default:
					this.ToolTip.DisplayStyle = ToolTipDisplayStyle.Standard;
					this.ToolTip.BorderStyle = UIElementBorderStyle.Raised;
					break;
			}

			this.ToolTip.ToolTipTitle = toolTipTitle;
			this.ToolTip.ToolTipText = toolTipText;
			this.ToolTip.ToolTipTextStyle = ToolTipTextStyle.Raw;
			
			// Both delays are reset to 0 on every initialization, so delay values set elsewhere on
			// this tooltip last only until the next display.
			this.ToolTip.InitialDelay = 0;
			this.ToolTip.AutoPopDelay = 0;

			// The system menu font is read on each call, so a change to the system font is picked
			// up at the next display.
			this.ToolTip.Font = System.Drawing.SystemFonts.MenuFont;

			try
			{
                // Any exception is swallowed, so the tooltip is still configured and shown, only
                // without an owner form.
                this.ToolTip.Owner = this.Form;
			}
			catch 
			{
				// Access denied errors at untrusted locations
			}
        }

        #endregion //InitializeToolTip

        #region IsClearTypeEnabled
        /// <summary>
        /// Evaluated on each call and not cached, so a change to the font smoothing setting applies
        /// to the next tooltip initialization.
        /// </summary>
        internal static bool IsClearTypeEnabled()
        {
            bool isClearTypeEnabled;
            try
            {   // On Win2K, this will throw a NotSupportedException
                // 2 is the ClearType font smoothing type.
                isClearTypeEnabled = SystemInformation.FontSmoothingType == 2;
            }
            catch (NotSupportedException)
            {   // on Win2K it will always throw NotSupportedException.
                isClearTypeEnabled = false;
            }
            
            return isClearTypeEnabled;
        }
        #endregion //IsClearTypeEnabled

        #region DockAreaInitialized

        /// <summary>
        /// The dock area is stored in the slot indexed by its DockedPosition value, and None is
        /// never stored. A second dock area at the same position replaces the first. The array must
        /// be long enough for the highest position value.
        /// </summary>
        internal void DockAreaInitialized(UltraFormDockArea dockArea)
		{
			if (dockArea.DockedPosition != DockedPosition.None)
				this.dockAreas[(int)dockArea.DockedPosition] = dockArea;
		}
        #endregion //DockAreaInitialized

        #region FindContainer

        /// <summary>
        /// Returns the Form property when it is non-null and otherwise falls back to the form
        /// field. The result is null only when both are null.
        /// </summary>
        internal System.Windows.Forms.ContainerControl FindContainer()
		{
			if (this.Form != null)
				return this.Form;

			if (this.form == null)
				return null;

			return this.form;
        }
        
		/// <summary>
		/// A control that is itself a Form is returned directly. Otherwise FindForm runs under an
		/// asserted UIPermission for all windows when assertion is allowed. Any exception yields
		/// null, so null means either that no form was found or that the lookup failed.
		/// </summary>
		internal static Form FindFormHelper(Control controlOnForm)
		{
			if (controlOnForm == null)
				return null;

			// if this is a form then just return it
			Form form = controlOnForm as Form;

			if ( null != form )
				return form;

			try
			{
				System.Security.Permissions.UIPermission 
					uiPermission = new System.Security.Permissions.UIPermission( 
					System.Security.Permissions.UIPermissionWindow.AllWindows );

				if ( Utilities.CanAssert )
					uiPermission.Assert();

				return controlOnForm.FindForm();
			}
			catch  ( Exception )
			{
			}

			return null;
        }
        #endregion //FindContainer

        #region GetCaptionButtonImage

        /// <summary>
        /// High contrast always gets the plain bitmap for the button. Office2007 picks its bitmap
        /// by color scheme and, for minimize, maximize, close and restore, by MDI-child state.
        /// Office2010, WindowsVista and ScenicRibbon share one set, and Office2013 has its own. For
        /// example, Close on an MDI child in the Office2007 Black scheme yields
        /// CloseWindowMdi2007Black. A button id outside the five handled cases returns null.
        /// </summary>
        internal Image GetCaptionButtonImage(SystemButtonId button, bool isMdiChild)
        {
            switch (button)
            {
                case SystemButtonId.Minimize:
                    if (!Utilities.IsHighContrast)
                    {
                        switch (this.StyleResolved)
                        {
                            case UltraFormStyle.Office2007:
                                if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MinimizeWindowMdi2007Blue : CachedBitmapIndex.MinimizeWindow2007Blue);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MinimizeWindowMdi2007Black : CachedBitmapIndex.MinimizeWindow2007Black);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MinimizeWindowMdi2007Silver : CachedBitmapIndex.MinimizeWindow2007Silver);
                                // The break leaves only the inner style switch. An Office2007
                                // color scheme outside blue, black and silver therefore falls
                                // through to the plain MinimizeWindow bitmap, and the same pattern
                                // holds for every button below.
                                break;
                            case UltraFormStyle.Office2010:
                            case UltraFormStyle.WindowsVista:
                            case UltraFormStyle.ScenicRibbon:
                                return this.GetCachedBitmap(CachedBitmapIndex.MinimizeWindow2010);
                            case UltraFormStyle.Office2013:
                                return this.GetCachedBitmap(CachedBitmapIndex.MinimizeWindow2013);
                        }
                    }
                    return this.GetCachedBitmap(CachedBitmapIndex.MinimizeWindow);

                case SystemButtonId.Maximize:
                    if (!Utilities.IsHighContrast)
                    {
                        switch (this.StyleResolved)
                        {
                            case UltraFormStyle.Office2007:
                                if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MaximizeWindowMdi2007Blue : CachedBitmapIndex.MaximizeWindow2007Blue);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MaximizeWindowMdi2007Black : CachedBitmapIndex.MaximizeWindow2007Black);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.MaximizeWindowMdi2007Silver : CachedBitmapIndex.MaximizeWindow2007Silver);
                                break;
                            case UltraFormStyle.Office2010:
                            case UltraFormStyle.WindowsVista:
                            case UltraFormStyle.ScenicRibbon:
                                return this.GetCachedBitmap(CachedBitmapIndex.MaximizeWindow2010);
                            case UltraFormStyle.Office2013:
                                return this.GetCachedBitmap(CachedBitmapIndex.MaximizeWindow2013);
                        }
                    }
                    return this.GetCachedBitmap(CachedBitmapIndex.MaximizeWindow);

                case SystemButtonId.Close:
                    if (!Utilities.IsHighContrast)
                    {
                        switch (this.StyleResolved)
                        {
                            case UltraFormStyle.Office2007:
                                if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.CloseWindowMdi2007Blue : CachedBitmapIndex.CloseWindow2007Blue);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.CloseWindowMdi2007Black : CachedBitmapIndex.CloseWindow2007Black);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.CloseWindowMdi2007Silver : CachedBitmapIndex.CloseWindow2007Silver);
                                break;
                            case UltraFormStyle.Office2010:
                            case UltraFormStyle.WindowsVista:
                            case UltraFormStyle.ScenicRibbon:
                                return this.GetCachedBitmap(CachedBitmapIndex.CloseWindow2010);
                            case UltraFormStyle.Office2013:
                                return this.GetCachedBitmap(CachedBitmapIndex.CloseWindow2013);
                        }
                    }
                    return this.GetCachedBitmap(CachedBitmapIndex.CloseWindow);

                case SystemButtonId.Restore:
                    if (!Utilities.IsHighContrast)
                    {
                        switch (this.StyleResolved)
                        {
                            case UltraFormStyle.Office2007:
                                if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.RestoreWindowMdi2007Blue : CachedBitmapIndex.RestoreWindow2007Blue);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.RestoreWindowMdi2007Black : CachedBitmapIndex.RestoreWindow2007Black);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
                                    return this.GetCachedBitmap(isMdiChild ? CachedBitmapIndex.RestoreWindowMdi2007Silver : CachedBitmapIndex.RestoreWindow2007Silver);
                                break;
                            case UltraFormStyle.Office2010:
                            case UltraFormStyle.WindowsVista:
                            case UltraFormStyle.ScenicRibbon:
                                return this.GetCachedBitmap(CachedBitmapIndex.RestoreWindow2010);
                            case UltraFormStyle.Office2013:
                                return this.GetCachedBitmap(CachedBitmapIndex.RestoreWindow2013);
                        }
                    }
                    return this.GetCachedBitmap(CachedBitmapIndex.RestoreWindow);

                // The context help bitmaps have no MDI-child variants, so isMdiChild has no effect
                // on this button.
                case SystemButtonId.ContextHelp:
                    if (!Utilities.IsHighContrast)
                    {
                        switch (this.StyleResolved)
                        {
                            case UltraFormStyle.Office2007:
                                if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue)
                                    return this.GetCachedBitmap(CachedBitmapIndex.ContextHelp2007Blue);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black)
                                    return this.GetCachedBitmap(CachedBitmapIndex.ContextHelp2007Black);
                                else if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
                                    return this.GetCachedBitmap(CachedBitmapIndex.ContextHelp2007Silver);
                                break;
                            case UltraFormStyle.Office2010:
                            case UltraFormStyle.WindowsVista:
                            case UltraFormStyle.ScenicRibbon:
                                return this.GetCachedBitmap(CachedBitmapIndex.ContextHelp2010);
                            case UltraFormStyle.Office2013:
                                return this.GetCachedBitmap(CachedBitmapIndex.ContextHelp2013);
                        }
                    }
                    return this.GetCachedBitmap(CachedBitmapIndex.ContextHelp);
            }
            return null;
        }

        #endregion //GetCaptionButtonImage

        #region GetDockAreas

        /// <summary>
        /// The manager's own array reference is returned, so writing to its elements changes the
        /// registered dock areas.
        /// </summary>
        internal UltraFormDockArea[] GetDockAreas()
		{
			return this.dockAreas;
		}
        #endregion //GetDockAreas

        #region GetValidDockArea

        /// <summary>
        /// Each slot is scanned and matched on the dock area's own DockedPosition rather than on
        /// its index. Empty slots are skipped, and the first match or null is returned.
        /// </summary>
        internal UltraFormDockArea GetValidDockArea(DockedPosition dockedPosition)
		{
			UltraFormDockArea[] dockAreas = this.GetDockAreas();

			for (int i = 0; i < dockAreas.Length; i++)
			{
				UltraFormDockArea dockArea = dockAreas[i];

				if (null != dockArea && dockArea.DockedPosition == dockedPosition)
					return dockArea;
			}

			return null;
        }
        #endregion //GetValidDockArea

        #region HasGlowBorders

        /// <summary>
        /// True only at runtime with the Office2013 resolved style; design mode or any other style
        /// gives false.
        /// </summary>
        internal bool HasGlowBorders
        {
            get
            {
                return !(this.IsDesignMode || this.StyleResolved != UltraFormStyle.Office2013);
            }
        }
        #endregion //HasGlowBorders

        #region HideToolTip

        /// <summary>
        /// Does nothing when no tooltip exists. Once Hide returns, the old instance is disposed at
        /// once if the form is gone, disposing or without a handle. Otherwise disposal is posted
        /// with BeginInvoke, so it runs on the form's UI thread after the current message
        /// completes.
        /// </summary>
        internal void HideToolTip()
        {
			if ( null != this.toolTip )
			{
				Infragistics.Win.ToolTip toolTipCopy = this.toolTip;

				// Set the toolTip to null and call its Hide method after that so in case
				// Hide ends up displaying a tooltip again, the new one is kept.
				//
				this.toolTip = null;

				toolTipCopy.Hide();

				if ( ! (null != this.Form && ! this.Form.Disposing && this.Form.IsHandleCreated) )
				{
					UltraFormManager.DisposeToolTipHelper( toolTipCopy );
				}
				else
				{
					this.Form.BeginInvoke( new DisposeToolTipDelegate( UltraFormManager.DisposeToolTipHelper ), new object[] { toolTipCopy } );
				}
			}
        }
        #endregion //HideToolTip

        #region HookGlowManager

        /// <summary>
        /// A glow manager bound to a different form is disposed first, so the instance never
        /// outlives a change of form. When glow applies and a form exists, the manager is created
        /// if needed and hides on an inactive form. Its sizability follows the display style:
        /// Normal gives True, Standard and maximized MDI child give False, and a normal MDI child
        /// gives Default. Without glow, any existing manager is disposed and cleared.
        /// </summary>
        private void HookGlowManager()
        {
            if (glowManager != null && glowManager.FormToShadow != this.form)
            {
                glowManager.Dispose();
                glowManager = null;
            }

            if (this.HasGlowBorders && this.form != null)
            {
                if (glowManager == null)
                {
                    glowManager = new FormGlowManager(this.form);
                    glowManager.HideOnNonActiveForm = true;
                }

                switch (this.FormStyleSettings.FormDisplayStyleResolved)
                {
                    case UltraWinToolbars.FormDisplayStyle.Normal:
                        glowManager.IsFormSizable = DefaultableBoolean.True;
                        break;
                    case UltraWinToolbars.FormDisplayStyle.MDIChildMaximized:
                    case UltraWinToolbars.FormDisplayStyle.Standard:
                        glowManager.IsFormSizable = DefaultableBoolean.False;
                        break;
                    case UltraWinToolbars.FormDisplayStyle.MDIChildNormal:
                        glowManager.IsFormSizable = DefaultableBoolean.Default;
                        break;
                }
            }
            else if (glowManager != null)
            {
                glowManager.Dispose();
                glowManager = null;
            }
        }
        #endregion //HookGlowManager

		#region InternalGetService

		/// <summary>
		/// Exposes the component's protected GetService to internal callers.
		/// </summary>
		internal object InternalGetService( Type service )
		{
			return this.GetService( service );
		}
		#endregion

		#region InternalSetMdiParentManager

		/// <summary>
		/// Only the reference is stored, and nothing is refreshed. Once it is set, an MDI child no
		/// longer takes the self-refresh branch of OnTabbedMdiManagerEnabledChanged.
		/// </summary>
		internal void InternalSetMdiParentManager( Infragistics.Win.UltraWinForm.UltraFormManager mdiParentManager )
		{
			this.mdiParentManager = mdiParentManager;
		}
		#endregion

        #region IsDesignMode

        internal bool IsDesignMode
		{
			get
			{
                return this.DesignMode;
			}
		}
        #endregion //IsDesignMode

        #region IsFormActiveInternal
        /// <summary>
        /// Reading this property has a side effect: when the activity differs from the last value
        /// read, the new value is stored and FormActivationChanged is raised. If the last value was
        /// false and the form is now active, the event fires once, and later true reads raise
        /// nothing. The event therefore fires only when this getter is read.
        /// </summary>
        internal bool IsFormActiveInternal
        {
            get
            {
                bool isFormActive = this.IsFormActive;

                if (isFormActive != this.lastIsFormActive)
                {
                    this.lastIsFormActive = isFormActive;

                    EventHandler handler = (EventHandler)this.Events[UltraFormManager.EVENT_FORMACTIVATIONCHANGED];
                    if (null != handler)
                        handler(this, System.EventArgs.Empty);
                }

                return isFormActive;
            }
        }

        /// <summary>
        /// The form counts as active when it or a form it owns is active. An override changes what
        /// feeds the activation-changed event above.
        /// </summary>
        protected virtual bool IsFormActive
        {
            get
            {
                return Utilities.IsFormOrOwnedFormActive(this.Form, (Form)null);
            }
        }
        #endregion //IsFormActiveInternal

        #region LightenColor

        /// <summary>
        /// The default overload adds 5 to each color channel.
        /// </summary>
        internal static Color LightenColor(Color color)
        {
            return UltraFormManager.LightenColor(color, 5);
        }
        /// <summary>
        /// Each RGB channel is raised by amount and clamped at 255, and alpha is kept. For example,
        /// ARGB (255, 252, 10, 128) with amount 5 gives (255, 255, 15, 133). A negative amount can
        /// push a channel below 0, which Color.FromArgb rejects with ArgumentException.
        /// </summary>
        internal static Color LightenColor(Color color, int amount)
        {
            return Color.FromArgb(
                color.A,
                Math.Min(color.R + amount, 255),
                Math.Min(color.G + amount, 255),
                Math.Min(color.B + amount, 255));
        }
        #endregion //LightenColor

        #region NotifyAccessibilityFocusChange

        internal void NotifyAccessibilityFocusChange()
		{
			this.NotifyAccessibilityClients(System.Windows.Forms.AccessibleEvents.Focus);         						
		}
		internal void NotifyAccessibilityClients(AccessibleEvents eventID)
		{
			if (null != this.dockAreas)
			{
				for (int i = 0; i < this.dockAreas.Length; i ++ )
				{
					UltraFormDockArea dockArea = this.dockAreas[i];

					if (null != dockArea)
					{
						switch (dockArea.DockedPosition)
						{
							case DockedPosition.Top:
							break;
						}
					}
				}
			}
		}
        #endregion //NotifyAccessibilityFocusChange
		
		#region RefreshEnteredElementsOnDockAreas

		/// <summary>
		/// Every slot of the array is passed on, including empty ones, so RefreshLastElementEntered
		/// receives null for positions with no dock area.
		/// </summary>
		internal void RefreshEnteredElementsOnDockAreas( )
		{
			UltraFormDockArea[] childDockAreasLocal = this.GetDockAreas( );

			if ( null != childDockAreasLocal )
			{
				for ( int i = 0; i < childDockAreasLocal.Length; i++ )
				{
					FormManagerUtilities.RefreshLastElementEntered( childDockAreasLocal[i] );
				}
			}
		}
		#endregion 
	
		#region RefreshStatusBar

		/// <summary>
		/// Does nothing in design mode or without a form. Each IStatusBar among the form's direct
		/// controls gets AutoSense turned off and is bound to this manager. Because autoSense is
		/// false here, StatusText is always set to null.
		/// </summary>
		private void RefreshStatusBar()
		{
            if (this.IsDesignMode ||
                this.Form == null)
                return;

			bool autoSense = false;
			string statusText = null;

			foreach (Control control in this.Form.Controls)
			{
				IStatusBar statusBar = control as IStatusBar;

				if (statusBar != null)
				{
					statusBar.AutoSense = autoSense;

					if (autoSense == false)
						statusBar.StatusText = statusText;

					statusBar.ToolbarsManager = this;
				}
			}
        }
        #endregion //RefreshStatusBar
		  
        #region RefreshPreferredViewStyleOnSiblingComponents

        /// <summary>
        /// Runs only after initialization, and only once the form's handle exists. Direct child
        /// status bars are bound to this manager. For forms that are not MDI children, a tabbed MDI
        /// manager that is present is also bound to it.
        /// </summary>
        private void RefreshPreferredViewStyleOnSiblingComponents()
        {
			if ( !this.Initialized )
				return;

			Form thisForm = this.Form;

			if ( null == thisForm || !thisForm.IsHandleCreated )
				return;

			// Iterate the controls looking for status bars that need to be
			// hooked up with this form manager.
			foreach (Control c in thisForm.Controls)
			{
				IStatusBar statusBar = c as IStatusBar;

				if (statusBar != null)
					statusBar.ToolbarsManager = this;
			}            

            // Mdi children don't hook up the tabbed mdi manager.
            if (this.form != null && this.form.IsMdiChild == false)
            {
				if (this.IsTabbedMdi || this.tabbedMdiManager != null)
                {
                    if (this.tabbedMdiManager != null)
                        this.tabbedMdiManager.ToolbarsManager = this;
                }
            }
        }
        #endregion //RefreshPreferredViewStyleOnSiblingComponents

        #region SetCurrentFormDisplayStyle

        /// <summary>
        /// Setting the current value again is a no-op. A real change stores the value, notifies the
        /// style settings of the caption change when they exist, and resets the cached resolved
        /// style. FormDisplayStyleChanged is raised last, so handlers see the new value with the
        /// caches already reset.
        /// </summary>
        private void SetCurrentFormDisplayStyle(UltraWinToolbars.FormDisplayStyle newValue)
        {
            if (newValue != this.currentFormDisplayStyle)
            {
                this.currentFormDisplayStyle = newValue;

                if (this.formStyleSettings != null)
                {
                    this.formStyleSettings.OnCaptionContainerResized();
                    this.formStyleSettings.OnFormCaptionChanged();
                }
                
                this.FormStyleSettings.ResetCachedResolvedStyle();

                EventHandler handler = (EventHandler)this.Events[UltraFormManager.EVENT_FORMDISPLAYSTYLECHANGED];
                if (null != handler)
                    handler(this, System.EventArgs.Empty);
            }
        }
        #endregion //SetCurrentFormDisplayStyle
    }
}
