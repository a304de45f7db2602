/*
 * Holds the layout's internal helpers for clipping, scroll-region lookup, border and font metrics,
 * text measurement and keyboard actions. Font heights start from the grid's font, optionally
 * replaced by a font built from merged appearance data, and pass through one measuring overload
 * that uses a cached Graphics and DrawUtility. The base-font height stays cached until
 * OnBaseFontChanged clears it. PerformAction handles direct actions such as edit mode, row commit
 * and clipboard operations itself. For navigation actions it asks GetSelectableItem for the target
 * row or cell and hands that to the grid's selection strategy. When the layout has no grid, many
 * members fall back to default scroll regions, zero sizes or a fixed font height.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using System.Security.Permissions;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinEditors;



using Infragistics.Win;
using System.Text;

namespace Infragistics.Win.UltraWinGrid
{
	#region ============== UltraGridLayout ==============

	/// <summary>
	/// An object that encapsulates the layout functionality of the UltraGrid control.
	/// </summary>
    public partial class UltraGridLayout : Infragistics.Shared.KeyedSubObjectBase, 
        ICloneable, ISelectionStrategyProvider, 
        System.Runtime.Serialization.ISerializable,
        IImageListProvider, ISupportPresets

    {
		#region InternalProperties
		
		#region UIElement
		/// <summary>
		/// Narrows rectToClip to the display control's bounds. Bounds are in the parent's
		/// coordinates, so when clientCoords is true the clip rectangle is shifted back by the
		/// control's location, for example bounds (10,20,300,200) become (0,0,300,200). A rectangle
		/// that does not overlap comes back empty, as Rectangle.Intersect returns Rectangle.Empty
		/// in that case.
		/// </summary>
		internal void ClipToParent(ref System.Drawing.Rectangle rectToClip, bool clientCoords)
		{
			Rectangle clipRect;

            Control grid = this.Grid.ControlForGridDisplay;

            clipRect  =  grid.Bounds;

			if ( clientCoords )
			{
                Point pt = grid.Location;
				clipRect.Offset( -pt.X, -pt.Y );
			}

			rectToClip = Rectangle.Intersect( clipRect, rectToClip );
		}


		internal bool SynchronizedColListsDirty
		{
			get { return this.synchronizedColListsDirty; }
			set
			{                    
				// While the grid is inside InitializeLayout, any assignment only marks the
				// synchronized column lists dirty and returns, whatever value was passed.
				if (  null != this.grid && this.grid.InInitializeLayout )
				{
					this.synchronizedColListsDirty = true;
					return;                        
				}
				if ( false == value ||
					(null != this.colScrollRegions && ! this.colScrollRegions.InitializingMetrics ) )
				{
					this.synchronizedColListsDirty = true;
				}
			}
		}

		/// <summary>
		/// Metrics are initialized only when asked for and the grid is fully live: handle created,
		/// past its first draw and outside InitializeLayout. Without a grid, or before those
		/// points, the collection is returned as it is.
		/// </summary>
		internal ColScrollRegionsCollection GetColScrollRegions(bool initializeMetrics)
		{
			if ( initializeMetrics &&
				null != this.grid &&
				this.grid.IsHandleCreated &&
				!this.grid.FirstDraw 
				&& !this.grid.InInitializeLayout )
			{
				this.ColScrollRegions.InitializeMetrics();
			}

			return this.ColScrollRegions;
		}

		internal int ScrollableRowCountVersion
		{
			get
			{
				return this.scrollableRowCountVersion;
			}
		}

		/// <summary>
		/// Each bump also raises the grand verify version and dirties the grid element, so a later
		/// verification pass works with the new scrollable row count.
		/// </summary>
		internal void BumpScrollableRowCountVersion()
		{
			this.scrollableRowCountVersion++;
			this.BumpGrandVerifyVersion();
            DirtyGridElement(true);
		}

		internal UIElement GetUIElement( bool verify )
		{
            return this.GetUIElement(verify, false);    
        }

        /// <summary>
        /// Forces the main element's rect to be set up again, with child verification, when it no
        /// longer equals the display control's size placed at the origin. For example, after the
        /// control grows to 400x300 while the element is still 0,0,300x200, the rect is
        /// reinitialized. A null element is left alone.
        /// </summary>
        internal void EnsureUIElementRectInitialized()
        {
            UIElement uiElement = this.UIElementInternal;
            if (null != uiElement && uiElement.Rect != new Rectangle(new Point(0, 0), this.grid.ControlForGridDisplay.Size))
                this.GetUIElement(true, true);
        }

        /// <summary>
        /// When forceInitializeRect is set, the rect is reinitialized before VerifyChildElements
        /// runs, so verification works against the updated bounds.
        /// </summary>
        internal UIElement GetUIElement(bool verify, bool forceInitializeRect)
        {
            UIElement uiElement = this.UIElementInternal;
            if (forceInitializeRect)
                this.InternalInitializeUltraGridUIElementRect(true);

			// We should be validating the child elements only when need be.
			//
			if ( verify)
				uiElement.VerifyChildElements( true );

			return uiElement;
		}
		#endregion UIElement


		#region ColScrollRegion Refs
		[ Browsable( false ),DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal ColScrollRegion ActiveColScrollRegion
		{
			// With a grid, the grid decides the active region. Without one, the collection's
			// default active region stands in, and null is returned when the collection is missing
			// or empty.
			get
            {
                if (this.Grid != null)
                {
                    return this.Grid.ActiveColScrollRegion;
                }
                else
                {
                    ColScrollRegionsCollection csrc = this.ColScrollRegions;
                    
                    if ( null == csrc )
						return null;

					if ( csrc.Count < 1 )
						return null;

					// Always use the default region.
					//
					return csrc.DefaultActiveRegion;
				}
			}

		}

		[ Browsable( false ),DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		internal RowScrollRegion ActiveRowScrollRegion
		{
			// Same fallback as the column version: without a grid, the default region is returned,
			// or null if there are no row scroll regions.
			get
            {
                if (this.Grid != null)
                {
                    return this.Grid.ActiveRowScrollRegion;
                }
                else
                {
                    RowScrollRegionsCollection rsrc = this.RowScrollRegions;
                    if (null == rsrc)
                        return null;

                    // if there are no visible regions then return null
                    if (rsrc.Count < 1)
						return null;

					// Always use the default region.
					return rsrc.DefaultActiveRegion;
				}
			}
		}

		/// <summary>
		/// Resolves the column region an operation targets. A supplied region must belong to this
		/// layout, or InvalidOperationException is thrown; its metrics are then refreshed through
		/// GetColScrollRegions(true). A null argument falls back to the active region, asked for
		/// with metric initialization. If no region results, InvalidOperationException is thrown.
		/// </summary>
		internal ColScrollRegion ValidateColRegionParam(ColScrollRegion colRegionParam)
		{
			ColScrollRegion colRegion = null;
            
			if ( null != colRegionParam )
			{
				colRegion = colRegionParam;

				if ( colRegion.Layout != this )
					throw new InvalidOperationException( Infragistics.Shared.SR.GetString( "LE_InvalidOperationException_175" ) );
				this.GetColScrollRegions( true );
			}
            else 
            {
				colRegion = this.GetActiveColScrollRegion( true );
            }

			if ( null == colRegion )
					throw new InvalidOperationException( Infragistics.Shared.SR.GetString( "LE_InvalidOperationException_176" ) );

			return colRegion;
		}

        /// <summary>
        /// Row counterpart of ValidateColRegionParam. A region from another layout raises
        /// ArgumentException, where the column version raises InvalidOperationException. A null
        /// argument takes the grid's active row region with no metrics step, and a null result
        /// raises InvalidOperationException.
        /// </summary>
        internal RowScrollRegion ValidateRowRegionParam(RowScrollRegion rowScrollRegionParam)
        {
            RowScrollRegion rowRegion = null;
			if ( null != rowScrollRegionParam )
			{
				rowRegion = rowScrollRegionParam;

                
                if (rowRegion.Layout != this)
						throw new System.ArgumentException(Infragistics.Shared.SR.GetString("LE_ArgumentException_177"));
                
            }
            else
            {
				rowRegion = grid.ActiveRowScrollRegion;
            }

			if ( null == rowRegion )
                throw new System.InvalidOperationException(Infragistics.Shared.SR.GetString("LE_InvalidOperationException_178"));
			
			return rowRegion;
		}
		#endregion ColScrollRegion Refs


		#region Misc

		internal bool ScrollColIntoViewPending
		{
			get { return this.scrollColIntoViewPending; }
			set { this.scrollColIntoViewPending = value; }
		}

		/// <summary>
		/// Returns whether we can merge adjacent borders for border style1 and border style2.
		/// </summary>
		/// <param name="borderStyle1">Border Style 1</param>
		/// <param name="borderStyle2">Border Style 2</param>
		/// <returns>boolean indicating whether we should merge or not</returns>
		internal bool CanMergeAdjacentBorders(UIElementBorderStyle borderStyle1, UIElementBorderStyle borderStyle2)
		{
			// Both styles must be mergeable on their own. When the two styles are equal, one check
			// decides. Examples: Solid with Dashed gives true; Solid with Raised on a non-flat
			// screen gives false; Raised with Raised in flat mode gives true.
			if ( this.CanMergeAdjacentBorders( borderStyle1 ) )
			{
				// Return true if the styles are the same.
				if (borderStyle1 != borderStyle2)
					return this.CanMergeAdjacentBorders( borderStyle2 );
				else
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns whether this border type draws border info.
		/// </summary>
		/// <param name="borderStyle">Border Style</param>
		/// <returns>true or false</returns>
		internal bool CanMergeAdjacentBorders( UIElementBorderStyle borderStyle )
		{
			// Default, Dotted, Dashed and Solid always merge. The 3D styles merge only in a print
			// layout or when the grid resolves to flat mode; otherwise they break out to the final
			// false. None, and any style not listed such as Etched, never merge.
			switch ( borderStyle )
			{
				case UIElementBorderStyle.Default:
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Dashed:
				case UIElementBorderStyle.Solid:
					return true;
                case UIElementBorderStyle.Inset:
                case UIElementBorderStyle.Raised:
                case UIElementBorderStyle.InsetSoft:
                case UIElementBorderStyle.RaisedSoft:
                {
                    if ( this.IsPrintLayout || (null != this.grid && this.grid.UseFlatModeResolved) )
                        return true;
                    else
                        break;
                }
				case UIElementBorderStyle.None:
					return false;
				default:
					return false;
			}

			return false;
		}

		/// <summary>
		/// Returns the width extent of this button in pixels.
		/// </summary>
		/// <param name="buttonStyle">Button Style</param>
		/// <returns>integer width in pixels</returns>
		internal int GetButtonThickness( UIElementButtonStyle buttonStyle )
		{
			return 3;
		}

        /// <summary>
        /// Default is one pixel. Inset, Raised and Etched are one pixel in a print layout or flat
        /// mode. Every other case takes the left width that DrawUtility computes for the style,
        /// passing the grid's flat-mode setting (false when there is no grid).
        /// </summary>
        internal int GetBorderThickness(UIElementBorderStyle borderStyle)
        {
            switch (borderStyle)
            {
                case UIElementBorderStyle.Default:
                    return 1;
                case UIElementBorderStyle.Inset:
                case UIElementBorderStyle.Raised:
                case UIElementBorderStyle.Etched:
                    if (this.IsPrintLayout || (null != this.grid && this.grid.UseFlatModeResolved))
                        return 1;
                    break;

            }

            UIElementBorderWidths criss = DrawUtility.CalculateBorderWidths(borderStyle, System.Windows.Forms.Border3DSide.Left, null != this.grid && this.grid.UseFlatModeResolved);
            return criss.Left;


        }

        /// <summary>
        /// Without a grid, 0x0 is returned, so image space adds nothing to measurements.
        /// </summary>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        internal System.Drawing.Size SizeOfImages
        {
            get
            {
                if (this.Grid != null)
                {
                    return this.Grid.GetSizeOfImages();
                }
                else
                {
                    System.Drawing.Size sizeOfImages = new System.Drawing.Size(0, 0);

                    return sizeOfImages;
                }
            }
         }

		/// <summary>
		/// Zero when the layout has no rows; otherwise the root rows' ScrollCount.
		/// </summary>
		internal int RowScrollRange
		{
			get 
			{ 
				if ( null == this.Rows )
					return 0;
				
				return this.Rows.ScrollCount; 
			}
		}

		/// <summary>
		/// First entry of the sorted bands, or null when that list is missing or empty.
		/// </summary>
		internal UltraGridBand BandZero
		{
			get
			{
                BandsCollection sortedBands = this.sortedBands;
                
                if ( null != sortedBands && sortedBands.Count > 0 )
                    return sortedBands[0];
                else
                    return null;
            }
		}

		/// <summary>
		/// Without a grid, GetColScrollRegions(true) skips InitializeMetrics, because that step
		/// requires a grid. The default region is then returned without fresh metrics.
		/// </summary>
		internal ColScrollRegion GetActiveColScrollRegion( bool initializeMetrics )
		{
			if ( null != this.grid )
				return this.grid.GetActiveColScrollRegion( initializeMetrics );

			ColScrollRegionsCollection csrc = this.GetColScrollRegions( true );

			if ( null == csrc )
				return null;

			if ( csrc.Count < 1 )
				return null;

            // Always use the default region.
            //
            return csrc.DefaultActiveRegion;
		}

		/// <summary>
		/// Null when the layout has no rows; otherwise the root rows collection maps the scroll
		/// index to a row.
		/// </summary>
		internal UltraGridRow GetRowAtScrollPos( int pos )
		{
			if ( null == this.Rows )
				return null;

			return this.Rows.GetRowAtScrollIndex( pos );
		}

        /// <summary>
        /// Band 0 is always counted, even when hidden, and later bands only when visible. With no
        /// bands the result is 10. Example: band 0 gives 18, a hidden band 1 gives 12 and a visible
        /// band 2 gives 20, so the result is 18.
        /// </summary>
        internal int MinRowHeight
        {
            get
            {
                int val = 10; // any default
                
                BandsCollection bands = this.sortedBands;
                
                if ( bands.Count > 0 )
                { 
                    int i=0;
                    val = bands[i].GetMinRowHeight();
                    // calculate minimum over the visible bands if more than 1 band
                    for( i=1;i<bands.Count;i++)
                    {
                        if ( !bands[i].HiddenResolved )
                            val = Math.Min(val , bands[i].GetMinRowHeight() );
                    }
                }	
            
                return val;
            }
        }

        /// <summary>
        /// Null when there is no grid. The measuring methods then return
        /// SUMMARY_FOOTER_SHADE_AMOUNT instead of measuring.
        /// </summary>
        private Font FontDefault
        {
            get
            {
                Font framework = null;

                if ( null != this.grid)
                    framework = grid.Font;

                return framework;
            }
        }

        /// <summary>
        /// Both caches treat values below 1 as not yet computed. Zeroing them makes the next
        /// DefaultFontHeight read and the next null-text CalculateFontSize call measure again; the
        /// bands are notified as well.
        /// </summary>
        internal void OnBaseFontChanged()
        {
            this.cachedFontHeight = 0;
            this.cachedBaseFontHeight = 0;

            if ( null != this.bands )
                this.bands.OnBaseFontChanged( );
        }
 
        /// <summary>
        /// Computed once, from the font data of the layout's Default appearance merged for the
        /// control-area role in its Normal state, and reused until OnBaseFontChanged resets it.
        /// </summary>
        internal int DefaultFontHeight
        {
            get
            {
                if ( this.cachedFontHeight < 1)
                {
                    AppearanceData appData = new AppearanceData();

                    AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

                    // Get grid level merged
                    this.MergeLayoutAppearances( ref appData, 
                        ref requestedProps, 
                        LayoutAppearanceIndex.Default,
						StyleUtils.GetControlAreaRole( this ),
						Infragistics.Win.AppStyling.RoleState.Normal );

                    this.cachedFontHeight = this.CalculateFontHeight( ref appData );
                }

                return this.cachedFontHeight;
            }
        }
	
        /// <summary>
        /// Measures the sample-string height in the grid font, or in a font derived from appData
        /// when it carries font data.
        /// </summary>
        internal int CalculateFontHeight( ref AppearanceData appData )
        {
            Font font = this.FontDefault;            
            // Take care of the case when font is null.
            //
			if ( null == font) 
				return SUMMARY_FOOTER_SHADE_AMOUNT;				

			// Create only the font being used and create it just once.
            System.Drawing.Font appFont = null;
			// A font is created only when the appearance has font data. That created font is
			// disposed after measuring; the grid's own font is never disposed here.
			if ( appData.HasFontData )
			{
				appFont = appData.CreateFont( font );
				if ( null != appFont )
					font = appFont;
			}

			int retVal = this.CalculateFontHeight( font );
			if ( null != appFont )
				appFont.Dispose( );

            return retVal;
        }

        /// <summary>
        /// Passes -1 as the width, which MeasureStringF clamps to 0, the same width the default
        /// measuring overloads use.
        /// </summary>
        internal System.Drawing.Size CalculateFontSize( ref AppearanceData appData, string text )
        {
			return this.CalculateFontSize( ref appData, text, -1 );
        }

		internal System.Drawing.Size CalculateFontSize( ref AppearanceData appData, string text, TextOrientationInfo textOrientation )
		{
			return this.CalculateFontSize( ref appData, text, -1, textOrientation );
		}

		internal System.Drawing.Size CalculateFontSize( ref AppearanceData appData, string text, int maxWidth )
		{
			return this.CalculateFontSize( ref appData, text, -1, null );
		}

		/// <summary>
		/// Same font selection and disposal as the height version, returning the full measured
		/// size. Without a grid font, a square of SUMMARY_FOOTER_SHADE_AMOUNT on each side is
		/// returned.
		/// </summary>
		internal System.Drawing.Size CalculateFontSize( ref AppearanceData appData, string text, int maxWidth, TextOrientationInfo textOrientation )
		{
			Font font = this.FontDefault;			
            // Take care of the case when font is null.
            //
			if ( null == font) 
				return new System.Drawing.Size( SUMMARY_FOOTER_SHADE_AMOUNT, SUMMARY_FOOTER_SHADE_AMOUNT );				

			// Create only the font being used and create it just once.
            System.Drawing.Font appFont = null;
			if ( appData.HasFontData )
			{
				appFont = appData.CreateFont( font );
				if ( null != appFont )
					font = appFont;
			}

			System.Drawing.Size retVal = this.CalculateFontSize( font, text, maxWidth, textOrientation );
			if ( null != appFont )
				appFont.Dispose( );

            return retVal;
        }

        /// <summary>
        /// A null text measures the sample string. When the font is the grid font, the call can
        /// also be answered from the cached base height.
        /// </summary>
        internal int CalculateFontHeight(System.Drawing.Font font)
        {
			// When there is no text to print, use some string instead so we can keep our none
			// zero height.
			//
            System.Drawing.Size s = this.CalculateFontSize( font, null );
		
			return s.Height;
        }

        internal System.Drawing.Size CalculateFontSize(System.Drawing.Font font, string text)
        { 
			return this.CalculateFontSize( font, text, -1 );
        }

		internal System.Drawing.Size CalculateFontSize( System.Drawing.Font font, string text, int maxWidth )
		{
			return this.CalculateFontSize( font, text, maxWidth, null );
		}
		
        /// <summary>
        /// Central measuring path for the font overloads. It can answer from the cache, fills in
        /// the grid font when none is given, measures on a cached Graphics and, for the base case,
        /// stores the height.
        /// </summary>
        internal System.Drawing.Size CalculateFontSize( System.Drawing.Font font, string text, int maxWidth, TextOrientationInfo textOrientation )
        {
			Font framework = this.FontDefault;

			// Fast path: a null text in the grid font, or with no font, returns the cached height
			// with width 0. Callers on this path only use the height.
			if ( null == text && this.cachedBaseFontHeight > 0 && 
				(font == framework || null == font) )
			{
				return new Size( 0, this.cachedBaseFontHeight );
			}

			// A null font falls back to the grid font. If the grid has no font either, the fixed
			// fallback size is returned.
			if ( null == font)
                font = framework;

            if ( null == font   )
				return new System.Drawing.Size( SUMMARY_FOOTER_SHADE_AMOUNT, SUMMARY_FOOTER_SHADE_AMOUNT );


			// The graphics object is cached.
			//
			System.Drawing.Graphics gr = this.GetCachedGraphics();
				
			// When there is no text to print, use some string instead so we can keep our none
			// zero height.
			//
			System.Drawing.Size sf = this.MeasureString( gr, null != text && text.Length > 0 ? text : "lWg", font, maxWidth, null, textOrientation );

			// The cached Graphics is released right after the single measurement and is not kept
			// past this call.
			ReleaseCachedGraphics( gr );

			// Only a null-text measurement in the grid font fills the cache. Custom fonts and real
			// text never overwrite the base height.
			if ( null == text && font == framework )
				this.cachedBaseFontHeight = sf.Height;
						
			return sf;
		}

		/// <summary>
		/// Use this method to measure strings. Measurements done by this method
		/// will be more consistent with the grid's rendering than the 
		/// Graphics.MeasureString method of the Graphics class. Also this method
		/// doesn't require width and uses NoWrap flag by default.		
		/// </summary>
		/// <param name="gr">
		/// Graphics object to measure the string
		/// </param>
		/// <param name="text">
		/// The text (string) to measure
		/// </param>
		/// <param name="font">
		/// Font to measure with
		/// </param>
		/// <returns>
		/// Measured size
		/// </returns>
		internal System.Drawing.Size MeasureString( System.Drawing.Graphics gr, string text, System.Drawing.Font font )
		{
			// A width of 0 is the unconstrained default that the other short overloads pass too.
			return MeasureString( gr, text, font,  0 );
		}
		
		/// <summary>
		/// Use this method to measure strings. Measurements done by this method
		/// will be more consistent with the grid's rendering than the 
		/// Graphics.MeasureString method of the Graphics class. Also this method
		/// doesn't require width and uses NoWrap flag by default.		
		/// </summary>
		/// <param name="gr">
		/// Graphics object to measure the string
		/// </param>
		/// <param name="text">
		/// The text (string) to measure
		/// </param>
		/// <param name="font">
		/// Font to measure with
		/// </param>
		/// <param name="maxWidth">
		/// Width given to measure the string for calculating the height
		/// </param>
		/// <returns>
		/// Measured size
		/// </returns>		
        internal System.Drawing.Size MeasureString(System.Drawing.Graphics gr, string text, System.Drawing.Font font, int maxWidth)
		{
			// Size.Ceiling rounds each dimension up, for example 12.2 x 15.01 becomes 13 x 16, so
			// the integer size never falls below the float measurement.
			return System.Drawing.Size.Ceiling( 
				this.MeasureStringF( gr, text, font, maxWidth ) );
		}
		
		/// <summary>
		/// Measures strings depending on string format
		/// </summary>
		/// <param name="gr">
		/// Graphics object to measure the string
		/// </param>
		/// <param name="text">
		/// The text (string) to measure
		/// </param>
		/// <param name="font">
		/// Font to measure with
		/// </param>
		/// <param name="sf">
		/// String format
		/// </param>
		/// <returns>
		/// Measured size
		/// </returns>
        internal System.Drawing.Size MeasureString(System.Drawing.Graphics gr, string text, System.Drawing.Font font, System.Drawing.StringFormat sf)
		{
			return MeasureString( gr, text, font, 0, sf );
		}
		
		/// <summary>
		/// Measures strings depending on string format while assuming specified width
		/// </summary>
		/// <param name="gr">
		/// Graphics object to measure the string
		/// </param>
		/// <param name="text">
		/// The text (string) to measure
		/// </param>
		/// <param name="font">
		/// Font to measure with
		/// </param>
		/// <param name="maxWidth">
		/// Width given to measure the string for calculating the height
		/// </param>
		/// <param name="sf">
		/// String format
		/// </param>
		/// <returns>
		/// Measured size
		/// </returns>
        internal System.Drawing.Size MeasureString(System.Drawing.Graphics gr, string text, System.Drawing.Font font,  int maxWidth, System.Drawing.StringFormat sf)
		{
			return MeasureString( gr, text, font, maxWidth, sf, null );
		}

		internal System.Drawing.Size MeasureString( System.Drawing.Graphics gr, string text, System.Drawing.Font font,  int maxWidth, System.Drawing.StringFormat sf, TextOrientationInfo textOrientation )
		{
			// Same rounding up as the other integer overloads, applied to the orientation-aware
			// float measurement.
			return System.Drawing.Size.Ceiling( 
				this.MeasureStringF( gr, text, font, maxWidth, sf, textOrientation ) );
			
		}

		/// <summary>
		/// Measures strings. Returns floating point results.
		/// Default string format is used and default width is
		/// assumed (literally infinity or largest positive number).
		/// </summary>
		/// <param name="gr">
		/// Graphics object to measure the string
		/// </param>
		/// <param name="text">
		/// The text (string) to measure
		/// </param>
		/// <param name="font">
		/// Font to measure with
		/// </param>
		/// <returns>
		/// Measured size
		/// </returns>
		internal System.Drawing.SizeF MeasureStringF( System.Drawing.Graphics gr, string text, System.Drawing.Font font )
		{
			return MeasureStringF( gr, text, font, 0 );
		}
		
        internal System.Drawing.SizeF MeasureStringF(System.Drawing.Graphics gr, string text, System.Drawing.Font font, int maxWidth)
		{
			return this.MeasureStringF( gr, text, font, maxWidth, null, null );
		}
		
        internal System.Drawing.SizeF MeasureStringF(System.Drawing.Graphics gr, string text, System.Drawing.Font font, System.Drawing.StringFormat sf)
		{
			return this.MeasureStringF( gr, text, font, 0, sf );
		}
		
        internal System.Drawing.SizeF MeasureStringF(System.Drawing.Graphics gr, string text, System.Drawing.Font font, int maxWidth, System.Drawing.StringFormat sf)
		{
			// Simply call the overload of the MeasureStringF method that takes
			// in the text orientation as a parameter so that we don't have to duplicate
			// the code.
			//
			return this.MeasureStringF( gr, text, font, maxWidth, sf, null );
		}

		/// <summary>
		/// Every MeasureString and MeasureStringF overload ends here. Flags are built from the
		/// print state and the grid's text rendering mode, and a zero-height layout rectangle of
		/// the given width is passed to DrawUtility.MeasureString.
		/// </summary>
		internal System.Drawing.SizeF MeasureStringF( System.Drawing.Graphics gr, string text, System.Drawing.Font font, int maxWidth, System.Drawing.StringFormat sf, TextOrientationInfo textOrientation )
		{
			// Determine the measurement algorithm to use based on the property
			// setting of the grid.
			//
			GdiDrawStringFlags flags = GdiDrawStringFlags.None;
			// Print layouts add the IsPrinting flag to whichever rendering flag is chosen below.
			if ( this.IsPrintLayout )
				flags |= GdiDrawStringFlags.IsPrinting;
			
			// Only the GDIPlus and GDI modes set a rendering flag; any other mode leaves neither
			// flag set.
			TextRenderingMode textRenderingMode = this.grid.TextRenderingMode; 
			if ( TextRenderingMode.GDIPlus == textRenderingMode )
				flags |= GdiDrawStringFlags.GDIPlus;
			else if ( TextRenderingMode.GDI == textRenderingMode )
				flags |= GdiDrawStringFlags.GDI;

			// A negative width is clamped to 0, so -1 and 0 measure the same way.
			RectangleF rect = new RectangleF( 0, 0, maxWidth, 0 );
			if ( maxWidth < 0 )
				rect.Width = 0;
			
			DrawStringParameters parameters = new DrawStringParameters(
				gr, text, font, null, rect, sf, flags, textOrientation );

			return DrawUtility.MeasureString( ref parameters );
		}

		#endregion Misc

		/// <summary>
		/// Throws InvalidOperationException unless a grid exists, is created and is visible; only
		/// then is the grid's client-area rectangle returned.
		/// </summary>
		internal System.Drawing.Rectangle ClientRect
		{
			get 
			{
                // Throw the exception if grid is not visible.
                //
                if ( null == this.grid || !this.grid.Created || !this.grid.Visible )
					throw new InvalidOperationException( Infragistics.Shared.SR.GetString("LE_InvalidOperationException_179"));
                
                return grid.GridClientAreaRectangle;
			}
		}

        /// <summary>
        /// PerformAction resets this to false after every keyboard selection, even when that
        /// selection throws.
        /// </summary>
        internal bool Snaking
        {
            get
            {
                return this.snaking;
            }
            set
            {
                if (this.snaking != value)
                {
                    this.snaking = value;
                }
            }
        }
        
        internal bool TextControlPositionDirty
		{
			get { return this.textControlPositionDirty; }
			set { this.textControlPositionDirty = value; }
        }
        
        /// <summary>
        /// PerformAction holds this true only while the selection strategy processes a keyboard
        /// item, and clears it in a finally block.
        /// </summary>
        internal bool DontUpdateWhenSelecting
        {
			get { return this.dontUpdateWhenSelecting; }

			set { this.dontUpdateWhenSelecting = value;	}
		}
		#endregion InternalProperties

		#region Methods

		#region ActionPerforming Methods

		/// <summary>
        /// Performs the specified UltraGridAction.
        /// </summary>
        /// <param name="actionCode">The UltraGridAction to perform.</param>
        /// <param name="shiftKeyDown">True if the shift key is to be forced to down.</param>
        /// <param name="ctlKeyDown">True if the control key is to be forced to down.</param>
        /// <returns>True if the specified UltraGridAction was successfully performed; otherwise false.</returns>
        /// <seealso cref="UltraGridAction"/>
        internal bool PerformAction(UltraGridAction actionCode, bool shiftKeyDown, bool ctlKeyDown)
        {
            // Null when the grid is not an UltraGrid. ClearActiveCell and LastVisibleCellInRow
            // then return false.
            UltraGrid ultraGrid = this.Grid as UltraGrid;
            // Direct actions return from this switch without the selection machinery. Most return
            // true even when there is no active cell or row. The cancel actions return false when
            // nothing is active, and the header actions return false when there is no active
            // header.
            switch (actionCode)
            {
                case UltraGridAction.ToggleEditMode:
                {
                    if (this.ActiveCell != null)
                        this.ActiveCell.ToggleEditMode();

                    return true;
                }
                case UltraGridAction.ToggleDropdown:
                {
                    if (this.ActiveCell != null)
                        this.ActiveCell.ToggleDropDown();

                    return true;
                }


                case UltraGridAction.NextRegion:
                {
                    this.ActivateNextRegion();
                    return true;
                }

                case UltraGridAction.PrevRegion:
                {
                    this.ActivatePreviousRegion();
                    return true;
                }

                case UltraGridAction.ExitEditMode:
                {
                    this.ExitEditModeHelper(true, true);

                    return true;
                }

                case UltraGridAction.CancelCellEditMode	:
                {	
                    if ( null == this.ActiveCell )
                        return false;

                    this.ActiveCell.CancelUpdate( );

                    return true;
                }
                
                case UltraGridAction.CancelRowEditMode		:
                {	
                    if ( null == this.ActiveRow )
                        return false;

                    this.ActiveRow.CancelUpdate( );

                    return true;
                }

                case UltraGridAction.CloseDropdown		:
                {	
                    if ( null != this.ActiveCell )
                        this.ActiveCell.HideDropDown( );

                    return true;
                }

                case UltraGridAction.EnterEditMode		:
                {	
                    if ( null != this.ActiveCell )
                        this.ActiveCell.EnterEditMode( false );

                    return true;
                }
                
                case UltraGridAction.EnterEditModeAndDropdown	:
                {	
                    // ShowDropDown runs only when EnterEditMode(false, true) returns false.
                    if ( null != this.ActiveCell && !this.ActiveCell.EnterEditMode( false, true ) )
                        this.ActiveCell.ShowDropDown( );

                    return true;
                }

                case UltraGridAction.ExpandRow			:
                {
                    if ( this.ActiveRow != null )
                        this.ActiveRow.Expanded = true;

                    return true;
                }

                case UltraGridAction.DeleteRows:
                {
                    this.DeleteSelectedRows(true);
                    return true;
                }

                case UltraGridAction.ClearActiveCell:
                {
                    if (ultraGrid == null)
                        return false;

                    ultraGrid.ActiveCell = null;
                    
                    return true;
                }

                case UltraGridAction.LastVisibleCellInRow:
                {
                    if (ultraGrid == null)
                        return false;
                        
                    // Group-by rows have no cells to move to, so the action does nothing but still
                    // returns true.
                    if (this.ActiveRow != null && !this.ActiveRow.IsGroupByRow)
                    {
                        UltraGridCell sel = null;

                        UltraGridColumn lastVis = this.ActiveRow.Band.GetLastVisibleCol(this.Grid.ActiveColScrollRegion, false);

                        if (lastVis != null)
                        {
                            sel = this.ActiveRow.Cells[lastVis];

                            // Starting from the last visible column, disabled cells are skipped
                            // by walking back, except the active cell itself, which is accepted
                            // even if disabled.
                            while (sel != null && (sel.IsDisabled && sel != this.ActiveCell))
                                sel = this.GetNextCell(false, this.ActiveRow, sel, shiftKeyDown, ctlKeyDown, false, false, false);
                        }

                        if (sel != null)
                        {
                            ultraGrid.ActiveCell = sel;

                            // The comparison runs after the assignment, so it tells whether the
                            // activation took effect; the grid is updated only in that case.
                            if (sel == this.ActiveCell)
                                this.Grid.Update();
                        }
                    }
                  
                    return true;
                }

                case UltraGridAction.CollapseRow:
                {
                    if ( this.ActiveRow != null )
                        this.ActiveRow.Expanded = false;

                    return true;
                }

                case UltraGridAction.ToggleCheckbox			:
                {	
                    if ( null != this.ActiveCell && this.ActiveCell.CanBeModified )
                        this.ActiveCell.ToggleCheckBox( );

                    return true;
                }

                case UltraGridAction.CommitRow:
                {
                    UltraGridRow row = this.ActiveRow;
                    // A filter row commits by applying its filters, and it returns before the
                    // normal row update.
                    if ( row is UltraGridFilterRow )
                    {
                        ((UltraGridFilterRow)row).ApplyFilters( );
                        return true;
                    }

                    if ( null != row )
                    {
                        // A current add row that the user has not modified is not committed, and
                        // the action returns false.
                        if ( row != row.ParentCollection.CurrentAddRow || row.ParentCollection.CurrentAddRowModifiedByUser )
                        {
                            UltraGridCell cell = this.ActiveCell;
                            if ( null != cell && cell.IsInEditMode )
                                cell.ExitEditMode( false, false );

                            // The active cell is read again because exiting edit mode may not take
                            // effect. If a cell is still in edit mode, the row is not updated and
                            // false is returned.
                            cell = this.ActiveCell;
                            if ( null == cell || !cell.IsInEditMode )
                            {
                                // Read before Update so the decision below uses the row's state
                                // from before the commit.
                                bool isAddRowFromTemplate = row.IsAddRowFromTemplate;
                                if ( row.Update( ) )
                                {
                                    cell = this.ActiveCell;
                                    // A fresh template add row is added only when the committed
                                    // row came from a template, is still active, the template
                                    // location is not None, all its ancestors are expanded and no
                                    // cell is in edit mode.
                                    if ( isAddRowFromTemplate && row == this.ActiveRow
                                        && TemplateAddRowLocation.None != row.ParentCollection.TemplateRowLocationResolved
                                        && row.AllAncestorsExpanded
                                        && ( null == cell || !cell.IsInEditMode ) )
                                    {
                                        row.ParentCollection.AddTemplateAddRowToDataList( true );
                                    }

                                    return true;
                                }
                            }
                        }
                    }

                    return false;
                }

                case UltraGridAction.Delete:
				case UltraGridAction.Cut:
				case UltraGridAction.Copy:
                case UltraGridAction.Paste:
                case UltraGridAction.Undo:
                case UltraGridAction.Redo:
                {
                    // Undo is the fallback, so the Undo action maps through the default branch.
                    MultiCellOperation operation = MultiCellOperation.Undo;
                    switch ( actionCode )
                    {
						case UltraGridAction.Copy :
							operation = MultiCellOperation.Copy;
							break;
						case UltraGridAction.Cut :
							operation = MultiCellOperation.Cut;
							break;
						case UltraGridAction.Delete :
                            operation = MultiCellOperation.Delete;
                            break;
						case UltraGridAction.Paste :
							operation = MultiCellOperation.Paste;
							break;
						case  UltraGridAction.Redo :
							operation = MultiCellOperation.Redo;
							break;
						default:
							operation = MultiCellOperation.Undo;
							break;
					}

					return this.PerformMultiCellOperation( operation );                    
                }

                case UltraGridAction.ExitEditModeKeepingModifiedValue :
                {
					// Header editing: the active header leaves edit mode keeping its value;
					// without an active header the action returns false.
					HeaderBase header = this.ActiveHeader;
					if ( null != header )
					{
						header.ExitEditMode( );
						return true;
					}
					return false;
                }

				case UltraGridAction.ExitEditModeCancelingModifiedValue :
				{
					HeaderBase header = this.ActiveHeader;
					if ( null != header )
					{
						header.ExitEditMode( true );
						return true;
					}
					return false;
				}
			}

			// These flags control the finally block: editKeysExecuted pairs BeginUpdate with
			// EndUpdate, and updated requests a repaint once selection has changed.
			bool updated = false;
			bool editKeysExecuted = false;
			
			try
            {
				// Page actions are wrapped in BeginUpdate only when the grid is not already
				// updating and the region can still move that way. Example: PageDownRow while the
				// last scrollable row is visible skips BeginUpdate.
				if ( ! ultraGrid.IsUpdating )
				{
					switch ( actionCode )
					{
						case UltraGridAction.PageUpRow:
						case UltraGridAction.PageDownRow:
						case UltraGridAction.PageUpCell:
						case UltraGridAction.PageDownCell:
						{
							bool usePaintNowInsteadOfUpdate = false;
							if ( UltraGridAction.PageUpRow == actionCode
								|| UltraGridAction.PageUpCell == actionCode )
								usePaintNowInsteadOfUpdate = !this.ActiveRowScrollRegion.IsFirstScrollableRowVisible( );
							else
								usePaintNowInsteadOfUpdate = !this.ActiveRowScrollRegion.IsLastScrollableRowVisible( );

							if ( usePaintNowInsteadOfUpdate )
							{
								editKeysExecuted = true;
								ultraGrid.BeginUpdate( );
							}
							break;
						}
					}
				}

				// Captured before the strategy changes the active cell, so the tab logic below can
				// compare the old cell's edit state and band with the new cell.
				bool wasEnteredInEditMode = this.ActiveCell != null ? this.ActiveCell.IsInEditMode : false;
				UltraGridBand activeCellBand = null == this.ActiveCell ? null : this.ActiveCell.Band;

				// shiftKeyDown is passed by reference; GetSelectableItem clears it for tab
				// actions, so the strategy then sees no shift.
				GridItemBase item = this.GetSelectableItem( actionCode, ref shiftKeyDown, ctlKeyDown);

				if ( null != item )
				{
					ISelectionStrategy strategy = ((ISelectionManager)this.Grid).GetSelectionStrategy(item);
					if ( null != strategy )
					{
                        // For tabbing behavior of changing selection we have to special 
                        // case toggling selection so that it doesn't leave the active cell.
                        //
                        bool isToggleSelectionKey = false;
                        if ( actionCode == UltraGridAction.ToggleCellSel || actionCode == UltraGridAction.ToggleRowSel )
                            isToggleSelectionKey = true;
                        
						// Set just before the strategy runs. The finally block clears this flag
						// and Snaking even if ProcessKeyBoardItem throws.
						this.dontUpdateWhenSelecting = true;
						bool processedKey = true;
						try
						{
							processedKey = strategy.ProcessKeyBoardItem( item, shiftKeyDown, ctlKeyDown, isToggleSelectionKey );
						}
						finally
						{
							this.Snaking = false;
							this.dontUpdateWhenSelecting = false;
						}
						if ( processedKey )
						{
							updated = true;
						}

                        // Applies only to a processed non-toggle move onto a cell by tab. Because
                        // && binds tighter than ||, the new cell is activated into edit when the
                        // previous cell was editing in the same band, or when its click action
                        // resolves to Edit or EditAndSelectText.
                        if ( !isToggleSelectionKey && processedKey && item is UltraGridCell )
						{
							if ( UltraGridAction.NextCellByTab == actionCode
								|| UltraGridAction.PrevCellByTab == actionCode )
							{
								// When tabbing from a cell that is in edit mode to a cell
								// that has edit and select text then select text in the 
								// newly activated cell.
								//
								UltraGridCell cell = (UltraGridCell)item;
								if ( wasEnteredInEditMode && activeCellBand == cell.Band 
									|| cell.CellClickActionResolved == CellClickAction.Edit
									|| cell.CellClickActionResolved == CellClickAction.EditAndSelectText )
								{
									cell.SetFocusAndActivate( false, true, true );
								}
							}
						}

						// Returning here still runs the outer finally, which ends any BeginUpdate
						// and calls Update.
						return processedKey;
					}
				}
                    
                // When there is no item to move to, the tab keys are consumed
                // instead of moving focus outside of the grid.
                //
                else if ( TabNavigation.NextCell == this.TabNavigation )
                {
                    switch ( actionCode )
                    {
						case UltraGridAction.NextCellByTab:
						case UltraGridAction.PrevCellByTab:
							return true;
                    }
                    
                }

				return false;
			}
			finally 
			{
				// EndUpdate runs before Update, so the repaint happens after updating has been
				// resumed.
				if ( editKeysExecuted )
					ultraGrid.EndUpdate( );
				if ( updated )
					ultraGrid.Update( );
			}
		}

		/// <summary>
		/// Maps a navigation action to the row or cell it should select. It returns null for
		/// unknown actions or when a required active row or cell is missing. The first/last row
		/// actions also scroll the active row region.
		/// </summary>
		internal GridItemBase GetSelectableItem( UltraGridAction actionCode, ref bool shiftKeyDown, bool ctlKeyDown )
		{
			switch ( actionCode )
			{
				case UltraGridAction.NextRow:
				case UltraGridAction.PrevRow:
				case UltraGridAction.NextRowByTab:
				case UltraGridAction.PrevRowByTab:
                {
                    NavigateType navigateType = NavigateType.Next;

                    if (UltraGridAction.NextRow == actionCode || UltraGridAction.NextRowByTab == actionCode)
                        navigateType = NavigateType.Next;
                    else
                        navigateType = NavigateType.Prev;

                    bool includeHiddenGroupByRows = true;

                    // Tab row moves ignore shift and skip hidden group-by rows. Ctrl without shift
                    // also skips hidden group-by rows.
                    if (UltraGridAction.PrevRowByTab == actionCode || UltraGridAction.NextRowByTab == actionCode)
                    {
                        includeHiddenGroupByRows = false;
                        shiftKeyDown = false;
                    }
                    else if (ctlKeyDown && !shiftKeyDown)
                        includeHiddenGroupByRows = false;

                    return this.GetNextRow( 
                        navigateType, this.ActiveRow, 
                        shiftKeyDown, ctlKeyDown, 
                        true, 
                        true, includeHiddenGroupByRows );
				}

				case UltraGridAction.NextCell:
				case UltraGridAction.PrevCell:
                {
                    bool next;
                    bool spanBands = true, spanRows = true;

                    if (UltraGridAction.NextCell == actionCode)
                        next = true;
                    else
                        next = false;

                    // don't span bands if grid is in multiselect mode and a shift or control key is down
                    //
                    if (((ISelectionManager)this.Grid).GetSelectionStrategy(this.ActiveCell).IsMultiSelect && (shiftKeyDown || ctlKeyDown))
                        spanBands = false;
		

                    // don't span rows if control key is down
                    //
                    if (ctlKeyDown && !shiftKeyDown)
                        spanRows = false;

                    return this.GetNextCell(
                        next,
                        this.ActiveRow, this.ActiveCell,
                        shiftKeyDown, ctlKeyDown,
                        spanBands,
                        true,
                        true,
                        spanRows);
                }

                case UltraGridAction.NextCellInBand:
				case UltraGridAction.PrevCellInBand:
                {
                    bool next;
                    bool spanRows = true;

                    if (UltraGridAction.NextCellInBand == actionCode)
                        next = true;
                    else
                        next = false;
				
                    // don't span rows if control key is down
                    //
                    if (ctlKeyDown && !shiftKeyDown)
                        spanRows = false;

                    return this.GetNextCell(next,
                        this.ActiveRow, this.ActiveCell,
                        shiftKeyDown, ctlKeyDown,
                        false, true, false,
                        spanRows);
				}

				// Both actions need an active row and cell; the bool argument picks the first or
				// the last cell.
				case UltraGridAction.FirstCellInRow		:
				case UltraGridAction.LastCellInRow		:
					if ( this.ActiveRow != null && this.ActiveCell != null )
					{
						if ( actionCode == UltraGridAction.FirstCellInRow )
							return this.GetFirstCellInRow( true, this.ActiveRow, 
								this.ActiveCell, shiftKeyDown, ctlKeyDown );
						else
							return this.GetFirstCellInRow( false, this.ActiveRow, 
								this.ActiveCell, shiftKeyDown, ctlKeyDown );
					}
					return null;					

				case UltraGridAction.PageUpCell		:
				case UltraGridAction.PageDownCell		:
				{
					if ( this.ActiveCell != null )
					{
						// The target row's cell in the same column is returned only when that row
						// is in the active cell's band. A row from another band, or no row, gives
						// null.
						UltraGridRow row = this.PerformPageUpDownHelper( actionCode, this.ActiveCell.Row );
						return null == row || row.Band != this.ActiveCell.Band ? null : row.Cells[ this.ActiveCell.Column ];
					}
					return null;
				}

				case UltraGridAction.PageUpRow		:
				case UltraGridAction.PageDownRow		:
				{
					return this.PerformPageUpDownHelper( actionCode, this.ActiveRow );
				}

				case UltraGridAction.AboveRow		:
				case UltraGridAction.BelowRow		:
                {
                    NavigateType navigateType;

                    if (UltraGridAction.BelowRow == actionCode)
                        navigateType = NavigateType.Below;
                    else
                        navigateType = NavigateType.Above;

                    bool includeHiddenGroupByRows = true;

                    // Ctrl without shift excludes hidden group-by rows from the move up or down.
                    if (ctlKeyDown && !shiftKeyDown)
                        includeHiddenGroupByRows = false;

                    return this.GetNextRow( 
                        navigateType, this.ActiveRow, 
                        shiftKeyDown, ctlKeyDown, 
                        false, 
                        true, includeHiddenGroupByRows );
				}

				case UltraGridAction.AboveCell		:
				case UltraGridAction.BelowCell		:
				{
					bool below = UltraGridAction.BelowCell == actionCode 
						? true 
						: false;

					// Ctrl without shift keeps the move within the current row; otherwise it may
					// cross rows.
					bool spanRows = true;

					// don't span rows if control key is down
					//
					if ( ctlKeyDown && !shiftKeyDown )
						spanRows = false;

                    return this.GetAboveBelowCell(
                        below,
                        this.ActiveRow, this.ActiveCell,
						shiftKeyDown, ctlKeyDown,
						false, true, true,
						spanRows );
				}
                
				case UltraGridAction.FirstCellInBand	:
				case UltraGridAction.LastCellInBand 	:
					if ( this.ActiveRow != null && this.ActiveCell != null )
					{
						if ( actionCode == UltraGridAction.FirstCellInBand  )
							return GetFirstCellInBand( true, this.ActiveRow, 
								this.ActiveCell, shiftKeyDown, ctlKeyDown);
						else
							return GetFirstCellInBand( false, this.ActiveRow,
								this.ActiveCell, shiftKeyDown, ctlKeyDown);
					}
					return null;

				case UltraGridAction.FirstCellInGrid	:
				case UltraGridAction.LastCellInGrid		:
					if ( this.ActiveRow != null && this.ActiveCell != null )
					{
						if ( actionCode == UltraGridAction.FirstCellInGrid  )
							return GetFirstCellInGrid( true,this.ActiveCell );
						else
							return GetFirstCellInGrid( false, this.ActiveCell );
					}
					return null;
				case UltraGridAction.ToggleRowSel:
					return this.ActiveRow;

                case UltraGridAction.FirstRowInGrid :
				case UltraGridAction.LastRowInGrid :
				{		
					UltraGridRow row;

					if ( actionCode == UltraGridAction.FirstRowInGrid)
						row = this.GetFirstOrLastRowInGrid( true );
					else
						row = this.GetFirstOrLastRowInGrid( false );
                    
					// When a target row exists, the active row region scrolls to its first or last
					// position to match.
					if ( row != null && this.ActiveRowScrollRegion != null )
						this.ActiveRowScrollRegion.KybdScroll( 
							actionCode == UltraGridAction.FirstRowInGrid ? 
							ScrollEventType.First : ScrollEventType.Last );

					return row;
				}

				case UltraGridAction.FirstRowInBand	:
				case UltraGridAction.LastRowInBand :
				{
					UltraGridRow row = null;
					UltraGridRow activeRow = this.ActiveRow;
					
					if ( activeRow != null )
						row = activeRow.ParentCollection.GetFirstLastActivatableRow( 
							( actionCode == UltraGridAction.FirstRowInBand ), true, shiftKeyDown, ctlKeyDown ); 

					// Only a root-band target scrolls the region; child-band rows are returned
					// without scrolling.
					if ( row != null && row.Band.IsRootBand && this.ActiveRowScrollRegion != null )
						this.ActiveRowScrollRegion.KybdScroll( 
							actionCode == UltraGridAction.FirstRowInBand ? 
							ScrollEventType.First : ScrollEventType.Last );

					return row;
				}
				case UltraGridAction.ToggleCellSel:
					return this.ActiveCell;
				
				case UltraGridAction.NextCellByTab:
				case UltraGridAction.PrevCellByTab:
				{
					bool next = (UltraGridAction.NextCellByTab == actionCode) ? true : false;

					bool spanBands = true;
					bool includeLastCell = true;

					// Shift is cleared for backward tabbing, and because it is passed by reference
					// the caller's selection also sees it cleared.
					if ( !next )
						shiftKeyDown = false;

					return this.GetNextCell(
						next,
						this.ActiveRow, this.ActiveCell,
						shiftKeyDown, ctlKeyDown,
						spanBands, 
						true, true, includeLastCell, true, true );
				}
			}

			return null;
		}

		#endregion ActionPerforming Methods

		/// <summary>
		/// Forwarding overload that passes false for the three trailing flags of the full
		/// GetNextCell.
		/// </summary>
		internal UltraGridCell GetNextCell( bool next,
			UltraGridRow currentRow, UltraGridCell currentCell,
			bool shiftKeyDown, bool ctlKeyDown,
			bool spanBands,
			bool spanRows,
			bool spanParents )
		{
			return this.GetNextCell( next, currentRow, currentCell,	shiftKeyDown, ctlKeyDown, spanBands, spanRows, spanParents, false, false, false );
		}
		#endregion Methods
	}
	#endregion
}
