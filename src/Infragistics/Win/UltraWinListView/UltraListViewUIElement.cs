using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.UltraWinListView;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// A <see cref="ControlUIElementBase"/> derived object representing an <see cref="UltraListView"/> instance.
	/// </summary>
	/// <seealso cref="UltraListView"/><seealso cref="ControlUIElementBase"/><seealso cref="UIElement"/>
	public class UltraListViewUIElement : ControlUIElementBase
	{

		// The UltraListView the UI element is created for.
		private UltraListView listView;

		/// <summary>
		/// Initializes a new <see cref="UltraListViewUIElement"/>
		/// </summary>
		/// <param name="listView">The <see cref="UltraListView"/> that the new UIElement is being generated for.</param>
		internal UltraListViewUIElement( UltraListView listView ) : base( listView, listView )
		{
			this.listView = listView;
		}

		/// <summary>
		/// Returns or sets the BorderStyle
		/// </summary>
		/// <seealso cref="UIElementBorderStyle"/>
		public override UIElementBorderStyle BorderStyle 
		{
			get 
			{
				UIElementBorderStyle style = this.listView.BorderStyleResolved;

				// When the border is themed, any visible style is reported as Solid, because
				// DrawTheme paints the frame. None is still honoured, so a borderless control
				// stays borderless.
				if ( this.IsBorderThemed && UIElementBorderStyle.None != style )
					return UIElementBorderStyle.Solid;
				else
					return this.listView.BorderStyleResolved;
			}
		}

		private bool IsBorderThemed
		{
			get
			{
				UltraListView control = this.listView;
				// Themes count only when the control resolves OS themes on and the system theme is
				// active.
				if ( ! control.UseOsThemesResolved || ! XPThemes.IsThemeActive )
					return false;

				AppearanceData appData = new AppearanceData();

				AppearancePropFlags flags = AppearancePropFlags.ThemedElementAlpha;
				control.ResolveClientAreaAppearance( ref appData, ref flags );
				// The border is treated as unthemed only when no flag was resolved and the themed
				// alpha is Transparent. Any resolved alpha keeps it themed.
				if ( flags == 0 && appData.ThemedElementAlpha == Alpha.Transparent )
					return false;

				return true;
			}
		}

		/// <summary>
		/// Called by the framework to draw a UIElement using UxTheme.
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams )
		{
			// Returning false with no border lets the non-themed drawing path run instead.
			if ( UIElementBorderStyle.None == this.BorderStyle )
				return false;

			this.DrawBackColor( ref drawParams );

			this.DrawImageBackground( ref drawParams );

			// The back color and image are painted first, then the tree-view theme background
			// draws the frame over them.
			return XPThemes.TreeView.DrawBackground(true, ref drawParams, this.Rect, drawParams.InvalidRect);
		}


		/// <summary>
		/// Returns the CurrentState
		/// </summary>
		protected override long CurrentState 
		{ 
			get 
			{ 
				return (long)this.listView.CurrentState; 
			} 
		}


		/// <summary>
		/// Returns whether or not children (i.e. ItemUIElements) are clipped.
		/// </summary>
		protected override bool ClipChildren 
		{ 
			get 
			{ 
				return true; 
			} 
		}

		/// <summary>
		/// The <see cref="UIRole"/> of the UIElement
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraListView parentControl = this.Control as UltraListView;
                UltraListView parentUltraListView = parentControl;
                // Either a non-list-view control or a role of another type yields a null UIRole.
                UltraListViewRole role = null == parentUltraListView ? null : parentUltraListView.ComponentRole as UltraListViewRole;
				return null == role ? null : role.GetRole( UltraListViewRoleInfo.ToInteger( UltraListViewApplicationStylingRole.ListViewControlArea ) );
			}
		}

		
		// When relying on the glyph infos on the ComponentRole (when Use AppStyling is enabled),
		// we need to make sure we properly respect the BorderColor priority resolution.
		// We need to check if the glyph infos should be supported first and only use the
		// component role glyph infos if appropriate.  Otherwise, we need to let the base
		// implementation perform as normal and use the Control.
		//
		/// <summary>
		/// Override which is used to allow UIElements to contain glypho collections, and provide the element with a GlyphInfo to use when 
		/// retrieving the desired default images (e.g. CheckBox,RadioButton,Indeterminate,etc.)
		/// </summary>
		protected internal override bool GetGlyphInfo(GlyphType glyphType, out GlyphInfoBase glyphInfo)
		{
			ComponentRole componentRole = this.ComponentRole;
			if (componentRole != null)
			{
				// Role glyphs are used only when app styling takes part in resolution. Otherwise
				// the base lookup goes through the control, so the BorderColor priority is kept.
				ResolutionOrderInfo resolutionInfo = componentRole.GetResolutionOrderInfo();
				if (resolutionInfo.UseStyleAfter || resolutionInfo.UseStyleBefore)
				{
					switch (glyphType)
					{
						case GlyphType.CheckBox:
							glyphInfo = componentRole.CheckBoxGlyphInfo;
							break;
						case GlyphType.RadioButton:
							glyphInfo = componentRole.RadioButtonGlyphInfo;
							break;
						default:
							glyphInfo = null;
							break;
					}

					// CheckBox and RadioButton are the only glyph types the role can supply.
					// Anything else, or a null role glyph, falls back to the base lookup.
					if (glyphInfo != null)
						return true;
				}
			}

			return base.GetGlyphInfo(glyphType, out glyphInfo);
		}


		/// <summary>
		/// Allow derived classes to initialize the appearance for this object.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.listView.ResolveClientAreaAppearance( ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Positions the immediate child elements of this element.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// The old children are kept so matching elements can be pulled out and reused.
			// Clearing the collection makes ChildElements start empty for this pass.
			UIElementsCollection origChildElements = this.ChildElements;
			this.childElementsCollection = null;

			Rectangle contentRect = this.RectInsideBorders;
			bool showGroups = this.listView.ShowGroupsResolved;

			ControlMetrics metrics = this.listView.Metrics;

			// The names are crossed: needsVertScroll holds the horizontal need and guards the
			// horizontal bar, and needsHorzScroll holds the vertical need and guards the vertical
			// bar.
			bool needsVertScroll = metrics.NeedsScrollbarHorizontal;
			bool needsHorzScroll = metrics.NeedsScrollbarVertical;
			bool isIconicView = this.listView.IsViewIconic;
			bool isDetailsView = UltraListViewStyle.Details == this.listView.View;

			int columnHeaderAreaHeight = isDetailsView ? this.listView.Metrics.ColumnHeaderAreaHeight : 0;
			bool isListView = UltraListViewStyle.List == this.listView.View;
			int horzScrollHeight = metrics.HorizontalScrollBarHeight;
			int vertScrollWidth  = metrics.VerticalScrollBarWidth;

			// position the item header area
			//
			if ( columnHeaderAreaHeight > 0 )
			{
				Rectangle rect = contentRect;
				rect.Height = columnHeaderAreaHeight;
				rect.Width = metrics.ColumnHeaderAreaWidth;

				UltraListViewColumnHeaderAreaUIElement columnAreaElement = null;
				columnAreaElement = UIElement.ExtractExistingElement( origChildElements, 
					typeof( UltraListViewColumnHeaderAreaUIElement ), true ) 
					as UltraListViewColumnHeaderAreaUIElement;

				if ( null == columnAreaElement )
					columnAreaElement = new UltraListViewColumnHeaderAreaUIElement( this );

				Point scrollPos = this.listView.ScrollManager.ScrollPosition;

				// The header area is shifted by the horizontal scroll offset so the column headers
				// move with the item columns.
				rect.X -= scrollPos.X;

				columnAreaElement.Rect = rect;

				this.ChildElements.Add( columnAreaElement );
			}


			// position the item area
			//
			Size viewSize = metrics.ItemViewableAreaSize;
			
			// Size the item container element so it is the size of the entire scrollable
			// item area so it's possible to scroll to that area

			// We want to size the ItemContainerElement correctly in both directions, but
			// in the case of List and Icons view, we don't want to increase the size of
			// the ItemViewableAreaSize, since this element is clipped
			//
			int scrollWidth;
			// Iconic and List views take the viewable width, because their container is clipped.
			// Other views take the full container width so every column can be scrolled into view.
			if ( isIconicView || isListView )
				scrollWidth = viewSize.Width;
			else
				scrollWidth = metrics.ItemContainerSize.Width;

			Size scrollSize = new Size( scrollWidth, viewSize.Height );

			// With full row select, rows span at least the visible width. For example, a 300-wide
			// container in a 500-wide view becomes 500 wide.
			if ( this.listView.ItemSettingsResolved.FullRowSelect )
				scrollSize.Width = Math.Max( scrollSize.Width, viewSize.Width );

			UltraListViewItemContainerUIElement  gce = null;
			UltraListViewGroupContainerUIElement groupContainerElement = null;

			if ( showGroups )
			{
				// Groups are shown...
				groupContainerElement = UIElement.ExtractExistingElement( origChildElements, 
					typeof( UltraListViewGroupContainerUIElement ), true ) 
					as UltraListViewGroupContainerUIElement;

				if ( null == groupContainerElement )
					groupContainerElement = new UltraListViewGroupContainerUIElement( this );

				Rectangle groupRect = new Rectangle( contentRect.Location, scrollSize );

				groupRect.Width = System.Math.Max( scrollSize.Width, viewSize.Width );

				// The container starts below the column headers; the header height is 0 outside
				// Details view.
				groupRect.Y += columnHeaderAreaHeight;

				groupContainerElement.Rect = groupRect;

				this.ChildElements.Add( groupContainerElement );
			}
			else
			{
				// Groups are not shown...
				gce = UIElement.ExtractExistingElement( origChildElements, 
					typeof( UltraListViewItemContainerUIElement ), true ) 
					as UltraListViewItemContainerUIElement;

				if ( null == gce )
					gce = new UltraListViewItemContainerUIElement( this );

				Rectangle containerRect = new Rectangle( contentRect.Location, scrollSize );

				containerRect.Y += columnHeaderAreaHeight;

				gce.Rect = containerRect;

				this.ChildElements.Add( gce );
			}
			
			// Set up the horizontal scrollbar
			//
			if ( needsVertScroll )
			{
				ScrollBarInfo  hScrollInfo = this.listView.ScrollManager.HScrollBarInfo;

				// Both bars are extracted by type alone, so the extracted element may have the
				// wrong orientation. In that case a new bar is created.
				ScrollBarUIElement scrollBarElement = (ScrollBarUIElement) UIElement.ExtractExistingElement( origChildElements, typeof( ScrollBarUIElement ), true );

				// Create a new scrollbar element with the appropriate orientation
				// if one could be found to reuse.
				//
				if ( null == scrollBarElement || Orientation.Horizontal != scrollBarElement.Orientation )
					scrollBarElement = new ScrollBarUIElement( this, hScrollInfo );

				Rectangle scrollBarRect = contentRect;
				scrollBarRect.Height = horzScrollHeight;
				// The horizontal bar sits under the headers plus the visible items. For example,
				// 20 + 300 puts it at Y + 320.
				scrollBarRect.Y += ( viewSize.Height + columnHeaderAreaHeight );

				// Adjust width if we also have to draw a vertical scrollbar
				//
				if ( needsHorzScroll )
					scrollBarRect.Width -= vertScrollWidth;

				scrollBarElement.Rect = scrollBarRect;
				
				this.ChildElements.Add( scrollBarElement );
			}
			
			// Set up the vertical scrollbar if one is needed
			//
			if ( needsHorzScroll )
			{
				ScrollBarInfo vScrollInfo = this.listView.ScrollManager.VScrollBarInfo;

				ScrollBarUIElement scrollBarElement = (ScrollBarUIElement) UIElement.ExtractExistingElement( origChildElements, typeof( ScrollBarUIElement ), true );

				// Create a new scrollbar element with the appropriate orientation
				// if one could be found to reuse.
				//
				if ( null == scrollBarElement || Orientation.Vertical != scrollBarElement.Orientation )
					scrollBarElement = new ScrollBarUIElement( this, vScrollInfo );

				Rectangle scrollBarRect = contentRect;
                                scrollBarRect.Width = vertScrollWidth;
				scrollBarRect.X += viewSize.Width;

				// Adjust Height if we also have to draw a horizontal scrollbar
				//
				if ( needsVertScroll )
					scrollBarRect.Height -= horzScrollHeight;

				scrollBarElement.Rect = scrollBarRect;
				
				this.ChildElements.Add( scrollBarElement );
			}		
		}

		/// <summary>
		/// Returns true if the element supports panning horizontally using the mouse and false otherwise. 
		/// </summary>
		protected override bool SupportsHorizontalMousePanning
		{
			get
			{
				return this.listView.Metrics.NeedsScrollbarHorizontal;
			}
		}

		/// <summary>
		/// Method called as the result of horizontal mouse panning. It should be overriden by elements that support 
		/// horizontal mouse panning. 
		/// </summary>
		/// <param name="delta">Delta of the mouse panning. A negative value indicates panning to the left while positive
		/// value indicates panning to the right.</param>
		protected override void OnMousePanHorizontal(int delta)
		{
			if (delta != 0)
			{
				// Pan deltas with an absolute value over 50 scroll by a page; smaller ones scroll
				// by a line. Zero does nothing.
				bool isHorizontal = System.Math.Abs(delta) > 50;
				ScrollEventType stype;
				if (!isHorizontal)
				{
					stype = delta <= 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement;
				}
				else
				{
					stype = delta <= 0 ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement;
				}

				this.listView.ScrollManager.Scroll(Orientation.Horizontal, stype, UltraListViewScrollManager.ScrollSource.MousePan);
			}
		}

		/// <summary>
		/// Returns true if the element supports panning vertically using the mouse and false otherwise. 
		/// </summary>
		protected override bool SupportsVerticalMousePanning
		{
			get
			{
				return this.listView.Metrics.NeedsScrollbarVertical;
			}
		}

		/// <summary>
		/// Method called as the result of vertical mouse panning. It should be overriden by elements that support 
		/// vertical mouse panning. 
		/// </summary>
		/// <param name="delta">Delta of the mouse panning. A negative value indicates panning up while positive
		/// value indicates panning down.</param>
		protected override void OnMousePanVertical(int delta)
		{
			if (delta != 0)
			{
				bool isHorizontal = System.Math.Abs(delta) > 50;
				ScrollEventType stype;
				if (!isHorizontal)
				{
					stype = delta <= 0 ? ScrollEventType.SmallDecrement : ScrollEventType.SmallIncrement;
				}
				else
				{
					stype = delta <= 0 ? ScrollEventType.LargeDecrement : ScrollEventType.LargeIncrement;
				}

				this.listView.ScrollManager.Scroll(Orientation.Vertical, stype, UltraListViewScrollManager.ScrollSource.MousePan);
			}
		}
		
		/// <summary>
		/// Called by the framework to handle key actions
		/// </summary>
		/// <param name="actionCode"></param>
		/// <param name="shiftKeyDown"></param>
		/// <param name="ctlKeyDown"></param>
		/// <returns></returns>
		protected override bool PerformKeyAction( System.Enum actionCode, bool shiftKeyDown, bool ctlKeyDown )
		{
			return this.listView.PerformKeyAction( actionCode, shiftKeyDown, ctlKeyDown );
		}

		/// <summary>
		/// Gets a reference to the <see cref="KeyActionMappingsBase"/> that this object is using
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get { return this.listView.KeyActionMappings; }
		}

		/// <summary>
		/// Called before a standard MouseDown is performed. Allows elements to perform 
		/// pre-mousedown behavior and cancel the standard processing.
		/// </summary>
		/// <param name="msgInfo">Out parameter. MouseMessageInfo structure holding information about the arguments passed to the MouseDown event</param>
		/// <returns>True if no standard processing should occur, False if standard processing should continue</returns>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			UltraListView control = this.listView;

			try
			{
				// Focus is taken only when the control is enabled and does not already contain
				// focus. Focus errors are swallowed, and false is returned so normal mouse-down
				// processing still runs.
				if ( control.Enabled && ! control.ContainsFocus )
				{
					// In VS.NET 2002 version buid 3225 focus is behaving buggily with ultra tree.
					// For example if you drag a data source from data explorer window onto an
					// ultra tree control, the focus goes to the form rather than the tree control.
					// As such when the treecontrol calls Focus() on itself and the it does not
					// actually get the focus, it throws an error. Wrap the Focus call in try
					// catch to handle these cases.
					//
					// If the control is one of ours, use the FocusControl helper function which will
					// will respect focus request filtering.
					if (DisposableObject.HasSamePublicKey(control.GetType()))
						ListViewUtilities.FocusControl(control);
					else
						control.Focus( );
				}
			}
			catch {}

			return false;
		}

		internal bool DirtyAssociatedItemElements( UltraListViewItem[] items, bool invalidate )
		{
		    // Returns false when there are no items or no control.
		    if ( items == null || items.Length == 0 || listView == null )
		        return false;

		    bool showGroups = listView.ShowGroupsResolved;

		    UltraListViewItemContainerUIElement[] groupContainerElements = null;

		    if ( showGroups )
		    {
		        // Each distinct group of the given items is gathered once. Items that are null or
		        // have no group are skipped.
		        ArrayList containerElements = new ArrayList( listView.VisibleGroups.Count );
		        for ( int i = 0; i < items.Length; i++ )
		        {
		            UltraListViewItem item = items[i];
		            UltraListViewGroup itemGroup = item == null ? null : item.Group;
		            if ( itemGroup != null )
		            {
		                if ( !containerElements.Contains( itemGroup ) )
		                    containerElements.Add( itemGroup );
		            }
		        }

		        groupContainerElements = new UltraListViewItemContainerUIElement[ containerElements.Count ];
		        for ( int i = 0; i < containerElements.Count; i++ )
		        {
		            UltraListViewGroup group = containerElements[i] as UltraListViewGroup;
		            groupContainerElements[i] = GetDescendant( typeof( UltraListViewItemContainerUIElement ), group ) as UltraListViewItemContainerUIElement;
		        }
		    }
		    else
		    {
		        groupContainerElements = new UltraListViewItemContainerUIElement[] { GetDescendant( typeof( UltraListViewItemContainerUIElement ) ) as UltraListViewItemContainerUIElement };
		    }

		    bool anyItemsDirtied = false;
		    // Every container is asked, even after one reports dirtied items; the result is true
		    // if any of them dirtied an item.
		    if ( groupContainerElements != null )
		    {
		        for ( int i = 0; i < groupContainerElements.Length; i++ )
		        {
		            UltraListViewItemContainerUIElement groupContainerElement = groupContainerElements[i];
		            if ( groupContainerElement != null )
		            {
		                bool itemsDirtied = groupContainerElement.DirtyAssociatedItemElements( items, invalidate );
		                anyItemsDirtied |= itemsDirtied;
		            }
		        }
		    }
            
		    return anyItemsDirtied;
		}

		/// <summary>
		/// Returns whether drag select should be initiated by a mouse move or not
		/// </summary>
		/// <param name="element">element over which the mousedown occurred</param>
		/// <param name="mouseDownEventArgs">MouseEventArgs of the mouse down</param>
		protected override bool SupportsSelection( UIElement element, MouseEventArgs mouseDownEventArgs )
		{
			// Lasso selection applies only when the lasso manager is the selectable item under the
			// mouse, and then the item settings decide by mouse button.
			if ( this.listView.LassoSelectEnabled && element != null && null != element.SelectableItem && element.SelectableItem == this.listView.LassoSelectionManager )
				return this.listView.ItemSettingsResolved.IsLassoSelectSupported( mouseDownEventArgs.Button );

			return base.SupportsSelection( element, mouseDownEventArgs );
		}

		#region AreTouchMetricsEnabled

		/// <summary>
		/// Indicates whether the UIElement is currently using touch metrics. Setting the ignoreTouchMode property on the listview will
		/// prevent touch metrics from being used by the control.
		/// </summary>
		public override bool AreTouchMetricsEnabled
		{
			get
			{
				// IgnoreTouchMode always turns off touch metrics, whatever the base class reports.
				if (   this.listView              != null
					&& this.listView.IgnoreTouchMode)
				{
					return false;
				}

				return base.AreTouchMetricsEnabled;
			}
		}
		#endregion AreTouchMetricsEnabled
	}
}
