using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The UltraTree is an owner drawn tree view control that serves as a multicolumn 
	/// grid where one of the columns can be a and container for other columns
	/// </summary>
	public partial class UltraTree : UltraControlBase, Infragistics.Shared.IUltraLicensedComponent, ISelectionManager, ISupportInitialize, IScrollableControl, ISilentTextBoxOwner, IImageListProvider, Design.ITreeDesignInfo, System.Configuration.IPersistComponentSettings, IValidatorClient 
		,Infragistics.Win.Touch.IGestureConsumer
	{
		#region Private/Internal Methods

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub object is modified so that it can dirty the 
		/// state of the control.
		/// </summary>
		/// <param name="propChangeInfo"></param>
		protected void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChangeInfo )
		{			
			// Property change notifications are ignored while initializing.
			//
			if ( this.initializing )
				return;

			// Bubble these up as property changes for the columnSettings type objects
			//
			if ( ( propChangeInfo.PropId is PropertyIds ) )
			{
				// Check if the prop change in other columns and column settings collections is set
				// i.e. the trigger. Here we want to see if the triggers had tree columns collection
				// as the source. That means the change occured somewhere in the collection or somewhere
				// below
				//
				PropChangeInfo triggerInfo = propChangeInfo;
				// Walks the whole trigger chain, not just the direct trigger, so a column change
				// raised several levels deep is still treated as a column settings change.
				while ( null != triggerInfo )
				{
					if ( triggerInfo.PropId is PropertyIds )
					{
						PropertyIds triggerPropId = (PropertyIds)triggerInfo.PropId;
						if ( PropertyIds.Columns == triggerPropId
							|| PropertyIds.ColumnSet == triggerPropId
							|| PropertyIds.ColumnSets == triggerPropId
							|| PropertyIds.ShowColumns == triggerPropId )
						{
							this.OnColumnSettingsChanged( propChangeInfo );
							// Stops at the first match so OnColumnSettingsChanged runs at most
							// once per notification, even when several links in the chain are
							// column related.
							break;
						}
					}
					triggerInfo = triggerInfo.Trigger;
				}

				// This switch runs even after OnColumnSettingsChanged above, so one change can
				// bump both the column set and the metrics versions.
				switch ( (PropertyIds)propChangeInfo.PropId )
				{
					// These properties influence the node metrics.
					//
					case PropertyIds.Indentation:
					case PropertyIds.Appearance:
					case PropertyIds.NodeAppearance:
					case PropertyIds.ExpandedNodeAppearance:
					case PropertyIds.SelectedNodeAppearance:
					case PropertyIds.ActiveNodeAppearance:
					case PropertyIds.RowExtent:
					case PropertyIds.Style:
					case PropertyIds.ExpandChapterIndent:
					case PropertyIds.AlwaysExpandChapteredNodes:
					case PropertyIds.AlwaysExpandUnchapteredNodes:
					case PropertyIds.ExpandedNodeIndent:
					case PropertyIds.ShowExpansionIndicator:
					case PropertyIds.RightImages:
					case PropertyIds.ViewStyleBase:
					case PropertyIds.Enabled:
					case PropertyIds.CheckBoxVisibility:
					case PropertyIds.RowSpacingBefore:
					case PropertyIds.RowSpacingAfter:
					case PropertyIds.ShowEditorButtons:
					case PropertyIds.GlyphPadding:
						this.BumpMetricsVersion( );
						break;

					case PropertyIds.SortType:
					case PropertyIds.SortByLevel:
						this.OnSortCriteriaChanged( );
						break;

						// If ShowBandNodes gets changed then recreate the band nodes.
						// 
					case PropertyIds.ShowBandNodes:
						this.Nodes.RefreshShowBandNode( );
						break;

					case PropertyIds.DataSource:
					case PropertyIds.DataMember:
						// Refresh the columns if the data source or the data member changes
						//
						this.BumpColumnSetVersion( );
						break;
				}
			}

			// Forward the PropId on without modification 
			//
			if ( propChangeInfo.Source == this.overrideObj )
			{
				this.NotifyPropChange( PropertyIds.Override, propChangeInfo );
				return;
			}

			// We need to call SynchBackColor so update ultratree's backcolor from the appearance.
			// 
			if ( this.HasAppearance && propChangeInfo.Source == this.appearanceHolder.RootAppearance )
			{				
				// Only a root appearance BackColor change is copied back to the control's
				// BackColor; other appearance properties are just bubbled.
				if ( (AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.BackColor )
					this.SynchBackColor( );

				this.NotifyPropChange( PropertyIds.Appearance, propChangeInfo );
				return;
			}

			if ( propChangeInfo.Source == this.appearances )
			{
				this.NotifyPropChange( PropertyIds.Appearances, propChangeInfo );
				return;
			}
			
			// We need to bump sort version to cause the sorting to be re-applied when 
			// there is change in the sorting related props including any node prop
			// changes.
			//
			if ( propChangeInfo.Source == this.nodes )
			{
				bool sortDirty = false;

				// FindTrigger(null) yields the innermost change in the chain, so sorting is judged
				// by what changed on the node itself rather than the collection wrapper.
				Infragistics.Shared.PropChangeInfo changeInfo = propChangeInfo.FindTrigger( null );
				if ( null != changeInfo && changeInfo.PropId is Infragistics.Shared.SubObjectBase.NotifyId &&
					(Infragistics.Shared.SubObjectBase.NotifyId)changeInfo.PropId == Infragistics.Shared.SubObjectBase.NotifyId.Key )
				{
					sortDirty = true;
				}
				else if ( null != changeInfo && changeInfo.PropId is PropertyIds )
				{
					switch ( (PropertyIds)changeInfo.PropId )
					{
						case PropertyIds.Text:
						case PropertyIds.Nodes:
						case PropertyIds.Sort:
						case PropertyIds.SortComparer:
							sortDirty = true;
							break;
					}
				}

				// Only key, text, child collection and sort setting changes invalidate the sort;
				// other node changes bubble without re-sorting.
				if ( sortDirty )
					this.sortVersion++;

				// Bubble the event up
				//
				this.NotifyPropChange( PropertyIds.Nodes, propChangeInfo );
				return;
			}

			if ( propChangeInfo.Source == this.nodeLevelOverrides )
			{
				// 
				Infragistics.Shared.PropChangeInfo triggerChangeInfo = propChangeInfo.Trigger;

				// If the source of the change was an Override object ...
				//
				if ( triggerChangeInfo != null && 
						( triggerChangeInfo.Source is Override ) 
					)
				{
					// The trigger PropId is cast straight to PropertyIds, so any Override trigger
					// is expected to carry a PropertyIds value.
					switch ( (PropertyIds)triggerChangeInfo.PropId )
					{
						case PropertyIds.Indentation:
						case PropertyIds.Appearance:
						case PropertyIds.NodeAppearance:
						case PropertyIds.ExpandedNodeAppearance:
						case PropertyIds.SelectedNodeAppearance:
						case PropertyIds.ActiveNodeAppearance:
						case PropertyIds.RowExtent:
						case PropertyIds.ExpandChapterIndent:
						case PropertyIds.AlwaysExpandChapteredNodes:
						case PropertyIds.AlwaysExpandUnchapteredNodes:
						case PropertyIds.ExpandedNodeIndent:
						case PropertyIds.ShowExpansionIndicator:
						case PropertyIds.ViewStyleBase:
						case PropertyIds.Enabled:
						case PropertyIds.CheckBoxVisibility:
						case PropertyIds.RowSpacingBefore:
						case PropertyIds.RowSpacingAfter:
						case PropertyIds.ShowEditorButtons:
							this.BumpMetricsVersion( );

							// Dirty the control, since we know we'll need to re-position the nodes
							this.UIElement.DirtyChildElements( );
							break;
						case PropertyIds.ColumnSet:
							this.BumpColumnSetVersion( );
							break;
						case PropertyIds.SortType:
						case PropertyIds.SortByLevel:
						{
							// A level override sort change on an empty tree only bumps nothing and
							// skips the scroll and TopNode work in OnSortCriteriaChanged.
							if ( null != this.nodes && this.nodes.Count > 0 )
								this.OnSortCriteriaChanged( );
						}
						break;
					}
				}

				this.NotifyPropChange( PropertyIds.NodeLevelOverrides, propChangeInfo );
				return;
			}

			if ( propChangeInfo.Source == this.scrollbarLook )
			{
				this.NotifyPropChange( PropertyIds.ScrollBarLook, propChangeInfo );
				return;
			}

			if ( propChangeInfo.Source == this.columnSettings )
			{
				this.OnColumnSettingsChanged( propChangeInfo );
				return;
			}
		
		}//end OnSubObjectPropChanged

		#endregion // OnSubObjectPropChanged

		#region Column / Grid Functionality stuff

		private void OnColumnSettingsChanged ( Infragistics.Shared.PropChangeInfo propChangeInfo )
		{
			// Bump this versions to trigger a rebuilding of the cells and elements
			//
			this.BumpColumnSetVersion();

			// Ensure that we recalc the uielements
			//
			this.VisibleNodesManager.IsScrollSizeDirty = true;
			// A SortType change anywhere in the chain is the only column setting change that
			// forces a metrics bump.
			bool bumpMetricsVersion = null != propChangeInfo.FindPropId( PropertyIds.SortType );

			// If the column has been disabled, ensure that the activecell column is null
			if ( null != propChangeInfo.FindPropId( PropertyIds.AllowCellEdit ) )
				this.VerifyActiveCell( );

			// The flag is passed on, so whether metrics are actually bumped depends on whether
			// SortType was part of this change.
			this.BumpMetricsVersion( bumpMetricsVersion );

			if ( null != this.UIElement )
				this.UIElement.DirtyChildElements( true );

			// Bubble the event up
			//
			NotifyPropChange( PropertyIds.ColumnSettings  , propChangeInfo );
		}

		internal int ColumnSetVersion
		{
			get { return this.columnSetVersion; }
		}
		private void BumpColumnSetVersion()
		{
			this.columnSetVersion += 1;
		}

		internal void VerifyActiveCell()
		{
			if ( this.activeCellColumn != null && 
					this.ActiveNode != null &&
					// We should be checking the resolved settings here.
					// 
					! activeCellColumn.SettingsResolved.CanActivateCell( this.ActiveNode ) )
				this.ActiveCell = null;
		}

		#endregion Column / Grid Functionality stuff

		#region OnPropertyChanged

		/// <summary>
		/// Called when a property has changed.
		/// </summary>
		protected override void OnPropertyChanged( PropertyChangedEventArgs e )
		{			
			// Property change notifications can be temporarily disabled.
			//
			if ( this.preventPropChangeNotification )
				return;			

			try
			{
				// Before the handle exists or while initializing, no layout is dirtied, but the
				// finally block still bubbles the change to the base class.
				if ( this.Created && ! this.initializing )
				{
					// Check if the IsExpanded, Visible, Enabled or CheckedState properties
					// change we any effect the scrolling positions so need to redo the 
					// calcs by calling DIrty On the UIElement
					//
					Infragistics.Shared.PropChangeInfo triggerInfo = e.ChangeInfo.FindTrigger( null );
					// Expansion, visibility, enabled and check state changes only need the child
					// elements repositioned, so the per-property handling below is skipped, though
					// the base call still runs.
					if ( triggerInfo != null && triggerInfo.PropId is PropertyIds && 
						( 
						(PropertyIds)triggerInfo.PropId == PropertyIds.IsExpanded ||
							(PropertyIds)triggerInfo.PropId == PropertyIds.Visible ||
							(PropertyIds)triggerInfo.PropId == PropertyIds.Enabled ||
							(PropertyIds)triggerInfo.PropId == PropertyIds.CheckedState
						) )
					{
						this.UIElement.DirtyChildElements( true );
						// Returning here also skips VerifyActiveCell and the structure version
						// bumps further down.
						return;
					}

					if ( e.ChangeInfo.Source == this && e.ChangeInfo.PropId is PropertyIds )
					{
						switch ( (PropertyIds)e.ChangeInfo.PropId )
						{
							case PropertyIds.ViewStyle:
								BumpColumnSetVersion( );
								this.VisibleNodesManager.IsDirty = true;
								this.UIElement.DirtyChildElements( true );
								break;

							case PropertyIds.ColumnSettings:
							{
								// Make sure that a column that has been made visible or whose span has
								// changed doesn't overlap other columns.
								//
								if ( ( (Design.ITreeDesignInfo)this ).PreventColumnOverlap )
								{
									// The trigger is used without a null check, so a
									// ColumnSettings change is expected to always carry a trigger
									// chain.
									PropChangeInfo columnChangeInfo = e.ChangeInfo.FindTrigger( null );
									if ( columnChangeInfo.PropId is PropertyIds )
									{
										PropertyIds columnPropId = (PropertyIds)columnChangeInfo.PropId;
										UltraTreeNodeColumn column = null;

										if ( PropertyIds.Visible == columnPropId )
										{
											column = columnChangeInfo.Source as UltraTreeNodeColumn;
										}
										else if ( PropertyIds.SpanX == columnPropId || PropertyIds.SpanY == columnPropId )
										{
											// Span changes are raised by the layout info, so the
											// column is taken from it rather than from the change
											// source.
											UltraTreeNodeLayoutInfo layoutInfo = columnChangeInfo.Source as UltraTreeNodeLayoutInfo;
											column = null != layoutInfo ? layoutInfo.Column : null;
										}

										if ( null != column && column.Visible )
											this.GridBagLayoutDragManager.EnsureItemDoesntOverlap( column, true, true, PropertyIds.SpanY == columnPropId );
									}
								}
								break;
							}

							case PropertyIds.ScrollBarLook:
								this.UIElement.Invalidate( );
								break;

							case PropertyIds.Appearance:
							case PropertyIds.NodeAppearance:
							case PropertyIds.ExpandedNodeAppearance:
							case PropertyIds.SelectedNodeAppearance:
							case PropertyIds.ActiveNodeAppearance:
							case PropertyIds.HotTrackingAppearance:
							{
								// If appearance props that affect the node size changed, then dirty 
								// the cached node metrics so they get recalced.
								//
								PropChangeInfo propChangeInfo = e.ChangeInfo.Trigger;
								// Only font and image changes alter node size; other appearance
								// changes just force a redraw of the visible nodes.
								if ( null != propChangeInfo && propChangeInfo.PropId is AppearancePropIds )
								{
									AppearancePropIds appPropId = (AppearancePropIds)propChangeInfo.PropId;

									// Font affects node metrics.
									if ( AppearancePropIds.FontData == appPropId
										// Image props also influence node height and width.
										|| AppearancePropIds.Image == appPropId
										|| AppearancePropIds.ImageHAlign == appPropId
									   )
									{
										BumpMetricsVersion();
									}
								}

								this.VisibleNodesManager.IsDirty = true;
								this.UIElement.DirtyChildElements( true );
								break;
							}

							case PropertyIds.NodeConnectorColor:
							case PropertyIds.NodeConnectorStyle:
							case PropertyIds.ImageTransparentColor:
							case PropertyIds.ExpansionIndicatorColor:
							case PropertyIds.BackColor:
							case PropertyIds.ExpandedImage:
							case PropertyIds.CollapsedImage:
							case PropertyIds.ExpansionIndicatorImages:
							case PropertyIds.CheckBoxImages:
							case PropertyIds.ShowLines:
							case PropertyIds.ShowRootLines:
							case PropertyIds.LineColor:
							case PropertyIds.ChildRowIndent:
								// Cached resolved values are cleared first so the expansion
								// indicators are rebuilt from the new colours and images rather
								// than stale ones.
								this.ComponentRole.ClearCachedPropertyValues();
								this.RefreshExpansionIndicators();
								this.VisibleNodesManager.IsDirty = true;
								this.UIElement.DirtyChildElements( true );
								break;

							case PropertyIds.LabelEdit:
							case PropertyIds.AllowAutoDragScrolling:
							case PropertyIds.AutoDragExpandDelay:
							case PropertyIds.TopNode:
							case PropertyIds.ActiveCell:
								// These properties need no layout refresh, so they are
								// deliberately kept out of the default case.
								break;

							default:
								this.VisibleNodesManager.IsDirty = true;
								this.UIElement.DirtyChildElements( true );
								break;
						}
					}
					else
					{
						this.UIElement.DirtyChildElements( true );
					}

					// triggerInfo is dereferenced without the null check used above, so this step
					// assumes every change here has a trigger.
					if ( triggerInfo.PropId is PropertyIds )
					{
						PropertyIds triggerPropId = (PropertyIds)triggerInfo.PropId;

						if ( PropertyIds.AllowCellEdit == triggerPropId || PropertyIds.AllowEdit == triggerPropId )
							this.VerifyActiveCell( );

						if ( triggerInfo.Source is Override )
						{
							this.DirtyBorderStyleNodeVersion( );

							// If any of the node level overrides's ColumnSet setting changes then we need to
							// flush out the cells and re-create them.
							// 
							if ( ( e.ChangeInfo.Source is NodeLevelOverridesCollection || e.ChangeInfo.Source == this.Override ) 
								&& PropertyIds.ColumnSet == triggerPropId )
							{
								this.BumpColumnStructureVersion( );
							}
						}
						else if ( triggerInfo.Source is UltraTreeNodeColumn )
						{
							if ( PropertyIds.Visible == triggerPropId || PropertyIds.IsChaptered == triggerPropId )
							{
								this.BumpColumnStructureVersion( );
							}
						}
						else if ( triggerInfo.Source is TreeColumnsCollection )
						{
							if ( PropertyIds.Columns == triggerPropId )
							{
								this.BumpColumnStructureVersion( );
							}
						}
							// If the ColumnSets collection is modified then ensure that we recreate and
							// re-position the cells.
							// 
						else if ( triggerInfo.Source is ColumnSetsCollection && PropertyIds.ColumnSets == triggerPropId )
						{
							this.BumpColumnStructureVersion( );
						}

						// Runs for every PropertyIds trigger, after the structure bumps, so
						// selectability is re-evaluated with the new column structure.
						this.DirtyCanBeSelectedVersion( triggerInfo );
					}
				}
			}
			finally
			{
				// Always bubble up the property change
				//
				base.OnPropertyChanged( e );
			}
		}

		#endregion // OnPropertyChanged

		#region OnSortCriteriaChanged

		private void OnSortCriteriaChanged( )
		{
			this.sortVersion ++;
			
			// This value is read but not used afterwards in this method.
			int prevVScrollOriginOffSet = this.VScrollOriginOffSet;

			RefreshNodesSort( Nodes, true );

			// After a re-sort the first visible node becomes the top node, so the view returns to
			// the start of the list.
			if ( this.VisibleNodesArray.Count > 0 )
				this.TopNode = this.VisibleNodesArray[ 0 ] as UltraTreeNode;

			// If not all the visible nodes are in view, scroll the active node into view.
			// 
			if ( ! this.AllVisibleNodesAreInView && null != this.ActiveNode )
			{
				// Resetting the scrollbar to zero first makes ScrollNodeIntoView measure from the
				// top, so the active node ends up in view from a known start.
				this.ScrollbarControl.VerticalScroll.Value = 0;
				this.ScrollNodeIntoView( this.ActiveNode, false );
			}

			this.UIElement.DirtyChildElements( true );
		}

		#endregion // OnSortCriteriaChanged			

		#region SortResort
			
		/// <summary>
		/// Re-Sorts all the nodes
		/// </summary>
		public void RefreshSort()
		{
			this.RefreshSort( this.Nodes, true );
		}

		/// <summary>
		/// Re-sorts the subtree starting from the specified parent node.
		/// </summary>
		public void RefreshSort( TreeNodesCollection nodes )
		{
			this.RefreshSort( nodes, true );
		}

		/// <summary>
		/// Re-sorts the specified node with the given recursive condition.
		/// </summary>
		public void RefreshSort( TreeNodesCollection nodes, bool recursive )
		{
			this.RefreshNodesSort( nodes, recursive );
		}

		/// <summary>
		/// Re-sorts nodes at the specified level.
		/// </summary>
		public void RefreshSort( int level )
		{
			this.RefreshNodesSort( this.Nodes, level );

			// This refers to the nodes field, not this.Nodes, so the dirtying depends on that
			// field holding a collection owned by this control.
			if ( null != nodes.Control && null != nodes.Control.UIElement )
				nodes.Control.UIElement.DirtyChildElements( true );
		}

		private void RefreshNodesSort( TreeNodesCollection nodes, bool recursive )
		{
			// Collections that resolve to no sort are left in place, but their children are still
			// visited below because a child level may resolve to a different sort type.
			if ( nodes.SortResolved != SortType.None )
			{
				nodes.DirtySortVersion( );
				nodes.ApplySort( );
			}

			// A non-recursive refresh dirties the layout here and returns, skipping the null
			// checks used below, so it expects nodes.Control and its UIElement to exist already.
			if ( ! recursive )
			{
				nodes.Control.UIElement.DirtyChildElements( true );
				return;
			}

			for ( int i = 0; i < nodes.Count; i++ )
			{
				if ( nodes[i].HasNodes )
					RefreshNodesSort( nodes[i].Nodes, recursive );
			}

			// We want to proceed only if the UIElement has already been created.
			// 
			if ( null != nodes.Control && null != nodes.Control.UIElement )
				nodes.Control.UIElement.DirtyChildElements( true );
		}

		/// <summary>
		/// Walks the whole tree but applies the sort only to collections whose nodes sit at the
		/// requested level, so deeper and shallower levels keep their current order.
		/// </summary>
		private void RefreshNodesSort( TreeNodesCollection nodes, int level )
		{
			if ( nodes.Count > 0 
				&& nodes[ 0 ].Level == level
				&& nodes.SortResolved != SortType.None )
				nodes.ApplySort( );

			for ( int i = 0; i < nodes.Count; i++ )
			{
				if ( nodes[i].HasNodes )
					RefreshNodesSort( nodes[i].Nodes, level );
			}
		}

		#endregion SortResort

		#region OnPaint

		/// <summary>
		/// Raises the <see cref="System.Windows.Forms.Control.Paint"/> event.
		/// </summary>
		/// <param name="pe">A <see cref="System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint( System.Windows.Forms.PaintEventArgs pe )
		{
			// Always call into the base class
			//
			base.OnPaint( pe );

			// The flag is read before it is set so the resize and bring-into-view work runs only
			// on the very first paint.
			bool firstTime = ! this.hasPainted;

			// Remember that we have painted
			//
			this.hasPainted = true;

			if ( firstTime )
			{
				// Take into account situations when the UltraTree may not have been sized yet because
				// the control was not visible.
				//
				this.OnResizeHelper( );

				this.VerifyPendingBringIntoViewInfo( );
			}
		}		
		#endregion // OnPaint		

		#region HasPainted

		internal bool HasPainted
		{
			get
			{
				return this.hasPainted;
			}
		}
		#endregion // HasPainted

		#endregion // Private/Internal Methods

		#region IUltraControl Members
		
		/// <summary>
		/// Returns the UIElement
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get{ return this.UIElement; }
		}

		#endregion // IUltraControl Members

		#region Control Overrides

		#region UIElement

		/// <summary>
		/// UltraTreeUIElement
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public UltraTreeUIElement UIElement
		{
			get
			{
				// Initialize the control element if its null
				//
				if ( null == this.element )
				{	

					// Created lazily, so any access to UIElement, including from the change
					// handlers, builds the element if needed.
					this.element = new UltraTreeUIElement( this );

				}

				// Make sure that the element has the same bounds as the control at all times. 
				// In certain situations (like switching themes) the control could have been
				// resized while this.element was null.
				// 
				Rectangle bounds = this.Bounds;
				// The element is given the control bounds only while its own rectangle is empty;
				// an element already sized is left alone.
				if ( ! bounds.IsEmpty )
				{
					Rectangle elemRect = element.Rect;
					if ( elemRect.IsEmpty )
						element.Rect = bounds;
				}

				return this.element;
			}
		}

		#endregion // UIElement

		#region BorderStyle

		/// <summary>
		/// BorderStyle
		/// </summary>
		[LocalizedDescription("LD_Ultratree_P_BorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyle
		{
			get { return borderStyle; }
			set 
			{ 
				// Setting the same value does nothing, so no refresh or notification happens; an
				// undefined enum value throws before the field changes.
				if ( value != borderStyle )
				{
					if ( !Enum.IsDefined( typeof( UIElementBorderStyle ), value) )
						throw new InvalidEnumArgumentException("BorderStyle", (int)value, typeof(UIElementBorderStyle));

					// set the variable
					//
					this.borderStyle = value;

					// Redraw
					//
					this.Refresh();

					// notify
					this.NotifyPropChange( PropertyIds.BorderStyle );
				}
			}
		}

		#region ShouldSerializeBorderStyle

		/// <summary>
		/// Indicates if the element should be serializes
		/// </summary>
		protected bool ShouldSerializeBorderStyle() 
		{ 
			return this.borderStyle != UIElementBorderStyle.Default;  
		}

		#endregion ShouldSerializeBorderStyle

		#region ResetBorderStyle

		/// <summary>
		/// Resets the border style to its default state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetBorderStyle()
		{
			this.BorderStyle = UIElementBorderStyle.Default;
		}
		
		#endregion //ResetBorderStyle

		#region BorderStyleResolved

		internal UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				UltraTreeRole role = this.ComponentRole as UltraTreeRole;
				ResolutionOrderInfo resOrder = role != null	? role.GetResolutionOrderInfo() : new ResolutionOrderInfo( ResolutionOrder.ControlOnly );

				UIRole roleInfo = role != null ? role.GetRole( UltraTreeRoleInfo.ToInteger( UltraTreeApplicationStylingRole.TreeControlArea ) ) : null;
				// Without a role the style value is zero, taken as a border style through the
				// cast.
				UIElementBorderStyle styleBefore = roleInfo != null ? roleInfo.BorderStyle : 0;
				
				UIElementBorderStyle style = this.BorderStyle;

				UIElementBorderStyle resolvedBorderStyle = UIElementBorderStyle.Default;

				// Order is style first, then the control's own value, then style again as a
				// fallback; each later step applies only while the result is still Default.
				if ( resOrder.UseStyleBefore )
					resolvedBorderStyle = styleBefore;

				if ( resolvedBorderStyle == UIElementBorderStyle.Default && resOrder.UseControlInfo )
					resolvedBorderStyle = style;

				if ( resolvedBorderStyle == UIElementBorderStyle.Default && resOrder.UseStyleAfter )
					resolvedBorderStyle = styleBefore;

				// If neither the data nor style gave us a value, use the default
				if ( resolvedBorderStyle == UIElementBorderStyle.Default )
					resolvedBorderStyle = UIElementBorderStyle.Inset;

				return resolvedBorderStyle;
			}
		}

		#endregion BorderStyleResolved

		#endregion // BorderStyle

		#region BackColor

		/// <summary>
		/// Indicates the background color of the control
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}
		#endregion BackColor

		#region ForeColor

		/// <summary>
		/// This property is not relevant or supported for this control
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color ForeColor
		{
			get
			{
				// Just return Empty
				//
				return Color.Empty;
			}
			set
			{
				// Setting ForeColor always throws; the getter always returns Color.Empty.
				throw new NotSupportedException( SR.GetString( "LE_NotSupportedException_22" ) );
			}
		}
		#endregion ForeColor
		
		#region Text

		/// <summary>
		/// This property is not relevant or supported for this control
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new string Text
		{
			get
			{
				// Just return an empty string
				//
				return "";
			}
			set
			{
                // Setting Text always throws; the getter always returns an empty string.
                throw new NotSupportedException( SR.GetString( "LE_NotSupportedException_23" ) );
			}
		}

		#endregion // Text

		#region Cursor

		/// <summary>
		/// Overridden. Returns or sets the cursor that is displayed when the mouse pointer is over this control.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				return base.Cursor;
			}
			set
			{
				base.Cursor = value;
			}
		}

		#endregion // Cursor

		#region BackgroundImage

		/// <summary>
		/// Overridden. Returns or sets the background image displayed in the control.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		#endregion // BackgroundImage

		#region DefaultSize

		/// <summary>
		/// Returns the default size for a tree
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override Size DefaultSize
		{
			get { return new Size( 121, 97) ; }
		}
		#endregion // DefaultSize	

		#endregion // Control Overrides

		#region Top Level Control Properties

		#region Appearance

		/// <summary>
		/// Used to set the Appearance of the tree
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearanceHolder )
				{
					this.appearanceHolder = new AppearanceHolder();
					// The change handler is hooked once when the holder is created, so appearance
					// changes reach OnSubObjectPropChanged.
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				
				// The holder's collection is reassigned on every get so a keyed appearance always
				// resolves against the current Appearances collection.
				this.appearanceHolder.Collection = this.Appearances;

				return this.appearanceHolder.Appearance;
			}
			set
			{
				// Make sure the appearance is different
				//
				if ( null == this.appearanceHolder || !this.appearanceHolder.HasAppearance || value != this.appearanceHolder.Appearance )
				{
					if ( null == this.appearanceHolder )
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.appearanceHolder.Collection = this.Appearances;

					// Set the new appearance
					//
					this.appearanceHolder.Appearance = value;
					// BackColor is synched before notifying so listeners see the control colour
					// already matching the new appearance.
					this.SynchBackColor( );

					// notify
					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		#endregion Appearance

		#region Appearances

		/// <summary>
		/// A collection of appearances keyed off objects
		/// </summary>
		[LocalizedDescription("LD_UltraTree_P_Appearances")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearancesCollection Appearances
		{
			get
			{
				// Ininitlize if null
				//
				if ( null == this.appearances )
				{
					this.appearances = new AppearancesCollection(this);

					// hook-up event handling
					//

					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearances;
			}
		}
		#endregion // Appearances

		#region HasAppearance

		/// <summary>
		/// Returns true if this control has an appearance in its appearances collection
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				if ( null != this.appearanceHolder )
					return this.appearanceHolder.HasAppearance;
				else
					return false;
			}
		}

		#endregion // HasAppearance

		#region ShouldSerializeAppearance

		/// <summary>
		/// Indicates if the element should be serializes
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeAppearance() 
		{ 
			if ( this.HasAppearance )
				return this.appearanceHolder.ShouldSerialize();  
			else
				return false;
		}

		#endregion // ShouldSerializeAppearance

		#region ResetAppearance

		/// <summary>
		/// Resets the appearance to it default state
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{ 
			if ( this.HasAppearance )
			{
				this.appearanceHolder.Reset(); 
				this.SynchBackColor();

				// Notified after SynchBackColor so that the appearance property doesn't 
				// get overriden by the back color.
				//
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		#endregion // ResetAppearance

		#endregion // Top Level Control Properties

		#region ResolveBorderProperties

		internal void ResolveBorderProperties( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// Only the border related properties are resolved here.
			//
			requestedProps &= ApplicationStylingUtilities.BorderPropFlags;
			this.ResolveClientAreaAppearance( ref appData, ref requestedProps );
		}

		#endregion // ResolveBorderProperties

		#region ResolveClientAreaAppearance

		internal void ResolveClientAreaAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			// The extra true selects one mode of the three-argument overload; both border and
			// client area resolution pass through it.
			this.ResolveClientAreaAppearance( ref appData, ref requestedProps, true );
		}

		#endregion // ResolveClientAreaAppearance
    }

} // end namespace Infragistics.Win.UltraWinTree
