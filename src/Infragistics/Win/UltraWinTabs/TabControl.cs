/*
 * Holds the event arguments for the notifications raised before and after tabs scroll, and the
 * element that lays out one row of tabs. TabRowUIElement finds its TabManager through its element
 * context. PositionChildElements rebuilds the child list on each layout and reuses matching
 * elements taken from the previous list. It walks visible tabs from the tab given to Initialize
 * and stops at the first tab that belongs to another row or once the space runs out. Along the way
 * it adds separators, a hot-track highlight and, in row 1, a new-tab button; Contains and
 * ContinueDescendantSearch limit hits and searches to this row's tabs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win.UltraWinTabs
{
	#region TabScrolledEventArgs

	/// <summary>
	/// Arguments for the notification that occurs after the tabs have been scrolled.
	/// </summary>
	public class TabScrolledEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are fixed by the constructor and exposed read-only, so a handler sees the
		/// scroll exactly as it was performed.
		/// </summary>
		private ScrollType scrollType;
		private int scrollIncrement;

		/// <summary>
		/// Creates a new instance of the TabScrolledEventArgs.
		/// </summary>
		/// <param name="scrollType">The <see cref="ScrollType"/> that was used when the tabs were scrolled.</param>
		/// <param name="scrollIncrement">The number of units the tabs were scrolled.</param>
		public TabScrolledEventArgs( ScrollType scrollType, int scrollIncrement )
		{
			this.scrollType = scrollType;
			this.scrollIncrement = scrollIncrement;
		}

		/// <summary>
		/// Returns the <see cref="ScrollType"/> that was used when the tabs were scrolled.
		/// </summary>
		public ScrollType ScrollType
		{
			get { return this.scrollType; }
		}

		/// <summary>
		/// Returns the number of units the tabs were scrolled.
		/// </summary>
		public int ScrollIncrement
		{
			get { return this.scrollIncrement; }
		}
	}

	#endregion TabScrolledEventArgs

	#region TabScrollingEventArgs

	/// <summary>
	/// Occurs when the tabs are being scrolled.
	/// </summary>
	public class TabScrollingEventArgs : CancelEventArgs
	{
		/// <summary>
		/// The CancelEventArgs base adds the Cancel flag; the scroll type and increment stay
		/// read-only, so a handler can veto the scroll but not alter it.
		/// </summary>
		private ScrollType scrollType;
		private int scrollIncrement;

		/// <summary>
		/// Creates a new instance of the TabScrollingEventArgs.
		/// </summary>
		/// <param name="scrollType">The <see cref="ScrollType"/> of the scroll operation.</param>
		/// <param name="scrollIncrement">The number of units to scroll.</param>
		public TabScrollingEventArgs( ScrollType scrollType, int scrollIncrement )
		{
			this.scrollType = scrollType;
			this.scrollIncrement = scrollIncrement;
		}

		/// <summary>
		/// Returns the <see cref="ScrollType"/> of the scroll operation.
		/// </summary>
		public ScrollType ScrollType
		{
			get { return this.scrollType; }
		}

		/// <summary>
		/// Returns the number of units to scroll.
		/// </summary>
		public int ScrollIncrement
		{
			get { return this.scrollIncrement; }
		}
	}

	#endregion TabScrollingEventArgs

	#region TabRowUIElement

	/// <summary>
	/// Element that positions the tabs of a single row.
	/// </summary>
	public class TabRowUIElement : UIElement
	{
		/// <summary>
		/// Set through Initialize before layout; PositionChildElements lays out no tabs while it
		/// is null.
		/// </summary>
		private ITabItem firstDisplayedTabItem;

		public TabRowUIElement( UIElement parent )
			: base( parent )
		{
		}

		/// <summary>
		/// Returns the owning <see cref="TabManager"/>.
		/// </summary>
		public TabManager TabManager
		{
			// Looked up on every access rather than cached; the as cast yields null when no
			// TabManager context is found, which PositionChildElements checks before doing any
			// layout.
			get { return this.GetContext( typeof( TabManager ), true ) as TabManager; }
		}

		/// <summary>
		/// Tabs that reach past the row bounds, such as a grown selected tab or a partially shown
		/// tab, are clipped to this element.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		/// <summary>
		/// Returns the first tab displayed in this row.
		/// </summary>
		public ITabItem FirstDisplayedTabItem
		{
			get { return this.firstDisplayedTabItem; }
		}

		/// <summary>
		/// A point counts only if it lies inside the row and inside at least one child, so gaps
		/// between tabs and a row with no children are not hits.
		/// </summary>
		public override bool Contains( Point point, bool ignoreClipping )
		{
			if ( !base.Contains( point, ignoreClipping ) )
				return false;

			foreach ( UIElement child in this.ChildElements )
			{
				if ( child.Contains( point ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Only the first ITabItem in the contexts decides the result: the search continues only
		/// when that tab has the same row number as this row's first displayed tab, which keeps a
		/// search from entering rows that cannot hold it.
		/// </summary>
		protected override bool ContinueDescendantSearch( Type type, object[] contexts )
		{
			if ( null != contexts && contexts.Length > 0 )
			{
				ITabItem firstTab = this.FirstDisplayedTabItem;
				TabManager tabManager = this.TabManager;

				if ( null != firstTab && null != tabManager )
				{
					foreach ( object context in contexts )
					{
						ITabItem tab = context as ITabItem;

						if ( null != tab )
							return tabManager.GetTabItemRowNumber( firstTab ) == tabManager.GetTabItemRowNumber( tab );
					}
				}
			}

			return base.ContinueDescendantSearch( type, contexts );
		}

		protected override void PositionChildElements()
		{
			// The old children are kept so that matching elements can be extracted and reused
			// below; nulling the backing collection discards the previous layout, so any early
			// return leaves the row with no children.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			TabManager tabManager = this.TabManager;
			Rectangle workRect = this.RectInsideBorders;

			if ( workRect.Width <= 0 || workRect.Height <= 0 || null == tabManager )
				return;

			IList tabs = tabManager.TabProvider.Tabs;

			if ( null == tabs || 0 == tabs.Count )
				return;

			Rectangle clipRect = this.ClipRect;
			bool isVertical = tabManager.IsVerticalTab;
			TabOrientation orientation = tabManager.TabOrientationResolved;
			int selectedIncrease = tabManager.SelectTabHeightIncrease;
			int clientEdgeHeight = tabManager.TabLineHeight;

			// With the client edge hidden, no strip is reserved for it and the selected tab does
			// not grow by it.
			if ( !tabManager.DisplayTabClientEdge )
				clientEdgeHeight = 0;

			UIElement selectedElement = null;
			int spaceBefore = tabManager.SpaceBeforeTabsResolved;
			int spaceAfter = tabManager.SpaceAfterTabsResolved;

			// Leading and trailing space is cut from the row axis; for right- and bottom-anchored
			// orientations the origin moves by spaceAfter instead. Example: width 200, before 10,
			// after 5: TopLeft gives X+10 and width 185, while TopRight gives X+5 and width 185.
			if ( spaceBefore > 0 || spaceAfter > 0 )
			{
				switch ( orientation )
				{
					case TabOrientation.TopLeft:
					case TabOrientation.BottomLeft:
						workRect.Width -= spaceBefore + spaceAfter;
						workRect.X += spaceBefore;
						break;

					case TabOrientation.TopRight:
					case TabOrientation.BottomRight:
						workRect.Width -= spaceBefore + spaceAfter;
						workRect.X += spaceAfter;
						break;

					case TabOrientation.LeftTop:
					case TabOrientation.RightTop:
						workRect.Height -= spaceBefore + spaceAfter;
						workRect.Y += spaceBefore;
						break;

					case TabOrientation.LeftBottom:
					case TabOrientation.RightBottom:
						workRect.Height -= spaceBefore + spaceAfter;
						workRect.Y += spaceAfter;
						break;
				}
			}

			ITabItem selectedTab = tabManager.SelectedTabItem;
			int interTabSpacing = tabManager.InterTabSpacingResolved;
			bool showSeparators = tabManager.ShowTabSeparatorsResolved;
			bool isStateButtons = tabManager.StyleResolved == TabStyle.StateButtons;
			ITabItem highlightTab = null;

			// A tab is highlighted only when the manager uses highlight elements, the tab allows
			// hot tracking and its provider state currently has the Hot flag.
			if ( null != tabManager.HotTrackTabItem &&
				tabManager.UsesTabHighlightElement &&
				tabManager.HotTrackTabItem.HotTrack &&
				0 != ( tabManager.TabProvider.GetTabItemState( tabManager.HotTrackTabItem ) & TabState.Hot ) )
			{
				highlightTab = tabManager.HotTrackTabItem;
			}

			// The row number and first index default to zero when no first tab has been set;
			// the block below tests FirstDisplayedTabItem for null and is skipped then.
			int rowNumber = null != this.FirstDisplayedTabItem ? tabManager.GetTabItemRowNumber( this.FirstDisplayedTabItem ) : 0;
			int firstIndex = null != this.FirstDisplayedTabItem ? this.FirstDisplayedTabItem.Index : 0;
			// rowRect keeps the area after the spacing cut but before the trimming below; it is
			// the bound used to drop partial tabs when ShowPartialTabs is off.
			Rectangle rowRect = workRect;

			// Unselected tabs get a trimmed area. For Top orientations the selected increase comes
			// off the top and the client edge off the bottom, and the other orientations mirror
			// this. Example TopLeft: height 30, increase 2, edge 3 gives Y+2 and height 25; the
			// selected tab gets the 5 back further down.
			if ( clientEdgeHeight > 0 || selectedIncrease > 0 )
			{
				switch ( orientation )
				{
					case TabOrientation.TopLeft:
					case TabOrientation.TopRight:
						workRect.Height -= selectedIncrease + clientEdgeHeight;
						workRect.Y += selectedIncrease;
						break;

					case TabOrientation.BottomLeft:
					case TabOrientation.BottomRight:
						workRect.Height -= selectedIncrease + clientEdgeHeight;
						workRect.Y += clientEdgeHeight;
						break;

					case TabOrientation.LeftTop:
					case TabOrientation.LeftBottom:
						workRect.Width -= selectedIncrease + clientEdgeHeight;
						workRect.X += selectedIncrease;
						break;

					case TabOrientation.RightTop:
					case TabOrientation.RightBottom:
						workRect.Width -= selectedIncrease + clientEdgeHeight;
						workRect.X += clientEdgeHeight;
						break;
				}
			}

			bool showPartialTabs = tabManager.ShowPartialTabs;
			// The new-tab button is only laid out inside the row when it is located after the
			// tabs.
			bool showNewTabButton = tabManager.NewTabButtonLocation == NewTabButtonLocation.AfterTabs;
			Size newTabButtonSize = showNewTabButton ? tabManager.ButtonSize : Size.Empty;
			int displayedCount = 0;

			if ( null != this.FirstDisplayedTabItem )
			{
				// With overlapping tabs the preceding tabs are positioned first so they show under the first tab.
				bool includePrevious = false;

				// Preceding tabs are drawn only for single-row styles with negative spacing, and
				// only when a visible tab exists before the first displayed one.
				if ( !tabManager.IsMultiRowTabStyle && interTabSpacing < 0 )
					includePrevious = null != tabManager.GetPreviousVisibleTabItem( this.FirstDisplayedTabItem );

				int index = firstIndex;
				// The full area and orientation are saved so that the forward walk can start over
				// from them once the preceding tabs are done.
				Rectangle savedRect = workRect;
				TabOrientation savedOrientation = orientation;

				// The area is narrowed to a strip as wide as the overlap at the leading edge, and
				// the orientation is flipped so that preceding tabs are stacked backwards from
				// that edge. Example TopLeft with spacing -4: a 4-pixel strip at X, laid out
				// right-aligned, so only the last 4 pixels of the previous tab fall under the
				// first tab.
				if ( includePrevious )
				{
					switch ( orientation )
					{
						case TabOrientation.TopLeft:
							workRect.Width = -interTabSpacing;
							orientation = TabOrientation.TopRight;
							break;

						case TabOrientation.TopRight:
							workRect.X = workRect.Right + interTabSpacing;
							workRect.Width = -interTabSpacing;
							orientation = TabOrientation.TopLeft;
							break;

						case TabOrientation.BottomRight:
							workRect.X = workRect.Right + interTabSpacing;
							workRect.Width = -interTabSpacing;
							orientation = TabOrientation.BottomLeft;
							break;

						case TabOrientation.LeftTop:
							workRect.Height = -interTabSpacing;
							orientation = TabOrientation.LeftBottom;
							break;

						case TabOrientation.LeftBottom:
							workRect.Y = workRect.Bottom + interTabSpacing;
							workRect.Height = -interTabSpacing;
							orientation = TabOrientation.LeftTop;
							break;

						case TabOrientation.RightTop:
							workRect.Height = -interTabSpacing;
							orientation = TabOrientation.RightBottom;
							break;

						case TabOrientation.RightBottom:
							workRect.Y = workRect.Bottom + interTabSpacing;
							workRect.Height = -interTabSpacing;
							orientation = TabOrientation.RightTop;
							break;

						case TabOrientation.BottomLeft:
						default:
							workRect.Width = -interTabSpacing;
							orientation = TabOrientation.BottomRight;
							break;
					}
				}

				ITabItem tab = this.FirstDisplayedTabItem;

				// There are two phases: while includePrevious is set, the loop walks backward from
				// the first displayed tab; after that it walks forward through tabs from
				// firstIndex.
				while ( includePrevious || index < tabs.Count )
				{
					if ( includePrevious )
					{
						tab = tabManager.GetPreviousVisibleTabItem( tab );

						// Once no earlier tab is left or the strip is used up, the saved area and
						// orientation are restored and the count is reset, so the first forward
						// tab gets no leading spacing.
						if ( null == tab || workRect.Width <= 0 || workRect.Height <= 0 )
						{
							workRect = savedRect;
							displayedCount = 0;
							orientation = savedOrientation;
							includePrevious = false;
							continue;
						}
					}
					else
					{
						tab = tabs[index] as ITabItem;
						index++;
					}

					// Hidden tabs take no space and no separator.
					if ( !tab.Visible )
						continue;

					// The first visible tab with another row number ends this row's layout.
					if ( tabManager.GetTabItemRowNumber( tab ) != rowNumber )
						break;

					// Spacing goes before every tab except the first. Example TopLeft with spacing
					// 2: the separator sits at X with width 2, then X moves by 2. With spacing -4,
					// X moves back 4 and the width grows by 4, so tabs overlap.
					if ( displayedCount > 0 && interTabSpacing != 0 )
					{
						Rectangle separatorRect = Rectangle.Empty;

						switch ( orientation )
						{
							case TabOrientation.TopRight:
							case TabOrientation.BottomRight:
								if ( showSeparators )
									separatorRect = new Rectangle( workRect.Right - interTabSpacing, workRect.Y, interTabSpacing, workRect.Height );

								workRect.Width -= interTabSpacing;
								break;

							case TabOrientation.LeftBottom:
							case TabOrientation.RightBottom:
								if ( showSeparators )
									separatorRect = new Rectangle( workRect.X, workRect.Bottom - interTabSpacing, workRect.Width, interTabSpacing );

								workRect.Height -= interTabSpacing;
								break;

							case TabOrientation.LeftTop:
							case TabOrientation.RightTop:
								if ( showSeparators )
									separatorRect = new Rectangle( workRect.X, workRect.Y, workRect.Width, interTabSpacing );

								workRect.Height -= interTabSpacing;
								workRect.Y += interTabSpacing;
								break;

							default:
								if ( showSeparators )
									separatorRect = new Rectangle( workRect.X, workRect.Y, interTabSpacing, workRect.Height );

								workRect.Width -= interTabSpacing;
								workRect.X += interTabSpacing;
								break;
						}

						if ( showSeparators && separatorRect.IntersectsWith( clipRect ) )
						{
							TabSeparatorUIElement separator;

							// State-button styles use the button separator type; an existing
							// separator of the matching type is reused before a new one is made.
							if ( isStateButtons )
							{
								separator = UIElement.ExtractExistingElement( oldElements, typeof( TabButtonSeparatorUIElement ), true ) as TabButtonSeparatorUIElement;

								if ( null == separator )
									separator = new TabButtonSeparatorUIElement( this );
							}
							else
							{
								separator = UIElement.ExtractExistingElement( oldElements, typeof( TabSeparatorUIElement ), true ) as TabSeparatorUIElement;

								if ( null == separator )
									separator = new TabSeparatorUIElement( this );
							}

							separator.Vertical = !isVertical;
							separator.TabAfter = tab;
							separator.Rect = separatorRect;
							// Inserted at the front, like the forward tabs, so the collection ends
							// up in reverse of layout order.
							this.ChildElements.Insert( 0, separator );
						}
					}

					// In the forward phase, running out of space ends the row. In the preceding
					// phase the loop continues, and the next pass hits the restore branch above
					// because the strip has no size.
					if ( workRect.Width <= 0 || workRect.Height <= 0 )
					{
						if ( !includePrevious )
							break;

						continue;
					}

					UIElement tabElement = this.GetTabElement( tab, oldElements );
					bool isSelected = tab == selectedTab;

					TabItemButtonUIElement buttonElement = tabElement as TabItemButtonUIElement;

					if ( null != buttonElement )
						buttonElement.InitializeCheckState( isSelected );

					Rectangle tabAreaRect = workRect;

					// The selected tab's area is extended back by the increase and client edge
					// that were trimmed above. Example Top: Y-2 and height+5 restore the full 30,
					// so it reaches over the client-edge strip.
					if ( isSelected )
					{
						selectedElement = tabElement;

						switch ( orientation )
						{
							case TabOrientation.TopLeft:
							case TabOrientation.TopRight:
								tabAreaRect.Height += selectedIncrease + clientEdgeHeight;
								tabAreaRect.Y -= selectedIncrease;
								break;

							case TabOrientation.BottomLeft:
							case TabOrientation.BottomRight:
								tabAreaRect.Height += selectedIncrease + clientEdgeHeight;
								tabAreaRect.Y -= clientEdgeHeight;
								break;

							case TabOrientation.LeftTop:
							case TabOrientation.LeftBottom:
								tabAreaRect.Width += selectedIncrease + clientEdgeHeight;
								tabAreaRect.X -= selectedIncrease;
								break;

							case TabOrientation.RightTop:
							case TabOrientation.RightBottom:
								tabAreaRect.Width += selectedIncrease + clientEdgeHeight;
								tabAreaRect.X -= clientEdgeHeight;
								break;
						}
					}

					// The selected tab also grows by the same amount across the row axis, so it
					// fills its extended area.
					Size tabSize = tabManager.GetTabItemSize( tab );

					if ( isSelected )
					{
						if ( isVertical )
							tabSize.Width += selectedIncrease + clientEdgeHeight;
						else
							tabSize.Height += selectedIncrease + clientEdgeHeight;
					}

					Rectangle tabRect;

					// Left- or top-anchored orientations place tabs from the start and advance the
					// origin; right- or bottom-anchored ones place from the end and only shrink
					// the area. Example TopRight: X 0, width 100 and a tab 40 wide give a tab at X
					// 60, leaving width 60 for the next tab.
					switch ( orientation )
					{
						case TabOrientation.TopLeft:
						case TabOrientation.BottomLeft:
							tabRect = new Rectangle( tabAreaRect.X, tabAreaRect.Y, tabSize.Width, tabSize.Height );
							workRect.Width -= tabSize.Width;
							workRect.X += tabSize.Width;
							break;

						case TabOrientation.TopRight:
						case TabOrientation.BottomRight:
							tabRect = new Rectangle( tabAreaRect.Right - tabSize.Width, tabAreaRect.Y, tabSize.Width, tabSize.Height );
							workRect.Width -= tabSize.Width;
							break;

						case TabOrientation.LeftBottom:
						case TabOrientation.RightBottom:
							tabRect = new Rectangle( tabAreaRect.X, tabAreaRect.Bottom - tabSize.Height, tabSize.Width, tabSize.Height );
							workRect.Height -= tabSize.Height;
							break;

						default:
							tabRect = new Rectangle( tabAreaRect.X, tabAreaRect.Y, tabSize.Width, tabSize.Height );
							workRect.Height -= tabSize.Height;
							workRect.Y += tabSize.Height;
							break;
					}

					// A tab shorter than its area is pushed to one side: bottom for top
					// orientations, top for bottom, right for left and left for right.
					switch ( orientation )
					{
						case TabOrientation.BottomLeft:
						case TabOrientation.BottomRight:
							DrawUtility.AdjustVAlign( VAlign.Top, ref tabRect, tabAreaRect );
							break;

						case TabOrientation.LeftTop:
						case TabOrientation.LeftBottom:
							DrawUtility.AdjustHAlign( HAlign.Right, ref tabRect, tabAreaRect );
							break;

						case TabOrientation.RightTop:
						case TabOrientation.RightBottom:
							DrawUtility.AdjustHAlign( HAlign.Left, ref tabRect, tabAreaRect );
							break;

						default:
							DrawUtility.AdjustVAlign( VAlign.Bottom, ref tabRect, tabAreaRect );
							break;
					}

					TabItemUIElement tabItemElement = tabElement as TabItemUIElement;

					if ( null != tabItemElement )
					{
						// A reused element may still carry an old clip, so it is cleared when the
						// tab fits and set to the overlap when the tab sticks out of its area.
						if ( !tabAreaRect.Contains( tabRect ) )
							tabItemElement.ClipSelfRect = Rectangle.Intersect( tabRect, tabAreaRect );
						else
							tabItemElement.ClipSelfRect = null;
					}

					tabElement.Rect = tabRect;

					// There are three outcomes. A partial tab, when partial tabs are off, is
					// skipped uncounted, although the first forward tab is always kept. A tab
					// outside the clip area is counted but not added. Any other tab is added.
					// Clearing selectedElement in the first two cases skips the overlap widening
					// at the end.
					if ( ( displayedCount > 0 || includePrevious ) && !showPartialTabs && tabRect != Rectangle.Intersect( rowRect, tabRect ) )
					{
						if ( tabElement == selectedElement )
							selectedElement = null;
					}
					else if ( !tabRect.IntersectsWith( clipRect ) )
					{
						if ( tabElement == selectedElement )
							selectedElement = null;

						displayedCount++;
					}
					else
					{
						tabElement.ToolTipItem = tabManager.ToolTipProvider;

						TabHighlightUIElement highlightElement = null;

						if ( tab == highlightTab )
						{
							highlightElement = UIElement.ExtractExistingElement( oldElements, typeof( TabHighlightUIElement ), true, tab ) as TabHighlightUIElement;

							if ( null == highlightElement )
								highlightElement = new TabHighlightUIElement( this, tab, tabManager );

							// Example Top with left border 1 and top border 2: a tab rect of
							// 0,0,50,20 becomes -1,2,52,18, widened along the row and shrunk on
							// its outer edge.
							Rectangle highlightRect = tabElement.Rect;
							UIElementBorderWidths borderWidths = tabManager.TabBorderWidths;

							switch ( orientation )
							{
								case TabOrientation.TopLeft:
								case TabOrientation.TopRight:
									highlightRect.Inflate( borderWidths.Left, 0 );
									highlightRect.Height -= borderWidths.Top;
									highlightRect.Y += borderWidths.Top;
									break;

								case TabOrientation.BottomLeft:
								case TabOrientation.BottomRight:
									highlightRect.Inflate( borderWidths.Left, 0 );
									highlightRect.Height -= borderWidths.Bottom;
									highlightRect.Y -= borderWidths.Bottom;
									break;

								case TabOrientation.LeftTop:
								case TabOrientation.LeftBottom:
									highlightRect.Inflate( 0, borderWidths.Top );
									highlightRect.Width -= borderWidths.Left;
									highlightRect.X += borderWidths.Left;
									break;

								case TabOrientation.RightTop:
								case TabOrientation.RightBottom:
									highlightRect.Inflate( 0, borderWidths.Bottom );
									highlightRect.Width -= borderWidths.Right;
									highlightRect.X -= borderWidths.Right;
									break;
							}

							highlightElement.Rect = highlightRect;
						}

						// Tabs from the preceding phase are appended, so they sit after the
						// forward tabs that are later inserted at the front; a highlight always
						// directly precedes its tab.
						if ( includePrevious )
						{
							if ( null != highlightElement )
								this.ChildElements.Add( highlightElement );

							this.ChildElements.Add( tabElement );
						}
						else if ( null == highlightElement )
						{
							this.ChildElements.Insert( 0, tabElement );
						}
						else
						{
							this.ChildElements.Insert( 0, highlightElement );
							this.ChildElements.Insert( 1, tabElement );
						}

						displayedCount++;
					}
				}

				// Only the row numbered 1 gets the button, placed in whatever area the tabs left.
				if ( showNewTabButton && 1 == rowNumber )
				{
					NewTabButtonUIElement newTabButton = UIElement.ExtractExistingElement( oldElements, typeof( NewTabButtonUIElement ), true ) as NewTabButtonUIElement;

					if ( null == newTabButton )
						newTabButton = new NewTabButtonUIElement( this );

					// The button is square and never taller than the space left. Example: button
					// height 18 with 16 remaining gives 16x16.
					int buttonExtent = Math.Min( newTabButtonSize.Height, workRect.Height );
					Size buttonSize = new Size( buttonExtent, buttonExtent );

					newTabButton.Rect = TabGroupUIElement.GetButtonRectangle( buttonSize, orientation, ref workRect, tabManager.ButtonAlignment, workRect, 0, true );
					newTabButton.ToolTipItem = tabManager.ToolTipProvider;
					this.ChildElements.Add( newTabButton );
				}
			}

			// With AdjustSelectedTabItemZOrder set, the selected tab is moved to the end of the
			// collection. Its rect is then widened by both overlaps along the row axis. Example
			// TopLeft with before 2 and after 3: X-2 and width+5; right orientations shift by the
			// after value instead.
			if ( null != selectedElement )
			{
				if ( tabManager.AdjustSelectedTabItemZOrder )
				{
					this.ChildElements.Remove( selectedElement );
					this.ChildElements.Add( selectedElement );
				}

				Rectangle selectedRect = selectedElement.Rect;

				if ( isVertical )
				{
					if ( orientation == TabOrientation.LeftBottom || orientation == TabOrientation.RightBottom )
						selectedRect.Y -= tabManager.SelectedTabOverlapAfter;
					else
						selectedRect.Y -= tabManager.SelectedTabOverlapBefore;

					selectedRect.Height += tabManager.SelectedTabOverlapBefore + tabManager.SelectedTabOverlapAfter;
				}
				else
				{
					if ( orientation == TabOrientation.TopLeft || orientation == TabOrientation.BottomLeft )
						selectedRect.X -= tabManager.SelectedTabOverlapBefore;
					else
						selectedRect.X -= tabManager.SelectedTabOverlapAfter;

					selectedRect.Width += tabManager.SelectedTabOverlapBefore + tabManager.SelectedTabOverlapAfter;
				}

				selectedElement.Rect = selectedRect;
			}
		}

		/// <summary>
		/// Left empty, so the row paints no background of its own.
		/// </summary>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
		}

		/// <summary>
		/// Pulls from the old children an element of the type the manager wants for this tab, one
		/// tied to this tab, then lets the manager return it or a new one for the tab's current
		/// state.
		/// </summary>
		private UIElement GetTabElement( ITabItem tab, UIElementsCollection oldElements )
		{
			TabManager tabManager = this.TabManager;
			UIElement existingElement = null;

			if ( null != oldElements )
				existingElement = UIElement.ExtractExistingElement( oldElements, tabManager.GetTabItemUIElementType( tab ), true, tab ) as UIElement;

			return tabManager.GetTabItemUIElement( tab, this, existingElement, tabManager.GetTabItemState( tab ) );
		}

		/// <summary>
		/// Sets the tab that anchors this row: its row number decides which tabs belong here, and
		/// its Index is where the forward walk starts.
		/// </summary>
		internal void Initialize( ITabItem firstDisplayedTab )
		{
			this.firstDisplayedTabItem = firstDisplayedTab;
		}
	}

	#endregion TabRowUIElement
}
