#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinMaskedEdit;

#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents a UIElement that draws the area in a <see cref="UltraToolbarsManager"/> that displays <see cref="ToolBase"/> elements from <see cref="RibbonGroup"/> objects. This class manages child UIElements of type <see cref="RibbonTabRowUIElement"/>
	/// </summary>
	public class RibbonTabItemAreaUIElement : Infragistics.Win.UltraWinTabs.TabGroupUIElement, IElementSupportsGlass
	{
		#region Private Vars

		/// <summary>
		/// Win32 non-client hit-test code for the title bar.
		/// </summary>
		private const int HTCAPTION = 2;

		private Ribbon ribbon = null;

		#endregion //Private Vars

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="ribbon">The associated ribbon</param>
		internal RibbonTabItemAreaUIElement(UIElement parent, Ribbon ribbon)
			: base(parent, ribbon.TabManager)
		{
			this.ribbon = ribbon;
		}
		#endregion //Constructor		

		#region CreateTabRowUIElement
		/// <summary>
		/// Creates a new instance of UIElement to represent a tab row
		/// </summary>
		/// <returns>An instance of <see cref="TabRowUIElement"/> used to represent tab row in the item area</returns>
		protected override Infragistics.Win.UltraWinTabs.TabRowUIElement CreateTabRowUIElement()
		{
			return new RibbonTabRowUIElement(this);
		}
		#endregion //CreateTabRowUIElement

		#region Ribbon
		/// <summary>
		/// Returns the associated ribbon
		/// </summary>
		public Ribbon Ribbon
		{
			get { return this.ribbon; }
		}
		#endregion //Ribbon

        #region UIRole
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                // Assumes a ribbon is set. A null manager yields no role.
                UltraToolbarsManager manager = this.ribbon.ToolbarsManager;

                if (manager == null)
                    return null;

                return StyleUtils.GetRole(manager, StyleUtils.Role.RibbonTabItemArea);
            }
        }
        #endregion

		#region Helper Methods
		
		#region Initialize
		internal void Initialize( Ribbon ribbon )
		{			
			this.ribbon = ribbon;
		}
		#endregion Initialize

		#endregion //Helper Methods

		#region IElementSupportsGlass Members
		bool IElementSupportsGlass.ShouldDrawTextWithGlow
		{
			get 
			{ return false; }
		}

		bool IElementSupportsGlass.SupportsGlass
		{
			get
			{
				Ribbon ribbon = this.Ribbon;
				// Glass is used only at run time on the glass area, and never for the Fluent,
				// Scenic or Office 2013 styles.
				bool result = !ribbon.IsDesignMode && ribbon.IsOnGlassArea;
				if (result)
				{
					switch (ribbon.Style)
					{
						case RibbonStyle.Fluent:
						case RibbonStyle.Scenic:
						case RibbonStyle.Office2013:
							result = false;
							break;
					}
				}
				return result;
			}
		}
		#endregion //IElementSupportsGlass Members

        #region GetNonClientHitTestCode
        /// <summary>
        /// Returns the HTCAPTION hit test code if the <paramref name="point"/> is within this element's rect to the right of the last visible tab item.
        /// </summary>
        /// <param name="point">The point in client coordinates.</param>
        /// <returns>HTCAPTION (2) hit test code if the point is within this element's rect to the right of the last visible tab item, otherwise the base hit test code.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override int GetNonClientHitTestCode(Point point)
        {
            UltraToolbarsManager manager = this.ribbon.ToolbarsManager;
            // Only Office 2010 and 2013 styles turn the empty tab row into caption area, which
            // lets the window be dragged there.
            if (manager != null && (manager.StyleResolved == ToolbarStyle.Office2010 || manager.StyleResolved == ToolbarStyle.Office2013))
            {
                Rectangle rectInsideBorders = this.RectInsideBorders;
                if (rectInsideBorders.Contains(point))
                {
                    rectInsideBorders = this.RectInsideBorders;
                    int x = rectInsideBorders.Left;
                    ITabItem tabItem = this.TabManager.LastVisibleTabItem;
                    TabItemUIElement tabItemUIElem = this.GetDescendant(typeof(TabItemUIElement), tabItem) as TabItemUIElement;

                    // The last visible tab may have no element, for example when it is scrolled
                    // out. The walk goes backwards to the nearest tab that has one. If none is
                    // found, x stays at the left edge, so any point inside counts as caption.
                    while (tabItemUIElem == null)
                    {
                        tabItem = this.TabManager.GetPreviousVisibleTabItem(tabItem);

                        if (tabItem == null)
                            break;

                        tabItemUIElem = this.GetDescendant(typeof(TabItemUIElement), tabItem) as TabItemUIElement;
                    }

                    #region SetPoint
                    if (tabItemUIElem != null)
                    {
                        rectInsideBorders = tabItemUIElem.Rect;
                        x = Math.Max(rectInsideBorders.Right, x);
                    }
                    #endregion

                    // Points exactly on the last tab's right edge are not treated as caption.
                    if (point.X > x)
                        return HTCAPTION;
                }

            }
            return base.GetNonClientHitTestCode(point);
        }
        #endregion //GetNonClientHitTestCode
	}
}
