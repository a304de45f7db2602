using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Touch;

namespace Infragistics.Win
{
	#region ColorListBox
	/// <summary>
	/// A subclass of <see cref="System.Windows.Forms.ListBox"/> that displays a selection of colors in colored 'swatches' and the name
	/// of each color, allowing users to select from a list of selections.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	///		System.Drawing.Color objects represent themselves with their name, and <b>ColorListBox</b> helps show itself bettern by
	///		drawing the color as a swatch next to its name in the ListBox.
	/// </p>
	/// </remarks>
	[ToolboxItem( false )]
	public class ColorListBox : 
		System.Windows.Forms.ListBox,
		IColorPickerChildControl
	{
		#region Private Members

		private Infragistics.Shared.ColorsCollectionBase colors;
		/// <summary>
		/// The list draws with its own fixed font rather than the control's Font, and Dispose
		/// releases it.
		/// </summary>
		private System.Drawing.Font font = new System.Drawing.Font( "Arial", 8);



        private bool touchMetricsEnabled;
		
		private ColorStyle colorStyle = Infragistics.Win.ColorStyle.WebColors;

        private ColorPickerControlSelectionCommittedDelegate selectionCommittedDelegate;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <b>ColorListBox</b>
		/// </summary>
		public ColorListBox( )
		{
			// colorStyle is always WebColors at this point, so the constructor always loads the
			// web colors.
			if ( this.colorStyle == ColorStyle.WebColors )
				colors = new WebColorsCollection();
			else
				colors = new SystemColorsCollection();

			// Owner drawing is required for OnDrawItem to paint the swatches.
			this.DrawMode = DrawMode.OwnerDrawFixed;

			// Added support to process UP and DOWN keys
			this.SetStyle( System.Windows.Forms.ControlStyles.Selectable, false );

			// Measured before items are added, so all rows get the same height from the private
			// font.
			this.ItemHeight = this.CalculateItemHeight();
	        
	        foreach ( System.Drawing.Color color in colors )
				Items.Add( color );
		}
		#endregion Constructor

		#region OnDrawItem
		/// <summary>
		/// Draws a <see cref="ColorListBox"/> item when the DrawMode is
		/// <see cref="DrawMode.OwnerDrawFixed"/>. The <see cref="System.Windows.Forms.ListBox.DrawItem"/> 
		/// event invokes the <b>OnDrawItem</b>.
		/// </summary>
		protected override void OnDrawItem ( System.Windows.Forms.DrawItemEventArgs e )
		{
			// Drawing is skipped when the list is empty, because e.Index would not refer to an
			// item.
			if ( Items.Count > 0 ) 
			{
				switch ( DrawMode ) 
				{
					case DrawMode.Normal:
						base.OnDrawItem ( e );
						break;

					case DrawMode.OwnerDrawFixed: 
					{
						e.DrawBackground();
						bool isSelected = ( e.State & DrawItemState.Selected ) == DrawItemState.Selected;

						if ( isSelected ) 
							e.Graphics.FillRectangle( SystemBrushes.Highlight, e.Bounds ); 

						// A 21 by 9 swatch inset 2 pixels from the row corner; for example a row
						// at Y 40 gets a swatch from Y 42 to 51.
						Rectangle swatchRect = new Rectangle(0, 0, 21, 9);
						swatchRect.Offset( e.Bounds.X + 2, e.Bounds.Y + 2 );

						bool isRightToLeft = this.RightToLeft == RightToLeft.Yes;

						// Only do this if we are right-to-left
						if ( isRightToLeft )
							UIElementDrawParams.MirrorRect( e.Bounds, ref swatchRect, false );

						// Fill the swatch and outline it.
						Brush swatchBrush = Utilities.CreateSolidBrush( (System.Drawing.Color)Items[e.Index] );
						e.Graphics.FillRectangle( swatchBrush, swatchRect );
						swatchBrush.Dispose();

						e.Graphics.DrawRectangle(SystemPens.ControlText, swatchRect );

						// Color it sanely.
						SolidBrush textBrush = isSelected ? 
							new SolidBrush( SystemColors.HighlightText ) :
							new SolidBrush( Utilities.GetNonSystemColor( SystemColors.ControlText ) );

						StringFormat sf = new StringFormat();

						if ( !isRightToLeft )
							// Use the DrawUtility methods to handle the hot key display
							DrawUtility.DrawString( e.Graphics, ((System.Drawing.Color)Items[e.Index]).Name, this.font, textBrush, swatchRect.Right + 4, e.Bounds.Top );
						else
						{							
							RectangleF r = e.Bounds;
							// The swatch width plus the 4-pixel gap is removed from the
							// right-aligned text area, though the width is cut on the right, not
							// the left.
							r.Width -= ( swatchRect.Width + 4 );							
							sf.Alignment = StringAlignment.Far;

							// Use GDI mode always
							DrawUtility.DrawString(e.Graphics, ((System.Drawing.Color)Items[e.Index]).Name, this.font, textBrush, r, sf, GdiDrawStringFlags.GDI);
						}

						//clean up
						textBrush.Dispose();
						
						sf.Dispose();
						// base handles drawing the focus rectangle.
						base.OnDrawItem ( e );
						break;
					}
				}
			}
		}
		#endregion OnDrawItem

		#region OnKeyDown

		/// <summary>
		/// Commits or cancels the selection when Enter, Escape or Space is pressed.
		/// </summary>
		/// <param name="e">'s information of the event</param>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// Enter and Escape both commit through the delegate; Escape flags it as canceled.
			// Space commits as well.
			base.OnKeyDown (e);
            System.Windows.Forms.Keys keyData = e.KeyData;

            if ( keyData == System.Windows.Forms.Keys.Enter ||
                keyData == System.Windows.Forms.Keys.Escape ||
                keyData == System.Windows.Forms.Keys.Space )
            {
                bool isCanceled = ( keyData == System.Windows.Forms.Keys.Escape );

                IColorPickerChildControl thisControl = this;

                if ( thisControl.SelectionCommittedDelegate != null )
                    thisControl.SelectionCommittedDelegate( this.Color, isCanceled );				
            }
		}

		#endregion OnKeyDown

		#region Dispose

		/// <summary>
		/// Disposes of colors that this color list box uses.
		/// </summary>
		/// <param name="disposing">True to dispose of colors that this color list box uses, false to do nothing</param>
		protected override void Dispose( bool disposing )
		{
			// The colors collection is released before the base dispose, and the font is disposed
			// whether or not disposing is true.
			if ( this.colors != null )
				this.colors = null;

			if ( this.font != null )
			{
				this.font.Dispose();
				this.font = null;
			}

			if ( this.selectionCommittedDelegate != null )
				this.selectionCommittedDelegate = null;

			base.Dispose( disposing );
		}

		#endregion Dispose

		#region ColorStyle

		/// <summary>
		/// <see cref="Infragistics.Win.ColorStyle"/> that will be displayed when the dropdown is displayed.
		/// </summary>		
		public ColorStyle ColorStyle 
		{
			get { return this.colorStyle; }
			set
			{				
				// A repeat assignment returns early so the items and the current selection are not
				// rebuilt.
				if ( value == this.colorStyle )
					return;

				this.colorStyle = value;

				this.colors = null;

				if ( this.colorStyle == ColorStyle.WebColors )
					this.colors = new WebColorsCollection();
				else
					this.colors = new SystemColorsCollection();

				// Clearing the items loses the current selection; callers need to set Color again
				// afterwards.
				this.Items.Clear();

				foreach ( System.Drawing.Color color in this.colors )
					this.Items.Add( color );
			}
		}

		#endregion ColorStyle

		#region Items

		/// <summary>
		/// Collection of items contained in the list box's dropdown. Trapped for <see cref="ColorListBox"/>
		/// </summary>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new System.Windows.Forms.ListBox.ObjectCollection Items
		{
			get	{ return base.Items; }
		}

		#endregion Items

		#region Color

		/// <summary>
		/// The selected color in the <see cref="ColorListBox"/> control.
		/// </summary>
		public System.Drawing.Color Color
		{
			get {
				if( this.SelectedIndex != -1 )
					return colors[this.SelectedIndex];
				else
					return Color.White;	            
			}
			set {
                
				for( int x=0; x<this.colors.Count; x++)
				{
					Color c = this.colors[x];
					// Matching is by name only, so a color whose name is not in the list leaves
					// the selection unchanged.
					if( c.Name == value.Name)
					{
						SelectedIndex = x;
						return;
					}
				}
			}
		}
		#endregion Color

		#region ItemHeight

		/// <summary>
		/// Gets or sets the ItemHeight property. This property should not be used at design or run time.  It hids this
		/// property of the standard WinForms ListBox
		/// </summary>
		[ Browsable(false)
		, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override int ItemHeight
		{
			get { return base.ItemHeight; }
			set { base.ItemHeight = value; }
		}
		#endregion ItemHeight

        #region IColorPickerChildControl Implementation

		#region ProcessKey

		/// <summary>
		/// Allows the control to process keys.
		/// </summary>
		/// <param name="keyData">The keys being pressed.</param>
		/// <returns>Whether the control processed the key typed.</returns>
		bool IColorPickerChildControl.ProcessKey( System.Windows.Forms.Keys keyData )
		{
			bool wasKeyProcessed = false;

			switch ( keyData )
			{
				// Select the next item
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					// Left and Up move back and Right and Down move forward. Both ends clamp, so
					// at the last item Down stays there.
					bool previous = ( keyData == Keys.Up || keyData == Keys.Left );
					int nextIndex = this.SelectedIndex + ( previous ? -1 : 1 );

					// With no selection the index is -1, so Down picks item 0 and Up also lands on
					// item 0.
					nextIndex = Math.Max( nextIndex, 0 );
					// In an empty list the index becomes -1, which clears the selection.
					nextIndex = Math.Min( nextIndex, this.Items.Count - 1 );

					this.SelectedIndex = nextIndex;
					wasKeyProcessed = true;
					break;
			}

			return wasKeyProcessed;
		}

		#endregion // ProcessKey

		#region SelectionCommittedDelegate

		/// <summary>
		/// Gets or sets the delegate to invoke when the user selects a value in the dropdown,
		/// committing the selection or canceling.
		/// </summary>
		ColorPickerControlSelectionCommittedDelegate IColorPickerChildControl.SelectionCommittedDelegate
		{ 
			get { return this.selectionCommittedDelegate; }
			set { this.selectionCommittedDelegate = value; } 
		}

		#endregion // SelectionCommittedDelegate

        #endregion // IColorPickerChildControl Implementation

		#region CalculateItemHeight

		/// <summary>
		/// Calculates a height for each row in the list that will allow the color sample to
		/// fit within the item area.
		/// </summary>
		/// <returns>Height that the items should be.</returns>
		private int CalculateItemHeight( )
		{
			Graphics graphics = null;

			try
			{
				graphics = DrawUtility.GetCachedGraphics( this );

				// Calculate the height with the current font.
				SizeF sample = DrawUtility.MeasureString( graphics, "Wj", this.font );

				// The height of "Wj" covers both ascender and descender, and it is truncated to
				// whole pixels.
				int rowHeight = (int)sample.Height;

				// If touch element sizes are preferred,
				// use a height that accommodates the touch metrics.
                if( this.TouchMetricsEnabled )
                {
                    Size elementSize = TouchUtilities.GetTouchElementSize( this, TouchElementSizes.InfrequentUse );
                    // Touch metrics can only raise the row height, never shrink it below the text
                    // height.
                    rowHeight = Math.Max( rowHeight, elementSize.Height );
                }

				return rowHeight;
			}
			finally
			{
				// The cached graphics is released even when measuring throws.
				if ( graphics != null )
					DrawUtility.ReleaseCachedGraphics( graphics );
			}
		}

		#endregion CalculateItemHeight

		#region TouchMetricsEnabled

        /// <summary>
		/// Gets or sets flag indicating whether the dropdown should use Touch metrics
		/// for the item height.
		/// </summary>
		internal bool TouchMetricsEnabled
		{
			get
			{
				return this.touchMetricsEnabled;
			}
			set
			{
				// The row height is recomputed only on a real change, so items are not remeasured
				// when the same value is set again.
				if ( this.touchMetricsEnabled == value )
					return;

				this.touchMetricsEnabled = value;

				this.ItemHeight = this.CalculateItemHeight();
			}
		}

		#endregion TouchMetricsEnabled
	}
	#endregion ColorListBox
}
