#region Using directives

using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinScrollBar;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
	/// Class that provides global layout information for all bands.
	/// </summary>
	public partial class UltraGridLayout : Infragistics.Shared.KeyedSubObjectBase, ICloneable, ISelectionStrategyProvider,
		ISerializable, IImageListProvider, ISupportPresets
	{
		#region Internal Interfaces

		internal void BumpSortedBandsVersion()
		{
			// Wraps to Int32.MinValue instead of overflowing, so the version always changes on a
			// bump. Callers should compare versions for equality only, because ordering is lost
			// after a wrap.
			if ( this.sortedBandsVersion != Int32.MaxValue )
				this.sortedBandsVersion++;
			else
				this.sortedBandsVersion = Int32.MinValue;
		}
		#endregion //Internal Interfaces

		#region IsInSetCellValue (internal prop)

		internal bool IsInSetCellValue
		{
			get { return this.isInSetCellValue; }
			set { this.isInSetCellValue = value; }
		}

		#endregion // IsInSetCellValue

		#region SelectionOverlayColor

		/// <summary>
		/// Gets/Sets the color that is used to overlay instances in the grid that are selected if UltraGridArea.SelectedRows - SelectedCells - SelectedColumns is not empty at one or more levels in the hierarchy. This only applies if the corresponding BorderStyle defined at the same level is set to UltraWinGrid.UIElementBorderStyle.SelectionOverlay.
		/// </summary>
		[LocalizedDescription("LD_UltraGridLayout_P_SelectionOverlayColor")]
		public Color SelectionOverlayColor 
		{
			get
			{
				return this.selectionOverlayColor;
			}
			set
			{
				if ( this.selectionOverlayColor == value )
					return;

				this.selectionOverlayColor = value;

                StyleUtils.DirtyCachedPropertyVals(this);
				this.NotifyPropChange( PropertyIds.SelectionOverlayColor  );
			}
		}

		/// <summary>
		/// Resolves in this order: the layout value, then the grid's external value, then the style
		/// cache, then the translucency adjustment. Color.Empty means no overlay.
		/// </summary>
		internal Color SelectionOverlayColorResolved
		{
			get
			{
				Color resolvedColor = this.SelectionOverlayColor;
				Color externalValue;
				// A colour supplied by the grid replaces the layout's own value before the style
				// cache is consulted, so the external value is what gets cached.
				if (this.grid != null && this.grid.GetExternalSelectionOverlayColor(out externalValue))
					resolvedColor = externalValue;

				object cachedValue;
				// The cached value is only recomputed after DirtyCachedPropertyVals runs. Each
				// setter below calls it, and a change to the external source must dirty the cache
				// the same way or a stale colour stays.
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.SelectionOverlayColor, out cachedValue))
					cachedValue = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.SelectionOverlayColor, resolvedColor, Color.Empty, Color.Empty);

				Color overlayColor = (Color)cachedValue;

				// An opaque overlay would hide the selection, so make it translucent.
				if (overlayColor != Color.Empty && overlayColor.A == 255)
					overlayColor = Color.FromArgb(21, overlayColor);

				return overlayColor;
			}
		}

		/// <summary>
		/// Returns true if the property needs to be persisted.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeSelectionOverlayColor()
		{
			return this.selectionOverlayColor != Color.Empty;
		}


		/// <summary>
		/// Resets the property to its default State
		/// </summary>
		public void ResetSelectionOverlayColor()
		{
			this.SelectionOverlayColor = Color.Empty;
		}

		#endregion //SelectionOverlayColor 

		#region SelectionOverlayBorderColor

		/// <summary>
		/// Gets/Sets the color used for the border of the overlay that is applied to instances in the grid that are selected if UltraGridArea.SelectedRows - SelectedCells - SelectedColumns is not empty at one or more levels in the hierarchy. This only applies if the corresponding BorderStyle defined at the same level is set to UltraWinGrid.UIElementBorderStyle.SelectionOverlay and UltraGridLayout.SelectionOverlayBorderThickness is not empty.
		/// </summary>
		[LocalizedDescription("LD_UltraGridLayout_P_SelectionOverlayBorderColor")]
		public Color SelectionOverlayBorderColor 
		{
			get
			{
				return this.selectionOverlayBorderColor;
			}
			set
			{
				if ( this.selectionOverlayBorderColor == value )
					return;

				this.selectionOverlayBorderColor = value;

				StyleUtils.DirtyCachedPropertyVals(this);
				this.NotifyPropChange( PropertyIds.SelectionOverlayBorderColor  );
			}
		}

		/// <summary>
		/// Resolved in the same order as SelectionOverlayColorResolved, except that the default
		/// depends on whether an overlay colour resolves.
		/// </summary>
		internal Color SelectionOverlayBorderColorResolved
		{
			get
			{
				Color resolvedColor = this.SelectionOverlayBorderColor;
				Color externalValue;
				if (this.grid != null && this.grid.GetExternalSelectionOverlayBorderColor(out externalValue))
					resolvedColor = externalValue;

				object cachedValue;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.SelectionOverlayBorderColor, out cachedValue))
				{
					// The border defaults to black only when an overlay colour resolves. With no
					// overlay colour the border stays empty, and SelectionOverlayBordersEnabled
					// then reports false.
					Color defaultColor = (this.SelectionOverlayColorResolved == Color.Empty) ? Color.Empty : Color.Black;

					cachedValue = StyleUtils.CachePropertyValue(
						this, 
						StyleUtils.CustomProperty.SelectionOverlayBorderColor, 
						resolvedColor,
						Color.Empty, 
						defaultColor);
				}

				return (Color)cachedValue;
			}
		}

		/// <summary>
		/// Returns true if the property needs to be persisted.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeSelectionOverlayBorderColor()
		{
			return this.selectionOverlayBorderColor != Color.Empty;
		}


		/// <summary>
		/// Resets the property to its default State
		/// </summary>
		public void ResetSelectionOverlayBorderColor()
		{
			this.SelectionOverlayBorderColor = Color.Empty;
		}

		#endregion //SelectionOverlayBorderColor 

		#region SelectionOverlayBordersEnabled

		/// <summary>
		/// True only when a border colour resolves, which by default needs a non-empty overlay
		/// colour.
		/// </summary>
		internal bool SelectionOverlayBordersEnabled
		{
			get
			{
				return this.SelectionOverlayBorderColorResolved != Color.Empty;
			}
		}

		#endregion //SelectionOverlayBordersEnabled

		#region RowSelectorImages

		/// <summary>
		/// Exposes a series of public properties for the additional images that can be displayed in a RowSelector depending upon the state of the row.
		/// </summary>
		[LocalizedDescription("LD_UltraGridLayout_P_RowSelectorImages")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RowSelectorImageInfo RowSelectorImages 
		{
			get 
			{
				// lazy initialize
				if( this.rowSelectorImages == null )
				{
					this.rowSelectorImages = new RowSelectorImageInfo( this );
					this.rowSelectorImages.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.rowSelectorImages;
			}
		}

		internal bool HasRowSelectorImages
		{
			get
			{
				return this.rowSelectorImages != null;
			}
		}

		/// <summary>
		/// Returns true if the RowSelectorImages object should be persisted
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeRowSelectorImages() 
		{
			return this.HasRowSelectorImages && this.rowSelectorImages.ShouldSerialize();
		}

		/// <summary>
		/// Restores RowSelectorImages to the default state as defined by the control.
		/// </summary>
		public void ResetRowSelectorImages() 
		{
			if ( this.HasRowSelectorImages )
				this.rowSelectorImages.Reset();
		}

		#endregion // RowSelectorImages

		#region SelectionOverlayBorderThickness

		/// <summary>
		/// Gets/Sets the overlay border thickness is pelxels used when UltraGridLayout.BorderStyle is set to UltraWinGrid.UIElementBorderStyle.SelectionOverlay in the current row. That overlay highlights all the instances in the UltraGrid that are selected if UltraGridArea.SelectedRows - SelectedCells - SelectedColumns is not empty at one or more levels in the hierarchy. The overlay consists of 'Selection Overlay' border and color. If this property is less than zero then the color is applied to the entire area which is selected. Otherwise, if positive, then it uses that number of pixels around the edge of the selected area to apply an edge that is colored with the color defined by the BorderColor property.
		/// </summary>
		[LocalizedDescription("LD_UltraGridLayout_P_SelectionOverlayBorderThickness")]
		public int SelectionOverlayBorderThickness 
		{
			get
			{
				return this.selectionOverlayBorderThickness;
			}
			set
			{
				if ( this.selectionOverlayBorderThickness == value )
					return;

				this.selectionOverlayBorderThickness = value;

				StyleUtils.DirtyCachedPropertyVals(this);
				this.NotifyPropChange( PropertyIds.SelectionOverlayBorderThickness  );
			}
		}

		internal int SelectionOverlayBorderThicknessResolved
		{
			get
			{
				int resolvedOverlayBorderThickness = this.SelectionOverlayBorderThickness;
				int overrideValue;
				if (this.grid != null && this.grid.GetExternalSelectionOverlayBorderThickness(out overrideValue))
					resolvedOverlayBorderThickness = overrideValue;

				object cachedValue;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.SelectionOverlayBorderThickness, out cachedValue))
					cachedValue = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.SelectionOverlayBorderThickness, resolvedOverlayBorderThickness, -1, 3);

				return (int)cachedValue;
			}
		}

		/// <summary>
		/// Returns true if the property needs to be persisted.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeSelectionOverlayBorderThickness()			
		{
			// -1 is the unset value, matching the value used by
			// ResetSelectionOverlayBorderThickness.
			return this.selectionOverlayBorderThickness != -1;
		}

		/// <summary>
		/// Resets the property to its default State
		/// </summary>
		public void ResetSelectionOverlayBorderThickness()
		{
			this.SelectionOverlayBorderThickness = -1;
		}

		#endregion // SelectionOverlayBorderThickness

		#region ActiveAppearancesEnabledResolved
		
		internal bool ActiveAppearancesEnabledResolved
		{
			get 
			{
				// An override value is only honoured when it was explicitly set; otherwise active
				// appearances stay enabled.
				if ( this.HasOverride && this.overrideObj.ShouldSerializeActiveAppearancesEnabled() )
					return this.overrideObj.ActiveAppearancesEnabled == DefaultableBoolean.True;

				return true;
			}
		}
		#endregion // ActiveAppearancesEnabledResolved
				
		#region SelectedAppearancesEnabledResolved

		internal bool SelectedAppearancesEnabledResolved
		{
			get 
			{
				// Same rule as ActiveAppearancesEnabledResolved: only an explicitly set override
				// value is honoured, and the default is enabled.
				if ( this.HasOverride && this.overrideObj.ShouldSerializeSelectedAppearancesEnabled() )
					return this.overrideObj.SelectedAppearancesEnabled == DefaultableBoolean.True;

				return true;
			}
		}
		#endregion // SelectedAppearancesEnabledResolved

		#region DefaultSelectedBackColor

		/// <summary>
		/// Returns/sets the background color to draw selected cells and rows in if they don't have a background color set in their appearance, either directly or through CellAppearance/RowAppearance properties of the override.
		/// </summary>
		/// <remarks>Takes affect only if selected appearance is enabled because, when not enabled, the selection is drawn using the active appearance with a dotted focus rectangle around it.</remarks>
		[ LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridLayout_P_DefaultSelectedBackColor") ]  
		public Color DefaultSelectedBackColor 
		{
			get
			{
				return this.defaultSelectedBackColor;
			}

			set
			{
				if ( this.defaultSelectedBackColor == value )
					return;

				this.defaultSelectedBackColor = value;

				StyleUtils.DirtyCachedPropertyVals(this);
				// The grid element is dirtied as well as the cache because selected cells are
				// drawn with this colour.
				this.DirtyGridElement();

				this.NotifyPropChange( PropertyIds.DefaultSelectedBackColor );
			}
		}

		internal Color DefaultSelectedBackColorResolved
		{
			get
			{
				object cachedValue;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.DefaultSelectedBackColor, out cachedValue))
					cachedValue = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.DefaultSelectedBackColor, 
						this.DefaultSelectedBackColor,
						SystemColors.Highlight, 
						SystemColors.Highlight);

				return (Color)cachedValue;
			}
		}

		/// <summary>
		/// Returns true if the property needs to be persisted.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeDefaultSelectedBackColor()			
		{
			// The default is SystemColors.Highlight rather than Color.Empty, so the value is
			// persisted only when it differs from the system colour.
			return this.defaultSelectedBackColor != SystemColors.Highlight;
		}

		/// <summary>
		/// Resets the property to its default State
		/// </summary>
		public void ResetDefaultSelectedBackColor()
		{
			this.DefaultSelectedBackColor = SystemColors.Highlight;
		}

		#endregion // DefaultSelectedBackColor

		#region DefaultSelectedForeColor
		
		/// <summary>
		/// Returns/sets the foreground color to draw selected cells and rows in if they don't have a background color set in their appearance, either directly or through CellAppearance/RowAppearance properties of the override.
		/// </summary>
		/// <remarks>Takes affect only if selected appearance is enabled because when not enabled, the selection is drawn using the active appearance with a dotted focus rectangle around it.</remarks>
		[ LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridLayout_P_DefaultSelectedForeColor") ]  
		public Color DefaultSelectedForeColor  
		{
			get
			{
				return this.defaultSelectedForeColor;
			}

			set
			{
				if ( this.defaultSelectedForeColor == value )
					return;

				this.defaultSelectedForeColor = value;

				StyleUtils.DirtyCachedPropertyVals(this);
				this.DirtyGridElement();

				this.NotifyPropChange( PropertyIds.DefaultSelectedForeColor );
			}
		}

		internal Color DefaultSelectedForeColorResolved
		{
			get
			{
				object cachedValue;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CustomProperty.DefaultSelectedForeColor, out cachedValue))
					cachedValue = StyleUtils.CachePropertyValue(this, StyleUtils.CustomProperty.DefaultSelectedForeColor, 
						this.DefaultSelectedForeColor,
						SystemColors.HighlightText, 
						SystemColors.HighlightText);

				return (Color)cachedValue;
			}
		}

		/// <summary>
		/// Returns true if the property needs to be persisted.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeDefaultSelectedForeColor()			
		{
			return this.defaultSelectedForeColor != SystemColors.HighlightText;
		}

		/// <summary>
		/// Resets the property to its default State
		/// </summary>
		public void ResetDefaultSelectedForeColor()
		{
			this.DefaultSelectedForeColor = SystemColors.HighlightText;
		}
		#endregion // DefaultSelectedForeColor
		
		#region InternalInitializeUltraGridUIElementRect

		/// <summary>
		/// Always passes onlyWhenEmpty as false, so an existing element rect is always
		/// reinitialized.
		/// </summary>
		internal void InternalInitializeUltraGridUIElementRect( bool verify )
		{
			this.InternalInitializeUltraGridUIElementRect( verify, false );
		}

		internal void InternalInitializeUltraGridUIElementRect( bool verify, bool onlyWhenEmpty )
		{
			UltraGridBase grid = this.Grid;
			if ( null != grid )
			{
				UltraGridUIElement element = this.UIElement;
				if ( null != element )
				{
					// When onlyWhenEmpty is set, an element that already has a non-empty rect is
					// left alone.
					if ( !onlyWhenEmpty || element.Rect.IsEmpty )
						element.InternalInitializeRect( verify );
				}
				else
				{
					// With no element yet, reading UIElementInternal asks the grid to create it,
					// and its children are then verified.
					if ( verify )
						this.UIElementInternal.VerifyChildElements( false );						
				}
			}
		}
		#endregion // InternalInitializeUltraGridUIElementRect

		#region MergeExternalAppearance

		private void MergeExternalAppearance( ref AppearanceData appData, ref AppearancePropFlags flags, UltraGridOverride.OverrideAppearanceIndex index )
		{
			UltraGridBase grid = this.Grid;
			if ( null != grid )
			{
				AppearanceBase appearance = null;
				bool hasAppearance = false;

				// Only these five appearance indexes have external sources; any other index merges
				// nothing.
				switch ( index )
				{
					case UltraGridOverride.OverrideAppearanceIndex.CellAppearance :
						hasAppearance = grid.GetExternalOverrideCellAppearance( null, out appearance );
						break;
					case UltraGridOverride.OverrideAppearanceIndex.RowSelector:
						hasAppearance = grid.GetExternalOverrideRowSelectorAppearance( null, out appearance );
						break;
					case UltraGridOverride.OverrideAppearanceIndex.RowSelectorHeaderAppearance:
						hasAppearance = grid.GetExternalOverrideRowSelectorHeaderAppearance( null, out appearance );
						break;
					case UltraGridOverride.OverrideAppearanceIndex.HeaderAppearance:
						hasAppearance = grid.GetExternalOverrideHeaderAppearance( null, out appearance );
						break;
					case UltraGridOverride.OverrideAppearanceIndex.RowAppearance:
						hasAppearance = grid.GetExternalOverrideRowAppearance( null, out appearance );
						break;
				}
			
				if ( hasAppearance && null != appearance )
				{
					appearance.MergeData( ref appData, ref flags );
				}
			}
		}
		#endregion // MergeExternalAppearance

		#region UIElementInternal

		/// <summary>
		/// Returns the layout UIElement (creates it if it doesn't exist already).
		/// </summary>		
		[Browsable( false ),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal UIElement UIElementInternal
		{
			get
			{
				// Stays null while the layout has no grid, so callers must handle a null element.
				if ( null == this.element && this.grid != null )
					this.element = this.grid.CreateRootElement(this);

				return this.element;
			}
		}
		#endregion // UIElementInternal

		#region ScrollbarIntersectionAppearance
		/// <summary>
		/// Determines the appearance of the area between the horizontal and vertical scrollbars, when shown.
		/// </summary>
		[ 
		LocalizedDescription("LDR_UltraGridLayout_P_ScrollbarIntersectionAppearance"),
		LocalizedCategory("LC_Appearance"),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public AppearanceBase ScrollbarIntersectionAppearance
		{
			get { return this.GetAppearance( LayoutAppearanceIndex.ScrollbarIntersectionAppearance ); }
			set { this.SetAppearance( LayoutAppearanceIndex.ScrollbarIntersectionAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the object has at least one non-default property.
		/// </summary>
		/// <returns>True if the object has at least one non-default property</returns>
		protected bool ShouldSerializeScrollbarIntersectionAppearance()
		{
			return this.ShouldSerializeAppearance( LayoutAppearanceIndex.ScrollbarIntersectionAppearance );		
		}

		/// <summary>
		/// Resets the ScrollbarIntersectionAppearance to its default values.
		/// </summary>
		public void ResetScrollbarIntersectionAppearance()
		{
			this.ResetAppearance( LayoutAppearanceIndex.ScrollbarIntersectionAppearance );		
		}
		#endregion // ScrollbarIntersectionAppearance

		#region AllowCancelAsyncExport

		/// <summary>
		/// Returns or sets a value that determines whether or not the end-user can cancel any pending asynchronous export operation.
		/// </summary>
		[ LocalizedDescription("LDR_AllowCancelAsyncExport") ]
		[ LocalizedCategory("LC_Behavior") ]
		
		public bool AllowCancelAsyncExport
		{
			get
			{
				return this.allowCancelAsyncExport;
			}

			set
			{
				if ( this.allowCancelAsyncExport == value )
					return;

				this.allowCancelAsyncExport = value;

				this.NotifyPropChange( PropertyIds.AllowCancelAsyncExport );
			}
		}
            
		/// <summary>
		/// Returns a value indicating if the AllowCancelAsyncExport property needs to be seralized.
		/// </summary>
		/// <returns>True if the property has been changed from its default.</returns>
		protected bool ShouldSerializeAllowCancelAsyncExport() 
		{ 
			// The default is true, so only false is persisted.
			return !this.allowCancelAsyncExport;
		}
            
		/// <summary>
		/// Resets the AllowCancelAsyncExport property to its default state.
		/// </summary>
		public void ResetAllowCancelAsyncExport() 
		{ 
			this.AllowCancelAsyncExport = true;
		}
		#endregion // AllowCancelAsyncExport

		#region AsyncExportCompleteImage

		/// <summary>
		/// Returns or sets the image that will be drawn on the button in the cancel area of the export progress window when the export operation is complete, and the "Done" text is displayed. 
		/// </summary>
		[ LocalizedDescription("LDR_AsyncExportCompleteImage") ]
		[ LocalizedCategory("LC_Appearance") ]

		
		public Image AsyncExportCompleteImage
		{
			get
			{
				// The stored image passes through the style cache, so a style can supply or change
				// the image that is returned.
				return (Image)StyleUtils.GetCachedPropertyVal( this,
					StyleUtils.CustomProperty.AsyncExportCompleteImage,
					this.asyncExportCompleteImage, null, null );
			}

			set
			{
				if ( this.asyncExportCompleteImage == value )
					return;

				this.asyncExportCompleteImage = value;

				StyleUtils.DirtyCachedPropertyVals( this );

				this.NotifyPropChange( PropertyIds.AsyncExportCompleteImage   );
			}
		}

		/// <summary>
		/// Returns true if the property needs to be persisted.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeAsyncExportCompleteImage()			
		{
			return this.asyncExportCompleteImage != null;
		}


		/// <summary>
		/// Resets the property to its default State
		/// </summary>
		public void ResetAsyncExportCompleteImage()
		{
			this.AsyncExportCompleteImage = null;
		}
		#endregion // AsyncExportCompleteImage

		#region NoDataSourceMessageText

		/// <summary>
		/// Returns or sets the message to display when the UltraGrid does not have a data source. The setting will be overwritten if specified at the band or column level.
		/// </summary>
		/// <value>The text to display when the UltraGrid does not have a data source.</value>
		/// <remarks>
		/// Used to specify the message to display when the UltraGrid does not have a data source. The setting will be overwritten if specified at the band or column level.
		/// </remarks>
		[LocalizedDescription("LDR_UltraGridLayout_P_NoDataSourceMessageText")]
		[LocalizedCategory("LC_Display")]
		[LocalizableAttribute(true)]
		public string NoDataSourceMessageText
		{
			get
			{
				return this.noDataSourceMessageText;
			}
			set
			{
				// String.Compare treats null as less than any string, so null and the empty string
				// count as different values. Both still serialize as unset.
				if (String.Compare(value, this.noDataSourceMessageText) == 0)
					return;
    
				this.noDataSourceMessageText = value;

				this.NotifyPropChange(PropertyIds.NoDataSourceMessageText);
			}
		}

		/// <summary>
		/// Resets the NoDataSourceMessageText property to its default value.
		/// </summary>
		public void ResetNoDataSourceMessageText()
		{
			this.NoDataSourceMessageText = string.Empty;
		}

		/// <summary>
		/// Returns a value indicating if the band's NoDataSourceMessageText needs to be serialized.
		/// </summary>
		/// <returns>returns true if NoDataSourceMessageText has been explicitely set</returns>
		protected bool ShouldSerializeNoDataSourceMessageText()
		{
			// A null or empty text means unset, and the resolved text then falls back to the
			// localized default.
			return !String.IsNullOrEmpty(this.NoDataSourceMessageText);
		}
		#endregion // NoDataSourceMessageText

		#region NoDataSourceMessageAppearance

		/// <summary>
		/// The Appearance of the text displayed when the UltraGrid does not have an associated data source.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the NoDataSourceMessageAppearance to specify the appearance of the message text displayed when the UltraGrid does not have an associated data source.</p>
		/// </remarks>
		[ 
		LocalizedDescription("LDR_UltraGridLayout_P_NoDataSourceMessageAppearance"),
		LocalizedCategory("LC_Appearance"),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public AppearanceBase NoDataSourceMessageAppearance
		{
			get { return this.GetAppearance( LayoutAppearanceIndex.NoDataSourceMessageAppearance ); }
			set { this.SetAppearance( LayoutAppearanceIndex.NoDataSourceMessageAppearance, value ); }
		}

		/// <summary>
		/// Returns true if the object has a NoDataSourceMessageAppearance.
		/// </summary>
		/// <returns>True if the object has a NoDataSourceMessageAppearance</returns>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasNoDataSourceMessageAppearance
		{
			get { return this.GetHasAppearance( LayoutAppearanceIndex.NoDataSourceMessageAppearance ); }
		}

		/// <summary>
		/// Resets the NoDataSourceMessageAppearance to its default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetNoDataSourceMessageAppearance()
		{
			this.ResetAppearance( LayoutAppearanceIndex.NoDataSourceMessageAppearance );		
		}

		/// <summary>
		/// Returns true if the object has at least one non-default property.
		/// </summary>
		/// <returns>True if the object has at least one non-default property</returns>
		protected internal bool ShouldSerializeNoDataSourceMessageAppearance()
		{
			return this.ShouldSerializeAppearance( LayoutAppearanceIndex.NoDataSourceMessageAppearance );		
		}
		#endregion // NoDataSourceMessageAppearance

		#region NoDataSourceMessageEnabled

		/// <summary>
		/// Returns or sets a value indicating whether the message text is to be displayed whenever the GridBase does not have an associated data source.
		/// </summary>
		/// <value>True if the message text will be displayed whenever the GridBase does not have an associated data source; otherwise, false.</value>
		[LocalizedDescription("LDR_UltraGridLayout_P_NoDataSourceMessageEnabled")]
		[LocalizedCategory("LC_Display")]
		[LocalizableAttribute(true)]
		public DefaultableBoolean NoDataSourceMessageEnabled
		{
			get
			{
				return this.noDataSourceMessageEnabled;
			}
			set
			{
				if ( this.noDataSourceMessageEnabled != value )
				{
					// The value is validated only when it differs from the current one, so setting
					// the same undefined value again does not throw.
					if ( ! Enum.IsDefined( typeof(DefaultableBoolean), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_ArgumentException_211"));

					this.noDataSourceMessageEnabled = value;

					this.NotifyPropChange(PropertyIds.NoDataSourceMessageEnabled);
				}	
			}
		}
    
		/// <summary>
		/// Resets the NoDataSourceMessageEnabled property to its default value.
		/// </summary>
		public void ResetNoDataSourceMessageEnabled()
		{
			this.NoDataSourceMessageEnabled = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns a value indicating if the band's NoDataSourceMessageEnabled needs to be serialized.
		/// </summary>
		/// <returns>
		///     Returns true if NoDataSourceMessageEnabled is other than Default.
		/// </returns>
		protected bool ShouldSerializeNoDataSourceMessageEnabled()
		{
			return this.NoDataSourceMessageEnabled != DefaultableBoolean.Default;
		}
		#endregion // NoDataSourceMessageEnabled

		#region Internal Methods/Properties

		#region NoDataSourceMessageEnabledResolved

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool NoDataSourceMessageEnabledResolved 
		{
			get 
			{
				// Default counts as disabled; only an explicit True turns the message on.
				return ( this.ShouldSerializeNoDataSourceMessageEnabled( ) && this.noDataSourceMessageEnabled == DefaultableBoolean.True );
			}
		}

		#endregion // NoDataSourceMessageEnabledResolved

		#region NoDataSourceMessageTextResolved

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal string NoDataSourceMessageTextResolved
		{
			get 
			{
				return ( this.ShouldSerializeNoDataSourceMessageText( ) ) 
					? this.NoDataSourceMessageText 
					: Infragistics.Shared.SR.GetString("LDR_Layout_NoDataSourceMessageText");
			}
		}

        #endregion // NoDataSourceMessageTextResolved

        #region NoRowsInDataSourceMessageTextDefault

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string NoRowsInDataSourceMessageTextDefault
        {
            get
            {
                // Returns the override's text only when it was explicitly set; otherwise the
                // localized default is used.
                if (this.HasOverride && overrideObj.ShouldSerializeNoRowsInDataSourceMessageText())
                    return overrideObj.NoRowsInDataSourceMessageText;

                return Infragistics.Shared.SR.GetString("LDR_Layout_NoRowsInDataSourceMessageText");
            }
        }

        #endregion // NoRowsInDataSourceMessageTextDefault

        #region NoRowsInDataSourceMessageEnabledDefault

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool NoRowsInDataSourceMessageEnabledDefault
        {
            get
            {
                // An explicit NoRowsInDataSourceMessageEnabled wins. Otherwise an explicit
                // NoVisibleRowsMessageEnabled decides. With neither set, the message is off.
                if (this.HasOverride)
                {
                    // This needs to look at NoVisibleRows* properties for backward compatibility.
                    if (overrideObj.ShouldSerializeNoRowsInDataSourceMessageEnabled() && overrideObj.NoRowsInDataSourceMessageEnabled != DefaultableBoolean.Default)
                        return overrideObj.NoRowsInDataSourceMessageEnabled == DefaultableBoolean.True;
                    if (overrideObj.ShouldSerializeNoVisibleRowsMessageEnabled())
                        return overrideObj.NoVisibleRowsMessageEnabled == DefaultableBoolean.True;
                }

                return false;
            }
        }

        #endregion // NoRowsInDataSourceMessageEnabledDefault

        #region NoVisibleRowsMessageTextDefault

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal string NoVisibleRowsMessageTextDefault
        {
            get 
            {
                if (HasOverride && overrideObj.ShouldSerializeNoVisibleRowsMessageText())
                    return overrideObj.NoVisibleRowsMessageText;

                return Infragistics.Shared.SR.GetString("LDR_Layout_NoVisibleRowsMessageText");
            }
        }

        #endregion // NoVisibleRowsMessageTextDefault

        #region NoVisibleRowsMessageEnabledDefault

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool NoVisibleRowsMessageEnabledDefault
        {
            get
            {
                // Only an explicitly set override value of True enables the message; the default
                // is off.
                if (HasOverride && overrideObj.ShouldSerializeNoVisibleRowsMessageEnabled())
                    return overrideObj.NoVisibleRowsMessageEnabled == DefaultableBoolean.True;

                return false;
            }
        }

        #endregion // NoVisibleRowsMessageEnabledDefault

        #endregion // Internal Methods/Properties

        /// <summary>
        /// Passing a null band bumps every band. When no bands collection has been created yet, the
        /// method returns early and the grid element is not dirtied.
        /// </summary>
        internal void BumpHeaderCheckBoxSynchronizationVersion( UltraGridBand band )
		{
			// If the band is null then we need to dirty all the bands
			//
			if ( null == band )
			{
				// Checks the field rather than Bands, so a call with a null band does not create
				// the collection just to walk it.
				if ( null == this.bands )
					return;
				foreach ( UltraGridBand b in this.Bands )
					b.BumpHeaderCheckBoxSynchronizationVersion();
			}
			else
				band.BumpHeaderCheckBoxSynchronizationVersion();

			this.DirtyGridElement();
		}

		#region Private Methods/Properties

		#region HorizontalScrollBarHeightResolved

		internal int HorizontalScrollBarHeightResolved
		{
			get 
			{
				// Uses this.grid's ComponentRole directly, whereas VerticalScrollBarWidthResolved
				// goes through StyleUtils.GetComponentRole. The two paths may resolve different
				// roles.
				return ScrollBarLook.GetHorizontalScrollBarHeightResolved(this.Grid, this.scrollbarLook, this.grid != null ? this.grid.ComponentRole : null);
			}
		}
		#endregion // HorizontalScrollBarHeightResolved

		#region VerticalScrollBarWidthResolved

		internal int VerticalScrollBarWidthResolved
		{
			get 
			{
				ComponentRole role = StyleUtils.GetComponentRole(this);

				return ScrollBarLook.GetVerticalScrollBarWidthResolved(this.Grid, this.scrollbarLook, role);
			}
		}
		#endregion // VerticalScrollBarWidthResolved

		#region DisposeUIAProviders
		/// <summary>
		/// Disposes any UIAutomationProviders that have been created for the specified row.
		/// </summary>
		/// <param name="row">Row whose UIAutomationProviders should be disposed.</param>
		/// <remarks>
		/// <para class="note"><b>Note</b> This method provides a means to programmatically remove providers for a specified <see cref="UltraGridRow"/> and its <see cref="UltraGridCell"/> instances from the list of <i>live providers</i>.</para>
		/// </remarks>
		internal void DisposeUIAProviders(UltraGridRow row)
		{
			// Returns without creating an element, since reading DataAreaElement with no element
			// in place would have nothing to clean up.
			if (false == this.HasUIElement)
				return;

			DataAreaUIElement dataAreaElem = this.DataAreaElement;

			if (null == dataAreaElem)
				return;

			// Walk the list of item intersections in the data area.
			//
			foreach (UIElement anElem in dataAreaElem.ChildElements)
			{
				RowColRegionIntersectionUIElement intersectElem = anElem as RowColRegionIntersectionUIElement;

				if (null != intersectElem)
				{
					// This method will enumerate the cells and dispose of
					// any providers associated with them.
					//
					intersectElem.DisposeUIAProviders(row);
				}
			}
		}
		#endregion DisposeUIAProviders

		internal int AdjustForTouchMode(int extent)
		{
			return this.AdjustForTouchMode(extent, 0);
		}

        internal int AdjustForTouchMode(int extent, int padding)
        {
            return this.AdjustForTouchMode(extent, true, padding);
        }

		/// <summary>
		/// With no root element, touch mode is not applied: 16 with padding 4 returns 20.
		/// </summary>
		internal int AdjustForTouchMode(int extent, bool adjustByWidth = true, int padding = 0)
		{
			UIElement mainElement = this.UIElementInternal;
			if (mainElement != null)
			{
				ControlUIElementBase elem = mainElement.ControlElement;
				// Assumes the control element derives from ControlUIElementBase. Any other type
				// makes the cast return null, and this call then throws.
				return elem.AdjustForTouchMode(extent, adjustByWidth, padding);
			}

			return extent + padding;
		}

		internal Size AdjustForTouchMode(Size size)
		{
			UIElement mainElement = this.UIElementInternal;
			if (mainElement != null)
			{
				ControlUIElementBase elem = mainElement.ControlElement;
				return elem.AdjustForTouchMode(size);
			}

			return size;
		}
		
		internal bool AreTouchMetricsEnabled
		{
			get
			{
				UIElement mainElement = this.UIElementInternal;
				if (mainElement != null)
				{
					ControlUIElementBase elem = mainElement.ControlElement;
					return elem.AreTouchMetricsEnabled;
				}

				return false;
			}
		}

		#region UIElementButtonWidth properties

		internal int EditButtonWidth       
		{ 
			get 
			{ 
				return this.AdjustForTouchMode(ScaledSystemInformation.GetVerticalScrollBarWidth(this.Grid) );
			}
		}

		internal int FilterDropdownButtonWidth
		{ 
			get 
			{ 
				// Padding is applied on both sides of the header button, so twice
				// HEADER_BUTTON_PADDING is passed as the padding.
				return this.AdjustForTouchMode(this.FILTER_DROPDOWN_BUTTON_ELEMENT_WIDTH, 2 * this.HEADER_BUTTON_PADDING);
			}
		}

		internal int FixedRowIndicatorWidth
		{
			get 
			{ 
				return this.AdjustForTouchMode(this.FIXED_HEADER_INDICATOR_BUTTON_WIDTH, 2 * this.HEADER_BUTTON_PADDING);
			}
		}

		internal int FixedHeaderIndicatorWidth
		{ 
			get 
			{ 
				return this.AdjustForTouchMode(this.FIXED_HEADER_INDICATOR_BUTTON_WIDTH, 2 * this.HEADER_BUTTON_PADDING);
			}
		}

		internal Size GetIdealClearButtonSize()
		{
			// The scroll bar width is clamped to at least 18 before the touch adjustment, so a
			// 17-pixel bar gives an 18 by 18 button in normal mode. The result is square.
			int editWidth = Math.Max(this.VerticalScrollBarWidthResolved, 18);
			editWidth = this.AdjustForTouchMode(editWidth);

			return new Size(editWidth, editWidth);
		}

		internal Size GetIdealOperatorButtonSize() 
		{
			// Same rule as GetIdealClearButtonSize, but based on the system scroll bar width
			// rather than the layout's resolved width.
			int w = Math.Max( ScaledSystemInformation.GetVerticalScrollBarWidth( this.Grid ), 18 );
			w = this.AdjustForTouchMode( w );
			return new Size( w, w );
		}

		internal int GroupByRowExpansionIndicatorWidth
		{
			get 
			{ 
				int width = this.GROUPBYROW_EXPANSION_INDICATOR_WIDTH;

				return this.AdjustForTouchMode(width);
			}
		}

		internal int PreRowSelectorWidth
		{ 
			get 
			{ 
				return this.AdjustForTouchMode(this.PRE_ROW_SELECTOR_WIDTH);
			}
		}

		internal int RowSelectorRowIconWidth
		{
			// Passes false for adjustByWidth, so the touch adjustment treats this extent as
			// something other than a width, unlike the other button widths.
			get { return this.AdjustForTouchMode(this.ADDROW_INDICATOR_SIZE.Width, false); }
		}
		
		internal int RowSummariesButtonWidth
		{
			get 
			{
				return this.AdjustForTouchMode(this.ROW_SUMMARIES_BUTTON_WIDTH, 2 * HEADER_BUTTON_PADDING);
			}
		}

		internal int RowEditTemplateIndicatorWidth 
		{
			// A 10-pixel indicator plus 4 pixels of padding gives 14 when touch metrics do not
			// apply.
			get { return this.AdjustForTouchMode(10, 4); }
		}
		
		internal int RowSelectorMinimumWidth      
		{
			get
			{ 
				return this.AdjustForTouchMode(this.ROW_SELECTOR_WIDTH);
			}
		}

		internal int SwapDropDownButtonWidth
		{
			get 
			{ 
				return this.AdjustForTouchMode(this.SWAP_DROPDOWN_BUTTON_ELEMENT_WIDTH, 2 * this.HEADER_BUTTON_PADDING);
			}
		}		
		#endregion UIElementButtonWidth properties

		private void DirtyHeaderCheckBoxHelper( UltraGridBand band )
		{
			if ( null == band )
			{
				// Reads Bands rather than the bands field, unlike
				// BumpHeaderCheckBoxSynchronizationVersion, so this loop may create the
				// collection.
				foreach ( UltraGridBand b in this.Bands )
				{
					// We dirty the row layout cached info in the header because
					// we cache the presence of the header checkbox in there.
					// 
					b.DirtyRowLayoutCachedInfo( );
					// Both caches hold checkbox placement, so both must be dirtied together when
					// header checkbox settings change.
					b.DirtyCachedContainsCheckboxOnTopOrBottom();
				}
			}
			else
			{
				// We dirty the row layout cached info in the header because
				// we cache the presence of the header checkbox in there.
				// 
				band.DirtyRowLayoutCachedInfo( );
				band.DirtyCachedContainsCheckboxOnTopOrBottom();
			}
		}

		#endregion Private Methods/Properties

		#region BandExpansionIndicators

		/// <summary>
		/// Gets or sets whether the UltraGrid displays expansion indicators for child rows.
		/// </summary>
		[LocalizedDescription("LD_UltraGridLayout_P_ChildBandExpansionIndicators")]
		[LocalizedCategory("LC_Behavior")]
		public BandExpansionIndicators BandExpansionIndicators
		{
			get
			{
				return this.bandExpansionIndicators;
			}
			set
			{
				if (this.bandExpansionIndicators == value)
					return;

				if (!Enum.IsDefined(typeof(BandExpansionIndicators), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("BandExpansionIndicators", (int)value, typeof(BandExpansionIndicators));

				this.bandExpansionIndicators = value;
				NotifyPropChange(PropertyIds.BandExpansionIndicators);
			}
		}

		/// <summary>
		/// Determines if this object needs serialization
		/// </summary>
		/// <returns>True if important properties are modified.</returns>
		protected bool ShouldSerializeBandExpansionIndicators()
		{
			// None is the default, so only other values are persisted.
			return (this.bandExpansionIndicators != Infragistics.Win.UltraWinGrid.BandExpansionIndicators.None);
		}

		/// <summary>
		/// Resets the BandExpansionIndicators to their default value.
		/// </summary>
		public void ResetBandExpansionIndicators()
		{
			this.BandExpansionIndicators= Infragistics.Win.UltraWinGrid.BandExpansionIndicators.None;
		}

		#endregion

		#region DirtyAllColumnsDisallowFilteringVersionForAllBands

		private void DirtyAllColumnsDisallowFilteringVersionForAllBands( )
		{
			foreach ( UltraGridBand band in this.Bands )
				band.DirtyAllColumnsDisallowFilteringVersion( );
		}

		#endregion // DirtyAllColumnsDisallowFilteringVersionForAllBands

		#region GetAbsoluteColumnX
		
		/// <summary>
		/// Walks up every parent group and adds its resolved origin, so the result is relative to
		/// the band's row layout rather than to the column's own group.
		/// </summary>
		private int GetAbsoluteColumnX( UltraGridColumn column )
		{
			// Start with origin x of the column.
			// 
			int x = column.RowLayoutColumnInfo.OriginXResolved;

			// Add the origin x of all the parent groups to x.
			// 
			UltraGridGroup parentGroup = column.RowLayoutColumnInfo.ParentGroup;
			while ( null != parentGroup )
			{
				x += parentGroup.RowLayoutGroupInfo.OriginXResolved;
				parentGroup = parentGroup.RowLayoutGroupInfo.ParentGroup;
			}

			return x;
		}

		#endregion // GetAbsoluteColumnX

		internal RadioButtonEditor RadioButtonEditor
		{
			get
			{
				if ( null == this.radioButtonEditor )
				{
					this.radioButtonEditor = new RadioButtonEditor( );
					// The editor is shared and created lazily; its check alignment is set only
					// once, when it is first created.
					this.radioButtonEditor.CheckAlign = ContentAlignment.MiddleCenter;
				}

				return this.radioButtonEditor;
			}
		}

		#region Exit Active Header Edit Mode

		[ Browsable( false ),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		internal HeaderBase ActiveHeader
		{
			get
			{
				UltraGrid ug = this.grid as UltraGrid;

				// Only the UltraGrid type exposes an active header, so any other grid type returns
				// null here.
				if ( null == ug )
					return null;

				return ug.ActiveHeader;
			}
		}

		/// <summary>
		/// Returns false when the header is still in edit mode after the exit request, so the
		/// caller should abandon the operation. It returns true when no header was in edit mode.
		/// </summary>
		private bool ExitEditModeOnActiveHeaderIfNeeded( )
		{
			HeaderBase header = this.ActiveHeader;
			if ( null != header && header.IsInEditMode )
			{
				header.ExitEditMode( );

				// The active header is read again because exiting edit mode can change which
				// header is active.
				header = this.ActiveHeader;
				if ( null != header && header.IsInEditMode )
					return false;
			}
				
			return true;
		}
		#endregion // Exit Active Header Edit Mode

		#region HeaderEditorOwner

		internal EmbeddableEditorOwnerBase HeaderEditorOwner
		{
			get
			{
				// Created lazily and kept for the life of the layout, so every header editor
				// shares one owner.
				if ( null == this.headerEditorOwner  )
					this.headerEditorOwner  = new GridHeaderEmbeddableEditorOwnerInfoBase( this );

				return this.headerEditorOwner;
			}
		}

		#endregion // HeaderEditorOwner        
	}
}
