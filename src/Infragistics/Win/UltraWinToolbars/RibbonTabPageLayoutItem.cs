using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Infragistics.Win;
using Infragistics.Win.Layout;
using System.Collections.Generic;

using UltraToolbarSettings = Infragistics.Win.UltraWinToolbars.ToolbarSettings;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Layout item that arranges the groups of a ribbon tab.
	/// </summary>
	/// <remarks>
	/// The resizing algorithm works as follows:
	/// -When the extent of the layout decreases, it picks up the largest group and tries to make it smaller.
	/// To make a group smaller it just removes the captions from tools until it can't remove any more. Then
	/// it reduces the size of large tools. After that it reduces the size of preview tools. At any point during
	/// this process it checks if the extent of the layout is small enough to accomodate the layout. This
	/// results into changing the look of layout gradually by reducing the size of one group at a time in stages.
	/// </remarks>
	internal class RibbonTabPageLayoutItem : RibbonContainerLayoutItem
	{
		private RibbonTab					tab;
		private RibbonLayoutPhase			layoutPhase;
		private RibbonGroupMenuAgent		groupMenuAgent;
		private RibbonTabResizeHistory		resizeHistoryIncrease;
		/// <summary>
		/// Two histories are kept: one records shrinking steps below the preferred extent, the
		/// other records growing steps above it, so each direction can be replayed or undone
		/// separately.
		/// </summary>
		private RibbonTabResizeHistory		resizeHistoryDecrease;
		private int							cachedPreferredExtent;

		internal const	bool				DebugResizeOperations = false;

		internal RibbonTabPageLayoutItem( RibbonTab tab ) : this( tab, null )
		{
		}

		/// <summary>
		/// Compared against the manager's ToolLayoutVersion; -1 forces the first check to
		/// invalidate.
		/// </summary>
		private int		layoutMetricsVersion	= -1;
		/// <summary>
		/// Cursors into Items and into a group's tools that mark where the next grow or shrink step
		/// resumes, so successive calls continue instead of restarting.
		/// </summary>
		private int		lastGroupIndexIncreased	= int.MaxValue;
		private int		lastGroupToolIndexIncreased = -1;
		private int		lastGroupIndexDecreased = -1;
		private int		lastGroupToolIndexDecreased = int.MaxValue;
		private int		lastExtent				= -1;

		internal RibbonTabPageLayoutItem( RibbonTab tab, RibbonGroupMenuAgent groupMenuAgent ) : base( Orientation.Horizontal )
		{
			// maintain a reference to the owning RibbonTab
			//
			this.tab = tab;
			this.groupMenuAgent = groupMenuAgent;
		}

		internal RibbonGroupMenuAgent GroupMenuAgent
		{
			get
			{
				return this.groupMenuAgent;
			}
		}

		internal RibbonLayoutPhase LayoutPhase
		{
			get
			{
				return this.layoutPhase;
			}
			set
			{
				if ( value != this.layoutPhase )
				{
					this.layoutPhase = value;
				}
			}
		}

		/// <summary>
		/// Invalidates child layout items whenever the manager's tool layout version changes, or
		/// when there is no manager.
		/// </summary>
		private void DirtyLayoutIfNecessary( )
		{
			UltraToolbarsManager manager = this.tab.ToolbarsManager;
			if ( null == manager || manager.ToolLayoutVersion != this.layoutMetricsVersion )
			{
				this.layoutMetricsVersion = null != manager ? manager.ToolLayoutVersion : -1;

				this.InvalidateLayoutItems( );
			}
		}

		/// <summary>
		/// Returns this tab and every group (or only the menu agent's group) to PreferredSize and
		/// drops both histories, since recorded steps no longer match the restored sizes.
		/// </summary>
		private void ResetGroupPhase( )
		{
			this.layoutPhase = RibbonLayoutPhase.PreferredSize;

			if ( null == this.groupMenuAgent )
			{
				RibbonGroupCollection groups = this.tab.Groups;
				for ( int i = 0; i < groups.Count; i++ )
				{
					RibbonGroupLayoutItem layoutItem = groups[i].Layout;
					layoutItem.ResetToolsToPreferredSize( );
					layoutItem.LayoutPhase = RibbonLayoutPhase.PreferredSize;
					// set layout dirty since the LayoutPhase was set
					layoutItem.InvalidateLayoutItems();
				}
			}
			else
			{
				RibbonGroupLayoutItem layoutItem = this.groupMenuAgent.GroupLayout;
				layoutItem.ResetToolsToPreferredSize( );
				layoutItem.LayoutPhase = RibbonLayoutPhase.PreferredSize;
				// set layout dirty since the LayoutPhase was set
				layoutItem.InvalidateLayoutItems();
			}

			if ( null != this.resizeHistoryIncrease )
				this.resizeHistoryIncrease.Clear( );

			if ( null != this.resizeHistoryDecrease )
				this.resizeHistoryDecrease.Clear( );
		}

		/// <summary>
		/// Returns the next single resize step for one group in the current phase, or null when the
		/// group has nothing left to change in that phase. Shrink phases walk tools from the end
		/// toward the start using lastGroupToolIndexDecreased; the gallery-preview phase walks
		/// forward using lastGroupToolIndexIncreased.
		/// </summary>
		private GroupPhaseChangeAction ResizeGroup( RibbonGroupLayoutItem layout )
		{
			if ( ! layout.Group.VisibleResolved )
				return null;

			switch ( this.LayoutPhase )
			{
				case RibbonLayoutPhase.PreferredCaptions :			
				{
					if ( layout.IsCollapsed || ! layout.Group.SettingsResolved.CanCollapse )
						break;

					// A value of 0 or less means this group was already collapsed in this pass.
					if ( this.lastGroupToolIndexDecreased <= 0 )
						break;

					List<RibbonToolLayoutItem> list = new List<RibbonToolLayoutItem>( );
					this.GetToolLayoutItems( list, layout );
					this.lastGroupToolIndexDecreased = 0;

					if ( list.Count > 0 )
					{
						RibbonToolLayoutItem [] items = list.ToArray( );
						ToolBase.ToolSizeInfo [] newSizeInfos = new ToolBase.ToolSizeInfo[ items.Length ];
						for ( int i = 0; i < items.Length; i++ )
							newSizeInfos[i] = items[i].Tool.PreferredRibbonToolSizeInfoResolved;

						return new CollapsedGroupChangeAction( items, newSizeInfos, 
							layout, this.LayoutPhase, this.resizeHistoryDecrease, true );
					}
				}
				break;

				case RibbonLayoutPhase.Captions :
				{
					LayoutItemsCollection items = layout.Items;

					int endIndex;
					// int.MaxValue (a fresh group) clamps to the last item; otherwise resume just
					// before the last position handled.
					if ( this.lastGroupToolIndexDecreased > items.Count - 1 )
						endIndex = items.Count - 1;
					else
						endIndex = this.lastGroupToolIndexDecreased - 1;

					List<RibbonToolLayoutItem> list = new List<RibbonToolLayoutItem>( );

					// If the layout is a caption above image layout, then resize the first 
					// largest tool we come across and return after that. 
					// 
					if ( RibbonGroupToolLayoutDirection.Horizontal == layout.Group.LayoutDirection )
					{
						if ( endIndex >= 0 )
						{
							this.RemoveToolCaptionsHelper( list, layout );

							// Set the following so we don't wrap around and end up removing
							// captions from toolbars again (thus stuck in an infinite loop).
							// 
							this.lastGroupToolIndexDecreased = 0;
						}
					}
					else
					{
						// Tools stacked in one column share an OriginX, so captions are removed
						// from the whole column at once to actually save width.
						for ( int k = endIndex; k >= 0; k-- )
						{
							RibbonLayoutItemBase item = (RibbonLayoutItemBase)items[k];
							if ( item is RibbonToolSeparatorLayoutItem )
								continue;						

							this.RemoveToolCaptionsHelper( list, item );
							if ( list.Count != 0 )
							{
								int overlapPos = item.Constraint.OriginX;
								this.lastGroupToolIndexDecreased = k;
								for ( int j = k - 1; j >= 0; j-- )
								{
									RibbonLayoutItemBase tli = (RibbonLayoutItemBase)items[j];
									if ( tli.Constraint.OriginX != overlapPos )
										break;

									this.RemoveToolCaptionsHelper( list, tli );
									this.lastGroupToolIndexDecreased = j;
								}
							
								break;
							}
						}
					}

					if ( list.Count > 0 )
					{
						ToolBase.ToolSizeInfo [] newSizeInfos = new ToolBase.ToolSizeInfo[ list.Count ];
						for ( int i = 0; i < newSizeInfos.Length; i++ )
							newSizeInfos[i] = ToolBase.RibbonToolSizeInfo.ImageOnly;

						return new MultiToolSizeChangeAction( 
							list.ToArray( ), newSizeInfos, layout, this.LayoutPhase, this.resizeHistoryDecrease );
					}
				}
					break;

				case RibbonLayoutPhase.LargeToolsFull :
				case RibbonLayoutPhase.LargeToolsReduced :
				{
					LayoutItemsCollection items = layout.Items;

					List<RibbonToolLayoutItem> list = new List<RibbonToolLayoutItem>( );
					this.ReduceLargeToolsHelper( layout, list );

					if ( list.Count > 0 )
					{
						ToolBase.ToolSizeInfo[] newSizeInfos = new ToolBase.ToolSizeInfo[ list.Count ];
						RibbonToolLayoutItem[] lis = list.ToArray( );

						for ( int i = 0; i < newSizeInfos.Length; i++ )
						{
							ToolBase tool = lis[i].Tool;
							newSizeInfos[i] = tool.GetSmallerToolSizeInfo( tool.CurrentToolSizeInfo );
						}

						return new MultiToolSizeChangeAction( 
							lis, newSizeInfos, layout, this.LayoutPhase, this.resizeHistoryDecrease );
					}
				}
					break;

				// Shrinks one gallery preview to its non-preview form; only a smaller size that is
				// no longer a preview qualifies in this phase.
				case RibbonLayoutPhase.PopupGalleryLarge :
					ToolsCollection tools = layout.Group.Tools;

					int popupGalleryToolIndex;
					if ( this.lastGroupToolIndexDecreased > tools.Count - 1 )
						popupGalleryToolIndex = tools.Count - 1;
					else
						popupGalleryToolIndex = this.lastGroupToolIndexDecreased - 1;

					SingleToolSizeChangeAction action = null; 

					for ( int i = popupGalleryToolIndex; i >= 0; i-- )
					{
						PopupGalleryTool tool = tools[i] as PopupGalleryTool;
						if ( null != tool 
							&& tool.ShowPreviewInRibbon
							&& tool.CurrentToolSizeInfo is PopupGalleryTool.GalleryPreviewToolSizeInfo 
							&& tool.VisibleResolved )
						{
							ToolBase.ToolSizeInfo newSizeInfo = tool.GetSmallerToolSizeInfo( tool.CurrentToolSizeInfo );
							if ( null != newSizeInfo && ! (newSizeInfo is PopupGalleryTool.GalleryPreviewToolSizeInfo) )
							{
								RibbonToolLayoutItem layoutItem = layout.FindToolLayoutItem( tool );
								action = new SingleToolSizeChangeAction( layoutItem, newSizeInfo,
									layout, this.layoutPhase, this.resizeHistoryDecrease );
								this.lastGroupToolIndexDecreased = i;
								break;
							}
						}
					}

					return action;

				// Opposite of the previous phase: only a step that keeps a preview, from default
				// to small, qualifies here.
				case RibbonLayoutPhase.PopupGallerySmall :
					tools = layout.Group.Tools;

					if ( this.lastGroupToolIndexDecreased > tools.Count - 1 )
						popupGalleryToolIndex = tools.Count - 1;
					else
						popupGalleryToolIndex = this.lastGroupToolIndexDecreased - 1;

					action = null;
					for ( int i = popupGalleryToolIndex; i >= 0; i-- )
					{
						PopupGalleryTool tool = tools[i] as PopupGalleryTool;
						if ( null != tool 
							&& tool.ShowPreviewInRibbon
							&& tool.CurrentToolSizeInfo is PopupGalleryTool.GalleryPreviewToolSizeInfo 
							&& tool.VisibleResolved )
						{
							ToolBase.ToolSizeInfo newSizeInfo = tool.GetSmallerToolSizeInfo( tool.CurrentToolSizeInfo );

							// If the new tool size info is a gallery preview tool size info
							// then resize the tool from default size to small size.
							// 
							if ( newSizeInfo is PopupGalleryTool.GalleryPreviewToolSizeInfo )
							{
								RibbonToolLayoutItem layoutItem = layout.FindToolLayoutItem( tool );
								action = new SingleToolSizeChangeAction( layoutItem, newSizeInfo,
									layout, this.layoutPhase, this.resizeHistoryDecrease );
								this.lastGroupToolIndexDecreased = i;
								break;
							}
						}
					}

					return action;

				case RibbonLayoutPhase.PopupGalleryPreview :
				{
					ToolsCollection galleryTools = layout.Group.Tools;

					int galleryToolIndex;
					// The -1 reset value means start from the first tool.
					if ( this.lastGroupToolIndexIncreased < 0 )
						galleryToolIndex = 0;
					else
						galleryToolIndex = this.lastGroupToolIndexIncreased;

					for ( int i = galleryToolIndex; i < galleryTools.Count; i++ )
					{
						PopupGalleryTool tool = galleryTools[i] as PopupGalleryTool;
						if ( null != tool 
							&& tool.ShowPreviewInRibbon
							&& tool.CurrentToolSizeInfo is PopupGalleryTool.GalleryPreviewToolSizeInfo 
							&& tool.VisibleResolved )
						{
							ToolBase.ToolSizeInfo newSizeInfo = tool.GetLargerToolSizeInfo( tool.CurrentToolSizeInfo );

							// Enlarge the gallery preview of the tool.
							// 
							if ( newSizeInfo is PopupGalleryTool.GalleryPreviewToolSizeInfo )
							{
								RibbonToolLayoutItem layoutItem = layout.FindToolLayoutItem( tool );
								this.lastGroupToolIndexIncreased = i;
								return new SingleToolSizeChangeAction( layoutItem, newSizeInfo,
									layout, this.layoutPhase, this.resizeHistoryIncrease );
							}
						}
					}
				}
					break;
			}

			return null;
		}

		/// <summary>
		/// Collects, scanning backward from the last start index, a run of exactly three large
		/// tools that can shrink; any other item breaks the run, and nested containers are searched
		/// recursively. The list is left empty when no such run of three exists.
		/// </summary>
		internal void ReduceLargeToolsHelper( RibbonContainerLayoutItem layout, List<RibbonToolLayoutItem> tools )
		{
			int startIndex = -1;
			// A negative index means a fresh scan starting after the last item.
			if ( layout.ReduceLargeToolsLastStartIndex < 0 )
				layout.ReduceLargeToolsLastStartIndex = layout.Items.Count;

			int endIndex = layout.ReduceLargeToolsLastStartIndex - 1;
			for ( int i = endIndex; i >= 0; i-- )
			{
				ILayoutItem layoutItem = layout.Items[i];
				RibbonToolLayoutItem toolLayoutItem = layoutItem as RibbonToolLayoutItem;

				if ( null != toolLayoutItem 
					&& ! ( toolLayoutItem.Tool.CurrentToolSizeInfo is PopupGalleryTool.GalleryPreviewToolSizeInfo )
					&& ToolBase.RibbonToolSizeInfo.Large.Equals( toolLayoutItem.Tool.CurrentToolSizeInfo ) &&
					null != toolLayoutItem.Tool.GetSmallerToolSizeInfo( toolLayoutItem.Tool.CurrentToolSizeInfo ) )
				{
					if ( 0 == tools.Count )
						startIndex = i;

					tools.Add( toolLayoutItem );
				}
				else
				{
					tools.Clear( );

					RibbonContainerLayoutItem containerLayoutItem = layoutItem as RibbonContainerLayoutItem;

					// Look for the tools within a nested container.
					// 
					if ( null != containerLayoutItem )
					{
						this.ReduceLargeToolsHelper( containerLayoutItem, tools );
						// The index is stored on this container so the next call resumes before
						// the nested container.
						if ( tools.Count == 3 )
						{
							layout.ReduceLargeToolsLastStartIndex = i;
							return;
						}
					}
				}

				if ( tools.Count == 3 )
				{
					layout.ReduceLargeToolsLastStartIndex = startIndex;
					return;
				}
			}
			
			tools.Clear( );
		}

		/// <summary>
		/// Collects tools showing Normal size that have a smaller size, recursing into containers.
		/// </summary>
		private void RemoveToolCaptionsHelper( List<RibbonToolLayoutItem> toolList, ILayoutItem layoutItem )
		{
			RibbonToolLayoutItem toolLayoutItem = layoutItem as RibbonToolLayoutItem;
			if ( null != toolLayoutItem )
			{
				ToolBase tool = toolLayoutItem.Tool;
				if ( null != tool 
					&& ToolBase.RibbonToolSizeInfo.Normal.Equals( tool.CurrentToolSizeInfo ) 
					&& null != tool.GetSmallerToolSizeInfo( tool.CurrentToolSizeInfo ) )
				{
					toolList.Add( toolLayoutItem );
				}
			}
			else
			{
				RibbonContainerLayoutItem containerLayoutItem = layoutItem as RibbonContainerLayoutItem;
				if ( null != containerLayoutItem )
				{
					int i = 0, count = containerLayoutItem.Items.Count;
					for ( ; i < count; i++ )
						this.RemoveToolCaptionsHelper( toolList, containerLayoutItem.Items[i] );
				}
			}
		}

		/// <summary>
		/// Collects every tool layout item under layoutItem, recursing into containers.
		/// </summary>
		private void GetToolLayoutItems( List<RibbonToolLayoutItem> toolList, ILayoutItem layoutItem )
		{
			RibbonToolLayoutItem toolLayoutItem = layoutItem as RibbonToolLayoutItem;
			if ( null != toolLayoutItem )
			{
				toolList.Add( toolLayoutItem );
			}
			else
			{
				RibbonContainerLayoutItem containerLayoutItem = layoutItem as RibbonContainerLayoutItem;
				if ( null != containerLayoutItem )
				{
					int i = 0, count = containerLayoutItem.Items.Count;
					for ( ; i < count; i++ )
						this.GetToolLayoutItems( toolList, containerLayoutItem.Items[i] );
				}
			}
		}

		/// <summary>
		/// Drives the resize for a new tab width. Widths up to the preferred extent undo growth,
		/// then replay or record shrink steps one phase at a time; wider widths undo shrinking,
		/// then replay or record growth steps.
		/// </summary>
		internal void SetCurrentExtent( int extent )
		{
			this.DirtyLayoutIfNecessary( );

			if ( null == this.resizeHistoryIncrease || null == this.resizeHistoryDecrease )
			{
				this.resizeHistoryIncrease = new RibbonTabResizeHistory( this );
				this.resizeHistoryDecrease = new RibbonTabResizeHistory( this );
				// Makes the version stale so the next check invalidates and the reset block below
				// runs.
				this.layoutMetricsVersion--;
			}

			if ( this.AreLayoutItemsDirty )
			{
				this.lastGroupIndexDecreased = -1;
				this.lastGroupToolIndexDecreased = -1;

				this.lastGroupIndexIncreased = -1;
				this.lastGroupToolIndexIncreased = -1;

				this.resizeHistoryIncrease.Clear( );
				this.resizeHistoryDecrease.Clear( );

				this.VerifyLayoutItems( );
				this.ResetGroupPhase( );
				this.ResetCachedSizes( );

				// The preferred extent is taken as the minimum width at the preferred phase and
				// seeds both histories.
				this.cachedPreferredExtent = this.MinimumSize.Width;
				this.resizeHistoryIncrease.CurrentExtent = this.cachedPreferredExtent;
				this.resizeHistoryIncrease.NextLargerExtent = -1;
				this.resizeHistoryDecrease.CurrentExtent = this.cachedPreferredExtent;
				this.resizeHistoryDecrease.NextLargerExtent = -1;

				this.lastExtent = this.cachedPreferredExtent;
			}
			
			if ( extent != this.lastExtent )
			{

				int oldExtent = this.lastExtent;
				this.lastExtent = extent;

				Ribbon ribbon = this.tab.Ribbon;
				
				// In design mode the width is recorded but no resizing is done.
				if ( null == ribbon || ribbon.IsDesignMode )
					return;

				DrawUtility.BeginGraphicsCaching( );

				try
				{
					if ( extent <= this.cachedPreferredExtent )
					{
						if ( this.resizeHistoryIncrease.CanUndo( ) )
						{
							while ( this.resizeHistoryIncrease.CanUndo( ) )
								this.resizeHistoryIncrease.Undo( );
						}

						if ( extent < this.resizeHistoryDecrease.CurrentExtent )
						{
							// A comparison with zero stops the loop once the phase can fall no
							// lower.
							while ( this.resizeHistoryDecrease.CurrentExtent > extent && this.LayoutPhase > 0 )
							{
								if ( this.resizeHistoryDecrease.CanRedo( ) )
								{
									this.resizeHistoryDecrease.Redo( );
									continue;
								}

								while ( this.lastGroupIndexDecreased >= 0 )
								{
									RibbonGroupLayoutItem layoutItem = this.Items[ this.lastGroupIndexDecreased ] as RibbonGroupLayoutItem;
									if ( null == layoutItem )
									{
										this.lastGroupIndexDecreased--;
										this.lastGroupToolIndexDecreased = int.MaxValue;
										continue;
									}

									ActionHistory.ActionBase actionBase = this.ResizeGroup( layoutItem );
									if ( null == actionBase )
									{
										layoutItem.ResetReduceLargeToolsLastStartIndex( );

										this.lastGroupIndexDecreased--;
										this.lastGroupToolIndexDecreased = int.MaxValue;

										if ( layoutItem.LayoutPhase != this.LayoutPhase )
											actionBase = new GroupPhaseChangeAction( layoutItem, 
												this.layoutPhase, this.resizeHistoryDecrease );
										else
											continue;
									}

									// "extent" can not be greater than the value of "currentExtent
									//
									int currentExtent = this.resizeHistoryDecrease.CurrentExtent;
									this.resizeHistoryDecrease.PerformAction( 
										RibbonTabResizeHistory.NewOperationContextId, actionBase );

									// Since we store MultiTool and SingleTool actions, to be able to undo it we 
									// need to undo the action itself and then perform an Undo operation on the
									// history. This is necessary since we also recalc tool offsets using the
									// layout container calls.
									// 
									if ( this.resizeHistoryDecrease.CurrentExtent >= currentExtent )
									{
										if ( actionBase is MultiToolSizeChangeAction 
											|| actionBase is SingleToolSizeChangeAction )
										{
											this.resizeHistoryDecrease.Undo( );
											this.resizeHistoryDecrease.ClearRedo( );
										}
									}							

									if ( this.resizeHistoryDecrease.CurrentExtent < extent )
									{
										// Since we have to decrease more because we are now overshooting the extent,
										// reset the reduceLargeToolsLastStartIndex of the layoutItem so the
										// ReduceLargeToolHelper continues to reduce the large tools all the way
										// to normal tools.
										// 
										layoutItem.ResetReduceLargeToolsLastStartIndex( );
										return;
									}
								}

								// Every group has been tried in this phase, so drop to the next
								// phase and restart at the last group.
								this.resizeHistoryDecrease.PerformAction( RibbonTabResizeHistory.NewOperationContextId, 
									new RibbonTabPhaseChangeAction( this, this.LayoutPhase - 1, this.resizeHistoryDecrease ) );

								this.lastGroupIndexDecreased = this.Items.Count - 1;
								this.lastGroupToolIndexDecreased = int.MaxValue;
							}
						}
						else
						{
							// Widening but still under the preferred extent: undo shrink steps
							// whose recorded larger extent now fits.
							while ( this.resizeHistoryDecrease.NextLargerExtent <= extent 
								&& this.resizeHistoryDecrease.CanUndo( ) )
								this.resizeHistoryDecrease.Undo( );
						}

						return;
					}

					if ( this.LayoutPhase <= RibbonLayoutPhase.MaximumSize )
					{
						if ( this.resizeHistoryDecrease.CanUndo( ) )
						{
							while ( this.resizeHistoryDecrease.CanUndo( ) )
								this.resizeHistoryDecrease.Undo( );
						}

						if ( extent > this.resizeHistoryIncrease.CurrentExtent )
						{
							while ( this.resizeHistoryIncrease.NextLargerExtent < extent 
								&& this.LayoutPhase < RibbonLayoutPhase.MaximumSize )
							{
								if ( this.resizeHistoryIncrease.CanRedo( ) )
								{
									if ( this.resizeHistoryIncrease.NextLargerExtent > extent )
										return;

									this.resizeHistoryIncrease.Redo( );
									continue;
								}

								// Make sure we don't get stuck in an infinite loop
								//
								if ( this.LayoutPhase == RibbonLayoutPhase.PreferredSize && this.groupMenuAgent != null)
									return;

								while ( this.lastGroupIndexIncreased >= 0 && 
									this.lastGroupIndexIncreased < this.Items.Count )
								{
									RibbonGroupLayoutItem layoutItem = 
										this.Items[ this.lastGroupIndexIncreased ] as RibbonGroupLayoutItem;

									if ( null == layoutItem )
									{
										this.lastGroupIndexIncreased++;
										this.lastGroupToolIndexIncreased = -1;
										continue;
									}

									ActionHistory.ActionBase actionBase = this.ResizeGroup( layoutItem );
									if ( null == actionBase )
									{
										this.lastGroupIndexIncreased++;
										this.lastGroupToolIndexIncreased = -1;

										if ( layoutItem.LayoutPhase != this.LayoutPhase )
											actionBase = new GroupPhaseChangeAction( layoutItem, 
												this.layoutPhase, this.resizeHistoryIncrease );
										else
											continue;
									}

									this.resizeHistoryIncrease.PerformAction( 
										RibbonTabResizeHistory.NewOperationContextId, actionBase );
									// The step overshot the available width, so it is undone and
									// growth stops.
									if ( this.resizeHistoryIncrease.CurrentExtent > extent )
									{
										this.resizeHistoryIncrease.Undo( );
										return;
									}
								}

								this.resizeHistoryIncrease.PerformAction( 
									RibbonTabResizeHistory.NewOperationContextId, 
									new RibbonTabPhaseChangeAction( this, this.LayoutPhase + 1, this.resizeHistoryIncrease ) );

								this.lastGroupIndexIncreased = 0;
								this.lastGroupToolIndexIncreased = -1;
							}
						}
						else
						{
							while ( this.resizeHistoryIncrease.CurrentExtent > extent 
								&& this.resizeHistoryIncrease.CanUndo( ) )
								this.resizeHistoryIncrease.Undo( );
						}
					}
				}
				finally
				{
					DrawUtility.EndGraphicsCaching( );
				}
			}
		}



		

		/// <summary>
		/// Indicates whether the Tab should be shown on the ribbon
		/// </summary>
		protected internal override bool IsVisible
		{
			get 
			{
				if(!this.tab.VisibleResolved)
					return false;

				// A tab that is visible reports itself visible here.
				return true;
			} 
		}

		/// <summary>
		/// Initializes the layot items that compose the item
		/// </summary>
		protected override void InitializeLayoutItems() 
		{
			// initialize the items collection
			//
			this.Items.Clear();

			// obtain the side insets to use for the individual ribbon groups
			//
			int hInset = this.GroupMenuAgent == null ? 1 : 0;
			int vInset = this.GroupMenuAgent == null ? 1 : 0;

			// Add the layout of each group
			if ( null == this.groupMenuAgent )
			{
				foreach( RibbonGroup group in this.tab.Groups )
				{
					RibbonLayoutItemBase layout = group.Layout;
					layout.Constraint.Fill = FillType.Both;
					layout.Constraint.Anchor = AnchorType.Left;
					layout.Constraint.Insets.Initialize( hInset, vInset, hInset, vInset );
					this.Add(layout);
				}

				// The add-group button appears only while customizing in design mode and when the
				// dialog asks for it.
				if(this.tab.CanBeModified && this.tab.Ribbon != null && this.tab.Ribbon.IsDesignMode && 
					this.tab.ToolbarsManager.Customizing &&
					this.tab.ToolbarsManager.CustomizeDialog.ShouldDisplayRibbonAddButtons)
					this.Add( new NewRibbonGroupLayoutItem( tab ) );
			}
			else
			{
				RibbonLayoutItemBase layout = this.groupMenuAgent.GroupLayout;
				layout.Constraint.Fill = FillType.Both;
				layout.Constraint.Anchor = AnchorType.Left;
				layout.Constraint.Insets.Initialize( hInset, vInset, hInset, vInset );
				this.Add(layout);
			}

			// add a placeholder if necessary
			//
			if ( this.Items.Count > 0 )
				this.Add( RibbonPlaceholderLayoutItem.CreateHorizontalFillPlaceholder() );
		}

		internal override void LayoutContainer( Rectangle layoutRect, UIElement layoutElement, ArrayList oldElements )
		{
			this.DirtyLayoutIfNecessary( );

			base.LayoutContainer( layoutRect, layoutElement, oldElements );
		}

		/// <summary>Returns the minimum size at which the ribbon group should be given to maintain proper visual organization</summary>
		/// <remarks>
		/// <p class="body">The <b>MinimumSize</b> is in the direction of the group's orientation.</p>
		/// </remarks>
		protected internal override Size MinimumSize
		{
			get
			{
				this.DirtyLayoutIfNecessary( );

				return base.MinimumSize;
			}
		}

		/// <summary>Returns the preferred size at which the group should be given</summary>
		/// <remarks>
		/// <p class="body">The <b>PreferredSize</b> is in the direction of the group's orientation.</p>
		/// </remarks>
		protected internal override Size PreferredSize
		{
			get
			{
				this.DirtyLayoutIfNecessary( );

				return base.PreferredSize;
			}
		}

		/// <summary>
		/// Returns summary information for the layout item.
		/// </summary>
		/// <returns>Summary formatted as a string</returns>
		public override string ToString()
		{
			return "Tab:" + this.tab.ToString();
		}
	}
}
