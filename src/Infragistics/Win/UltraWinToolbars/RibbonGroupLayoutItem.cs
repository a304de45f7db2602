using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinToolbars
{
	internal class RibbonGroupLayoutItem : RibbonContainerLayoutItem
	{
		private RibbonGroup group;
		private struct ItemRow
		{
			public int StartIndex;
			public int Count;
			public int Width;

			public ItemRow( int startIndex, int count, int width )
			{
				this.StartIndex = startIndex;
				this.Count = count;
				this.Width = width;
			}
		}
		private struct ItemRowGrouping
		{
			internal ItemRowGrouping( int rowCount )
			{
				this.Rows = new ItemRow[ rowCount ];
			}

			public ItemRow[ ] Rows;
		}

		private const int IntraHorizontalToolItemSpacing = 3;
		private const int MaxToolsInVerticalColumn = 3;

		internal RibbonGroupLayoutItem( RibbonGroup group )
			: base( Orientation.Vertical )
		{
			this.group = group;
		}

		internal override Rectangle GetContentRect( Rectangle rect )
		{
			UIElementBorderWidths borders = this.Group.Ribbon.GetGroupBorderWidths( );

			rect.X += borders.Left;
			rect.Width -= ( borders.Left + borders.Right );

			rect.Y += borders.Top;
			rect.Height -= ( borders.Bottom + borders.Top );

			// We need to account for the caption, so we will reduce the height by the
			// height of the caption.
			//
			rect.Height -= this.group.Ribbon.Metrics.DefaultGroupCaptionHeight;

			return rect;
		}

		protected internal override bool IsVisible
		{
			get
			{
				return this.group.VisibleResolved;
			}
		}

		#region Private Structures
		private class LayoutToolComparer : IComparer
		{
			private LayoutToolComparer( bool isHorizontal )
			{
				this.isHorizontal = isHorizontal;
			}

			private bool isHorizontal;


			private static LayoutToolComparer horizontal = new LayoutToolComparer( true );
			internal static IComparer Horizontal
			{
				get
				{
					return horizontal;
				}
			}

			private static LayoutToolComparer vertical = new LayoutToolComparer( false );
			internal static IComparer Vertical
			{
				get
				{
					return vertical;
				}
			}

			#region IComparer Members

			/// <summary>
			/// Sort order: nulls first, the new-tool placeholder last, large tools before small
			/// ones when horizontal, then button groups kept together at the position of their
			/// earliest member, and finally the original index. Equal indexes return 1, so two
			/// different tools never compare as equal.
			/// </summary>
			int IComparer.Compare( object x, object y )
			{
				ToolBase t1 = x as ToolBase;
				ToolBase t2 = y as ToolBase;

				if ( t1 == t2 )
					return 0;

				if ( null == t2 )
					return 1;

				if ( null == t1 )
					return -1;

				if (t1 is NewToolPlaceHolderTool)
					return 1;

				if (t2 is NewToolPlaceHolderTool)
					return -1;

				// when laying out horizontally, the large tools come first
				if ( this.isHorizontal )
				{
					bool isLarge1 = ToolBase.RibbonToolSizeInfo.Large.Equals( t1.PreferredRibbonToolSizeInfoResolved );
					bool isLarge2 = ToolBase.RibbonToolSizeInfo.Large.Equals( t2.PreferredRibbonToolSizeInfoResolved );

					if ( isLarge1 != isLarge2 )
					{
						if ( isLarge1 )
							return -1;

						return 1;
					}
				}

				string group1 = t1.HasInstanceProps ? t1.InstanceProps.ButtonGroup : string.Empty;
				string group2 = t2.HasInstanceProps ? t2.InstanceProps.ButtonGroup : string.Empty;
				int t1Index = t1.Index;
				int t2Index = t2.Index;

				if (group1 != group2)
				{
					bool hasGroup1 = group1 != null && group1.Length > 0;
					bool hasGroup2 = group2 != null && group2.Length > 0;
					ToolsCollectionBase tools = t1.ParentCollection;

					// The earliest tool whose group (compared case-insensitively) matches either
					// tool's group decides the order. The scan stops at either tool's own index,
					// so a tool is not pulled ahead by group members that come after it.
					for (int i = 0, count = tools.Count; i < count; i++)
					{
						ToolBase tool = tools[i];
						string groupTemp = tool.HasInstanceProps ? tool.InstanceProps.ButtonGroup : string.Empty;

						// we stop evaluating once we reach either tool so the tool is treated independent 
						// of its group
						if (t1Index == i || t2Index == i)
							break;

						if (hasGroup1 && string.Compare(groupTemp, group1, true) == 0)
							return -1;

						if (hasGroup2 && string.Compare(groupTemp, group2, true) == 0)
							return 1;
					}
				}

				if (t1Index >= t2Index)
					return 1;

				return -1;
			}

			#endregion
		}
		#endregion	//Private Structures

		protected override void InitializeLayoutItems()
		{
			int toolCount = this.group.Tools.Count;

			if (this.group.Tools.NewToolPlaceHolder != null)
				toolCount++;

			ToolBase[ ] tools = new ToolBase[ toolCount ];

			this.group.Tools.CopyTo(tools, 0);

			if (this.group.Tools.NewToolPlaceHolder != null)
				tools[toolCount - 1] = this.group.Tools.NewToolPlaceHolder;

			// only initialize the items if we have tools and we are not supposed to be collapsed
			if (tools.Length > 0 && !this.IsCollapsed)
			{
				// the creation methods will add to the items collection
				if (this.group.LayoutDirection == RibbonGroupToolLayoutDirection.Vertical)
				{
					InitializeLayoutItemsVertical(this, tools, this.layoutPhase, this.Group.LayoutAlignmentResolved);
				}
				else
					RibbonGroupLayoutItem.InitializeLayoutItemsHorizontal(this, tools, this.layoutPhase, this.Group.LayoutAlignmentResolved);
			}
			else
			{
				this.Items.Clear();
			}
		}

		internal override void LayoutContainer(Rectangle layoutRect, UIElement layoutElement, ArrayList oldElements)
		{
			this.DirtyLayoutIfNecessary();
			base.LayoutContainer (layoutRect, layoutElement, oldElements);
		}

		protected internal override Size MinimumSize
		{
			get
			{
				if ( !this.IsCollapsed )
				{
					Size toolSize = this.ToolSize;

					Ribbon ribbon = this.group.Ribbon;
					int captionHeight = ribbon == null ? 0 : ribbon.Metrics.DefaultGroupCaptionHeight;

					UIElementBorderWidths groupBorderWidths = (ribbon != null) ?
						ribbon.GetGroupBorderWidths() :
						new UIElementBorderWidths();

					int width = toolSize.Width + groupBorderWidths.Left + groupBorderWidths.Right;
					int height = toolSize.Height + captionHeight + groupBorderWidths.Bottom + groupBorderWidths.Top;

					return new Size( width, height );

				}

				// A collapsed group has no separate minimum; it is shown as a single button at its
				// preferred size.
				return this.PreferredSize;
			}
		}

		protected internal override Size PreferredSize
		{
			get
			{
				if (!this.IsCollapsed)
				{
					Size toolSize = this.ToolSize;
					Size captionSize = this.group.CaptionSize;

					Ribbon ribbon = this.group.Ribbon;
					UIElementBorderWidths groupBorderWidths = (ribbon != null) ? 
						ribbon.GetGroupBorderWidths() :
						new UIElementBorderWidths();

					int width = Math.Max(toolSize.Width, captionSize.Width) + groupBorderWidths.Left + groupBorderWidths.Right;
					
					// The tool area is never shorter than the ribbon's standard group tool area
					// height.
					if (ribbon != null)
						toolSize.Height = Math.Max(toolSize.Height, ribbon.Metrics.GroupToolAreaHeight);
					
					int height = toolSize.Height + captionSize.Height + groupBorderWidths.Bottom + groupBorderWidths.Top;

					return new Size( width, height );
				}
				else
				{
					RibbonGroup rg = this.Group;
					Ribbon ribbon = rg.Ribbon;

					string text = rg.Caption;

					Size imageSize = ribbon.ToolbarsManager.ImageSizeLargeResolved;

					// This fallback size of 50 wide by the tool area height is used when no text
					// info could be measured.
					Size textSize = new Size( 50, ribbon.Metrics.GroupToolAreaHeight );

					Font boldFont = null;
					Font font = ribbon.RibbonContainer == null ? Control.DefaultFont : ribbon.RibbonContainer.Font;
					ToolBase.LargeRibbonButtonTextInfoCache textInfo = null;

					Graphics graphics = DrawUtility.GetCachedGraphics( ribbon.RibbonContainer );

					try
					{
						AppearancePropFlags flags = AppearancePropFlags.FontData;
						AppearanceData appData = new AppearanceData();
						this.group.ResolveButtonAppearance(UIElementButtonState.Normal, ref appData, ref flags);

						// CreateFont may return the base font or a new one. Only a font that
						// differs from the base is disposed in the finally block.
						boldFont = appData.CreateFont(font);

						if ( boldFont == null )
							boldFont = font;

						Size arrowSize = ribbon.ToolbarsManager.GetArrowBitmap( ArrowUIElement.ArrowOrientation.Down,
							ArrowUIElement.ArrowSize.Small ).Size;

						textInfo = new ToolBase.LargeRibbonButtonTextInfoCache( text, imageSize,
							graphics, boldFont, arrowSize );

						// The measured text info is stored on the group so the collapsed button
						// can draw with the same measurements.
						rg.LargeRibbonButtonTextInfo = textInfo;
					}
					finally
					{
						if ( graphics != null )
							DrawUtility.ReleaseCachedGraphics( graphics );

						if ( boldFont != null && boldFont != font )
							boldFont.Dispose( );
					}

					if ( textInfo != null )
					{
						Size textCalcedSize = textInfo.TotalTextSize;

						textSize = ButtonTool.CalculateLogicalSizeOfToolInstanceHelper( imageSize, textCalcedSize,
							TextPlacement.BelowImage, textCalcedSize, ribbon.Metrics.CollapsedRibbonGroupButtonStyle, 
							ribbon.ToolbarsManager.ShouldToolImagesReserveShadowSpace );
					}

					return textSize;
				}
			}
		}

		public override string ToString()
		{
			return "Group:" + this.group.ToString();
		}

		public RibbonGroup Group
		{
			get { return this.group; }
		}

		internal bool IsCollapsed
		{
			get
			{
				// Collapsing takes effect only in phases up to SkippingWraps and only when the
				// group's settings allow it, whatever SetIsCollapsed was given.
				return this.isCollapsed && this.layoutPhase <= RibbonLayoutPhase.SkippingWraps && this.group.SettingsResolved.CanCollapse;
			}
		}

		#region LayoutPhase
		private RibbonLayoutPhase layoutPhase = RibbonLayoutPhase.PreferredSize;
		private int layoutMetricsVersion = -1;

		internal RibbonLayoutPhase LayoutPhase
		{
			get
			{
				return this.layoutPhase;
			}
			set
			{
				if (value != this.layoutPhase)
				{
					this.layoutPhase = value;
				}
			}
		}
		#endregion // LayoutPhase

		internal Size ToolSize
		{
			get
			{
				this.DirtyLayoutIfNecessary();
				// This is the base container's preferred size, meaning the tool area only, without
				// borders or caption.
				return base.PreferredSize;
			}
		}

		/// <summary>
		/// The layout items are rebuilt whenever the toolbars manager's layout version differs from
		/// the one last seen. The starting value of -1 forces the first build.
		/// </summary>
		private void DirtyLayoutIfNecessary()
		{
			UltraToolbarsManager tm = this.group.ToolbarsManager;

			if (tm != null && tm.ToolLayoutVersion != this.layoutMetricsVersion)
			{
				// The version is recorded before invalidating so the check passes until the next
				// change.
				this.layoutMetricsVersion = tm.ToolLayoutVersion;
				this.InvalidateLayoutItems();
			}
		}

		internal RibbonItem GetFirstActivatableItem(bool includeDialogBoxLauncher)
		{
			// collapsed mode always trumps other modes
			if ( this.IsCollapsed )
				return new RibbonItem( RibbonItemType.RibbonGroupDropDownButton, this.group );

			RibbonToolLayoutItem layoutItem = this.GetNextToolLayoutItem( null, true, true );

			if ( null != layoutItem )
				return new RibbonItem( RibbonItemType.RibbonTool, layoutItem.Tool );

			if ( includeDialogBoxLauncher && this.Group.IsDialogBoxLauncherActivatable )
				return new RibbonItem( RibbonItemType.RibbonGroupDialogBoxLauncher, this.Group );

			return null;
		}

		internal RibbonItem GetLastActivatableItem(bool includeDialogBoxLauncher)
		{
			// collapsed mode always trumps other modes
			if ( this.IsCollapsed )
				return new RibbonItem( RibbonItemType.RibbonGroupDropDownButton, this.group );

			if ( includeDialogBoxLauncher && this.Group.IsDialogBoxLauncherActivatable )
				return new RibbonItem( RibbonItemType.RibbonGroupDialogBoxLauncher, this.Group );

			// The dialog box launcher, when allowed, is the last item; otherwise this is the last
			// tool.
			RibbonToolLayoutItem layoutItem = this.GetPrevToolLayoutItem( null, true, true );

			if ( null != layoutItem )
				return new RibbonItem( RibbonItemType.RibbonTool, layoutItem.Tool );

			return null;
		}

		internal int GetKeyTipToolRowNumber( ToolBase tool )
		{
			// make sure the layout is current as well
			this.DirtyLayoutIfNecessary();
			this.VerifyLayoutItems();
			
			// let the layout item do the searching
			Queue containerQueue = new Queue();
			RibbonToolLayoutItem layoutItem = this.FindToolLayoutItem( tool, containerQueue );

			// need to determine the position of the tool on the groups (3 rows only)
			int result = 0;

			// we either couldn't find it or it was the new placeholder tool - leave it in the
			// default position - the client is responsible for keytip position
			if ( null != layoutItem )
			{
				// for large tools, the keytip is always rendered in the 3rd "row"
				if ( ToolBase.RibbonToolSizeInfo.Large.Equals(layoutItem.Tool.CurrentToolSizeInfo) )
				{
					result = 2;
				}
				else
				{
					// or we have a combo tool in one of rows A or B
					RibbonLayoutItemBase constrainLayout = layoutItem;
					RibbonContainerLayoutItem searchContainer = containerQueue.Dequeue() as RibbonContainerLayoutItem;

					// A small tool spanning 3 rows is vertically centred, so its key tip goes in
					// the middle row.
					if ( 3 == constrainLayout.Constraint.SpanY )
					{
						result = 1;
					}
					else if ( 2 == constrainLayout.Constraint.OriginY )
					{
						result = 2;
					}
					else
					{
						// go up thru the containers until we find one in which the layout is NOT horizontal
						while ( null != searchContainer && Orientation.Horizontal == searchContainer.LayoutOrientation )
						{
							constrainLayout = searchContainer;
							searchContainer = containerQueue.Dequeue() as RibbonContainerLayoutItem;
						}

						if ( null != searchContainer )
						{
							int minRow = int.MaxValue;
							int maxRow = int.MinValue;
							int itemCount = 0;

							// now get the min/max y origins of layout items at the same x-coord as our container
							// so we can determine what row we reside in
							for ( int i = 0, count = searchContainer.Items.Count; i < count; i++ )
							{
								RibbonLayoutItemBase layoutItem1 = searchContainer.Items[ i ] as RibbonLayoutItemBase;

								if ( layoutItem1.Constraint.OriginX != constrainLayout.Constraint.OriginX )
									continue;

								// use max/min to determine which row we're in regardless of the y coord and
								// use the number of items so we can really see what row we're on
								//
								maxRow = Math.Max( layoutItem1.Constraint.OriginY, maxRow );
								minRow = Math.Min( layoutItem1.Constraint.OriginY, minRow );

								if ( layoutItem1 is RibbonContainerLayoutItem || layoutItem1 is RibbonToolLayoutItem )
									itemCount++;
							}

							int rowIndex;

							// If every origin was negative (relative placement), the row is worked
							// out from the order of tool and container items instead. For example,
							// the second of three items gives row index 1.
							if ( maxRow < 0 )
							{
								rowIndex = 0;
								minRow = 0;
								maxRow = itemCount - 1;
								for ( int i = 0, count = searchContainer.Items.Count; i < count; i++ )
								{
									RibbonLayoutItemBase layoutItem1 = searchContainer.Items[ i ] as RibbonLayoutItemBase;

									if ( layoutItem1 is RibbonContainerLayoutItem || layoutItem1 is RibbonToolLayoutItem )
									{
										if ( layoutItem1 == constrainLayout )
											break;

										rowIndex++;
									}
								}
							}
							else
								rowIndex = constrainLayout.Constraint.OriginY;

							// With three items in the column the row index maps straight to the
							// key tip row.
							if ( 3 == itemCount )
							{ 
								// all three rows are locked!  the end is easy!
								result = rowIndex;
							}
							else
							{
								// now check to see if we fall in a horizontally aligned group
								RibbonGroupLayoutAlignment layoutAlign = this.Group.LayoutDirection == RibbonGroupToolLayoutDirection.Vertical
									? this.Group.LayoutAlignmentResolved : RibbonGroupLayoutAlignment.Center;

								switch ( layoutAlign )
								{
									case RibbonGroupLayoutAlignment.Center:
										// if we're the only one, we get the middle row!
										if ( 1 == itemCount )
											result = 1;
										else
										{
											// after all that work, we're on the BOTTOM row
											// or the TOP
											result = maxRow == rowIndex ? 2 : 0;
										}
										break;
									case RibbonGroupLayoutAlignment.Near:
										// after all that work, we're either on the TOP row
										// or the MIDDLE
										result = minRow == rowIndex ? 0 : 1;
										break;
									case RibbonGroupLayoutAlignment.Far:
										// after all that work, we're either on the BOTTOM row
										// or the MIDDLE
										result = maxRow == rowIndex ? 2 : 1;
										break;
								}
							}
						}
					}
				}
			}

			return result;
		}

		#region ToLayoutItemsHorz
		private static void InitializeLayoutItemsHorizontal(RibbonContainerLayoutItem container, ToolBase[] tools, RibbonLayoutPhase layoutPhase, RibbonGroupLayoutAlignment alignment)
		{
			Array.Sort(tools, RibbonGroupLayoutItem.LayoutToolComparer.Horizontal);

			int toolColumn = 0;
			int itemCount = 0;

			// Layout phases above 6 show separators between tool groups. The number is compared
			// against the phase enum's underlying value, so the enum order matters.
			bool hasSeparators = (int)layoutPhase > 6;

			Hashtable oldLayoutItems = new Hashtable();
			container.AddLayoutItems( oldLayoutItems );
			container.Items.Clear( );

			// the large tools are sorted first, so find where they end
			int largeToolsUntil = -1;
			int firstLargeToolIndex = -1;
			for ( int i = 0, count = tools.Length; i < count; i++ )
			{
				ToolBase tool = tools[ i ];

				if ( tool.IsVisibleOnRibbonGroup == false )
					continue;

				if ( ToolBase.RibbonToolSizeInfo.Large.Equals( tool.PreferredRibbonToolSizeInfoResolved ) == false )
				{
					largeToolsUntil = i;
					break;
				}

				if ( firstLargeToolIndex < 0 )
					firstLargeToolIndex = i;
			}

			// Start at the first small tool and continue until the last tool
			if ( 0 <= largeToolsUntil )
			{
				int endIndex = tools.Length;
			
				// This loop runs over the small tools only. Separators are added only between
				// items, never before the first one.
				for (int i = largeToolsUntil; i < endIndex; i++)
				{
					ToolBase tool = tools[i];

					if (!tool.VisibleResolved)
						continue;

					if (hasSeparators &&
						tool.IsFirstInGroupResolved &&
						itemCount > 0)
					{
						// if tool goes on new column make a column for the seperator
						RibbonToolSeparatorLayoutItem separatorLayoutItem = new RibbonToolSeparatorLayoutItem();
						separatorLayoutItem.Constraint.OriginX = toolColumn++;
						container.Add(separatorLayoutItem);
					}

					RibbonLayoutItemBase layoutItem;
					
					// if tool is part of a group use the button group element which encapsulates a buttongroup layoutitem
					if (tool.HasInstanceProps && tool.InstanceProps.ShouldSerializeButtonGroup())
					{
						// a helper will create the container
						layoutItem = ButtonGroupLayoutItem.CreateButtonGroupLayoutItem( tools, i, oldLayoutItems, out i );

						// since the "for" will increment pull erroneously go this tool
						i--;
					}
					else
					{
						// Layout items are reused from the previous layout, keyed by tool, so
						// per-tool layout state survives a relayout.
						layoutItem = oldLayoutItems[tool] as RibbonToolLayoutItem;

						if (null == layoutItem)
							layoutItem = new RibbonToolLayoutItem(tool);
					}

					GridBagConstraint constraint = layoutItem.Constraint;
					// The constraint is reset because a reused item may still carry the row or
					// column placement from an earlier layout.
					constraint.Reset();

					constraint.OriginX = toolColumn++;

					constraint.Anchor = AnchorType.Center;
					constraint.Insets.Right = RibbonGroupLayoutItem.IntraHorizontalToolItemSpacing;

					container.Add(layoutItem);
					itemCount++;
				}
			}

			// no spacing after the last item
			if ( container.Items.Count > 0 )
			{
				RibbonLayoutItemBase lastLayoutItem = container.Items[ container.Items.Count - 1 ] as RibbonLayoutItemBase;
				lastLayoutItem.Constraint.Insets.Right = 0;
			}

			// for horizontal layout, we will accept 2-3 groups
			int requiredGroups = (int)layoutPhase <= 7 ? 3 : 2;

			requiredGroups = Math.Min(itemCount, requiredGroups);

			ItemRowGrouping[] layoutPermutationResults = null;
			int bestFittingResultIndex = 0;

			if (requiredGroups > 0)
			{
				Size preferredSize = ((ILayoutItem)container).PreferredSize;
				int itemInstanceCount = container.Items.Count;
				int[] columnWidths = container.ColumnWidths;

				// determine the coordinatses to use for our vertical cuts
				int fairWidthSpace = preferredSize.Width / requiredGroups;
				// Each of the first requiredGroups-1 rows may be "fatter" (take items until it
				// passes the fair width) or "thinner" (stop before passing it), so there are
				// 2^(requiredGroups-1) splits to try; with 3 rows that is 4 permutations, with 2
				// rows it is 2.
				int layoutPermutations = (int)Math.Pow(2, requiredGroups - 1);

				layoutPermutationResults = new ItemRowGrouping[layoutPermutations];
				int bestFittingResultWidth = int.MaxValue;

				for (int layoutPermIndex = 0; layoutPermIndex < layoutPermutations; layoutPermIndex++)
				{
					layoutPermutationResults[layoutPermIndex] = new ItemRowGrouping(requiredGroups);

					int startIndex = 0;
					int columnCost = preferredSize.Width;
					int itemsToGroup = itemCount;

					for (int groupIndex = 0; groupIndex < requiredGroups - 1; groupIndex++)
					{
						int groupedSpace = 0;
						int groupItemsCount = 0;
						int itemStartIndex = startIndex;
						// Bit groupIndex of the permutation index decides whether this row may
						// overshoot the fair width. Permutation 0 makes every row thin, so on
						// equal widths the lowest index wins and the split leans toward the
						// original order.
						bool thisRowIsNormallyFatter = (layoutPermIndex & (1 << groupIndex)) > 0;

						for (; startIndex < itemInstanceCount; startIndex++)
						{
							bool isSeparator = container.Items[startIndex] is RibbonToolSeparatorLayoutItem;

							// leading separators are not part of the row
							if (isSeparator && groupItemsCount == 0)
							{
								columnCost -= columnWidths[startIndex];
								itemStartIndex++;
								continue;
							}

							// A row always takes at least one item. It stops when a fat row has
							// already passed the fair width, when a thin row would pass it (the
							// last item is never held back), or when exactly one item is left for
							// each remaining row.
							if (groupItemsCount > 0 && (thisRowIsNormallyFatter && groupedSpace > fairWidthSpace ||
								!thisRowIsNormallyFatter && startIndex < itemInstanceCount - 1 && groupedSpace + columnWidths[startIndex] > fairWidthSpace ||
								itemsToGroup == requiredGroups - groupIndex - 1))
								break;

							groupItemsCount++;
							itemsToGroup--;
							groupedSpace += columnWidths[startIndex];
							columnCost -= columnWidths[startIndex];
						}

						// get rid of last extra item for correct width calculation
						int calculatedItemsCount = startIndex - itemStartIndex;

						// A separator that ends a row belongs to the boundary, not the row, so its
						// width is taken off the row width and it is not counted.
						if (container.Items[startIndex - 1] is RibbonToolSeparatorLayoutItem)
						{
							calculatedItemsCount--;
							groupedSpace -= columnWidths[startIndex - 1];
						}

						// account for the padding at the right edge of the last item
						if (calculatedItemsCount > 0)
							groupedSpace -= ((RibbonLayoutItemBase)container.Items[startIndex - 1]).Constraint.Insets.Right;

						layoutPermutationResults[layoutPermIndex].Rows[groupIndex] =
							new ItemRow(itemStartIndex, calculatedItemsCount, groupedSpace);
					}

					// do the last column
					int itemsCount = itemInstanceCount - startIndex;

					if (startIndex < itemInstanceCount && container.Items[startIndex] is RibbonToolSeparatorLayoutItem)
					{
						itemsCount--;
						columnCost -= columnWidths[startIndex];
						startIndex++;
					}

					layoutPermutationResults[layoutPermIndex].Rows[requiredGroups - 1] = new ItemRow(startIndex, itemsCount, columnCost);

					int maxGroupedSpace = 0;

					for (int groupIndex = 0; groupIndex < requiredGroups; groupIndex++)
						maxGroupedSpace = Math.Max(maxGroupedSpace, layoutPermutationResults[layoutPermIndex].Rows[groupIndex].Width);

					// Strict less-than keeps the first permutation with the narrowest widest row,
					// so ties go to the lower index.
					if (maxGroupedSpace < bestFittingResultWidth)
					{
						bestFittingResultWidth = maxGroupedSpace;
						bestFittingResultIndex = layoutPermIndex;
					}
				}
			}

			// We'll use the best fitting results with the fewest permutation index to preserve the 
			// original order of the items
			int requiredAlignmentSlots = requiredGroups <= 0 ? 0 : requiredGroups * 2 + 1;

			// the rows go after the large tools column and its separator
			int rowsColumn = 0;
			if ( firstLargeToolIndex >= 0 )
			{
				rowsColumn++;

				if ( largeToolsUntil >= 0 && tools[ largeToolsUntil ].IsFirstInGroupResolved )
					rowsColumn++;
			}

			// now figure out the alignment
			AnchorType vertAlignment;
			switch ( alignment )
			{
				case RibbonGroupLayoutAlignment.Center:
					vertAlignment = AnchorType.Center;
					break;
				case RibbonGroupLayoutAlignment.Far:
					vertAlignment = AnchorType.Right;
					break;
				default:
					vertAlignment = AnchorType.Left;
					break;
			}

			RibbonLayoutItemBase[] new_items = new RibbonLayoutItemBase[requiredAlignmentSlots];

			for (int groupIndex = 0; groupIndex < requiredGroups; groupIndex++)
			{
				// Slots alternate placeholder, row, placeholder, with every slot in the same
				// column. The row containers take the vertical anchor from the group alignment.
				new_items[groupIndex * 2] = RibbonPlaceholderLayoutItem.CreateVerticalFillPlaceholder(rowsColumn);

				RibbonContainerLayoutItem groupedItems =
					new RibbonContainerLayoutItem(Orientation.Horizontal);

				int itemStartIndex =
					layoutPermutationResults[bestFittingResultIndex].Rows[groupIndex].StartIndex;

				int itemsCount =
					layoutPermutationResults[bestFittingResultIndex].Rows[groupIndex].Count + itemStartIndex;

				// build array from start index to the end index
				for (int i = itemStartIndex; i < itemsCount; i++)
					groupedItems.Add(container.Items[i] as RibbonLayoutItemBase); 

				if (groupedItems.Items.Count > 0)
				{
					RibbonLayoutItemBase lastGroupedItem = groupedItems.Items[groupedItems.Items.Count - 1] as RibbonLayoutItemBase;
					// The last item in a row gets no trailing inset, so rows line up at the right
					// edge.
					lastGroupedItem.Constraint.Insets.Right = 0;
				}

				groupedItems.Constraint.Anchor = vertAlignment;
				groupedItems.Constraint.OriginX = rowsColumn;

				new_items[groupIndex * 2 + 1] = groupedItems;
			}

			if (requiredGroups > 0)
			{
				// since we have to align left/center/right we need to bracket with placeholders as well
				new_items[requiredGroups * 2] = RibbonPlaceholderLayoutItem.CreateVerticalFillPlaceholder(rowsColumn);
			}

			// clear the prior items in our place
			container.Items.Clear();

			// the large tools are laid out vertically in their own column
			if ( firstLargeToolIndex >= 0 )
			{
				RibbonContainerLayoutItem largeToolsContainer = new RibbonContainerLayoutItem( Orientation.Vertical );
				largeToolsContainer.Constraint.OriginX = 0;
				// SpanY 0 stretches the large tools column and the separator over every row of the
				// container.
				largeToolsContainer.Constraint.SpanY = 0;

				// If no small tool was found, every tool is large and the whole array is copied.
				int largeToolCount = largeToolsUntil >= 0 ? largeToolsUntil : tools.Length;
				ToolBase[] largeTools = new ToolBase[ largeToolCount ];
				Array.Copy( tools, 0, largeTools, 0, largeToolCount );

				// The same old-item table is passed on so the large tools reuse their earlier
				// layout items.
				RibbonGroupLayoutItem.InitializeLayoutItemsVertical( largeToolsContainer, largeTools, layoutPhase, RibbonGroupLayoutAlignment.Near, oldLayoutItems );
				container.Add( largeToolsContainer );

				if ( largeToolsUntil >= 0 && tools[ largeToolsUntil ].IsFirstInGroupResolved )
				{
					RibbonToolSeparatorLayoutItem separatorLayoutItem = new RibbonToolSeparatorLayoutItem();
					separatorLayoutItem.Constraint.OriginX = 1;
					separatorLayoutItem.Constraint.SpanY = 0;
					container.Add( separatorLayoutItem );
				}
			}

			// copy from the new to our items
			for (int i = 0; i < new_items.Length; i++)
				container.Add(new_items[i]);
		}

		private static void InitializeLayoutItemsVertical( RibbonContainerLayoutItem container, ToolBase[] tools, RibbonLayoutPhase layoutPhase, RibbonGroupLayoutAlignment alignment )
		{			
			Hashtable oldLayoutItems = new Hashtable( );
			container.AddLayoutItems( oldLayoutItems );

			RibbonGroupLayoutItem.InitializeLayoutItemsVertical( container, tools, layoutPhase, alignment, oldLayoutItems );
		}

		private static void InitializeLayoutItemsVertical(RibbonContainerLayoutItem container, ToolBase[] tools, RibbonLayoutPhase layoutPhase, RibbonGroupLayoutAlignment alignment, Hashtable oldLayoutItems)
		{
			Array.Sort(tools, RibbonGroupLayoutItem.LayoutToolComparer.Vertical);

			int itemCount = 0;
			int rowIndex = 0;
			int columnIndex = 0;
			container.Clear( );

			bool hasSeparators = (int)layoutPhase > 6;
			bool lastToolWasPreferredLarge = false;
			// Preferred-large tools that are shown small get their own column only in phases up to
			// 5.
			bool canBePreferredLarge = (int)layoutPhase <= 5;
			bool hasSmallTools = false;
			bool hasFullColumn = false;

			// add the first one so there's a horizontal margin
			container.Add( RibbonPlaceholderLayoutItem.CreateHorizontalFillPlaceholder(columnIndex) );
			columnIndex++;

			for (int i = 0; i < tools.Length; i++)
			{
				ToolBase tool = tools[i];

				if (!tool.VisibleResolved)
					continue;

				bool isPreferredLarge = false;

				if (hasSeparators &&
					tool.IsFirstInGroupResolved &&
					itemCount > 0)
				{
					// complete the column (if we are mid-way)
					if (rowIndex > 0)
					{
						AlignVerticalLayoutItems(container, rowIndex, alignment);
						columnIndex++;
					}

					// add a seperator
					RibbonToolSeparatorLayoutItem toolSeparator = new RibbonToolSeparatorLayoutItem();
					toolSeparator.Constraint.OriginX = columnIndex;
					toolSeparator.Constraint.OriginY = 0;
					toolSeparator.Constraint.SpanY = 0;
					container.Add(toolSeparator);

					columnIndex++;
					rowIndex = 0;
				}

				RibbonLayoutItemBase layoutItem;
				bool isLargeTool;

				// if tool is part of a group use the button group element which encapsulates a buttongroup layoutitem
				if (tool.HasInstanceProps && tool.InstanceProps.ShouldSerializeButtonGroup())
				{
					hasSmallTools = true;

					// a helper will create the container
					layoutItem = ButtonGroupLayoutItem.CreateButtonGroupLayoutItem(tools, i, oldLayoutItems, out i);

					// since the "for" will increment pull erroneously go this tool
					i--;

					isLargeTool = false;
				}
				else
				{
					isLargeTool = ToolBase.RibbonToolSizeInfo.Large.Equals(tool.CurrentToolSizeInfo);

					if (!isLargeTool)
						hasSmallTools = true;

					// the tool prefers to be large but is currently shown small
					if (canBePreferredLarge &&
						!isLargeTool &&
						ToolBase.RibbonToolSizeInfo.Large.Equals(tool.PreferredRibbonToolSizeInfoResolved))
					{
						isPreferredLarge = true;
					}

					// large tools and the first of a run of preferred large tools start a new column
					if (rowIndex > 0 && (isLargeTool || isPreferredLarge && !lastToolWasPreferredLarge))
					{
						AlignVerticalLayoutItems(container, rowIndex, alignment);
						rowIndex = 0;
						columnIndex++;
					}

					layoutItem = oldLayoutItems[tool] as RibbonToolLayoutItem;

					if (null == layoutItem)
						layoutItem = new RibbonToolLayoutItem(tool);
					else
						layoutItem.Constraint.Reset();
				}

				GridBagConstraint constraint = layoutItem.Constraint;
				constraint.OriginX = columnIndex;
				constraint.OriginY = rowIndex;
				constraint.Anchor = AnchorType.Left;

				if (isLargeTool)
				{
					constraint.SpanY = 0;
					constraint.Fill = FillType.Vertical;
				}
				else
				{
					constraint.SpanY = 1;

					RibbonToolLayoutItem toolLayoutItem = layoutItem as RibbonToolLayoutItem;

					if (toolLayoutItem != null)
					{
						// spring tools and text editors displaying a caption fill horizontally
						bool fillHorizontally = false;

						if (toolLayoutItem.Tool.SpringResolved)
							fillHorizontally = true;
						else if (toolLayoutItem.Tool != null &&
							toolLayoutItem.Tool.UnderlyingTool is TextEditorToolBase &&
							toolLayoutItem.Tool.InstanceDisplaysText &&
							!string.IsNullOrEmpty(toolLayoutItem.Tool.CaptionResolved))
							fillHorizontally = true;

						constraint.Fill = fillHorizontally ? FillType.Horizontal : FillType.None;
					}
					else
					{
						constraint.Fill = FillType.None;
					}

					constraint.WeightY = 1.0f;
				}

				container.Add(layoutItem);
				rowIndex++;
				itemCount++;

				// A column closes after a large tool or once 3 tools have been stacked.
				if (isLargeTool || rowIndex == RibbonGroupLayoutItem.MaxToolsInVerticalColumn)
				{
					if (rowIndex == RibbonGroupLayoutItem.MaxToolsInVerticalColumn)
						hasFullColumn = true;

					AlignVerticalLayoutItems(container, rowIndex, alignment);
					rowIndex = 0;
					columnIndex++;
				}

				// remember for the next pass through
				lastToolWasPreferredLarge = isPreferredLarge;
			}

			// complete the column
			AlignVerticalLayoutItems(container, rowIndex, alignment);
			columnIndex++;

			// If no column ever filled up, three placeholder rows are added so the group still
			// reserves the height of a full column.
			if (hasSmallTools && !hasFullColumn)
			{
				// tools[0] exists here because this method runs only when there are tools to lay
				// out.
				ToolBase t = tools[0];
				Ribbon ribbon = t.ToolbarsManagerInControl.Ribbon;

				// add placeholder items so the group reserves the height of a full column
				for (int i = 0; i < RibbonGroupLayoutItem.MaxToolsInVerticalColumn; i++)
					container.Add(RibbonToolPlaceHolderItem.Create(ribbon, columnIndex, i, 0f, 1f));

				columnIndex++;
			}

			// add the last one so there's a horizontal margin
			container.Add( RibbonPlaceholderLayoutItem.CreateHorizontalFillPlaceholder(columnIndex) );
			columnIndex++;
		}

		private static void AlignVerticalLayoutItems(RibbonContainerLayoutItem container, int numberOfItemsInColumn, RibbonGroupLayoutAlignment alignment)
		{
			// Columns that are full or empty need no alignment, and Near alignment keeps the items
			// at the top.
			if (numberOfItemsInColumn <= 0 ||
				numberOfItemsInColumn >= RibbonGroupLayoutItem.MaxToolsInVerticalColumn ||
				alignment == RibbonGroupLayoutAlignment.Near)
				return;

			int firstIndex = container.Items.Count - numberOfItemsInColumn;

			if (alignment == RibbonGroupLayoutAlignment.Center)
			{
				if (numberOfItemsInColumn == 1)
				{
					// a single item spans the whole column
					RibbonLayoutItemBase item = (RibbonLayoutItemBase)container.Items[firstIndex];

					// The item is set to span 3 rows only if it currently spans one; large tools
					// already span the full column with SpanY 0.
					if (item.Constraint.SpanY == 1)
						item.Constraint.SpanY = 3;

					return;
				}

				// put the items in a nested column with fillers between them
				RibbonContainerLayoutItem column = new RibbonContainerLayoutItem(Orientation.Vertical);
				column.Constraint.OriginX = ((RibbonLayoutItemBase)container.Items[firstIndex]).Constraint.OriginX;
				column.Constraint.OriginY = 0;
				column.Constraint.SpanY = 0;
				column.Constraint.WeightY = 1.0f;
				column.Constraint.Fill = FillType.Vertical;

				for (int i = 0; i < numberOfItemsInColumn; i++)
				{
					column.Add(RibbonPlaceholderLayoutItem.CreateVerticalFillPlaceholder(0));

					RibbonLayoutItemBase item = (RibbonLayoutItemBase)container.Items[i + firstIndex];
					item.Constraint.Reset();
					item.Constraint.OriginX = 0;
					item.Constraint.Anchor = AnchorType.Left;
					column.Add(item);
				}

				column.Add(RibbonPlaceholderLayoutItem.CreateVerticalFillPlaceholder(0));

				// The items are removed from the container only after they have been added to the
				// nested column, so the index stays valid.
				for (int i = 0; i < numberOfItemsInColumn; i++)
					container.Items.RemoveAt(firstIndex);

				container.Add(column);
				return;
			}

			if (numberOfItemsInColumn == 1)
			{
				RibbonLayoutItemBase item = (RibbonLayoutItemBase)container.Items[firstIndex];

				if (item.Constraint.SpanY != 1)
					return;
			}

			// push the items down to the bottom rows
			int rowOffset = RibbonGroupLayoutItem.MaxToolsInVerticalColumn - numberOfItemsInColumn;

			for (int i = 0; i < numberOfItemsInColumn; i++)
				((RibbonLayoutItemBase)container.Items[i + firstIndex]).Constraint.OriginY = i + rowOffset;
		}
		#endregion	//ToLayoutItemsHorz

		internal void OnLayoutItemOutOfView()
		{
			foreach (ToolBase tool in this.group.Tools)
			{
				ControlContainerTool ccTool = tool as ControlContainerTool;

				// Only a tool that owns its contained control moves it, and it moves it to the
				// group's last position.
				if (ccTool != null && ccTool.ToolWithContainedControl == ccTool)
				{
					Rectangle r = this.LastPosition;
					ccTool.Control.Location = r.Location;
				}
			}
		}

		internal void ResetToolsToPreferredSize()
		{
			int count = this.group.Tools.Count;

			for (int i = 0; i < count; i++)
			{
				ToolBase tool = this.group.Tools[i];
				tool.SetCurrentToolSize(tool.PreferredRibbonToolSizeInfoResolved);
			}

			// The new-tool placeholder is not part of the tools collection, so it is reset
			// separately.
			if (this.group.Tools.NewToolPlaceHolder != null)
			{
				ToolBase tool = this.group.Tools.NewToolPlaceHolder;
				tool.SetCurrentToolSize(tool.PreferredRibbonToolSizeInfoResolved);
			}
		}

		internal void SetIsCollapsed(bool isCollapsed)
		{
			this.isCollapsed = isCollapsed;
		}

		private bool isCollapsed;
	}
}
