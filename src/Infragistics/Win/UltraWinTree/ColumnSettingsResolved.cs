/*
 * Resolves the effective settings of one tree column by walking a fixed chain of sources: the
 * column's own values and layout info first, then its column set, then the control-wide column
 * settings, and finally hard-coded fallbacks kept as static fields at the end of the class. Most
 * properties re-read these sources on every get. The column header border style is the exception:
 * it is kept in a cache object that checks its version against the column settings on each access.
 * Sizing properties build on one another: the preferred cell and label sizes call
 * GetSynchronizedColumnWidth, LabelDeterminesWidth and the minimum sizes. Appearance methods merge
 * layered appearances into a caller-supplied AppearanceData, with application-style roles applied
 * before or after control settings according to the role's resolution order, and ultimate defaults
 * filling last whatever is still requested and unset.
 */
using System;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree.Design;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// A class used to resolve properties within the UltraTreeNodeColumn
	/// </summary>
	internal class ColumnSettingsResolved
	{
		#region ColumnSettingsResolved

		/// <summary>
		/// Keeps the column whose settings are resolved. Every property below reads through this
		/// field without checking it for null, so a null column fails on first use.
		/// </summary>
		internal ColumnSettingsResolved( UltraTreeNodeColumn column )
		{
			
			this.column = column;
		}

		#endregion //ColumnSettingsResolved

		#region ColumnSettings

		/// <summary>
		/// The control-wide column settings are the last layer before ultimate defaults. This is
		/// null when the column has no control, and the resolution properties below substitute
		/// their "not set" value in that case.
		/// </summary>
		internal UltraTreeColumnSettings ColumnSettings
		{
			get
			{
				// Checked first so a detached column yields null instead of throwing on the
				// missing control.
				if ( null == this.column.Control )
					return null;

				return this.column.Control.ColumnSettings;
			}
		}

		#endregion // ColumnSettings
		
		#region ColumnSet

		/// <summary>
		/// The column set is the middle layer of every resolution chain. It may be null, and
		/// readers then treat that layer as unset so the next layer decides.
		/// </summary>
		internal UltraTreeColumnSet ColumnSet
		{
			get
			{				
				return this.column.ColumnSet;
			}
		}

		#endregion	//ColumnSet

		#region Control

		/// <summary>
		/// The owning tree control, also possibly null. It supplies the application-styling role,
		/// the display style, the view style and the active-cell and edit-mode checks.
		/// </summary>
		internal UltraTree Control
		{
			get
			{
				return this.column.Control;
			}
		}

		#endregion // Control

		#region AllowCellSizing

		/// <summary>
		/// The first value that is not None wins, in the order column layout info, column set,
		/// column settings. For example, column None, set Vertical and settings Both resolve to
		/// Vertical. When all three are None the result is None, so cells cannot be resized unless
		/// some layer allows it.
		/// </summary>
		internal LayoutSizing AllowCellSizing 
		{
			get
			{
				LayoutSizing colAllowCellSizing  = column.LayoutInfo.AllowCellSizing;

				// A missing set or settings object counts as None, which the checks below skip
				// over.
				LayoutSizing columnSetAllowCellSizing  = this.ColumnSet != null ? this.ColumnSet.AllowCellSizing : LayoutSizing.None;
				LayoutSizing columnSettingsAllowCellSizing  = this.ColumnSettings != null ? this.ColumnSettings.AllowCellSizing : LayoutSizing.None;

				if ( LayoutSizing.None != colAllowCellSizing )
					return colAllowCellSizing;

				if ( LayoutSizing.None != columnSetAllowCellSizing  )
					return columnSetAllowCellSizing ;

				if ( LayoutSizing.None != columnSettingsAllowCellSizing  )
					return columnSettingsAllowCellSizing ;

				return LayoutSizing.None;
			}
		}

		#endregion // AllowCellSizing

		#region AllowLabelSizing

		/// <summary>
		/// Uses the same column, column set, settings precedence as AllowCellSizing, but the
		/// fallback differs. When every layer is None, labels still get Horizontal sizing, so
		/// header width is adjustable by default while header height is not.
		/// </summary>
		internal LayoutSizing AllowLabelSizing
		{
			get
			{
				LayoutSizing colAllowLabelSizing = column.LayoutInfo.AllowLabelSizing;

				LayoutSizing columnSetAllowLabelSizing = this.ColumnSet != null ? this.ColumnSet.AllowLabelSizing : LayoutSizing.None;
				LayoutSizing columnSettingsAllowLabelSizing = this.ColumnSettings != null ? this.ColumnSettings.AllowLabelSizing : LayoutSizing.None;

				if ( LayoutSizing.None != colAllowLabelSizing )
					return colAllowLabelSizing;

				if ( LayoutSizing.None != columnSetAllowLabelSizing  )
					return columnSetAllowLabelSizing ;

				if ( LayoutSizing.None != columnSettingsAllowLabelSizing  )
					return columnSettingsAllowLabelSizing ;

				return LayoutSizing.Horizontal;
			}
		}


		#endregion // AllowLabelSizing

		#region CanResizeHeaderVertical

		/// <summary>
		/// True only for Both or Vertical. Because of the Horizontal fallback in AllowLabelSizing,
		/// this stays false unless some layer opts in.
		/// </summary>
		internal bool CanResizeHeaderVertical
		{
			get
			{
				LayoutSizing labelSize = this.AllowLabelSizing;

				return ( LayoutSizing.Both == labelSize || LayoutSizing.Vertical == labelSize );
			}
		}

		#endregion //CanResizeHeaderVertical

		#region CanResizeHeaderHorizontal

		/// <summary>
		/// True for Both or Horizontal, which includes the case where no layer sets label sizing at
		/// all.
		/// </summary>
		internal bool CanResizeHeaderHorizontal
		{
			get
			{
				LayoutSizing labelSize = this.AllowLabelSizing;

				return ( LayoutSizing.Both == labelSize || LayoutSizing.Horizontal == labelSize );
			}
		}

		#endregion // CanResizeHeaderHorizontal

		#region CanSpanResizeHeaderHorizontal

		/// <summary>
		/// AllowAll or AllowSpanXChange permits changing the label's span along X. The resolved
		/// span sizing comes only from the column set and the control settings.
		/// </summary>
		internal bool CanSpanResizeHeaderHorizontal
		{
			get
			{	
				GridBagLayoutAllowSpanSizing sizing = this.AllowLabelSpanSizing;

				return ( GridBagLayoutAllowSpanSizing.AllowAll == sizing || GridBagLayoutAllowSpanSizing.AllowSpanXChange == sizing );
			}
		}

		#endregion // CanSpanResizeHeaderHorizontal

		#region CanSpanResizeHeaderVertical

		/// <summary>
		/// The Y counterpart: AllowAll or AllowSpanYChange permits changing the label's span along
		/// Y.
		/// </summary>
		internal bool CanSpanResizeHeaderVertical
		{
			get
			{
				GridBagLayoutAllowSpanSizing sizing = this.AllowLabelSpanSizing;

				return ( GridBagLayoutAllowSpanSizing.AllowAll == sizing || GridBagLayoutAllowSpanSizing.AllowSpanYChange == sizing );
			}
		}

		#endregion // CanSpanResizeHeaderVertical

		#region CanResizeCellVertical

		/// <summary>
		/// True for Both or Vertical. With the None fallback of AllowCellSizing, cells cannot be
		/// resized vertically unless a layer opts in.
		/// </summary>
		internal bool CanResizeCellVertical
		{
			get
			{
				LayoutSizing sizing = this.AllowCellSizing;

				return ( LayoutSizing.Both == sizing || LayoutSizing.Vertical == sizing );
			}
		}

		#endregion // CanResizeCellVertical

		#region CanResizeCellHorizontal

		/// <summary>
		/// True for Both or Horizontal. Unlike the header version, this is false when no layer sets
		/// cell sizing.
		/// </summary>
		internal bool CanResizeCellHorizontal
		{
			get
			{
				LayoutSizing sizing = this.AllowCellSizing;

				return ( LayoutSizing.Both == sizing || LayoutSizing.Horizontal == sizing );
			}
		}

		#endregion // CanResizeCellHorizontal

		#region CanSpanResizeCellHorizontal

		/// <summary>
		/// Cell span sizing along X. It reads AllowCellSpanSizing, which has no column-level
		/// setting.
		/// </summary>
		internal bool CanSpanResizeCellHorizontal
		{
			get
			{	
				GridBagLayoutAllowSpanSizing sizing = this.AllowCellSpanSizing;

				return ( GridBagLayoutAllowSpanSizing.AllowAll == sizing || GridBagLayoutAllowSpanSizing.AllowSpanXChange == sizing );
			}
		}

		#endregion // CanSpanResizeCellHorizontal

		#region CanSpanResizeCellVertical

		/// <summary>
		/// Cell span sizing along Y, permitted by AllowAll or AllowSpanYChange.
		/// </summary>
		internal bool CanSpanResizeCellVertical
		{
			get
			{
				GridBagLayoutAllowSpanSizing sizing = this.AllowCellSpanSizing;

				return ( GridBagLayoutAllowSpanSizing.AllowAll == sizing || GridBagLayoutAllowSpanSizing.AllowSpanYChange == sizing );
			}
		}

		#endregion // CanSpanResizeCellVertical

		#region AllowMoving

		/// <summary>
		/// The first layer that is not Default decides: None means false and any other value means
		/// true. For example, column Default, set None and settings All give false. When all three
		/// are Default, or the set and settings are missing, moving is allowed.
		/// </summary>
		internal bool AllowMoving
		{
			get
			{
				GridBagLayoutAllowMoving colAllowMoving = column.AllowMoving;
				// The column set and settings expose this setting as AllowColMoving, while the
				// column reads its own AllowMoving.
				GridBagLayoutAllowMoving columnSetAllowMoving = this.ColumnSet != null ? this.ColumnSet.AllowColMoving : GridBagLayoutAllowMoving.Default;
				GridBagLayoutAllowMoving columnSettingsAllowMoving = this.ColumnSettings != null ? this.ColumnSettings.AllowColMoving : GridBagLayoutAllowMoving.Default;

				switch ( colAllowMoving )
				{
					case GridBagLayoutAllowMoving.Default:
						switch ( columnSetAllowMoving )
						{
							case GridBagLayoutAllowMoving.Default:
								switch ( columnSettingsAllowMoving )
								{
									case GridBagLayoutAllowMoving.Default:
									default:
										return true;

									case GridBagLayoutAllowMoving.None:
										return false;
								}

							case GridBagLayoutAllowMoving.None:
								return false;

							default:
								return true;
						}

					case GridBagLayoutAllowMoving.None:
						return false;

					default:
						return true;
				}
			}
		}

		#endregion // AllowMoving

		#region AllowSorting

		/// <summary>
		/// Uses the same three-level walk with DefaultableBoolean. The first non-Default layer
		/// decides, False means no sorting, and all Default allows sorting.
		/// </summary>
		internal bool AllowSorting
		{
			get
			{
				DefaultableBoolean colAllowSorting = column.AllowSorting;
				DefaultableBoolean columnSetAllowSorting = this.ColumnSet != null ? this.ColumnSet.AllowSorting : DefaultableBoolean.Default;
				DefaultableBoolean columnSettingsAllowSorting = this.ColumnSettings != null ? this.ColumnSettings.AllowSorting : DefaultableBoolean.Default;

				switch ( colAllowSorting )
				{
					case DefaultableBoolean.Default:
						switch ( columnSetAllowSorting )
						{
							case DefaultableBoolean.Default:
								switch ( columnSettingsAllowSorting )
								{
									case DefaultableBoolean.Default:
									default:
										return true;

									case DefaultableBoolean.False:
										return false;
								}

							case DefaultableBoolean.False:
								return false;

							default:
								return true;
						}

					case DefaultableBoolean.False:
						return false;

					default:
						return true;
				}					
			}
		}

		#endregion // AllowSorting

        #region CanShowExpansionIndicator

        /// <summary>
        /// Only the column's own setting is consulted. An explicit True or False wins, and Default
        /// is decided by data type.
        /// </summary>
        internal bool CanShowExpansionIndicator
        {
            get
            {
                DefaultableBoolean colCanShowExpansionIndicator = column.CanShowExpansionIndicator;

                switch ( colCanShowExpansionIndicator )
                {
                    case DefaultableBoolean.Default:
                        // Default shows the indicator only when DataType is exactly string. For
                        // example, an int column shows none unless it is set to True.
                        return this.column.DataType == typeof(string);                         

                    case DefaultableBoolean.False:
                        return false;

                    default:                    
                        return true;
                }
            }
        }

        #endregion // CanShowExpansionIndicator

        #region CellWrapText

        /// <summary>
        /// Uses the same three-level walk as AllowSorting, but all Default gives false, so text
        /// wraps only when some layer sets True. ResolveCellAppearanceUltimateDefaults uses this
        /// result to choose top or middle vertical text alignment.
        /// </summary>
        internal bool CellWrapText
		{
			get
			{
				DefaultableBoolean colCellWrapText = column.CellWrapText;
				DefaultableBoolean columnSetCellWrapText = this.ColumnSet != null ? this.ColumnSet.CellWrapText : DefaultableBoolean.Default;
				DefaultableBoolean columnSettingsCellWrapText = this.ColumnSettings != null ? this.ColumnSettings.CellWrapText : DefaultableBoolean.Default;

				switch ( colCellWrapText )
				{
					case DefaultableBoolean.Default:
						switch ( columnSetCellWrapText )
						{
							case DefaultableBoolean.Default:
								switch ( columnSettingsCellWrapText )
								{
									case DefaultableBoolean.Default:
									case DefaultableBoolean.False:
										return false;

									default:
										return true;
								}

							case DefaultableBoolean.False:
								return false;

							default:
								return true;
						}

					case DefaultableBoolean.False:
						return false;

					default:
						return true;
				}	
			}
		}

		#endregion // CellWrapText		
	
		#region LabelVisible

		/// <summary>
		/// The label always shows when the column has no set or the set's resolved label style is
		/// Separate. Otherwise the label is hidden only when the column's resolved label position
		/// is None.
		/// </summary>
		internal bool LabelVisible
		{
			get
			{
				if ( column.ColumnSet == null || column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.Separate )
					return true;

				return column.SettingsResolved.LabelPosition != NodeLayoutLabelPosition.None;
			}
		}

		#endregion // LabelVisible

		#region CellVisible

		/// <summary>
		/// Mirrors LabelVisible. Outside the Separate style, the cell is hidden only for LabelOnly,
		/// so a position of None hides the label but keeps the cell.
		/// </summary>
		internal bool CellVisible
		{
			get
			{
				if ( column.ColumnSet == null || column.ColumnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.Separate )
					return true;

				return column.SettingsResolved.LabelPosition != NodeLayoutLabelPosition.LabelOnly;
			}
		}

		#endregion // CellVisible
	

		#region HeaderWrapText

		/// <summary>
		/// Only the control-wide column settings are consulted; neither the column nor its set
		/// takes part. Any value other than Default and False turns wrapping on. A missing settings
		/// object or Default gives false. Wrapping makes the label sizing code use
		/// defaultHeaderWidth and a measured height.
		/// </summary>
		internal bool HeaderWrapText
		{
			get
			{
				if ( null != this.ColumnSettings
					&& DefaultableBoolean.Default != this.ColumnSettings.ColumnHeaderWrapText)
					return DefaultableBoolean.False != this.ColumnSettings.ColumnHeaderWrapText;
				
				return false;
			}
		}

		#endregion // HeaderWrapText

		#region Editor

		/// <summary>
		/// Checks the column's own editor first, then the editor of its editor component when that
		/// component provides one, then the settings' editor manager for this column. With no
		/// column settings and neither of the first two, the result is null.
		/// </summary>
		internal EmbeddableEditorBase Editor
		{
			get
			{
				EmbeddableEditorBase editor = this.column.Editor;
				// The cast yields null for a component that does not provide an embeddable editor,
				// so that step is simply skipped.
				IProvidesEmbeddableEditor provider = this.column.EditorComponent as IProvidesEmbeddableEditor;

				if ( editor != null )
					return editor;

				if ( provider != null && provider.Editor != null )
					return provider.Editor;

				if ( this.ColumnSettings == null )
					return null;

				return this.ColumnSettings.EditorManager.GetEditor( this.column );
			}
		}

		#endregion // Editor

		#region Format

		/// <summary>
		/// Passed straight from the column. Neither format nor format provider has a column-set or
		/// control-wide fallback here.
		/// </summary>
		internal string Format
		{
			get
			{
				return column.Format;
			}
		}		

		#endregion // Format

		#region FormatProvider
		
		internal System.IFormatProvider FormatProvider
		{
			get
			{
				return column.FormatProvider;
			}
		}
		#endregion // FormatProvider

		#region NullText


		/// <summary>
		/// The first non-empty string wins across column, column set and settings. Null and empty
		/// both count as unset, and the result is never null because it falls back to an empty
		/// string.
		/// </summary>
		internal string NullText
		{
			get
			{
				string colNullText = column.NullText;

				string columnSetNullText = this.ColumnSet != null ? 
					this.ColumnSet.NullText : 
					string.Empty;

				string columnSettingsNullText = this.ColumnSettings != null ? 
					this.ColumnSettings.NullText : 
					string.Empty;

				// The Length checks make an explicit empty string at the column level defer to the
				// set, so a blank null text cannot be forced from the column.
				if ( colNullText != null && colNullText.Length > 0 )
					return colNullText;
				else if ( columnSetNullText != null && columnSetNullText.Length > 0 )
					return columnSetNullText;
				else if ( columnSettingsNullText != null && columnSettingsNullText.Length > 0 )
					return columnSettingsNullText;

				return string.Empty;
			}
		}


		#endregion // NullText

		#region ShowSortIndicators

		/// <summary>
		/// Gated by the resolved sort type, then resolved with the usual three-level
		/// DefaultableBoolean walk. The first non-Default layer decides, False hides indicators,
		/// and all Default shows them.
		/// </summary>
		internal bool ShowSortIndicators
		{
			get
			{
	
				if ( this.SortType == SortType.None )
					return false;

				DefaultableBoolean colShowSortIndicators = column.ShowSortIndicators;
				DefaultableBoolean columnSetShowSortIndicators = this.ColumnSet != null ? this.ColumnSet.ShowSortIndicators : DefaultableBoolean.Default;
				DefaultableBoolean columnSettingsShowSortIndicators = this.ColumnSettings != null ? this.ColumnSettings.ShowSortIndicators : DefaultableBoolean.Default;

				switch ( colShowSortIndicators )
				{
					case DefaultableBoolean.Default:
						switch ( columnSetShowSortIndicators )
						{
							case DefaultableBoolean.Default:
								switch ( columnSettingsShowSortIndicators )
								{
									case DefaultableBoolean.Default:
									default:
										return true;

									case DefaultableBoolean.False:
										return false;
								}

							case DefaultableBoolean.False:
								return false;

							default:
								return true;
						}

					case DefaultableBoolean.False:
						return false;

					default:
						return true;
				}				
			}
		}

		#endregion // ShowSortIndicators

		#region SortType

		/// <summary>
		/// Only the column's own sort type is read. None is treated as unset and replaced by
		/// Ascending, so the result is Ascending or the column's explicit non-None value.
		/// </summary>
		internal SortType SortType
		{
			get
			{
				SortType colSortType = column.SortType;
				
				if ( SortType.None != colSortType )
					return colSortType;
				
				return SortType.Ascending;
			}
		}

		#endregion // SortType

		#region Visible

		/// <summary>
		/// Chaptered columns are never visible, whatever their own flag says; otherwise the
		/// column's Visible flag is returned. VisibleIndex depends on this.
		/// </summary>
		public bool Visible
		{
			get
			{
				if (this.column.IsChaptered)
					return false;

				return this.column.Visible;
			}
		}

		#endregion // Visible
			
		#region LabelPosition

		/// <summary>
		/// The column layout info wins when it is not Default. Otherwise the column set's resolved
		/// position is used, or Top when the column has no set.
		/// </summary>
		internal NodeLayoutLabelPosition LabelPosition
		{
			get
			{
				NodeLayoutLabelPosition colPosition = this.column.LayoutInfo.LabelPosition;

				if ( NodeLayoutLabelPosition.Default != colPosition )
					return colPosition;

				return this.ColumnSet != null ? this.ColumnSet.SettingsResolved.LabelPosition : NodeLayoutLabelPosition.Top;
			}
		}

		#endregion // LabelPosition

		#region LabelDeterminesWidth

		/// <summary>
		/// True for Top and Bottom. For those positions the sizing code derives widths from the
		/// label through GetSynchronizedColumnWidth; for Left, Right and the other positions it
		/// does not.
		/// </summary>
		internal bool LabelDeterminesWidth
		{
			get
			{
				NodeLayoutLabelPosition position = this.LabelPosition;
				return ( position == NodeLayoutLabelPosition.Top || position == NodeLayoutLabelPosition.Bottom );
			}

		}

		#endregion // LabelDeterminesWidth

		#region Text

		/// <summary>
		/// The column caption falls back to the key when the text is empty, and to an empty string
		/// when the key is null. The column's Text is read without a null check, so it must not be
		/// null.
		/// </summary>
		internal string Text
		{
			get
			{
				string colText = this.column.Text;

				if ( colText.Length > 0 )
					return colText;

				string colKey = this.column.Key;

				if ( null == colKey )
					return string.Empty;

				return colKey;
			}
		}

		#endregion // Text

        #region PreferredCellSize
        /// <summary>
        /// Produces the cell size used for layout. Width is synchronized with the label when the
        /// label determines width or the set auto-fits with ResizeAllColumns; otherwise the
        /// explicit preferred width is used. Zero values fall back to defaults, and the result is
        /// clamped to MinimumCellSize.
        /// </summary>
        internal System.Drawing.Size PreferredCellSize
        {

            get 
            {
                UltraTreeColumnSet cs = this.ColumnSet;
                System.Drawing.Size preferredCellSize = this.column.LayoutInfo.PreferredCellSize;
                System.Drawing.Size prefLabelSize = PreferredLabelSize;

                int width = preferredCellSize.Width;
                int height = preferredCellSize.Height;
                bool labelDeterminesWidth = this.LabelDeterminesWidth;
                // ResizeAllColumns is the only AutoFitColumns mode that routes the cell width
                // through the synchronized path here.
                bool isAutoFit = cs != null && cs.ColumnSettings != null && AutoFitColumns.ResizeAllColumns == cs.ColumnSettings.AutoFitColumns;

                if ( isAutoFit || labelDeterminesWidth )
                {
                    Insets insets;

                    // Label-driven widths add the label insets, while an auto-fit-only width adds
                    // the cell insets. Either way, the sum of left and right insets is what
                    // GetSynchronizedColumnWidth receives.
                    if ( !labelDeterminesWidth )
                        insets = this.column.LayoutInfo.CellInsets;
                    else
                        insets = this.column.LayoutInfo.LabelInsets;

                    // For example, no preferred label width, no wrapping, a default header width
                    // of 80 and insets 3+3 give 86, unless a positive auto-fit width replaces it.
                    width = this.GetSynchronizedColumnWidth(insets.Left + insets.Right);
                }
                else if ( width == 0 )
                    width = ColumnSettingsResolved.defaultCellWidth;

                
                // Zero height means unset, so the column's measured cell text height is used.
                if ( height == 0 )
                    height = this.column.Metrics.CellMetrics.CellTextHeight;                

                System.Drawing.Size minSize = this.MinimumCellSize;
                
                // Both dimensions are raised to the minimum size. For example, a computed 40x0
                // with minimum 60x18 and text height 16 becomes 60x18.
                width = Math.Max(width, minSize.Width);
                height = Math.Max(height, minSize.Height);
           

                return new System.Drawing.Size( width, height );
            }
        }
        #endregion // PreferredCellSize

		#region PreferredLabelSize

		/// <summary>
		/// Builds the label size in steps. When the label determines width, the synchronized width
		/// plus cell insets is used. Zero values fall back to defaults or, with wrapping, to a
		/// measured height. Auto-fit can then replace the width, and label-driven widths are
		/// finally raised to MinimumWidth.
		/// </summary>
		internal System.Drawing.Size PreferredLabelSize
		{
			get
			{
                UltraTreeColumnSet cs = this.ColumnSet;
                System.Drawing.Size preferredCellSize = this.column.LayoutInfo.PreferredCellSize;
                // Read here but not used in the width or height computed below.
                bool headersInSeparateArea = cs != null ? cs.SettingsResolved.HeadersInSeparateArea : false;

				System.Drawing.Size preferredLabelSize = this.column.LayoutInfo.PreferredLabelSize;
				bool wrapText = this.HeaderWrapText;
				bool labelDeterminesWidth = this.LabelDeterminesWidth;				

				int width = preferredLabelSize.Width;
				int height = preferredLabelSize.Height;				
				System.Drawing.Size defaultLabelSize = this.column.Metrics.HeaderMetrics.DefaultHeaderSize;				

				// Label-driven widths add the cell insets, so the label spans the same horizontal
				// extent as the cell beneath or above it.
				if ( labelDeterminesWidth )
				{
					Insets insets = this.column.LayoutInfo.CellInsets;

					width = this.GetSynchronizedColumnWidth(insets.Left + insets.Right);
				}					

				// Without a preferred width, wrapping headers use defaultHeaderWidth (100) and
				// non-wrapping ones use the metrics' default header width.
				if ( width == 0 )
					width = wrapText ? ColumnSettingsResolved.defaultHeaderWidth : defaultLabelSize.Width;
				
				if ( height == 0 )
				{
					if ( wrapText )
					{
						// Wrapping headers are measured at the chosen width. The measured size may
						// change the width as well as supply the height.
						System.Drawing.Size computedSize = this.column.Metrics.HeaderMetrics.GetHeaderSize(width);
						width = computedSize.Width;
						height = computedSize.Height;
					}
					else
						height = defaultLabelSize.Height;
                }

                // Determine the auto-fit width of the column so it will be used to determine the column width
				if ( !labelDeterminesWidth && cs != null && cs.ColumnSettings != null && cs.ColumnSettings.SettingsResolved.AutoFitColumns )
				{
					int autoFitWidth = cs.LayoutManager.GetColumnAutoFitWidth( this.column, true );

					// A non-positive auto-fit width means no result, and the width computed above
					// is kept.
					width = autoFitWidth <= 0 ? width : autoFitWidth;
				}
				
				if ( labelDeterminesWidth )
					// Make sure the width is atleast as much as minimum column width.
					//
					width = Math.Max( width, this.MinimumWidth );
				
				return new System.Drawing.Size( width, height );
			}
		}

		#endregion // PreferredLabelSize

        #region GetSynchronizedColumnWidth

        /// <summary>
        /// Computes the width shared by a column's cell and label. It starts from the preferred
        /// label width, or the default header width when that is zero, then adds the caller's
        /// insets. When the set's resolved AutoFitColumns is on, a positive auto-fit width from the
        /// layout manager replaces the whole sum, insets included.
        /// </summary>
        internal int GetSynchronizedColumnWidth(int additionalInsetsWidth)
        {
            UltraTreeColumnSet cs = this.ColumnSet;
            System.Drawing.Size preferredCellSize = this.column.LayoutInfo.PreferredCellSize;
            System.Drawing.Size prefLabelSize = this.column.LayoutInfo.PreferredLabelSize;
            bool wrapText = this.HeaderWrapText;
            System.Drawing.Size defaultLabelSize = this.column.Metrics.HeaderMetrics.DefaultHeaderSize;

            int width = prefLabelSize.Width;
            int height = prefLabelSize.Height;

            // Uses the same fallback as PreferredLabelSize: 100 when header text wraps, otherwise
            // the metrics' default header width.
            if (width == 0)
                width = wrapText ? ColumnSettingsResolved.defaultHeaderWidth : defaultLabelSize.Width;

            width += additionalInsetsWidth;


            if (null != cs && cs.ColumnSettings != null && cs.ColumnSettings.SettingsResolved.AutoFitColumns)
            {
                // Passes whether the label determines width, whereas PreferredLabelSize always
                // passes true for its auto-fit query.
                int autoFitWidth = cs.LayoutManager.GetColumnAutoFitWidth(this.column, this.LabelDeterminesWidth);

                width = (autoFitWidth <= 0) ? width : autoFitWidth;
            }

            return width;
        }
        #endregion //GetSynchronizedColumnWidth

        #region MinimumCellSize

        /// <summary>
        /// Non-positive values in the layout info mean unset. Width then falls back to the
        /// control-wide minimum column width from HeaderMetrics, and height to the cell text
        /// height. PreferredCellSize clamps its result to this size.
        /// </summary>
        internal System.Drawing.Size MinimumCellSize
		{
			get
			{
				System.Drawing.Size size = this.column.LayoutInfo.MinimumCellSize;
				UltraTree control = this.column.Control;

				int width = size.Width <= 0 ? HeaderMetrics.GetMinimumColumnWidth( control ) : size.Width;
                int height = size.Height <= 0 ? this.column.Metrics.CellMetrics.CellTextHeight : size.Height;

				return new System.Drawing.Size( width, height );
			}
		}

		#endregion //MinimumCellSize
			
		#region MinimumLabelSize

		/// <summary>
		/// Built like MinimumCellSize, but the height fallback is the default header height from
		/// the header metrics.
		/// </summary>
		internal System.Drawing.Size MinimumLabelSize
		{
			get
			{
				System.Drawing.Size size = this.column.LayoutInfo.MinimumLabelSize;
				UltraTree control = this.column.Control;

				int width = size.Width <= 0 ? HeaderMetrics.GetMinimumColumnWidth( control ) : size.Width;
				int height = size.Height <= 0 ? this.column.Metrics.HeaderMetrics.DefaultHeaderSize.Height : size.Height;

				return new System.Drawing.Size( width, height );
			}
		}

		#endregion //MinimumLabelSize

		#region MinimumWidth

		/// <summary>
		/// Returns the larger of the minimum cell and label widths, so the result covers both. For
		/// example, cell 20 and label 35 give 35. PreferredLabelSize raises label-driven widths to
		/// this value.
		/// </summary>
		internal int MinimumWidth
		{
			get
			{
				int width = this.MinimumCellSize.Width;
				width = Math.Max( width, this.MinimumLabelSize.Width );

				return width;
			}
		}

		#endregion // MinimumWidth

		#region ColumnHeaderImageSize

		/// <summary>
		/// The column set's image size wins unless it equals Size.Empty. In that case the settings'
		/// size is used, or ColumnSettingsUltimateDefaults when there are no settings. The column
		/// itself has no say, and a set value of 0x0 counts as unset.
		/// </summary>
		internal System.Drawing.Size ColumnHeaderImageSize
		{
			get
			{
				Size setSize = ColumnSet == null ? Size.Empty : ColumnSet.ColumnHeaderImageSize;
				Size settingsSize = ColumnSettings == null ? 
					ColumnSettingsUltimateDefaults.ColumnHeaderImageSize : 
					ColumnSettings.ColumnHeaderImageSize;

				if ( setSize != Size.Empty )
					return setSize;
				else
					return settingsSize;
			}
		}

		#endregion // ColumnHeaderImageSize


		
		#region BorderStyleCell

		/// <summary>
		/// Delegated entirely to the column set's resolved value; the result is None when there is
		/// no set.
		/// </summary>
		internal UIElementBorderStyle BorderStyleCell
		{
			get
			{
				if (ColumnSet == null)
					return UIElementBorderStyle.None;

				return this.ColumnSet.SettingsResolved.BorderStyleCell;
			}
		}

		#endregion //BorderStyleCell


		#region BorderStyleColumnHeader

		/// <summary>
		/// Resolved on demand and stored in BorderStyleCache. A cached value of Default means not
		/// yet resolved. The order is the role value when the role style comes first, then the
		/// column set, then the column settings, then the role value when the role style comes
		/// after, then a view-style fallback.
		/// </summary>
		internal UIElementBorderStyle BorderStyleColumnHeader
		{
			get
			{
				ColumnBorderStyleCache cache = this.BorderStyleCache;
				if  ( cache.borderStyleColumnHeader == UIElementBorderStyle.Default )
				{
					UltraTree control = this.Control;
					UltraTreeRole role = control              == null ? null : control.ComponentRole as UltraTreeRole;
					// Without a styling role, resolution uses control settings only, and the role
					// lookups below yield Default.
					ResolutionOrderInfo orderInfo = role      == null ? new ResolutionOrderInfo( ResolutionOrder.ControlOnly ) : role.GetResolutionOrderInfo();

					UIRole uiRole = role == null ? null : role.GetRole( (int) UltraTreeApplicationStylingRole.TreeColumnHeader );
					UIElementBorderStyle roleBorderStyleCell = uiRole            == null ? UIElementBorderStyle.Default : uiRole.BorderStyle;
					UIElementBorderStyle columnSetBorderStyleColumnHeader = ColumnSet == null ? UIElementBorderStyle.Default : ColumnSet.BorderStyleColumnHeader;
					UIElementBorderStyle columnSettingsBorderStyleColumnHeader = ColumnSettings == null ? UIElementBorderStyle.Default : ColumnSettings.BorderStyleColumnHeader;

					UIElementBorderStyle value = UIElementBorderStyle.Default;

					if ( orderInfo.UseStyleBefore )
					{
						Debug.Assert(false, "Style sheets not applied here");
						value = roleBorderStyleCell;
					}

					// The column set's header border style outranks the control-wide one, and the
					// column itself has no header border style of its own.
					if ( value == UIElementBorderStyle.Default && orderInfo.UseControlInfo )
					{
						if ( columnSetBorderStyleColumnHeader != UIElementBorderStyle.Default )
							value = columnSetBorderStyleColumnHeader;
						else if ( columnSettingsBorderStyleColumnHeader != UIElementBorderStyle.Default )
							value = columnSettingsBorderStyleColumnHeader;
					}


					if ( value == UIElementBorderStyle.Default && orderInfo.UseStyleAfter )
					{
						Debug.Assert(false, "Style sheets not applied here");
						value = roleBorderStyleCell;
					}


					// When nothing is set, the IsViewStyleOutlookExpress view gets no header
					// border and every other case gets RaisedSoft. After this step the value is
					// never Default.
					if ( value == UIElementBorderStyle.Default )
					{
						if (control != null &&
							control.IsViewStyleOutlookExpress)
							value = UIElementBorderStyle.None;
						else
							value = UIElementBorderStyle.RaisedSoft;
						}

					if ( value == UIElementBorderStyle.Default )
						value = UIElementBorderStyle.RaisedSoft;

					// Stored in the cache; later reads return it directly while the cached value
					// stays non-Default.
					cache.borderStyleColumnHeader = value;
				}

				return cache.borderStyleColumnHeader;
			}
		}

		#endregion //BorderStyleColumnHeader

		#region VisibleIndex

		/// <summary>
		/// Returns -1 when the column has no set or is not visible, which includes chaptered
		/// columns through Visible. Otherwise it returns the column's position in the set's
		/// VisibleColumns.
		/// </summary>
		internal int VisibleIndex
		{
			get
			{
				if ( null == this.ColumnSet || !this.Visible )
					return -1;

				return this.ColumnSet.VisibleColumns.IndexOf( this.column );
			}
		}

		#endregion // VisibleIndex

		#region AllowCellSpanSizing

		/// <summary>
		/// Unlike AllowCellSizing, this has no column-level setting. The set wins when it is not
		/// None, then the control settings, and None otherwise, which blocks span resizing in both
		/// directions.
		/// </summary>
		internal GridBagLayoutAllowSpanSizing AllowCellSpanSizing
		{
			get
			{
				GridBagLayoutAllowSpanSizing columnSetAllowSpanSizing = this.ColumnSet != null ? this.ColumnSet.AllowCellSpanSizing : GridBagLayoutAllowSpanSizing.None;
				GridBagLayoutAllowSpanSizing columnSettingsAllowSpanSizing = this.ColumnSettings != null ? this.ColumnSettings.AllowCellSpanSizing : GridBagLayoutAllowSpanSizing.None;

				if ( GridBagLayoutAllowSpanSizing.None != columnSetAllowSpanSizing )
					return columnSetAllowSpanSizing;

				if ( GridBagLayoutAllowSpanSizing.None != columnSettingsAllowSpanSizing  )
					return columnSettingsAllowSpanSizing ;

				return GridBagLayoutAllowSpanSizing.None;
			}
		}

		#endregion // AllowCellSpanSizing

		#region AllowLabelSpanSizing

		/// <summary>
		/// Uses the same set-then-settings precedence as AllowCellSpanSizing, applied to label span
		/// sizing.
		/// </summary>
		internal GridBagLayoutAllowSpanSizing AllowLabelSpanSizing
		{
			get
			{
				GridBagLayoutAllowSpanSizing columnSetAllowSpanSizing = this.ColumnSet != null ? this.ColumnSet.AllowLabelSpanSizing : GridBagLayoutAllowSpanSizing.None;
				GridBagLayoutAllowSpanSizing columnSettingsAllowSpanSizing = this.ColumnSettings != null ? this.ColumnSettings.AllowLabelSpanSizing : GridBagLayoutAllowSpanSizing.None;

				if ( GridBagLayoutAllowSpanSizing.None != columnSetAllowSpanSizing )
					return columnSetAllowSpanSizing;

				if ( GridBagLayoutAllowSpanSizing.None != columnSettingsAllowSpanSizing  )
					return columnSettingsAllowSpanSizing ;

				return GridBagLayoutAllowSpanSizing.None;
			}
		}

		#endregion // AllowLabelSpanSizing

		#region HeaderStyle

		/// <summary>
		/// The role's header style is applied before the control settings when the resolution order
		/// says so, then the column set, then the settings, then the role again for style-after
		/// ordering. Nothing set falls back to the control's resolved display style.
		/// </summary>
		internal HeaderStyle HeaderStyle
		{
			get
			{
				UltraTree control = this.Control;
				UltraTreeRole role = control              == null ? null : control.ComponentRole as UltraTreeRole;
				ResolutionOrderInfo orderInfo = role      == null ? new ResolutionOrderInfo( ResolutionOrder.ControlOnly ) : role.GetResolutionOrderInfo();

				HeaderStyle roleHStyle = role             == null ? HeaderStyle.Default : role.HeaderStyle;
				HeaderStyle columnSetHStyle = ColumnSet   == null ? HeaderStyle.Default : ColumnSet.HeaderStyle;
				HeaderStyle columnSettingsHStyle = ColumnSettings == null ? HeaderStyle.Default : ColumnSettings.HeaderStyle;
                
				HeaderStyle value = HeaderStyle.Default;

				// With UseStyleBefore the role value is taken first, and control settings are
				// consulted only if it is still Default.
				if ( orderInfo.UseStyleBefore )
					value = roleHStyle;

				if ( value == HeaderStyle.Default && orderInfo.UseControlInfo )
				{
					if ( columnSetHStyle != HeaderStyle.Default )
						value = columnSetHStyle;
					else if ( columnSettingsHStyle != HeaderStyle.Default )
						value = columnSettingsHStyle;
				}

				if ( value == HeaderStyle.Default && orderInfo.UseStyleAfter)
					value = roleHStyle;

				if ( value == HeaderStyle.Default )
				{
					if (control != null)
					{
						// WindowsVista display gives the Vista header. Every other display style,
						// and a missing control, gives WindowsXPCommand, which turns on the
						// gradient header defaults in
						// ResolveColumnHeaderAppearanceUltimateDefaults.
						switch (control.DisplayStyleResolved)
						{
							case UltraTreeDisplayStyle.Standard:
								value = HeaderStyle.WindowsXPCommand;
								break;
							case UltraTreeDisplayStyle.WindowsVista:
								value = HeaderStyle.WindowsVista;
								break;
							case UltraTreeDisplayStyle.Default:
							default:
								value = HeaderStyle.WindowsXPCommand;
								break;
						}
					}
					else
					{
						value = HeaderStyle.WindowsXPCommand;
					}
				}

				return value;
			}
		}

		#endregion // HeaderStyle		

		#region AutoSizeMode

		/// <summary>
		/// The first value that is not None wins across column, set and settings. All None resolves
		/// to VisibleNodes, so callers never receive None from here.
		/// </summary>
		internal ColumnAutoSizeMode AutoSizeMode
		{
			get
			{
				ColumnAutoSizeMode colCYRETIX = this.column.AutoSizeMode;
				ColumnAutoSizeMode columnSetCYRETIX = ColumnSet != null ? ColumnSet.ColumnAutoSizeMode : ColumnAutoSizeMode.None;
				ColumnAutoSizeMode columnSettingsCYRETIX = ColumnSettings != null ? ColumnSettings.ColumnAutoSizeMode : ColumnAutoSizeMode.None;

				if (ColumnAutoSizeMode.None != colCYRETIX)
					return colCYRETIX;
				if (ColumnAutoSizeMode.None != columnSetCYRETIX)
					return columnSetCYRETIX;
				if (ColumnAutoSizeMode.None != columnSettingsCYRETIX)
					return columnSettingsCYRETIX;

				return ColumnAutoSizeMode.VisibleNodes;
			}
		}

		#endregion // AutoSizeMode

		#region AllowCellEdit

		/// <summary>
		/// Resolves column-level edit permission, which applies only after the cell and node
		/// overrides in the methods below. The first value other than InheritFromParent wins across
		/// column, set and settings. All inherit gives ActivateOnly: CanCellEnterEditMode treats it
		/// as not editable, and IsCellEnabled treats it as enabled.
		/// </summary>
		private AllowCellEdit AllowCellEdit
		{
			get
			{
				AllowCellEdit colAAC = this.column.AllowCellEdit;
				AllowCellEdit columnSetAAC = ColumnSet != null ? ColumnSet.AllowCellEdit : AllowCellEdit.InheritFromParent;
				AllowCellEdit columnSettingsAAC = ColumnSettings != null ? ColumnSettings.AllowCellEdit : AllowCellEdit.InheritFromParent;

				if (AllowCellEdit.InheritFromParent != colAAC)
					return colAAC;
				if (AllowCellEdit.InheritFromParent != columnSetAAC)
					return columnSetAAC;
				if (AllowCellEdit.InheritFromParent != columnSettingsAAC)
					return columnSettingsAAC;

				return AllowCellEdit.ActivateOnly;
			}
		}

		#endregion // AllowCellEdit

		#region DisplaysCellTooltips

		/// <summary>
		/// The first TipStyleCell that is not Default decides across column, set and settings, and
		/// only Show counts as true. Any other explicit value, or all Default, gives false.
		/// </summary>
		internal bool DisplaysCellTooltips
		{
			get
			{
				TipStyleCell colTSC = this.column.TipStyleCell;
				TipStyleCell columnSetTSC = ColumnSet != null ? ColumnSet.TipStyleCell : TipStyleCell.Default;
				TipStyleCell columnSettingsTSC = ColumnSettings != null ? ColumnSettings.TipStyleCell : TipStyleCell.Default;

				if (TipStyleCell.Default != colTSC)
					return TipStyleCell.Show == colTSC;
				if (TipStyleCell.Default != columnSetTSC)
					return TipStyleCell.Show == columnSetTSC;
				if (TipStyleCell.Default != columnSettingsTSC)
					return TipStyleCell.Show == columnSettingsTSC;

				return false;
			}
		}

		#endregion // DisplaysCellTooltips

		#region ResolveActiveCellAppearance

		/// <summary>
		/// Does nothing for a null node or when the control does not report the node and column as
		/// the active cell. Otherwise it merges the active-cell appearances of the column, the set
		/// and the control settings, in that order. A null data column means this display column.
		/// </summary>
		internal void ResolveActiveCellAppearance( UltraTreeNode node,
			UltraTreeNodeColumn dataColumn,
			ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps )
		{
			if ( null == node )
				return;

			if ( null == dataColumn )
				dataColumn = this.column;

			UltraTree control = this.Control;
			if ( null != control && control.IsActiveCell( node, dataColumn ) )
			{
				// Each layer is merged only when its appearance object exists and sets at least
				// one requested property, which avoids touching appearances that were never
				// created.
				if ( this.column.HasActiveCellAppearance
					&& this.column.ActiveCellAppearance.HavePropertiesBeenSet( requestedProps ) )
					this.column.ActiveCellAppearance.MergeData( ref appData, ref requestedProps );

				UltraTreeColumnSet columnSet = this.column.ColumnSet;

				if ( null != columnSet 
					&& columnSet.HasActiveCellAppearance
					&& columnSet.ActiveCellAppearance.HavePropertiesBeenSet( requestedProps ) )
					columnSet.ActiveCellAppearance.MergeData( ref appData, ref requestedProps );

				UltraTreeColumnSettings colSettings = this.ColumnSettings;
				if ( colSettings != null
					&& colSettings.HasActiveCellAppearance
					&& colSettings.ActiveCellAppearance.HavePropertiesBeenSet( requestedProps ) )
					colSettings.ActiveCellAppearance.MergeData( ref appData, ref requestedProps );
			}
		}

		#endregion // ResolveActiveCellAppearance
	
		#region ResolveCellAppearance

		/// <summary>
		/// Column-level resolution without a node. Edit-mode, active-cell and node layers are
		/// skipped, leaving the role style, the column, set and settings cell appearances, and the
		/// ultimate defaults.
		/// </summary>
		internal void ResolveCellAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{   
			UltraTreeNode node = null;  
			this.ResolveCellAppearance( node, ref appData, ref requestedProps );
		}

		/// <summary>
		/// Merges cell appearance layers in a fixed order, which sets their precedence. Edit mode
		/// comes first, then the active state, the cell's own appearance and the state-specific
		/// node appearances. After those come the normal role style, the column, set and settings
		/// cell appearances, the stateless node appearance, and finally the ultimate defaults.
		/// </summary>
		internal void ResolveCellAppearance( UltraTreeNode node,  ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{  
			UltraTree control = this.Control;
			UltraTreeRole role = control              == null ? null : control.ComponentRole as UltraTreeRole;
			ResolutionOrderInfo orderInfo = role      == null ? new ResolutionOrderInfo( ResolutionOrder.ControlOnly ) : role.GetResolutionOrderInfo();

			UIRole uiRole = role == null ? null : role.GetRole( (int) UltraTreeApplicationStylingRole.TreeCell );

			RoleState state = RoleState.Normal;

			UltraTreeNodeColumn dataColumn = this.column;

            // Edit mode is tested against the display column, while the active-cell test below
            // uses the data column mapped from the node.
            bool isInEditMode = control != null && null != node &&
                control.IsActiveCell(node, this.column) &&
                control.IsCellInEditMode;

			if ( isInEditMode )
			{			
				state = RoleState.EditMode;

				// In edit mode only the role's EditMode style is applied; this path has no
				// control-side edit-mode appearance.
				if ( orderInfo.UseStyleBefore || orderInfo.UseStyleAfter )
					ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref requestedProps );
			}

			if ( null != node )
			{
				// A node may map this display column to a different data column. That data column
				// is used for the active-cell test, the cell lookup and the node appearances.
				dataColumn = node.GetDataColumnFromDisplayColumn( this.column );

				// Try to see if it is the active cell, and if so, resolve the appearance
				//That way we won't have to merge it later.
				bool isActiveCell = null != control && control.IsActiveCell( node, dataColumn );				

				if ( isActiveCell )
				{
					state = RoleState.Active;

					if ( orderInfo.UseStyleBefore )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref requestedProps );

					// Control active-cell appearances sit between the role's style-before and
					// style-after passes for the Active state.
					if ( orderInfo.UseControlInfo )
						this.ResolveActiveCellAppearance( node, dataColumn, ref appData, ref requestedProps );

					if ( orderInfo.UseStyleAfter )
						ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref requestedProps );
				}

				if ( orderInfo.UseControlInfo )
				{
					// HasCell is checked before the indexer, so only a cell that already exists is
					// read.
					UltraTreeNodeCell cell = node.Cells.HasCell( dataColumn ) ? node.Cells[ dataColumn ] : null;
					if ( null != cell && cell.HasAppearance )
						cell.Appearance.MergeData( ref appData, ref requestedProps );
				}
				
				// The state-specific node appearances (hot-tracked, active, selected, expanded)
				// are applied regardless of UseControlInfo, whereas the stateless node pass below
				// runs only when control info is used.
				this.ResolveCellAppearanceForNodeAppearances( node, dataColumn, ref appData, ref requestedProps, true );
			}
			
			// The state is reset to Normal for the base layers, even after the active or edit-mode
			// states above.
			state = RoleState.Normal;

			if ( orderInfo.UseStyleBefore )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref requestedProps );

			if ( orderInfo.UseControlInfo )
			{
				if ( this.column.HasCellAppearance
					&& this.column.CellAppearance.HavePropertiesBeenSet( requestedProps ) )
					this.column.CellAppearance.MergeData( ref appData, ref requestedProps );

				UltraTreeColumnSet columnSet = this.ColumnSet;
				if ( columnSet != null
					&& columnSet.HasCellAppearance
					&& columnSet.CellAppearance.HavePropertiesBeenSet( requestedProps ) )
					columnSet.CellAppearance.MergeData( ref appData, ref requestedProps );

				UltraTreeColumnSettings colSettings = this.ColumnSettings;
				if ( colSettings != null
					&& colSettings.HasCellAppearance
					&& colSettings.CellAppearance.HavePropertiesBeenSet( requestedProps ) )
					colSettings.CellAppearance.MergeData( ref appData, ref requestedProps );

				// The stateless node appearance comes after the column, set and settings cell
				// appearances, so it sits below them in this chain.
				if ( node != null )
					this.ResolveCellAppearanceForNodeAppearances( node, dataColumn, ref appData, ref requestedProps, false );
			}

			if ( orderInfo.UseStyleAfter )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref requestedProps );

			// Defaults always run last and fill only the properties that are still requested and
			// have not been set.
			this.ResolveCellAppearanceUltimateDefaults( ref appData, ref requestedProps, isInEditMode );
		}


		/// <summary>
		/// Lets node appearances contribute only background, foreground and font data to a cell.
		/// The requested flags are split into that subset and the rest, and only the subset goes to
		/// the node's resolvers. The two parts are then recombined, so flags the node resolved drop
		/// out while the rest remain untouched.
		/// </summary>
		internal void ResolveCellAppearanceForNodeAppearances( UltraTreeNode node,
			UltraTreeNodeColumn dataColumn,
			ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps,
			bool applyStateSpecificAppearances)
		{  
			UltraTree control = this.Control;
			UltraTreeRole role = control              == null ? null : control.ComponentRole as UltraTreeRole;
			ResolutionOrderInfo orderInfo = role      == null ? new ResolutionOrderInfo( ResolutionOrder.ControlOnly ) : role.GetResolutionOrderInfo();

			UIRole uiRole = role == null ? null : role.GetRole( (int) UltraTreeApplicationStylingRole.TreeNode );
			RoleState state = RoleState.Normal;

			if ( null == dataColumn )
				dataColumn = this.column;

			if ( null != node )
			{
				AppearancePropFlags isLast = ApplicationStylingUtilities.BackgroundPropFlags
					| ApplicationStylingUtilities.ForegroundPropFlags
					| AppearancePropFlags.FontData;

				// Keeps only the node-relevant flags that were actually requested, and removes
				// them from stillNeededAppFlags so the two sets do not overlap.
				isLast = isLast & requestedProps;
				AppearancePropFlags stillNeededAppFlags = requestedProps;
				stillNeededAppFlags = stillNeededAppFlags & ~isLast;

				// For example, a request for only TextHAlign leaves isLast at 0, and the node is
				// never consulted.
				if ( 0 == isLast )
					return;

				// States are merged in the fixed order hot-tracked, active, selected, expanded,
				// each wrapped by role styles before and after according to the resolution order.
				// A node in several states receives every matching layer.
				if ( applyStateSpecificAppearances )
				{
					bool isHotTracked = node.IsHotTracking;
					bool isActive = node.IsActive;
					bool isSelected = node.ShouldDrawSelected;
					bool isExpanded = node.Expanded;

					// A node's active cell does not take the selected-node appearance, even when
					// the node itself is drawn selected.
					if ( null != control && control.IsActiveCell( node, dataColumn ) )
						isSelected = false;

					if ( isHotTracked )
					{
						state = RoleState.HotTracked;

						if ( orderInfo.UseStyleBefore )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref isLast );

						node.ResolveHotTrackingNodeAppearance( ref appData, ref isLast );

						if ( orderInfo.UseStyleAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref isLast );
					}

					if ( isActive )
					{
						state = RoleState.Active;

						if ( orderInfo.UseStyleBefore )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref isLast );

						node.ResolveActiveNodeAppearance( ref appData, ref isLast );

						if ( orderInfo.UseStyleAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref isLast );
					}

					if ( isSelected )
					{
						state = RoleState.Selected;

						if ( orderInfo.UseStyleBefore )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref isLast );

						node.ResolveSelectedNodeAppearance( ref appData, ref isLast );

						if ( orderInfo.UseStyleAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref isLast );
					}

					if ( isExpanded )
					{
						state = RoleState.Expanded;

						if ( orderInfo.UseStyleBefore )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref isLast );

						node.ResolveExpandedNodeAppearance( ref appData, ref isLast );

						if ( orderInfo.UseStyleAfter )
							ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref isLast );
					}
				}
				else
				{
					// The stateless pass is used for the normal, lowest-priority node layer called
					// from the control-info block of ResolveCellAppearance.
					node.ResolveStatelessNodeAppearance( ref appData, ref isLast );
				}

				// Recombines whatever the node layers left in isLast with the flags that were
				// never offered to them.
				requestedProps = isLast | stillNeededAppFlags;
			}
		}


		/// <summary>
		/// Each step fills one property only when it is still requested and appData has not set it,
		/// then clears its flag. Values merged by earlier layers are therefore kept. Colors come
		/// from system colors, and BorderColor reuses the cell fore color.
		/// </summary>
		private void ResolveCellAppearanceUltimateDefaults( ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool isInEditMode )
		{
            UltraTreeNodeColumn column = this.column;
			// default the appearance properties
			AppearancePropFlags resolving = 0;

			resolving = AppearancePropFlags.BackColor;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.BackColor = defaultCellBackColor;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.ForeColor;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.ForeColor = defaultCellForeColor;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.BorderColor;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.BorderColor = defaultCellForeColor;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.ForeColorDisabled;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.ForeColorDisabled = SystemColors.GrayText;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.TextHAlign;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				HAlign textAlign = HAlign.Left;

				System.Type type = column.DataType;

				// Right alignment applies only without a value list; a column with a value list
				// aligns left even when it is numeric.
				if ( column.ValueList == null)
				{
					// Only these signed and floating types align right. For example, a decimal or
					// int column aligns right, while byte, the unsigned types and everything else
					// align left.
					if ( type == typeof( decimal ) 
						|| type == typeof( double ) 
						|| type == typeof( short ) 
						|| type == typeof( int ) 
						|| type == typeof( long )
						|| type == typeof( float ) 
						|| type == typeof( sbyte ) )
					{
						textAlign = HAlign.Right;
					}
				}

				appData.TextHAlign = textAlign;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.TextVAlign;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				// Wrapped text starts at the top, and single-line text is centered vertically.
				appData.TextVAlign = this.CellWrapText ? VAlign.Top : VAlign.Middle;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.ImageHAlign;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.ImageHAlign = HAlign.Left;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.ImageVAlign;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.ImageVAlign = VAlign.Middle;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.TextTrimming;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.TextTrimming = TextTrimming.EllipsisWord;
				requestedProps &= ~resolving;
			}

			// The cursor is defaulted to null only outside edit mode; in edit mode its flag stays
			// in requestedProps for the caller.
			if ( !isInEditMode )
			{
				resolving = AppearancePropFlags.Cursor;
				if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
				{
					appData.Cursor = null;
					requestedProps &= ~resolving;
				}
			}
		}

		#endregion // ResolveCellAppearance

		#region ResolveColumnHeaderAppearance

		/// <summary>
		/// Convenience overload that always applies the ultimate header defaults.
		/// </summary>
		internal void ResolveColumnHeaderAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			this.ResolveColumnHeaderAppearance( ref appData, ref requestedProps, true );
		}

		/// <summary>
		/// Header layers are applied in this order: role style before, the column's header
		/// appearance, the set's and settings' column header appearances, role style after, then
		/// optionally the ultimate defaults. Passing false leaves unresolved flags in
		/// requestedProps for the caller.
		/// </summary>
		internal void ResolveColumnHeaderAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool resolveUltimateDefaults )
		{  
			UltraTree control = this.Control;
			UltraTreeRole role = control              == null ? null : control.ComponentRole as UltraTreeRole;
			ResolutionOrderInfo orderInfo = role      == null ? new ResolutionOrderInfo( ResolutionOrder.ControlOnly ) : role.GetResolutionOrderInfo();

			UIRole uiRole = role == null ? null : role.GetRole( (int) UltraTreeApplicationStylingRole.TreeColumnHeader );
			RoleState state = RoleState.Normal;

			if ( orderInfo.UseStyleBefore )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref requestedProps );

			if ( orderInfo.UseControlInfo )
			{
				if ( this.column.HasHeaderAppearance
					&& this.column.HeaderAppearance.HavePropertiesBeenSet( requestedProps ) )
					this.column.HeaderAppearance.MergeData( ref appData, ref requestedProps );

				UltraTreeColumnSet columnSet = this.ColumnSet;
				if ( columnSet != null
					&& columnSet.HasColumnHeaderAppearance
					&& columnSet.ColumnHeaderAppearance.HavePropertiesBeenSet( requestedProps ) )
					columnSet.ColumnHeaderAppearance.MergeData( ref appData, ref requestedProps );

				UltraTreeColumnSettings colSettings = this.ColumnSettings;
				if ( colSettings != null 
					&& colSettings.HasColumnHeaderAppearance
					&& colSettings.ColumnHeaderAppearance.HavePropertiesBeenSet( requestedProps ) )
					colSettings.ColumnHeaderAppearance.MergeData( ref appData, ref requestedProps );
			}

			if ( orderInfo.UseStyleAfter )
				ApplicationStylingUtilities.ResolveAppearance( uiRole, state, ref appData, ref requestedProps );

			if ( resolveUltimateDefaults )
				this.ResolveColumnHeaderAppearanceUltimateDefaults( ref appData, ref requestedProps );
		}

		/// <summary>
		/// Header defaults depend on the resolved HeaderStyle. With WindowsXPCommand the background
		/// is a vertical gradient from ControlLightLight to Control. Other styles get a flat
		/// Control background. High contrast forces Control and no gradient.
		/// </summary>
		internal void ResolveColumnHeaderAppearanceUltimateDefaults( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			bool useXPColumnHeaderAppearance
				= this.HeaderStyle == HeaderStyle.WindowsXPCommand;

			// default the appearance properties
			AppearancePropFlags resolving = 0;

			resolving = AppearancePropFlags.BackColor;
			if ( ( requestedProps & resolving ) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				// High contrast outranks the header style, so even WindowsXPCommand headers get
				// plain Control as their first back color.
				if ( Utilities.IsHighContrast )
					appData.BackColor = SystemColors.Control;
				else if ( !useXPColumnHeaderAppearance )
					appData.BackColor = defaultColumnHeaderBackColor;
				else
					appData.BackColor = SystemColors.ControlLightLight;

				requestedProps &= ~resolving;
			}

			// BackColor2 and the gradient style are defaulted only for WindowsXPCommand; other
			// styles leave those flags requested.
			if ( useXPColumnHeaderAppearance )
			{
				resolving = AppearancePropFlags.BackColor2;
				if ( ( requestedProps & resolving ) == resolving && !appData.HasPropertyBeenSet( resolving ) )
				{
					appData.BackColor2 = SystemColors.Control;
					requestedProps &= ~resolving;
				}
			}

			if ( useXPColumnHeaderAppearance )
			{
				resolving = AppearancePropFlags.BackGradientStyle;
				if ( ( requestedProps & resolving ) == resolving && !appData.HasPropertyBeenSet( resolving ) )
				{
					appData.BackGradientStyle = Utilities.IsHighContrast
						? GradientStyle.None
						: GradientStyle.Vertical;

					requestedProps &= ~resolving;
				}
			}

			resolving = AppearancePropFlags.ForeColor;
			if ( ( requestedProps & resolving ) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.ForeColor = defaultColumnHeaderForeColor;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.TextHAlign;
			if ( ( requestedProps & resolving ) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.TextHAlign = HAlign.Center;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.TextVAlign;
			if ( ( requestedProps & resolving ) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.TextVAlign = VAlign.Middle;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.ImageHAlign;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.ImageHAlign = HAlign.Left;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.ImageVAlign;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.ImageVAlign = VAlign.Middle;
				requestedProps &= ~resolving;
			}

			resolving = AppearancePropFlags.TextTrimming;
			if ( (requestedProps & resolving) == resolving && !appData.HasPropertyBeenSet( resolving ) )
			{
				appData.TextTrimming = TextTrimming.EllipsisWord;
				requestedProps &= ~resolving;
			}
		}

		#endregion // ResolveColumnHeaderAppearance

		#region GetEditor

		/// <summary>
		/// Checks the cell's editor first, then the editor of the cell's editor component, then the
		/// column-level Editor chain. Once the cell has an editor component, its provider's editor
		/// is returned without consulting the column.
		/// </summary>
		internal EmbeddableEditorBase GetEditor( UltraTreeNodeCell cell )
		{
			if ( null != cell )
			{
				if ( null != cell.Editor )
					return cell.Editor;
				else if ( null != cell.EditorComponent )
				{
					IProvidesEmbeddableEditor provider = cell.EditorComponent as IProvidesEmbeddableEditor;
					return provider.Editor;
				}
			}

			return this.Editor;
		}

		#endregion // GetEditor

		#region CanCellEnterEditMode

		/// <summary>
		/// Decides from most to least specific. An editor that cannot edit the column's DataType
		/// blocks editing outright. Otherwise the cell's AllowEdit, the node's AllowCellEdit and
		/// the column-level AllowCellEdit are checked in turn, and the first value that is not
		/// InheritFromParent decides.
		/// </summary>
		internal bool CanCellEnterEditMode( UltraTreeNode node)
		{
			if ( null == node )
				return false;

			EmbeddableEditorBase editor = null;

			// When a cell exists, its resolved editor is checked; otherwise only the column's
			// editor is.
			if ( node.HasCells && node.Cells.HasCell( this.column ) )
			{
				editor = this.GetEditor( node.Cells[ this.column ] );

				if ( null != editor
					&& !editor.CanEditType( this.column.DataType ) )
					return false;

				// Full and ReadOnly both allow entering edit mode, while Disabled and ActivateOnly
				// do not. For example, cell inherit and node ReadOnly give true.
				if ( AllowCellEdit.InheritFromParent != node.Cells[ this.column ].AllowEdit )
				{
					if (AllowCellEdit.Full == node.Cells[ this.column ].AllowEdit
						|| AllowCellEdit.ReadOnly == node.Cells[ this.column ].AllowEdit )
						return true;

					return false;
				}
			}
			else
			{
				editor = this.Editor;

				if ( null != editor
					&& !editor.CanEditType( this.column.DataType ) )
					return false;
			}

			if ( AllowCellEdit.InheritFromParent != node.AllowCellEdit )
			{
				if ( AllowCellEdit.Full == node.AllowCellEdit
					|| AllowCellEdit.ReadOnly == node.AllowCellEdit )
					return true;

				return false;
			}

			// The all-inherit fallback ActivateOnly lands in the default branch, so such a cell
			// cannot enter edit mode.
			switch ( this.AllowCellEdit )
			{
				case AllowCellEdit.Full:
				case AllowCellEdit.ReadOnly:
					return true;

				default:
					return false;
			}
		}

		#endregion // CanCellEnterEditMode

		#region IsCellReadOnly

		/// <summary>
		/// Uses the same cell, node, column precedence as CanCellEnterEditMode, and only ReadOnly
		/// counts as read-only. A null node is not read-only.
		/// </summary>
		internal bool IsCellReadOnly( UltraTreeNode node )
		{
			if ( null == node )
				return false;

			if ( node.HasCells && node.Cells.HasCell( this.column ) )
			{
				if ( AllowCellEdit.InheritFromParent != node.Cells[ this.column ].AllowEdit )
				{
					AllowCellEdit ace = node.Cells[ this.column ].AllowEdit;

					if ( AllowCellEdit.ReadOnly == ace )
						return true;

					return false;
				}
			}

			if ( AllowCellEdit.InheritFromParent != node.AllowCellEdit )
			{
				if ( AllowCellEdit.ReadOnly == node.AllowCellEdit )
					return true;

				return false;
			}

			// When the column itself inherits, a read-only DataColumn behind the node makes the
			// cell read-only before the set and settings are consulted.
			if ( AllowCellEdit.InheritFromParent == this.column.AllowCellEdit )
			{
				DataColumn dataColumn = this.column.GetDataColumn( node );
				if ( null != dataColumn && dataColumn.ReadOnly )
					return true;
			}

			return AllowCellEdit.ReadOnly == this.AllowCellEdit;
		}

		#endregion // IsCellReadOnly
			
		#region IsCellEnabled

		/// <summary>
		/// A disabled control, a null node, or a node whose EnabledResolved is false makes the cell
		/// disabled. After the view-style check, the cell, node and column-level edit settings are
		/// checked in turn, and the first value that is not InheritFromParent decides. Only
		/// Disabled disables the cell.
		/// </summary>
		internal bool IsCellEnabled( UltraTreeNode node )
		{
			UltraTree control = this.column.Control;
			if ( null != control && !control.Enabled )
				return false;

			if (node == null || node.EnabledResolved == false )
				return false;

			// This is for the OutlookExpress view, where we show a merged column for all the
			// columns in a column set. In that case, we need to check whether the column can be
			// edited in the current node.
			// 
			if ( null != control && control.IsViewStyleOutlookExpress )
			{
				Debug.Assert( this.column != null, "We got a null column for a merged column !" );
				if ( null == node.GetDataColumnFromDisplayColumn( this.column, true ) )
					return false;
			}

			// An explicit cell setting decides alone. Any value other than Disabled, including
			// ReadOnly and ActivateOnly, leaves the cell enabled.
			if ( node.HasCells && node.Cells.HasCell( this.column ) )
			{
				if ( AllowCellEdit.InheritFromParent != node.Cells[ this.column ].AllowEdit )
				{
					AllowCellEdit ace = node.Cells[ this.column ].AllowEdit;

					if ( AllowCellEdit.Disabled == ace )
						return false;

					return true;
				}
			}

			if ( AllowCellEdit.InheritFromParent != node.AllowCellEdit )
			{
				if ( AllowCellEdit.Disabled == node.AllowCellEdit )
					return false;

				return true;
			}

			// When every level inherits, AllowCellEdit resolves to ActivateOnly, which leaves the
			// cell enabled.
			AllowCellEdit aac = this.AllowCellEdit;

			return AllowCellEdit.Disabled != aac;
		}

		#endregion // IsCellEnabled

        #region CanActivateCell

		/// <summary>
		/// Activation follows enablement exactly, so a cell that can be activated may still be
		/// unable to enter edit mode; ActivateOnly is an example.
		/// </summary>
		internal bool CanActivateCell( UltraTreeNode node )
		{
			return this.IsCellEnabled( node );
		}

		#endregion  // CanActivateCell

		#region Private Properties

		#region BorderStyleCache

		/// <summary>
		/// Created on first access. On every access the cache checks its version against the
		/// current column settings before BorderStyleColumnHeader reads it.
		/// </summary>
		private ColumnBorderStyleCache BorderStyleCache
		{
			get
			{
				if ( null == this.borderStyleCache )
					this.borderStyleCache = new ColumnBorderStyleCache();

				this.borderStyleCache.VerifyVersionNumber( this.ColumnSettings );

				return this.borderStyleCache;

			}
		}

		#endregion //BorderStyleCache

		#endregion // Private Properties

		#region Member Variables

		/// <summary>
		/// The column whose settings are resolved, assigned once in the constructor.
		/// </summary>
		private UltraTreeNodeColumn column;
		/// <summary>
		/// Created on first access through BorderStyleCache; holds the resolved column header
		/// border style.
		/// </summary>
		private ColumnBorderStyleCache borderStyleCache;

		// Ultimate default values
		//
		private static readonly System.Drawing.Color defaultColumnHeaderBackColor = System.Drawing.SystemColors.Control;
		private static readonly System.Drawing.Color defaultColumnHeaderForeColor = System.Drawing.SystemColors.WindowText;


		/// <summary>
		/// These are the fallback cell colors used by ResolveCellAppearanceUltimateDefaults;
		/// BorderColor also takes defaultCellForeColor.
		/// </summary>
		private static readonly System.Drawing.Color defaultCellBackColor = System.Drawing.SystemColors.Window;
		private static readonly System.Drawing.Color defaultCellForeColor = System.Drawing.SystemColors.WindowText;
		private static readonly System.Windows.Forms.Cursor defaultCursor = System.Windows.Forms.Cursors.Default;

		// From SettingsMetrics
		private const HAlign defaultColumnHeaderTextHAlign = HAlign.Center;
		private const VAlign defaultColumnHeaderTextVAlign = VAlign.Middle;
		private const HAlign defaultImageHAlign = HAlign.Left;
		private const VAlign defaultImageVAlign = VAlign.Middle;
		private const TextTrimming defaultTextTrimming = TextTrimming.EllipsisWord;
		private const SortType defaultSortType = SortType.Ascending;
		private const VAlign defaultCellTextVAlign = VAlign.Top;
		/// <summary>
		/// Width used for a cell whose preferred width is 0 and whose width is not synchronized; it
		/// is internal, so the rest of the assembly can read it.
		/// </summary>
		internal const int defaultCellWidth = 100;
		/// <summary>
		/// Label width used when header text wraps and no preferred label width is set, in both
		/// PreferredLabelSize and GetSynchronizedColumnWidth.
		/// </summary>
		internal const int defaultHeaderWidth = 100;

		#endregion // Member Variables
	}
}
