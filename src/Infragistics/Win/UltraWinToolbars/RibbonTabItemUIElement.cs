/*
 * Draws and describes the header of one ribbon tab, built on the generic tab item element and
 * using the ribbon's tab manager. DrawBorders draws its own border for an active tab, or for a
 * selected contextual tab under the Office2007 style. Every other tab, and any tab in high
 * contrast mode, falls back to the base border. After drawing, the element outlines the tab when
 * the customize dialog has it selected. Its style role comes from the tab, and its automation
 * provider comes from the RibbonTab found in its context.
 */
namespace Infragistics.Win.UltraWinToolbars
{
    using System.Drawing;
    using System.Windows.Forms;

    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinTabs;
	using Infragistics.Win.UIAutomation;

	/// <summary>
	/// For internal UI element use only.
	/// </summary>
	public class RibbonTabItemUIElement : TabItemUIElement
	{
		private RibbonTab tab;

		#region Constructor

		/// <summary>
		/// The tab must not be null, because tab.Ribbon.TabManager is read before the constructor
		/// body runs.
		/// </summary>
		internal RibbonTabItemUIElement( UIElement parent, RibbonTab tab ) : base( parent, tab, tab.Ribbon.TabManager )
		{
			this.tab = tab;

			// Prevent font formatting
			this.ShouldUseTypographicFormatString = false;
		}

		#endregion Constructor

		#region DrawBorders
		
		protected override void DrawBorders(ref UIElementDrawParams drawParams)
		{
			if (Infragistics.Win.Utilities.IsHighContrast)
			{
				base.DrawBorders(ref drawParams);
				return;
			}
			RibbonTab ribbonTab = this.TabItem as RibbonTab;
			// Both flags come from the ribbon's tab provider; a null ribbonTab leaves both false,
			// so the custom branch below is only entered with a non-null tab.
			bool activeTab = ribbonTab == null ? false : (ribbonTab.Ribbon.TabProvider.GetTabItemState(this.TabItem) & TabState.Active) != 0;
			bool selectedTab = ribbonTab == null ? false : (ribbonTab.Ribbon.TabProvider.GetTabItemState(this.TabItem) & TabState.Selected) != 0;
			// Since && binds tighter than ||, this reads as (contextual and Office2007 and
			// selected) or active, so an active tab takes the custom path whatever its group or
			// style.
			if (ribbonTab != null && ribbonTab.ContextualTabGroup != null && ribbonTab.ToolbarsManager.StyleResolved == ToolbarStyle.Office2007 && selectedTab || activeTab)
			{
				Color borderColor = drawParams.AppearanceData.BorderColor;
				Rectangle tabItemRect = drawParams.Element.Rect;
				if (activeTab || selectedTab)
				{
					// The side lines keep the unblended appearance color, while only DrawVS2005Tab
					// receives the blended one.
					Color oldBorderColor = borderColor;
					AppearanceData data = new AppearanceData();
					AppearancePropFlags flags = AppearancePropFlags.BorderColor;
					ribbonTab.Ribbon.ResolveTabClientAreaAppearance(ref data, ref flags);
					if (data.BorderColor != Color.Empty)
					{
						// The blend weights the appearance border at 0.35 and the tab client area
						// border at 0.65; an empty client border color leaves the original
						// untouched.
						borderColor = DrawUtility.CombineRgbColors(borderColor, 35M / 100, data.BorderColor, 65M / 100);
					}
					Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, oldBorderColor);
					drawParams.Graphics.DrawLine(pen, new Point(tabItemRect.Left + 1, tabItemRect.Top + 2), new Point(tabItemRect.Left + 1, tabItemRect.Bottom - 1));
					drawParams.Graphics.DrawLine(pen, new Point(tabItemRect.Right - 2, tabItemRect.Top + 2), new Point(tabItemRect.Right - 2, tabItemRect.Bottom - 1));
				}
				ribbonTab.Ribbon.DrawVS2005Tab(ref drawParams, borderColor, this.TabItem);
				bool hot = (ribbonTab.Ribbon.TabProvider.GetTabItemState(this.TabItem) & TabState.Hot) != 0;
				Color backColor = drawParams.AppearanceData.BackColor;
				// Translucent whites, at alpha 175 and 75, used for the top highlight of gradient
				// tabs.
				Color white = Color.FromArgb(175, Color.White);
				Color white2 = Color.FromArgb(75, Color.White);
				Pen whitePen = drawParams.GetPen(DrawCache.PenType.Solid, white);
				Pen white2Pen = drawParams.GetPen(DrawCache.PenType.Solid2, white2);
				if (this.TabManager.TabOrientationResolved == TabOrientation.TopLeft)
				{
					if (Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Black ||
						Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Silver)
					{
						// With a Black or Silver scheme, a hot or active tab gets three
						// back-colored rows: Left+1..Right-2 at Top+2, Left+2..Right-3 at Top+1
						// and Left+3..Right-4 at Top. These narrow upward to round the corners,
						// and the white highlight is skipped.
						if (hot || activeTab)
						{
							Pen pen = drawParams.GetPen(DrawCache.PenType.Solid, backColor);
							drawParams.Graphics.DrawLine(pen, new Point(tabItemRect.Left + 1, tabItemRect.Top + 2), new Point(tabItemRect.Right - 2, tabItemRect.Top + 2));
							drawParams.Graphics.DrawLine(pen, new Point(tabItemRect.Left + 2, tabItemRect.Top + 1), new Point(tabItemRect.Right - 3, tabItemRect.Top + 1));
							drawParams.Graphics.DrawLine(pen, new Point(tabItemRect.Left + 3, tabItemRect.Top), new Point(tabItemRect.Right - 4, tabItemRect.Top));
							return;
						}
					}

					ToolbarStyle toolbarStyle = ribbonTab.ToolbarsManager.StyleResolved;
					// Vertical-gradient tabs under styles other than Office2010 and Office2013 get
					// a stronger white line at Top+3 and a fainter, one-pixel-narrower line above
					// it.
					if (drawParams.AppearanceData.BackGradientStyle == GradientStyle.Vertical && toolbarStyle != ToolbarStyle.Office2010 && toolbarStyle != ToolbarStyle.Office2013)
					{
						drawParams.Graphics.DrawLine(whitePen, new Point(tabItemRect.Left + 1, tabItemRect.Top + 3), new Point(tabItemRect.Right - 2, tabItemRect.Top + 3));
						drawParams.Graphics.DrawLine(white2Pen, new Point(tabItemRect.Left + 2, tabItemRect.Top + 2), new Point(tabItemRect.Right - 3, tabItemRect.Top + 2));
						return;
					}
				}
				// Every case in this branch returns without the base border.
				return;
			}

			base.DrawBorders(ref drawParams);
		}
		#endregion DrawBorders

		#region OnAfterDraw

		/// <summary>
		/// Performs default drawing functionality
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void OnAfterDraw( ref	UIElementDrawParams drawParams )
		{
			// Draw the tool selection rectangle.
			// 
			ControlUIElementBase ctlUI = drawParams.ControlElement;
			UltraToolbarsManager manager = null != ctlUI ? ctlUI.UltraControl as UltraToolbarsManager : null;
			// The outline is only drawn while customizing and when the dialog's selected object is
			// this very tab item; inflating by -1 pulls it one pixel inside the borders on each
			// side.
			if ( null != manager && manager.Customizing && null != manager.CustomizeDialog &&
				manager.CustomizeDialog.SelectedObject == this.TabItem )
			{
				manager.DrawToolSelectionRect( Rectangle.Inflate( this.RectInsideBorders, -1, -1 ), ref drawParams );
			}

			base.OnAfterDraw( ref drawParams );
		}

		#endregion // OnAfterDraw

		#region UIRole

		/// <summary>
		/// Returns the UIRole from the Tab or null
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{

			get
			{
				return this.tab.UIRole;
			}
		}

		#endregion //UIRole

		#region IsUiaElement
		/// <summary>
		/// Indicates if this element can provide UIA data
		/// </summary>
		public override bool IsUiaElement { get { return true; } }
		#endregion //IsUiaElement	
    
		#region UIAutomationProvider
		/// <summary>
		/// The IRawElementProviderFragment-providing object for UIAutomation purposes
		/// </summary>
		public override System.Windows.Automation.Provider.IRawElementProviderFragment UIAutomationProvider
		{
			get
			{
				// A null result is returned when no RibbonTab context implements
				// IProvideUIAutomation.
				IProvideUIAutomation context = this.GetContext(typeof(RibbonTab)) as IProvideUIAutomation;
				return context == null ? null : context.UIAutomationProvider;
			}
		}
		#endregion //UIAutomationProvider
	}
}
