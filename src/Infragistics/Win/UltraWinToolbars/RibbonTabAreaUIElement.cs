/*
 * Lays out the ribbon's tab area and rebuilds its child elements in a fixed order on each layout
 * pass. The order is an optional tab-shaped application menu button, an optional tab item toolbar
 * on the right, the scrollable tab header strip inside a pager, and then either the selected tab's
 * page with its shadow or a thin line. Child elements are created lazily by properties and reused
 * across passes. The tab header element is recreated whenever it no longer belongs to the current
 * ribbon or tab manager. Descendant searches are steered so that tool elements are found only
 * where their owner is a ribbon group or the tab item toolbar.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinMaskedEdit;
using HotkeyPrefix = System.Drawing.Text.HotkeyPrefix;
using System.Drawing.Drawing2D;
namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Represents a UIElement that draws the area in a <see cref="UltraToolbarsManager"/> that displays <see cref="ToolBase"/> elements from <see cref="RibbonGroup"/> objects. This class manages a child UIElement of type <see cref="RibbonTabPageUIElement"/>
	/// </summary>
	public class RibbonTabAreaUIElement : UIElement
	{
		#region Private Vars
		/// <summary>
		/// Can be replaced by Initialize, so the lazily created children read the ribbon through
		/// this field each time they are used.
		/// </summary>
		private Ribbon ribbon							= null;
		private UIElement tabItemAreaElement			= null;
		private RibbonTabPageUIElement tabPageElement	= null;
		private RibbonPagerAreaUIElement pagerAreaElement = null;
		private Infragistics.Win.UltraWinTabs.TabLineUIElement lineElement		= null;
		private RibbonTabPageShadowUIElement tabPageShadowElement = null;
		private ScenicApplicationMenuButtonUIElement scenicApplicationMenuButtonElement = null;
		#endregion //Private Vars

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent UIElement</param>
		/// <param name="ribbon">The associated ribbon</param>
		internal RibbonTabAreaUIElement( UIElement parent, Ribbon ribbon ) : base( parent )
		{
			this.ribbon = ribbon;
		}
		#endregion //Constructor		
    
		#region LineElement
		/// <summary>
		/// Creates the element on first access. Each later access calls Reset with the current tab
		/// manager, so a reused element follows a ribbon swapped in by Initialize.
		/// </summary>
		private Infragistics.Win.UltraWinTabs.TabLineUIElement LineElement
		{
			get
			{
				if ( lineElement == null )
				{
					lineElement = new Infragistics.Win.UltraWinTabs.TabLineUIElement( this, this.Ribbon.TabManager );
				}
				else
				{
					lineElement.Reset(this.ribbon.TabManager);
				}
				return lineElement;
			}
		}
		#endregion //LineElement

		#region PagerAreaElement
		/// <summary>
		/// The field is assigned before ContentElement is set. When TabItemAreaElement then reads
		/// PagerAreaElement.ContentAreaElement, it gets this same pager rather than recursing into
		/// a second creation.
		/// </summary>
		internal RibbonPagerAreaUIElement PagerAreaElement
		{
			get
			{
				if ( this.pagerAreaElement == null )
				{
					this.pagerAreaElement = new RibbonPagerAreaUIElement( this, this.ribbon );
					this.pagerAreaElement.ContentElement = this.TabItemAreaElement;
				}

				return this.pagerAreaElement;
			}
		}
		#endregion //PagerAreaElement

		#region Ribbon
		/// <summary>
		/// Returns the ribbon instance
		/// </summary>
		public Ribbon Ribbon
		{
			get{ return this.ribbon; }
		}
		#endregion //Ribbon
		
		#region ScenicApplicationMenuButtonElement
		private ScenicApplicationMenuButtonUIElement ScenicApplicationMenuButtonElement
		{
			get
			{
				if (this.scenicApplicationMenuButtonElement == null)
				{
					this.scenicApplicationMenuButtonElement = new ScenicApplicationMenuButtonUIElement(this);
				}

				return this.scenicApplicationMenuButtonElement;
			}
		}
		#endregion //ScenicApplicationMenuButtonElement
		
		#region TabItemAreaElement
		/// <summary>
		/// The header element is created as a child of the pager's content area, which makes the
		/// pager its scroll viewport.
		/// </summary>
		private UIElement TabItemAreaElement
		{
			get
			{
				// Realize a new tab area ui-element if necessary.
				// 
				if ( null == this.tabItemAreaElement 
					|| this.tabItemAreaElement.Disposed
					|| this.tabItemAreaElement is RibbonTabItemAreaUIElement
						&& ((RibbonTabItemAreaUIElement)this.tabItemAreaElement).Ribbon != this.ribbon
						|| ! this.ribbon.TabManager.IsSameTabAreaUIElement( this.tabItemAreaElement ) )
				{
					// Because && binds tighter than ||, the ribbon comparison applies only when
					// the element is a RibbonTabItemAreaUIElement. The element is also recreated
					// when it is null or disposed, or when the tab manager does not recognize it.
					this.tabItemAreaElement = this.ribbon.TabManager
						.CreateTabAreaUIElement( this.PagerAreaElement.ContentAreaElement );
				}

				return this.tabItemAreaElement;
			}
		}
		#endregion //TabItemAreaElement
		
		#region TabPageElement
		internal RibbonTabPageUIElement TabPageElement
		{
			get
			{
				if ( null == this.tabPageElement )
				{
					this.tabPageElement = new RibbonTabPageUIElement( this );
				}

				return this.tabPageElement;
			}
		}
		#endregion //TabPageElement

		#region TabPageShadowElement
		internal RibbonTabPageShadowUIElement TabPageShadowElement
		{
			get
			{
				if (this.tabPageShadowElement == null)
				{
					this.tabPageShadowElement = new RibbonTabPageShadowUIElement(this);
				}

				return this.tabPageShadowElement;
			}
		}
		#endregion TabPageShadowElement

		#region Helper Methods
		
		#region Initialize
		internal void Initialize( Ribbon ribbon )
		{			
			this.ribbon = ribbon;
		}
		#endregion Initialize
		
		#region CalculateWidthOfTabShappedFileMenuButton
		/// <summary>
		/// Stores the larger of two widths in the ribbon metrics: the width of "WWWW" in the tab
		/// font, and the caption width plus the button image width. For example, a caption of 40
		/// plus a 16-pixel image gives 56; if "WWWW" measures 48, the result is 56.
		/// </summary>
		internal void CalculateWidthOfTabShappedFileMenuButton()
		{
			int width = -1;

			System.Drawing.Font tabFont = this.ribbon.CreateTabMetricsFont();

			// The font from CreateTabMetricsFont is disposed once measuring ends.
			using (tabFont)
			{
				AppearanceData appData = new AppearanceData();
				AppearancePropFlags requestedProps;

				int toolbarMeasureWidth, captionMeasureWidth;
				UltraToolbarsManager manager = this.ribbon != null ? this.ribbon.ToolbarsManager : null;
				toolbarMeasureWidth = captionMeasureWidth = 0;
				// With no toolbars manager, both text widths stay 0, so the result is just the
				// image width, or 0 when there is no image.
				if (null != manager)
				{
					requestedProps = AppearancePropFlags.FontData;
					this.ScenicApplicationMenuButtonElement.InitAppearanceInternal(ref appData, ref requestedProps);

					toolbarMeasureWidth = manager.MeasureString(ref appData, tabFont, "WWWW").Width;

					if ( null != this.ribbon.FileMenuButtonCaption )
					{
						captionMeasureWidth = this.ribbon.ToolbarsManager.MeasureString( ref appData, tabFont, this.ribbon.FileMenuButtonCaption, false, HotkeyPrefix.Show, null, new StringFormat() ).Width;
					}
				}
				
				// In addition to the width of the text, we must add in the width of the image
				Image image = this.ScenicApplicationMenuButtonElement.GetImageForFileMenuButton();
				if(image != null)
				{
					captionMeasureWidth += image.Width;
				}

				width = Math.Max( captionMeasureWidth, toolbarMeasureWidth );
			}

			this.ribbon.Metrics.ScenicApplicationMenuButtonWidth = width;
		}
		#endregion CalculateWidthOfTabShappedFileMenuButton

		#region ContinueDescendantSearch

		/// <summary>
		/// Overriden. <see cref="UIElement.ContinueDescendantSearch"/>
		/// </summary>
		protected override bool ContinueDescendantSearch( Type type, object[] contexts )
		{
			// Searches never descend into these two element types from this element.
			if ( typeof(TaskPaneToolbarUIElement) == type ||
				typeof(RibbonCaptionAreaUIElement) == type )
				return false;

			if ( null != contexts )
			{
				// The first ToolBase context decides the result: continue only if the tool's owner
				// is a RibbonGroup or RibbonTabItemToolbar. A RibbonTabItemToolbar context seen
				// before any tool allows the search to continue.
				for (int i = 0; i < contexts.Length; i++)
				{
					if (contexts[i] is ToolBase)
					{
						ToolBase tool = (ToolBase)contexts[i];

						object owner = tool.Owner;

						return owner is RibbonGroup	||
							owner is RibbonTabItemToolbar;
					}
					else
					{
						if (contexts[i] is RibbonTabItemToolbar)
							return true;
					}
				}

				// When contexts are given but none of them decided the result, a search for a
				// ToolbarUIElement stops here. A null contexts array always continues.
				if ( typeof(ToolbarUIElement) == type )
					return false;
			}

			return true;
		}
		#endregion ContinueDescendantSearch	
	
		/// <summary>
		/// Overriden. Initializes the appearance for this element and the associated role.
		/// </summary>
		/// <param name="appearance">The appearance to be initialized.</param>
		/// <param name="requestedProps">
		/// The commands are used to quickly determine what properties of the appearance need to be resolved.
		/// </param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The ribbon resolves the tab area appearance first, and the base call then fills in
			// whatever is still requested.
			Ribbon ribbon = this.Ribbon;

			if (ribbon != null)
				ribbon.ResolveTabAreaAppearance(ref appearance, ref requestedProps);

			base.InitAppearance(ref appearance, ref requestedProps);
		}
		#endregion

		#region IsUiaDelegatingElement
		/// <summary>
		/// Overridden. Always returns true.
		/// </summary>
		public override bool IsUiaDelegatingElement
		{
			get { return true; }
		}
		#endregion //IsUiaDelegatingElement

		#region PositionChildElements
		/// <summary> 
		/// Causes objects to position themselves. 
		/// </summary> 
		protected override void PositionChildElements()
		{
            
			Rectangle rectInsideBorders = this.RectInsideBorders;

			// The existing toolbar element is pulled out before the child list is cleared, so it
			// can be reused instead of recreated.
			Infragistics.Win.UIElement originalToolbarElement = (UIElement)UIElement.ExtractExistingElement( this.childElementsCollection, typeof( ToolbarUIElement ), true );

			this.ChildElements.Clear();

			// Layout is skipped only when both the height and the width are zero or less.
			if ( rectInsideBorders.Height <= 0 && rectInsideBorders.Width <= 0 )
				return;

			Ribbon ribbon = this.Ribbon;

			// When the Office 2013 backstage is open, layout stops after the tab item toolbar is
			// placed, so no tab headers, page or line are added.
			bool openedWithScenic = ribbon != null && ribbon.IsOffice2013StyleBackStageOpen;

			// if the ribbon is null or we don't want any child elements then skip the rest
			if ( ribbon == null || ribbon.RibbonContainer == null )
				return;
			
			int toolbarWidth = 0;
			int tabItemAreaHeight = ribbon.Metrics.TabItemAreaElementHeight;
			RibbonStyle style = ribbon.Style;
			bool isOffice2010Style = style == RibbonStyle.Office2010;
			bool isOffice2013Style = style == RibbonStyle.Office2013;		
			bool addFileMenuButtonAfterDrawingTabPage = false;
			if ( (ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.TabShaped) &&
				!ribbon.IsOffice2013StyleBackStageOpen )
			{
				Rectangle rect = rectInsideBorders;
				int fileButtonOffsetFromLeftBorder = 0;
				if ( isOffice2010Style )
				{
					fileButtonOffsetFromLeftBorder = ApplicationMenu2010.FileMenuButtonOffsetFromLeftBorder;
				}
				
				// Office 2010 and 2013 buttons span the full tab item area height; other styles
				// are one pixel shorter.
				int heightMinusOne = isOffice2010Style || isOffice2013Style ? tabItemAreaHeight : tabItemAreaHeight-1;

				CalculateWidthOfTabShappedFileMenuButton();
				
				this.ScenicApplicationMenuButtonElement.Rect = new Rectangle
					(
					rect.X + fileButtonOffsetFromLeftBorder,
					rect.Y,
					ribbon.Metrics.ScenicApplicationMenuButtonWidth,
					heightMinusOne
					);

				// For these styles the button is added at the end of the child list, after the
				// page, line and pager.
				if (isOffice2010Style || isOffice2013Style)
				{
					addFileMenuButtonAfterDrawingTabPage = true;
				}
				else
				{
					this.ChildElements.Add(this.ScenicApplicationMenuButtonElement);
				}

                // Moves the application menu up by the tab item area height relative to its
                // button.
                this.Ribbon.ApplicationMenu.OffsetFromButton = new Point(0, -tabItemAreaHeight);
			}
			if ( ribbon.IsTabItemToolbarVisible )
			{
				if ( null == originalToolbarElement )
					originalToolbarElement = new ToolbarUIElement( this, ribbon.TabItemToolbar, ribbon.RibbonContainer );
				else
					( (ToolbarUIElement)originalToolbarElement ).InitializeElement( ribbon.TabItemToolbar );

				toolbarWidth = ribbon.Metrics.TabItemToolbarWidth;
                
				Rectangle rect = rectInsideBorders;
				// Right-aligns the toolbar. For example, an inside rect at X 0 with width 800 and
				// a toolbar width of 120 gives X 680.
				rect.X = rect.Right - toolbarWidth;
				rect.Width = toolbarWidth;

				rect.Height = tabItemAreaHeight;

				originalToolbarElement.Rect = rect;
				this.ChildElements.Add( originalToolbarElement );
			}

			if ( openedWithScenic )
				return;

			TabItemAreaDisplayStyle tabItemAreaDisplayStyle = ribbon.TabItemAreaDisplayStyleResolved;

			if (tabItemAreaDisplayStyle != TabItemAreaDisplayStyle.Hidden)
			{
				Rectangle tabItemAreaRect = rectInsideBorders;
				tabItemAreaRect.Height = tabItemAreaHeight;

				if (ribbon.FileMenuButtonStyleResolved == FileMenuButtonStyle.TabShaped && ribbon.Style == RibbonStyle.Office2010)
				{
					// Shifts the tab headers right by the same offset that the Office 2010
					// tab-shaped button uses from the left border.
					tabItemAreaRect.X += ApplicationMenu2010.FileMenuButtonOffsetFromLeftBorder; ;
				}

				tabItemAreaRect.X += ribbon.TabItemElementHorizontalInsetLeft;
				tabItemAreaRect.Width -= ribbon.TabItemElementHorizontalInsetLeft + ribbon.TabItemElementHorizontalInsetRight;

				// The pager gets the visible strip after the left and right insets are removed.
				this.PagerAreaElement.Rect = tabItemAreaRect;

				Size maxScrollSize = ribbon.Metrics.MaxAvailableTabAreaSize;
				// The header element takes the full scrollable width, which can exceed the pager's
				// width, so the pager scrolls over it.
				tabItemAreaRect.Width = maxScrollSize.Width;

				this.TabItemAreaElement.Rect = tabItemAreaRect;
				if ( this.ribbon.Style == RibbonStyle.Scenic )
					this.PagerAreaElement.BorderStyleRegion = UIElementBorderStyle.Rounded1;
				else
					this.PagerAreaElement.BorderStyleRegion = ribbon.Metrics.TabPageBorderStyle;

				// The scroll callback and content element are reassigned on every pass because the
				// header element may have just been recreated.
				this.PagerAreaElement.ScrollHandler = ribbon.TabItemAreaScrolledCallback;

				this.PagerAreaElement.ContentElement = this.TabItemAreaElement;

				// Consumes the header strip height, so the tab page or line is placed below it.
				rectInsideBorders.Height -= tabItemAreaRect.Height;
				rectInsideBorders.Y += tabItemAreaRect.Height;
			}

			int tabPageVerticalOverlap = ribbon.Metrics.TabPageVerticalOverlap;
			if ( ribbon.IsTabPageVisibleInTabArea )
			{
				Rectangle tabPageRect = rectInsideBorders;
				tabPageRect.Height = ribbon.Metrics.TabPageHeight;
				
				// The page is lifted by the overlap so it covers the bottom of the header strip.
				// For example, with remaining Y 30 and height 120, a page height of 95 and an
				// overlap of 2, the page sits at Y 28. The remaining rect becomes Y 123 with
				// height 27, and then 26 after the one-pixel margin is removed.
				tabPageRect.Y -= tabPageVerticalOverlap;

				rectInsideBorders.Height -= tabPageRect.Height - tabPageVerticalOverlap;
				rectInsideBorders.Y += tabPageRect.Height - tabPageVerticalOverlap;

				// Add a margin to the left and right of the tab page
				tabPageRect.Width -= ribbon.Metrics.TabAreaInsetHorizontal * 2;
				tabPageRect.X += ribbon.Metrics.TabAreaInsetHorizontal;

                // Remove the margin between the tab header area and the TabPage.
                rectInsideBorders.Height -= 1;

                // The shadow is the page rect moved one pixel right and down. It is added before
                // the page so it sits behind the page in the child list.
                Rectangle tabPageEdgeShadow = tabPageRect;
                tabPageEdgeShadow.Y += 1;
                tabPageEdgeShadow.X += 1;
                TabPageShadowElement.Rect = tabPageEdgeShadow;
                this.ChildElements.Add(tabPageShadowElement);

				// The page is initialized with the currently selected tab before it is positioned.
				this.TabPageElement.Initialize( ribbon.SelectedTab );
				this.TabPageElement.Rect = tabPageRect;
				
				this.ChildElements.Add( this.TabPageElement );
			}
			else
			{
				Rectangle lineRect = rectInsideBorders;
				lineRect.Height = tabPageVerticalOverlap;
				// The line fills the bottom overlap strip of the remaining area. It is inset
				// horizontally only while IsTabPageInView is true.
				lineRect.Y = rectInsideBorders.Bottom - tabPageVerticalOverlap;

				// When not expanded, there is no horizontal inset
				if ( ribbon.IsTabPageInView )
				{
					lineRect.X += ribbon.Metrics.TabItemAreaHorizontalInsetExpanded;
					lineRect.Width -= 2 * ribbon.Metrics.TabItemAreaHorizontalInsetExpanded;
				}

				LineElement.Rect = lineRect;
				this.ChildElements.Add( this.LineElement );
			}

			// The pager and its tab headers are rects set up for every style that is not Hidden,
			// but the pager is added as a child only for the Default style.
			if (tabItemAreaDisplayStyle == TabItemAreaDisplayStyle.Default)
			{
				this.ChildElements.Add( this.PagerAreaElement );
			}

			if (addFileMenuButtonAfterDrawingTabPage)
			{
				this.ChildElements.Add(this.ScenicApplicationMenuButtonElement);
			}

			return;
		}
		#endregion //PositionChildElements

	}
}
