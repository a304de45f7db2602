using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Represents a UIElement object that displays a specific BandImage or HeaderImage and provides tooltip support for data errors.
    /// </summary>
    public class DataErrorIconUIElement : UIElement
    {
        // Keep a separate appearance for the image.
        private AppearanceData imageAppData;

        // Keep track of whether a tool tip was shown since last mouse enter. We need this
        // because when moving the mouse over hierarchical row selectors, the mouse
        // enter does not fire again.
        // 
        private bool hasShownTooltipSinceLastMouseEnter;
        /// <summary>
        /// True only while this element's tooltip is up, so leaving hides only a tooltip it showed.
        /// </summary>
        private bool showingTooltip;

        public DataErrorIconUIElement(UIElement parent) : base(parent)
        {
        }

        #region InitAppearance

        protected override void InitAppearance(ref AppearanceData appData,
            ref AppearancePropFlags flags)
        {            
            // The image appearance is merged before the base fills in the rest, so its values take
            // precedence for flags it sets.
            AppearanceData.Merge( ref appData, ref this.imageAppData, ref flags );

			base.InitAppearance(ref appData, ref flags);   
        }
        #endregion // InitAppearance

        #region InitImageAppData

        /// <summary>
        /// Initializes the image appearance data
        /// </summary>
        /// <param name="imageAppData"></param>
        internal void InitImageAppData(ref AppearanceData imageAppData)
        {
            // AppearanceData is a struct here, so this stores a copy; later changes to the
            // caller's value do not reach the element.
            this.imageAppData = imageAppData;
        }

        #endregion // InitAppearance

        #region Row

        /// <summary>
        /// Gets the UltraGridRow context
        /// </summary>
        new public UltraGridRow Row
        {
            get { return (UltraGridRow)this.GetContext( typeof(UltraGridRow)); }
        }
        #endregion // Row

        #region Column

        /// <summary>
        /// Gets the UltraGridColumn context
        /// </summary>
        new public UltraGridColumn Column
        {
            get { return (UltraGridColumn)this.GetContext( typeof(UltraGridColumn)); }
        }

        #endregion // Column

        #region IsOverCell

        private bool IsOverCell
        {
            // A column context means the icon sits in a cell; none means it is on a row selector.
            get { return null != this.Column; }
        }

        #endregion // IsOverCell

        #region IsOverRowSelector

        private bool IsOverRowSelector
        {
            get { return !this.IsOverCell; }
        }

        #endregion // IsOverRowSelector

        #region OnMouseEnter

        /// <summary>
        /// Called when the mouse enters the element's rect and MouseEnter notifications are enabled for this element.
        /// </summary>
        protected internal override void OnMouseEnter( )
        {
            // Reset on every enter so one tooltip can show per visit.
            this.hasShownTooltipSinceLastMouseEnter = false;
            base.OnMouseEnter ();
        }
        #endregion // OnMouseEnter

        #region OnMouseHover

        /// <summary>
        /// Called when the mouse is hovering over this element and MouseHover notifications are enabled for this element.
        /// </summary>
        protected internal override void OnMouseHover()
        {
		    UltraGridRow row = this.Row;

		    // If we've already shown it since mouse enter, then don't show it again until mouse leaves
		    // and re-enters.
		    //
            if ( null != row && !this.hasShownTooltipSinceLastMouseEnter )
		    {
			    UltraGridColumn column = this.Column;
			    // A null column gets the row-level data error, as on a row selector.
			    String str = row.GetDataError( column );

			    // Fire an event before we display the data error tooltip.
			    //
			    bool cancel = false;
			    UltraGridBase grid = row.Layout.Grid;
			    // The event exists only on UltraGrid; for other grid types the tooltip text is not
			    // raised through an event and cannot be cancelled.
			    if ( grid is UltraGrid )
			    {
				    BeforeDisplayDataErrorTooltipEventArgs e = 
					    new BeforeDisplayDataErrorTooltipEventArgs( row, column, row.GetDataErrorInfo( ), str );
				    ((UltraGrid)grid).FireEvent( GridEventIds.BeforeDisplayDataErrorTooltip, e );

				    // Update str and cancel to the values set in the event handlers.
				    //
				    str = e.TooltipText;
				    cancel = e.Cancel;
			    }

			    // A handler can cancel, or set empty or null text, to show no tooltip.
			    if ( !cancel && null != str && str.Length > 0 )
			    {
				    ToolTip tt = (null != grid) ? grid.TooltipTool : null;
				    if ( null != tt )
				    {						
					    tt.ToolTipText = str;
					    tt.Show( );

                        this.showingTooltip = true;
                        this.hasShownTooltipSinceLastMouseEnter = true;
				    }
			    }
		    }
        }
        #endregion // OnMouseHover

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves the element's rect and MouseEnter notifications are enabled for this element.
		/// </summary>
		protected internal override void OnMouseLeave( )
		{
			// Hide the tool tip if we were showing it.
			// 
			if ( this.showingTooltip )
			{
				// Assumes the row context still exists on leave; Row is dereferenced without a
				// null check.
				UltraGridBase grid = this.Row.Layout.Grid;
				ToolTip tt = (null != grid) ? grid.TooltipTool : null;
				if ( null != tt )
					tt.Hide( );
				this.showingTooltip = false;
			}

			base.OnMouseLeave();
		}

		#endregion // OnMouseLeave

        #region WantsMouseHoverNotification

        /// <summary>
        /// Gets a boolean value indicating whether this element wants OnMouseHover notifications
        /// </summary>
        protected override bool WantsMouseHoverNotification { get { return true; } }
        #endregion // WantsMouseHoverNotification

        #region DrawBackColor

        /// <summary>
        /// Draws the background colors of the element.
        /// </summary>
        protected override void DrawBackColor( ref UIElementDrawParams drawParams  )
        {            
            // Inside a cell the background is painted only in full editor display style; otherwise
            // the cell behind shows through. On row selectors nothing is painted here.
            if ( this.IsOverCell )
            {
                CellDisplayStyle displayStyle = this.Column.GetCellDisplayStyleResolved( this.Row );
                if (CellDisplayStyle.FullEditorDisplay == displayStyle)
                    base.DrawBackColor( ref drawParams );
            }
        }
        #endregion // DrawBackColor

        #region DrawImageBackground

        /// <summary>
        /// Draws the background of the elements inside padding area
        /// </summary>
        protected override void DrawImageBackground( ref UIElementDrawParams drawParams )
        {			
            if ( this.IsOverCell )
            {
                CellDisplayStyle displayStyle = this.Column.GetCellDisplayStyleResolved(this.Row);

                if (CellDisplayStyle.FullEditorDisplay == displayStyle)
                    base.DrawImageBackground( ref drawParams );
            }
        }
        #endregion // DrawImageBackground

        #region PositionChildElements

        /// <summary>
        /// Overridden. Positions its child elements
        /// </summary>
        protected override void PositionChildElements()
        {			
            ImageUIElement imageElem;

			// get the existing image element if any
			imageElem = (ImageUIElement)UIElement.ExtractExistingElement(this.ChildElements,typeof(ImageUIElement), true  );

            // Row is used without a null check, so this element must always sit under a row
            // context.
            UltraGridBase grid = this.Row.Layout.Grid;

			// use the imageAppData which was intended for this child element
            Image image = imageAppData.GetImage( grid != null ? grid.ImageList  : null );

			// ---------------------------------------------------------------
			if ( null == imageElem )
				imageElem = new ImageUIElement( this, image );
			else if ( imageElem.Image != image )
				imageElem.Image = image;
			
			Rectangle rect = this.RectInsideBorders;
			int padding = this.Row.Layout.DATA_ERROR_ICON_DEFAULT_PADDING;
			// Example: a 20 by 20 rect with padding 2 leaves 16 by 16 for the image.
			rect.Inflate( -padding, -padding );

			imageElem.Rect = rect;
            imageElem.MaintainAspectRatio = true;

			// Scaled only when the image is larger than the padded rect; smaller images keep their
			// native size.
			imageElem.Scaled = null != image && ( image.Width > rect.Width || image.Height > rect.Height );
			// ---------------------------------------------------------------

            this.ChildElements.Clear();
			this.ChildElements.Add(imageElem);
                
        }
        #endregion // PositionChildElements
    }
}
