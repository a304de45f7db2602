using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel.Design.Serialization;

using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

using Infragistics.Win;
using Infragistics.Shared;

using Infragistics.Win.UltraWinGrid;

using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinGrid
{
    #region UltraGridColumn
	/// <summary>
    /// Contains the properties and methods that describe a column in the <see cref="UltraGrid"/>.
	/// </summary>
	/// <remarks>
    /// <p class="body">The <b>UltraGridColumn</b> provides the means to control the appearance and behavior of the columns displayed 
    /// in an <b>UltraGrid</b>. The column (or field) that the grid displays is described by this object. The <b>UltraGridColumn</b>  
    /// exposes several properties that determine things such as the column's name, width, appearance, and behavior.</p>
    /// <seealso cref="UltraGrid"/>
    /// </remarks>
    public partial class UltraGridColumn
		:
		KeyedSubObjectBase, 
		IValueListsCollectionProvider, 
		Infragistics.Win.Layout.ILayoutChildItem,
		Infragistics.Win.Layout.ILayoutItem,
		Infragistics.Win.Layout.IGridBagConstraint,
		IEditType,
        Infragistics.Win.CalcEngine.IFormulaProviderEx,
        Infragistics.Win.CalcEngine.IFormulaProvider,
        System.Runtime.Serialization.ISerializable,
        IProvideRowLayoutColumnInfo		
	{
		#region Hidden

		/// <summary>
		/// Indicates whether the column is hidden from display.
		/// </summary>
		/// <remarks>
		/// <p class="body">Set this property to true to hide entire columns including <b>ColumnHeaders</b> and cells in all rows.</p>
		/// <p class="body">Although a hidden column does not display entries in the grid, it is still available as data.</p>
		/// </remarks>
		[ LocalizedDescription("LD_AppearanceCache_P_Hidden") ]
		[ CategoryKey("LC_Appearance") ]
		public bool Hidden
		{
			// The resolution order is: chaptered is always hidden, then the group-by rule in
			// OutlookGroupBy view, then the stored flag.
			get
			{
				// Return true for chaptered columns
				if (this.IsChaptered)
					return true;
			
				// Columns in the group-by area are hidden according to HiddenWhenGroupBy,
				// unless this is the last group-by column and no other column is visible.
				if (this.band != null &&
					this.IsGroupByColumn &&
					ViewStyleBand.OutlookGroupBy == this.Band.Layout.ViewStyleBand)
				{
					bool hiddenWhenGroupBy = false;
					hiddenWhenGroupBy = this.HiddenWhenGroupByResolved;

					if (hiddenWhenGroupBy)
					{
						if (this == this.band.SortedColumns.LastGroupByColumn &&
							!this.band.Columns.AreThereAnyOtherVisibleColumns(this))
							return false;

						return true;
					}
				}

				return this.hidden;
			}

			set
			{
				// The comparison uses the stored field, not the resolved getter. Setting false on
				// a group-by column that resolves hidden, or on a chaptered column whose field is
				// already false, does nothing and does not throw.
				if ( this.hidden != value )
				{
					// Chaptered columns can not be unhidden
					if (this.IsChaptered && value == false)
						throw new NotSupportedException(ResourceStrings.GetString("LE_NotSupportedException_65"));

					// The caches are invalidated before the notification, so handlers that query
					// the layout see the new state.
					this.hidden = value;
					// mark the band's has column span array as dirty
					this.DirtyHasColSpan();

					if (this.Band != null && this.Band.UseRowLayoutResolved == true)
						this.Band.DirtyRowLayoutCachedInfo();

					// Whether this column is hidden affects whether a fixed
					// header displays a filter button
					if (this.band != null)
						this.band.BumpFixedHeadersVerifyVersion();

					// Bump the column collection version number so any cached visible column
					// values get invalidated.
					//
					if ( null != this.Band )
						this.Band.BumpColumnsVersion( );

					this.NotifyPropChange( PropertyIds.Hidden );
				}
			}
		}		

		/// <summary>
		/// Returns True if ShouldSerialize methods say that some properties should be serialized or the corresponding properties are set.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeHidden()
		{
			// Only the stored flag is serialized, never the resolved value, and the default false
			// is not written.
			return this.hidden;
		}

		/// <summary>
        /// Resets the properties to their default values if <see cref="UltraGrid.ResetMethodsOn"/> has <see cref="Infragistics.Win.UltraWinGrid.ResetMethods.UltraGridColumnMethods"/> set. Otherwise this method does nothing.
        /// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetHidden()
		{
			// This writes the field directly, so the cache invalidation done by the setter is
			// skipped. The notification is raised even when the value was already false.
			this.hidden = false;
			this.NotifyPropChange( PropertyIds.Hidden );
		}
		#endregion // Hidden

		#region HiddenWhenGroupBy

		/// <summary>
		/// Determines whether the column is hidden when the column is in group by area.
		/// </summary>
		[ LocalizedDescription("LD_AppearanceCache_P_HiddenWhenGroupBy") ]
		[ CategoryKey("LC_Display") ]
		public DefaultableBoolean HiddenWhenGroupBy 
		{
			get 
			{
				return this.hiddenWhenGroupBy;
			}
			set 
			{
				if ( value != this.hiddenWhenGroupBy )
				{
					if ( !System.Enum.IsDefined( typeof( DefaultableBoolean ), value ) )
						throw new InvalidEnumArgumentException( "HiddenWhenGroupBy", (int) value, typeof( DefaultableBoolean ) );

					this.hiddenWhenGroupBy = value;

					// Whether this column is hidden affects whether a fixed
					// header displays a filter button
					if (this.band != null)
						this.band.BumpFixedHeadersVerifyVersion();
					
					this.NotifyPropChange( PropertyIds.HiddenWhenGroupBy );
				}
			}
		}

		/// <summary>
		/// Returns True if ShouldSerialize methods say that some properties should be serialized or the corresponding properties are set.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeHiddenWhenGroupBy()
		{
			return DefaultableBoolean.Default != this.hiddenWhenGroupBy;
		}

		/// <summary>
        /// Resets the property to it's default value if <see cref="UltraGrid.ResetMethodsOn"/>  has <see cref="Infragistics.Win.UltraWinGrid.ResetMethods.UltraGridColumnMethods"/> set. Otherwise this method does nothing.
        /// </summary>
		public void ResetHiddenWhenGroupBy()
		{
			// Going through the setter bumps the fixed-header version and raises the notification.
			this.HiddenWhenGroupBy = DefaultableBoolean.Default;
		}

		#endregion // HiddenWhenGroupBy

		#region Width

		#region Header

		/// <summary>
        /// Column's header object which describes the appearance and behavior of the column header. (read only)
		/// </summary>
		/// <remarks>
		/// <p class="body">Column specific header properties can be accessed directly through the corresponding properties of this <b>Header</b> object. When header information is required the column properties on the <b>Header</b> object have first precedence.</p>
		/// <p class="body">If <b>Header</b> properties have not been set, the related <b>Band</b> properties are used. In summary the precendence order is UltraGridLayout-&gt;UltraGridBand-&gt;UltraGridColumn-&gt;UltraGridColumn.Header</p>
		/// </remarks>
		[ LocalizedDescription("LD_AppearanceCache_P_Header") ]
		[ CategoryKey("LC_Default") ]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content) ]
		public ColumnHeader Header
		{
			get
			{
				// The header is created on first access and subscribed once at creation, so its
				// property changes reach this column. The members below check the field instead,
				// so querying does not allocate a header.
				if ( null == this.header )
				{
					this.header = new ColumnHeader( this );
					this.header.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
				return this.header;
			}
		}

		/// <summary>
		/// Returns true if the column has a header instance lazily created. This property is read-only.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property indicates whether the <see cref="Header"/> property has been accessed and an instance has been allocated.</para>
		/// </remarks>
		/// <seealso cref="Header"/>
		internal bool IsHeaderAllocated
		{
			get { return null != this.header; }
		}

		#endregion // Header

		#region ShouldSerializeHeader

		/// <summary>
		/// Returns True if the ShouldSerialize methods say that some properties should be serialized or the related properties are set.
		/// </summary>
		protected bool ShouldSerializeHeader()
		{
			if ( null != this.header )
				return this.header.ShouldSerialize();
			else
				return false;
		}

		#endregion // ShouldSerializeHeader

		#region ResetHeader

		/// <summary>
        /// Resets the properties to their default values if <see cref="UltraGrid.ResetMethodsOn"/> has <see cref="Infragistics.Win.UltraWinGrid.ResetMethods.UltraGridColumnMethods"/> set. Otherwise this method does nothing.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetHeader()
		{
			if ( null != this.header )
				this.header.Reset();
		}

		#endregion // ResetHeader

		#region CellSizeDefault

		internal int CellWidthDefault
		{
			get
			{
				Size cellSize = this.CellSizeDefault;				

				return cellSize.Width;
			}
		}

		/// <summary>
		/// Default cell size is a sample text measured in the cell font. Border, padding and
		/// spacing are added on both sides, plus room for an edit button when the style shows one,
		/// and the width is capped to the grid client area. A cached size with a zero or negative
		/// dimension counts as unset.
		/// </summary>
		internal Size CellSizeDefault
		{
			get
			{
				this.band.ValidateColumnCardFontCache();

				Size sizeCached = this.cachedCellSizeDefault;
				if ( sizeCached.Width <= 0 || sizeCached.Height <= 0 )
				{
					UltraGridBase grid = this.Layout.Grid;
					// Without a grid nothing can be measured. A fixed 100x18 is returned and not
					// cached, so a later call made with a grid measures the text.
					if ( null == grid )
						return new Size( 100, 18 );

					AppearanceData appData = new AppearanceData();

					// Use only font data so that the text is measured the same regardless
					// of the position adjustments.
					//
					ResolveAppearanceContext appContext = new ResolveAppearanceContext( typeof( UltraGridCell ), AppearancePropFlags.FontData );
					appContext.IsCellOnly = true;
					this.ResolveAppearance( ref appData, ref appContext );
					
					// The sample text is chosen by exact DataType match. Nullable forms such as
					// int? do not match int and fall through to the last sample.
					string text = null;
					if ( typeof( string ) == this.DataType )
						text = "One sample string";
					else if ( typeof( DateTime ) == this.DataType )
						text = "23_23_2002";
					else if ( typeof( bool ) == this.DataType )
						text = "false";
					else if ( typeof( int ) == this.DataType  || typeof( float ) == this.DataType || typeof( uint ) == this.DataType )
						text = "3,456,789";
					else if ( typeof( long ) == this.DataType || typeof( ulong ) == this.DataType || typeof( double ) == this.DataType || typeof( decimal ) == this.DataType )
						text = "1,123,456,789";
					else if ( typeof( short ) == this.DataType || typeof( ushort ) == this.DataType )
						text = "-13,456";
					else if ( typeof( byte ) == this.DataType || typeof( sbyte ) == this.DataType || typeof( char ) == this.DataType )
						text = "W";
					else if ( this.DataType == typeof( System.Guid ) )
						text = "{C0E65F47-F307-41d7-ADB3-04CA00C01F10}";
					else if ( typeof( Color ) == this.DataType )
						text = "(255, 255, 255)";
					else
						text = "WWWg";
					
					int borderThickness = this.Layout.GetBorderThickness( this.Band.BorderStyleCellResolved );

					sizeCached = this.Layout.CalculateFontSize( ref appData, text );
					// For example, border 1, padding 2 and spacing 0 give 2 * (1 + 2 + 0) = 6,
					// added to both width and height.
					int padding = 2 * ( borderThickness + this.Band.CellPaddingResolved + this.Band.CellSpacingResolved );
					sizeCached.Width  += padding;
					sizeCached.Height += padding;

					// Styles that display a button need room for the button width.
					UltraGridLayout layout = this.Layout;
					int buttonWidth = ( null != layout ? layout.EditButtonWidth : ScaledSystemInformation.GetVerticalScrollBarWidth( grid ) );
					ColumnStyle columnStyle = this.GetStyleResolved( null );
					switch ( columnStyle )
					{
						case ColumnStyle.EditButton:
						case ColumnStyle.DropDown:
						case ColumnStyle.DropDownList:
						case ColumnStyle.DropDownValidate:
						case ColumnStyle.DropDownCalendar:
							// For example, with a 17-pixel button a DropDown column gains 20
							// pixels.
							sizeCached.Width += buttonWidth + 3;
							break;
						default:
							break;
					}

					// Don't let the width exceed the client area of the grid.
					if (this.Layout.Grid != null
					    && this.Layout.Grid is UltraGrid
					    && this.Layout.Grid.ControlForGridDisplay != null
					    && this.Layout.Grid.ControlForGridDisplay.Created
					    && this.Layout.Grid.ControlForGridDisplay.IsHandleCreated)
					{
					    int tmpWidth = sizeCached.Width;
					    Rectangle rect = this.Layout.Grid.ControlForGridDisplayClientAreaRectangle;
					    sizeCached.Width = Math.Min(tmpWidth,
					        rect.Width - 2 * this.Layout.GetBorderThickness(this.Layout.BorderStyleResolved));
					}

					// set the cached value
					this.cachedCellSizeDefault = sizeCached;
				}
				Size size = sizeCached;

				// The minimum is applied after the maximum, so it wins when the two conflict. For
				// example, measured 250 with max 200 and min 220 gives 220.
				if ( this.maxWidth > 0 && size.Width > this.MaxWidthActual )
					size.Width = this.MaxWidthActual;

				if ( this.minWidth > 0 && size.Width < this.minWidth )
					size.Width = this.minWidth;

				return size;
			}
		}
		#endregion // CellSizeDefault
		
		// Returns the width of the column. This property is here only for serialization support.
		//
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Never )
		, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		, LocalizedDescription( "LD_AppearanceCache_P_Extent" ) ]
		public int Extent
		{
			get
			{
				return this.Width;
			}
		}

        /// <summary>
        /// Column width. Formetted read-write int32 property that returns or sets the width of the column in pixels.
        /// </summary>
        /// <remarks>
        /// <p class="body">You can set this property directly, but it changes dynamically as the user alters a column's width.</p>
        /// </remarks>
		[ LocalizedDescription("LD_AppearanceCache_P_Width") ]
		[ CategoryKey("LC_Appearance") ]
		public int Width 
		{
			// Width is resolved in this order: synchronizedWidth (outside row layout), an explicit
			// width of 1 or more, the band's ColWidthResolved if positive, then a measured
			// default. The measured value is not stored, so it follows font and caption changes.
			get 
			{
				UltraGridBand band = this.Band;

				if ( null == band || !band.UseRowLayoutResolved )
				{
					if ( this.synchronizedWidth > 0 )
						return this.synchronizedWidth;
				}

				if ( this.width < 1 && null != this.band )
				{
					if ( band.ColWidthResolved > 0 )
						return band.ColWidthResolved;

					int width = 0;

					// Only in these modes is the header label size left out of the default width.
					if ( band.CardView || (band.UseRowLayoutResolved && !band.AreColumnHeadersInSeparateLayoutArea) )
					{
						width = this.CellWidthDefault;
					}
					else
					{
						Size size = this.CardLabelSize;
						// For example, a label 80 wide against a 70-pixel cell default gives
						// max(84, 70) = 84.
						width = System.Math.Max( size.Width + 4, this.CellWidthDefault );
					}

					// If the header has a checkbox on its left or right, add the
					// header checkbox width to the column width.
					//
					if ( this.ContainsVisibleHeaderCheckBoxOnLeftOrRight )
					{
                        Size headerCheckBoxSize = band.GetHeaderCheckBoxSize(GlyphType.CheckBox, this.Layout.UIElementInternal);

						width += headerCheckBoxSize.Width;
					}

					return width;
				}
				else
					return this.width;
			}
			set
			{
				// Negative values are rejected. Zero is accepted and, once stored, makes the
				// getter fall back to a default. Chaptered columns ignore the set without error.
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( ResourceStrings.GetString( "LE_ArgumentOutOfRangeException_67" ), value, ResourceStrings.GetString( "LE_ArgumentOutOfRangeException_310" ) );

				if ( this.IsChaptered )
					return;

				if (null != this.Band && null != this.Band.Layout)
				{
					this.SetWidth(value, false, true, true, true, true, false, false);
					return; 
				}

				// This path is used only when there is no band or layout yet; the value is stored
				// directly.
				if (this.width != value)
				{
					this.width = value;
					this.NotifyPropChange(PropertyIds.Width);
				}
			}
		}

		/// <summary>
		/// Returns True if the ShouldSerialize methods say that some properties should be serialized or the related properties are set.
		/// </summary>
		protected bool ShouldSerializeWidth() 
		{
			// Only positive explicit widths are written; 0 means the default is used.
			return this.width > 0;
		}

		/// <summary>
        /// Resets the properties to their default values if <see cref="UltraGrid.ResetMethodsOn"/> has <see cref="Infragistics.Win.UltraWinGrid.ResetMethods.UltraGridColumnMethods"/> set. Otherwise this method does nothing.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetWidth()
		{
			if ( this.width != 0 )
			{
				this.width = 0;
				this.NotifyPropChange( PropertyIds.Width );
			}
		}

		#endregion // Width

		#region CardLabelSize
		/// <summary>
		/// The label size is cached. It is measured again when the cache is empty or, when wrapped
		/// text or a non-horizontal orientation makes it depend on the layout, whenever
		/// ColumnHeaderHeightVersionNumber has changed since the last check. Otherwise a non-empty
		/// cache is kept as it is.
		/// </summary>
		private void VerifyCardLabelSizeCache()
		{
			this.band.ValidateColumnCardFontCache( );

			// versionVerified is read before the stored version is overwritten on the next line,
			// so one call both tests the version and records it.
			bool versionVerified = this.Layout != null && this.verifiedColumnHeaderHeightVersionNumber == this.Layout.ColumnHeaderHeightVersionNumber;
			this.verifiedColumnHeaderHeightVersionNumber = this.Layout.ColumnHeaderHeightVersionNumber;

			bool wrapText = null != this.Band ? this.Band.WrapHeaderTextResolved : false;
			
			// Check vertical text orientation
			TextOrientationInfo headerTextOrientation = this.Header.TextOrientationResolved;
			bool isVertical = null != headerTextOrientation && !headerTextOrientation.Equals( TextOrientationInfo.Horizontal );

			bool dependsOnVersion = isVertical || wrapText;

            // if we already have a label then return
			if ( !this.cachedCardLabelSize.IsEmpty && !dependsOnVersion )
				return;

			if ( versionVerified && dependsOnVersion )
				return;
			
			if ( null == this.Layout.Grid )
				return;

			AppearanceData appData = new AppearanceData();
            		
			// Using only font data so that the label is measured the same regardless
			// of the position adjustments or horizontal alignment.
			this.Header.ResolveAppearance( ref appData, AppearancePropFlags.FontData );

			string label = this.Header.Caption;

			// An empty caption is measured with a sample text so a blank header still gets one
			// line of height. Wrapping is turned off because there is nothing to wrap.
			if ( null == label || label.Length < 1 )
			{
				label = "Wg";
				wrapText = false;
			}

			// Also take into account the header's style
			//
			HeaderStyle headerStyle = this.Band.HeaderStyleResolved;
						
			// Wrap width comes from one of three places. In row layout it is the cached header
			// rectangle, falling back to Width. In card view it is the card label width. Otherwise
			// it is synchronizedWidth, then an explicit Width, then MaxWidthActual, widened by the
			// row selector extent when the header extends over the first column.
			if ( wrapText )
			{
				// Base the label size on the width available to the header.
				int width;
				if ( this.Band.UseRowLayoutResolved )
				{
					Rectangle rect = this.RowLayoutColumnInfo.CachedItemRectHeader;
					width = rect.Width;
					if ( width <= 0 )
						width = this.Width;
				}
				else
				{
					if (this.Band.CardView)
						width = this.Band.CardLabelWidthResolvedHelper(true);
					else
					{
						width = this.synchronizedWidth;
                        
						if ( width < 1 )
						{
							if (this.ShouldSerializeWidth())
								width = this.Width;
							else
								width = this.MaxWidthActual;
						}

						if ( this.Band.RowSelectorHeaderStyleResolved == RowSelectorHeaderStyle.ExtendFirstColumn && width > 0 )
							width += this.Header.RowSelectorExtent;
					}
				}

				if ( width > 0 )
				{
					// Text width for wrapping is the header width minus adornments, minus the
					// frame (6 for WindowsXPCommand, else 2), plus 1 where borders merge and the
					// header is not first. For example, 120 - 18 adornments - 2 + 1 = 101. With an
					// ascending sort and a 12-pixel indicator, that becomes 101 - 12 - 2 = 87.
					width -= this.WidthOfHeaderAdornments;

					// Also take into account the header's style
					//
					if ( headerStyle == HeaderStyle.WindowsXPCommand )
						width -= 6;
					else
						width -= 2;

					if ( this.Layout.CanMergeAdjacentBorders( this.Band.BorderStyleHeaderResolved ) && !this.Header.FirstItem )
						width += 1;

					// Room for the sort indicator is taken only when more than 40 pixels remain,
					// so narrow headers keep their full width for text.
					if ( width > 40 )
					{
						if ( this.SortIndicator == SortIndicator.Ascending
							|| this.SortIndicator == SortIndicator.Descending
							|| this.SortIndicator == SortIndicator.Disabled )
						{
							width -= this.Layout.SORT_INDICATOR_ELEMENT_WIDTH;
							width -= 2;
						}
					}
				}
				
				if ( width > 0 )
					this.cachedCardLabelSize = this.Layout.CalculateFontSize( ref appData, 
						label, width, this.Header.TextOrientationResolved );
				else
					this.cachedCardLabelSize = this.Layout.CalculateFontSize( ref appData,
						label, this.Header.TextOrientationResolved );

				if ( !versionVerified && null != this.Layout )
					this.verifiedColumnHeaderHeightVersionNumber = this.Layout.ColumnHeaderHeightVersionNumber;
			}
			else
			{
				this.cachedCardLabelSize = this.Layout.CalculateFontSize( ref appData, label, this.Header.TextOrientationResolved );
			}
			
			// Also take into account the header's style
			//
			if ( headerStyle == HeaderStyle.WindowsXPCommand )
				this.cachedCardLabelSize.Width += 7;
			else
				this.cachedCardLabelSize.Width += 3;

			// add the header border thickness to the height
			this.cachedCardLabelSize.Height += 2 * this.Band.HeaderBorderThickness;

			// add space for the sort indicator
			this.cachedCardLabelSize.Width += this.Layout.SORT_INDICATOR_ELEMENT_WIDTH + 2;

			if ( this.ContainsVisibleHeaderCheckBoxOnLeftOrRight )
			{
                Size headerCheckBoxSize = band.GetHeaderCheckBoxSize(GlyphType.CheckBox, this.Layout.UIElementInternal);

				this.cachedCardLabelSize.Width += headerCheckBoxSize.Width;
			}
			else if ( this.band.ContainsColumnWithVisibleHeaderCheckBoxOnTopOrBottom )
			{
                Size headerCheckBoxSize = band.GetHeaderCheckBoxSize( GlyphType.CheckBox, this.Layout.UIElementInternal );

				this.cachedCardLabelSize.Height += headerCheckBoxSize.Height;
			}
			
			this.cachedCardLabelSize = this.band.AdjustForTouchMode( this.cachedCardLabelSize );
			
			// Only a height change, compared with this column's previous measurement, dirties the
			// grid element; a width-only change does not. The row-layout cache is dirtied only
			// when text wraps.
			if ( this.cachedCardLabelSize_Prev.Height != this.cachedCardLabelSize.Height && null != this.Layout )
			{
				if ( wrapText )
					this.Band.DirtyRowLayoutCachedInfo();

				this.Layout.DirtyGridElement( true );
			}

			this.cachedCardLabelSize_Prev = this.cachedCardLabelSize;
		}

		/// <summary>
		/// CardLabelSize adds the adornment width on every read, and the wrap calculation subtracts
		/// it. Because it is not part of the cached label size, adornment changes show without
		/// measuring again.
		/// </summary>
		private int WidthOfHeaderAdornments
		{
			get
			{
				int widthOfHeaderAdornments = 0;

				HeaderBase header = this.Header;

				// Add space for the adornments if necessary. 
				if ( null != header )
				{
					if ( header.AllowSwapping )
						widthOfHeaderAdornments += this.band.SwapDropDownButtonWidth;

					if ( header.HasFilterIcons )
						widthOfHeaderAdornments += this.band.FilterDropdownButtonWidth;

					if ( header.AllowRowSummaries )
						widthOfHeaderAdornments += this.band.RowSummariesButtonWidth;

					// Allow room for fixed header indicators
					//
					if ( this.Band.UseFixedHeaders && FixedHeaderIndicator.None != header.FixedHeaderIndicatorResolved )
						widthOfHeaderAdornments += this.FixedHeaderIndicatorWidth;

				}

				return widthOfHeaderAdornments;
			}
		}

		#region CardLabelSize

		/// <summary>
		/// Returns the size of the card label that describes the header in card areas 
		/// </summary>
		internal Size CardLabelSize
		{
			get
			{
				this.VerifyCardLabelSizeCache();

				Size size = this.cachedCardLabelSize;

				// add space for the header decorators;
				size.Width += this.WidthOfHeaderAdornments;

				return size;
			}
		}
		#endregion // CardLabelSize

		#region VerticalScrollBarWidth

		/// <summary>
		/// Returns the vert scroll bar width
		/// </summary>
		internal int VerticalScrollBarWidth
		{
			// With no band or layout, both scroll-bar sizes fall back to system metrics.
			get
			{
				// take it from the layout
				UltraGridLayout layout = this.band == null ? null : this.band.Layout;

				// if no layout then get the default
				return ( null != layout ? layout.VerticalScrollBarWidthResolved : ScaledSystemInformation.GetVerticalScrollBarWidth( null ) );
			}
		}
		#endregion // VerticalScrollBarWidth

		#region HorizontalScrollBarHeight

		/// <summary>
		/// Returns the horizontal scroll bar height
		/// </summary>
		internal int HorizontalScrollBarHeight
		{
			get
			{
				// take it from the layout
				UltraGridLayout layout = this.band == null ? null : this.band.Layout;

				// if no layout then get the default
				return ( null != layout ? layout.HorizontalScrollBarHeightResolved : ScaledSystemInformation.GetHorizontalScrollBarHeight( null ) );
			}

		}
		#endregion // HorizontalScrollBarHeight

		#region CardCellHeight

		/// <summary>
		/// Returns the height of the cell in card mode
		/// </summary>
		internal int CardCellHeight
		{
			// In row layout the cell height alone is used. Otherwise the larger of cell height and
			// label height is used, for example max(20, 17) = 20.
			get
			{
				this.VerifyCardLabelSizeCache();

				Size size = this.CellSizeDefault;

				int cellSizeHeight = size.Height;

				if ( null == this.Layout || !this.Band.UseRowLayoutResolved )
				{
					cellSizeHeight = Math.Max( cellSizeHeight, this.CardLabelSize.Height );
				}

				return cellSizeHeight;
			}
		}
		#endregion // CardCellHeight
		#endregion // CardLabelSize

		#region IsChaptered

		/// <summary>
		/// Returns/Indicates if the data for the column is a chaptered.(Read Only) 
		/// </summary>
        /// <remarks>
        /// <p class="body">Indicates if the data for the column is a chaptered.(Read Only)</p>
		/// </remarks>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsChaptered
		{
			get
			{
				return this.cachedIsChaptered;
			}
		}
		/// <summary>
		/// This sets only the flag. The hiding and data type changes that InitPropertyDescriptor
		/// makes are not applied.
		/// </summary>
		internal void InternalSetCachedIsChaptered( bool val )
		{
			this.cachedIsChaptered = val;
		}
		#endregion // IsChaptered
	
		#region CreateChildBandBindingManagerHelper
		/// <summary>
		/// The data member is the band's DataMember plus "." plus the property name, or just the
		/// name when DataMember is empty. For example, "Parent" and "Children" give
		/// "Parent.Children". It is assigned before the try, so callers get it even when the lookup
		/// fails.
		/// </summary>
		internal System.Windows.Forms.BindingManagerBase CreateChildBandBindingManagerHelper( out string newDataMember )
		{
			UltraGridBand childBand = this.Band;
			UltraGridLayout layout = (null != childBand) ?
				childBand.Layout : null;

			// determine the data member
			if ( null == childBand.DataMember || childBand.DataMember.Length < 1 )
				newDataMember = this.propertyDescriptor.Name;
			else
				newDataMember = childBand.DataMember + "." + propertyDescriptor.Name;

			BindingManagerBase childBMgr = null;

			try
			{
				if ( null == childBMgr )
				{
					if ( null != childBand.BindingManager )
					{
						// A currency manager is requested only when the band has a binding
						// manager, and either the property name differs from the band key or the
						// list is not a BindingSource. In every other case, or on a failure
						// reported through InternalHandleDataError, null is returned.
						if ( this.propertyDescriptor.Name != childBand.Key 
							|| !( childBand.List is System.Windows.Forms.BindingSource ) )
							childBMgr = layout.Grid.GetCurrencyManager( newDataMember );
					}
				}
			}
			catch ( Exception e )
			{
				if ( null != layout && null != layout.Grid )
				{
					layout.Grid.InternalHandleDataError( ResourceStrings.GetString( 
						"DataError_CurrencyManagerRetrievalFailure" ), 
						e, true );
				}
			}

			return childBMgr;
		}
		#endregion // CreateChildBandBindingManagerHelper

		#region InitPropertyDescriptor
		// init all of the cached values from info in the property descriptor
		internal void InitPropertyDescriptor( PropertyDescriptor propertyDescriptor, UltraGridBand[] oldBands )
		{
            // save the property descriptor in a member variable
			this.propertyDescriptor = propertyDescriptor;

            //get the layout
			UltraGridBand band = this.Band;
			UltraGridLayout layout = band != null ? band.Layout	: null;

            // if the property says don't show then hide the column
			if( this.propertyDescriptor != null 
				&& this.propertyDescriptor.Attributes != null
				&& this.propertyDescriptor.Attributes.Contains( BrowsableAttribute.No ) )
				this.hidden = true;

			if ( !this.hidden && null != this.propertyDescriptor && !this.propertyDescriptor.IsBrowsable )
				this.hidden = true;

			if(this.propertyDescriptor!=null)
			{
				// IList and generic IEnumerable types count as chaptered; arrays never do.
				Type  type = this.propertyDescriptor.PropertyType;

				// cache the chaptered flag
				bool implementsEnumerable = DataBindingUtils.ImplementsGenericIEnumerable(type);

				// if the data type of the property is IList then it
				// is chaptered
				this.cachedIsChaptered = (	typeof(IList).IsAssignableFrom(type) ||
					implementsEnumerable )
					&& !typeof(Array).IsAssignableFrom(type);
			}
			else
				this.cachedIsChaptered = false;

			// Cell values only need to be checked for images when the property type
			// could hold an image.
			//
			this.shouldCheckForImageCellValue = true;
			// The image check stays on for a null descriptor, a ValuePropertyDescriptor, object,
			// and Image or its subclasses.
			if ( null != this.propertyDescriptor 
			   && !( this.propertyDescriptor is ValuePropertyDescriptor ) )
			{
				Type pType = this.propertyDescriptor.PropertyType;

				if ( typeof( object ) != pType && typeof( Image ) != pType 
					&& !( typeof( Image )
					.IsAssignableFrom( pType ) ) )
				{
					this.shouldCheckForImageCellValue = false;
				}
			}

            this.bound = true;

            //if chaptered, walk its band tree
			if(this.IsChaptered)
			{
				// don't give it a displayable type
				this.dataType = typeof( ChapteredColumnType );
                
                UltraGridBand childBand = (null != layout) ?
                    layout.Bands.GetChildBand(this) : null;
                
                // cache the maxdepth
                int maxBandDepth =  (null != layout) ?
                    layout.MaxBandDepthEnforced : 100 ;

                // if the hierarchical level is not too deep
                // then init the child
				if ( band.HierarchicalLevel < maxBandDepth - 1)
				{
					try
					{
						// get the child band manager
                        string newDataMember;
						BindingManagerBase  bindMgr = this.CreateChildBandBindingManagerHelper( out newDataMember );

						// An existing child band is reused. A new one is hidden only under
						// NewBandLoadStyle.Hide and only when InternalAdd actually added it.
						if ( null == childBand )
						{
							bool newBandAdded;
							childBand = layout.Bands.InternalAdd(this.Band, this, oldBands, out newBandAdded );

                            if(layout != null &&
                                layout.NewBandLoadStyleInEffect == NewBandLoadStyle.Hide &&
                                newBandAdded)
                                    childBand.Hidden = true;
						}

						// tell the childband to init itself
						// in the currency manager so it can get the 
                        // metadata from  any dataset or colmanager
                        childBand.InitListManager(bindMgr, newDataMember, oldBands);
					}
					catch ( Exception e )
					{
						if ( null != layout && null != layout.Grid )
						{
							layout.Grid.InternalHandleDataError( ResourceStrings.GetString( 
								"DataError_CurrencyManagerRetrievalFailure"), 
								e, true );
						}
					}
				}
					
			}
			else
			{
                //save the data type
				this.dataType = this.propertyDescriptor.PropertyType;

				// reset the font cache
				this.ClearFontCache();

				// mark the band's row layout cached values as dirty
				if ( null != band )
					band.DirtyRowLayoutCachedInfo();

				//mark the default editor as dirty
				this.DirtyDefaultEditor( );

				// Set the cached data column to null.
				//
				cachedDataColumn_lastPropDesc = null;
				cachedDataColumn = null;

			}

		}
		#endregion // InitPropertyDescriptor

        #region PropertyDescriptor

        /// <summary>
        /// Returns the PropertyDescriptor object which encapsulates all the metadata about this property such as its name and data type. (read only)
        /// </summary>
		/// <remarks>
		/// <p class="body">PropertyDescriptor cannot be assigned outside of the grid.</p>
		/// </remarks>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
        [Browsable(false)]
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public PropertyDescriptor PropertyDescriptor
		{
			get
			{
				return this.propertyDescriptor;
			}
		}

        #endregion PropertyDescriptor

        #region Level

        /// <summary>
        /// Returns/set the level of this column. Read/write property of type int.
        /// </summary>
        /// <remarks>
        /// <p class="body">Valid values range from 0 to one less than <see cref="UltraGridBand.LevelCount"/>. The level
        /// is only changed when the band has more than one level.</p>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_AppearanceCache_P_Level")]
        [CategoryKey("LC_Appearance")]
        public int Level
        {
            get { return this.level; }
            set
            {
                // The range is checked even when LevelCount is 1, so only 0 passes then. A change
                // is applied only when there is more than one level.
                if (value < 0 || value >= this.Band.LevelCount)
                    throw new ArgumentOutOfRangeException(
                        ResourceStrings.GetString("LE_ArgumentOutOfRangeException_69"),
                        value,
                        ResourceStrings.GetString("LE_ArgumentOutOfRangeException_311"));

                if (this.level != value)
                {
                    if (this.Band.LevelCount > 1)
                    {
                        this.InternalSetLevel(value, true);
                    }
                }
            }
        }

		/// <summary>
		/// Returns whether this column is the first visible column on its level.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property returns <b>true</b> if the column is the first item on its <see cref="Level"/> and there is a row-selector extent. Otherwise it returns <b>false</b>.</para>
		/// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFirstVisibleColumnOnLevel
        {
            get
            {
                // This is false whenever there is no row selector extent. When the column belongs
                // to a group, the group's FirstItem decides.
                if (this.FirstItemInLevel && 0 < this.Band.RowSelectorExtent)
                {
                    if (null != this.GroupResolved)
                        return this.GroupResolved.FirstItem;

                    return true;
                }

                return false;
            }
        }

        #endregion Level

        #region Index

        /// <summary>
        /// Unique integer identifier for the column within the <see cref="UltraGridBand"/>.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is read-only.</p> 
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [LocalizedDescription("LD_AppearanceCache_P_Index")]
        [CategoryKey("LC_Default")]
		[MergableProperty(false)]
        public int Index
        {
            get
            {
				// The cached index is used only if that slot still holds this column. Otherwise,
				// including when the check throws, a full IndexOf refreshes it.
				try
				{
					if (this.index >= 0 && this.index < band.columns.listInternal.Count && this == band.columns.listInternal[this.index])
						return this.index;
				}
				catch (Exception)
				{
				}

                this.index = band.Columns.IndexOf(this);
                
				return this.index;
            }
        }

        #endregion Index

        #region Format

        /// <summary>
        /// Gets/Sets the value used by the formatter to format the content of cells in the column. This behaves just like the format string your pass to the String.Format method.
        /// </summary>
        /// <remarks>
        /// <p class="body">See String.Format for a breakdown of Format specifiers that can be used when formatting numerics,               
        /// dates/times, and enums.</p>
        /// </remarks>
        [LocalizedDescription("LD_AppearanceCache_P_Format")]
        [CategoryKey("LC_Appearance")]
        [Localizable(true)]
        public string Format
        {
            get
            {
				return this.format;
            }
            set
            {
				if (this.format != value)
				{
					this.format = value;
					this.NotifyPropChange(PropertyIds.ColumnFormat);
				}
            }
        }

		/// <summary>
		/// Returns True if ShouldSerialize methods say that some properties should be serialized or the corresponding properties are set.
		/// </summary>
		protected internal bool ShouldSerializeFormat() 
		{
			return null != this.format;
		}

		/// <summary>
        /// Resets the properties to their default values if <see cref="UltraGrid.ResetMethodsOn"/> has <see cref="Infragistics.Win.UltraWinGrid.ResetMethods.UltraGridColumnMethods"/> set. Otherwise this method does nothing.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetFormat()
		{
			this.Format = null;
		}

		#endregion // Format

		#region FormatInfo

        /// <summary>
        /// Gets/Sets an object which implements the IFormatProvider interface. This interface allows you to specify a culture to use when formatting values in the Grid.
        /// </summary>
        /// <remarks>
		/// <p class="body">The FormatInfo object is used by the formatter in conjunction with Format, or the formatter associated with the UltraGridColumn's DataType.</p>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFormatProvider FormatInfo
        {
            get
            {
                return this.formatInfo;
            }
            set
            {
                // Providers are compared by reference, so a distinct but equal provider still
                // counts as a change. The parsed mask is cleared so it is rebuilt with the new
                // provider.
                if (!object.ReferenceEquals(this.formatInfo, value))
                {
                    this.formatInfo = value;

                    this.ClearCachedParsedMask();

                    this.NotifyPropChange(PropertyIds.ColumnFormat);
                }
            }
        }

        #endregion // FormatInfo

        #region IsReadOnly

        /// <summary>
        /// Queries the underlying data metadata this cell is bound to for a read-only flag. (read only)
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>IsReadOnly</b> property exposes a read-only flag whose value derives from the underlying data metadata this column is bound to. You can use this property to tell if the underlying data metadata is marked as read-only irrespective of whether editing has been enabled for the grid and column in which the cell happens to reside.</p>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsReadOnly
        {
			get
            {
                // A bound column is read-only when the bound list is read-only or when it has no
                // descriptor. An unbound column is never read-only.
                if (this.Band.IsBoundListReadOnly && this.IsBound)
                    return true;

                PropertyDescriptor pd = this.PropertyDescriptor;

                if (this.IsBound)
                {
                    if (pd != null)
                        return pd.IsReadOnly;
                    else
                        return true;
                }

                return false;
            }
        }

        #endregion IsReadOnly

        #region Group

        /// <summary>
        /// Gets/sets the group to which this column belongs.
        /// </summary>
        /// <remarks>
        /// <p class="body">If you want to programmatically move a column to a new UltraGridGroup, you can set this property to the new destination group. If the column is already in the group you specify, the value remains unchanged.</p>
        /// </remarks>
        [Browsable(false)]
        [LocalizedDescription("LD_AppearanceCache_P_Group")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraGridGroup Group
        {
            get
            {
				return group;
            }
            set
            {
				// The current level is kept and -1 is passed as the position.
				if (value != Group)
					SetGroup(value, -1, this.level);
            }
        }

		#endregion // Group

        #region GroupResolved

        /// <summary>
        /// Returns the group of this column based on row-layout settings.
        /// </summary>
        /// <remarks>
        /// <para class="body">Getting this property will return <see cref="UltraGridColumn.Group">UltraGridColumn.Group</see> if the <see cref="UltraGridBand.RowLayoutStyle">RowLayoutStyle</see> is set to <b>None</b>. If the <b>RowLayoutStyle</b> is set to <b>GroupLayout</b>, then the <see cref="RowLayoutColumnInfo.ParentGroup">RowLayoutColumnInfo.ParentGroup</see> value is returned. If the <b>RowLayoutStyle</b> is set to <b>ColumnLayout</b>, then null is returned.</para>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraGridGroup GroupResolved
        {
            get
            {
                if (this.band == null)
                    return null;

                // Only RowLayoutStyle.None uses Group, and only GroupLayout uses the row-layout
                // parent group. Any other style gives null.
                switch (this.band.RowLayoutStyle)
                {
                    case (RowLayoutStyle.None):                        
                        return this.Group;
                    case (RowLayoutStyle.ColumnLayout):
                        return null; 
                    case (RowLayoutStyle.GroupLayout):
                        return this.RowLayoutColumnInfo.ParentGroup;
                    default:
                        return null;
                }
            }
        }

        #endregion GroupResolved

        #region IsBound

        /// <summary>
        /// Indicates whether this instance of UltraGridColumn is bound (has a <see cref="PropertyDescriptor"/>).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsBound 
        {
            get
            {
                return this.bound;
            }
        }

		#endregion // IsBound

		#region Key

		/// <summary>
		/// Gets/Sets a the key which is used to refer to this object in subscript lookup operations.
		/// </summary>
		[LocalizedDescription("LD_AppearanceCache_P_Key")]
		[CategoryKey("LC_Default")]
		[MergableProperty(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Key
		{
			get
			{
				// A bound column's key is always its property name; the stored base key is not
				// used.
				if ( this.IsBound && this.propertyDescriptor != null )
					return this.propertyDescriptor.Name;

				return base.Key;
			}
			set
			{
                // The key of a bound column maps directly to the property that drives it,
                // so it can't be changed on a display, print or export layout bound to a data source.
				if ( this.IsBound && null != band && band.Layout != null && this.Layout.Grid != null && this.Layout.Grid.DataSource != null)
				{
					if ( band.Layout.IsDisplayLayout || band.Layout.IsPrintLayout || band.Layout.IsExportLayout)
						throw new NotSupportedException(ResourceStrings.GetString("LE_NotSupportedException_71"));
				}

				// The calc reference is removed under the old key and added back under the new
				// one, with the parser version bumped in between, so formulas resolve the new
				// name.
				if ( !this.Key.Equals( value ) )
				{
					this.FormulaHolder.RemoveReferenceFromCalcNetwork();
					base.Key = value;
					this.BumpCalcReferenceParserInstanceVersion( );
					this.FormulaHolder.AddReferenceToCalcNetwork();

					// Fire the PropertyChange as we might need to update the formulas on the
					// grid to reflect this change.
					//
					this.NotifyPropChange( PropertyIds.Key );
				}
			}
		}

		internal void InternalResetInternedKey()
		{
			this.ResetInternedKey( );
		}

		/// <summary>
		/// Returns True if the ShouldSerialize methods say that some properties should be serialized or the related properties are set.
		/// </summary>
		public override bool ShouldSerializeKey( )
		{
			// Bound keys come from the descriptor and are never serialized. Unbound keys are
			// serialized when non-empty.
			if ( this.bound )
				return false;

			return this.Key.Length > 0;
		}

		/// <summary>
        /// Resets the properties to their default values if <see cref="UltraGrid.ResetMethodsOn"/> has <see cref="Infragistics.Win.UltraWinGrid.ResetMethods.UltraGridColumnMethods"/> set. Otherwise this method does nothing.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public override void ResetKey( )
		{
			// A bound column keeps its key, since it comes from the property descriptor.
			if ( !this.IsBound )
				base.Key = string.Empty;
		}

		#endregion // Key

		#region CellActivation

        /// <summary>
        /// Determines what type of activation transitions the active cell will undergo when arrowing over cells in this column. Read/write  <see cref="Activation"/> enumeration. Default value is AllowEdit.
        /// </summary>
        /// <remarks>
        /// <p class="body">Note that you can further refine this functionality with the <see cref="UltraGridCell.Activation"/> property of the <b>UltraGridCell</b> object. When <b>Activation</b> for a cell is set, it overrides this property.</p>
        /// </remarks>
        [LocalizedDescription("LD_AppearanceCache_P_CellActivation")]
        [CategoryKey("LC_Behavior")]
        public Activation CellActivation
        {
            get
            {
                return this.activation;
            }
            set
            {
                if (this.activation != value)
				{
					// An undefined value throws before the field changes, leaving the column
					// untouched.
					if (!Enum.IsDefined(typeof(Activation), value))
						throw new InvalidEnumArgumentException("CellActivation", (int)value, typeof(Activation));

					this.activation = value;

					this.NotifyPropChange(PropertyIds.Activation);
				}
            }
        }

		/// <summary>
		/// Returns True if the ShouldSerialize methods say that some properties should be serialized or the related properties are set.
		/// </summary>
		protected bool ShouldSerializeCellActivation()
		{
			// The default AllowEdit is not serialized.
			return Activation.AllowEdit != this.activation;
		}

		/// <summary>
        /// Resets the properties to their default values if <see cref="UltraGrid.ResetMethodsOn"/> has <see cref="Infragistics.Win.UltraWinGrid.ResetMethods.UltraGridColumnMethods"/> set. Otherwise this method does nothing.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetCellActivation()
		{
			this.CellActivation = Activation.AllowEdit;
		}

		#endregion // CellActivation
    }

    #endregion UltraGridColumn
}
