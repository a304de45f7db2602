using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// List box that draws items with indexes
	/// </summary>
	[ToolboxItem( false )]
	internal class IndexListBox : ListBox
	{
		private Size lastSize = new Size (0, 0);
		private Size indexAreaSize = new Size(0,0);


		private const int ActionFailed = -1;
		private const int BorderWidth = 2;
		private const int Padding = 2;

		/// <summary>
		/// Constructor that sets style of list
		/// </summary>
		public IndexListBox()
		{
			// Lets the list take any height instead of snapping to whole items.
			IntegralHeight = false;//take space in control space.

			// Owner drawing is needed so each item can get its index box.
			DrawMode = DrawMode.OwnerDrawFixed;

			SelectionMode = SelectionMode.MultiExtended;
		}

		/// <summary>
		/// Adds an object to the list box and refreshes the list when appropriate.
		/// </summary>
		/// <param name="obj">The object to add.</param>
		/// <returns>the index where the object as added.</returns>
		public new int Add (object obj)
		{
			// check if it's null.
			if (obj == null)
				return ActionFailed;

			// Null items are rejected because every item is measured and drawn through ToString.
			return InternalInsertItem (this.Items.Count /* add this to the end*/, obj);
		}

		/// <summary>
		/// Removes an object from the list box and recalculates the item sizes.
		/// </summary>
		/// <param name="obj">The object to remove.</param>
		public new void Remove (object obj)
		{
			this.Items.Remove ( obj );
			// Sizes are recomputed because the widest item or largest index may have been removed.
			RefreshSizeCalculations ();
		}

		/// <summary>
		/// Private method that manages inseting a row at a position and brings everything into a uniform state.
		/// </summary>
		/// <param name="index">the index (position) of where to insert.</param>
		/// <param name="obj">the item to insert</param>
		/// <returns>the index where the item was inserted</returns>
		private int InternalInsertItem (int index, object obj)
		{
			int outIndex = index;
			// An index at or past the end appends, and the returned position then comes from
			// Items.Add.
			if (index >= this.Items.Count)
			{
				outIndex = this.Items.Add (obj);
			}
			else
			{
				this.Items.Insert (index, obj);
			}

			RefreshSizeCalculations ();
			return outIndex;
		}

		/// <summary>
		/// Measures an item together with its index area.
		/// </summary>
		/// <returns>The size of the item</returns>
		private static Size GetItemSize (string text, int index, Graphics g, Font f, out Size indexAreaSize)
		{
			if (g == null || f == null)
			{
				indexAreaSize = new Size(0,0);
				return new Size(0,0);
			}

			// The index box is sized to its number text plus a border on each side, e.g. text 10
			// wide gives a box 14 wide.
			Size indexSize = Size.Ceiling(DrawUtility.MeasureString(g, index.ToString(), f));
			indexSize.Height += BorderWidth * 2;  //because of border.
			indexSize.Width += BorderWidth * 2;
			indexAreaSize = indexSize;

			Size itemSize = Size.Ceiling(DrawUtility.MeasureString(g, text, f));

			// Width is text plus index box; height is the taller of the two.
			return new Size (itemSize.Width + indexSize.Width, Math.Max (indexSize.Height, itemSize.Height));
		}

		private void RefreshSizeCalculations()
		{
			// With no items there is nothing to measure, so the previous ItemHeight and extent are
			// kept.
			if (this.Items.Count == 0)
			{
				return; //can't calculate.
			}

			Graphics g = DrawUtility.GetCachedGraphics(this);
			int maxHeight = 0;
			int maxWidth = 0;
			// Reset so the index area can shrink when items get shorter or fewer.
			indexAreaSize = new Size(0,0);

			try
			{
				for (int i=0; i<this.Items.Count; ++i)
				{
					Size indexAreaSize;
					Size size = GetItemSize( Items[i].ToString() /*always ToString*/, i, g, this.Font, out indexAreaSize);

					// Every row shares one index box sized to the largest number, so the item text
					// lines up.
					this.indexAreaSize = new Size ( Math.Max(indexAreaSize.Width, this.indexAreaSize.Width), Math.Max (indexAreaSize.Height, this.indexAreaSize.Height) );

					maxHeight = Math.Max(maxHeight, size.Height);

					// Two extra pixels per item keep the text off the right edge when scrolling
					// horizontally.
					maxWidth = Math.Max( maxWidth, size.Width + 2 );
				}
			}
			finally
			{
				DrawUtility.ReleaseCachedGraphics( g );
			}

			// ListBox rejects an ItemHeight of zero.
			ItemHeight = Math.Max (maxHeight, 1); // no such thing as a zero height item.
			HorizontalExtent = maxWidth + BorderWidth;

			// Refresh paints at once and must run on the UI thread; from another thread only
			// Invalidate is used.
			if (this.InvokeRequired)
				this.Invalidate();
			else
				this.Refresh();
		}

		private void InternalDrawItem (DrawItemEventArgs e)
		{
			// bail out once there are no items
			if (this.Items.Count == 0)
				return;

			Rectangle itemRect = e.Bounds;

			// draw a region for the label
			Rectangle indexRect = new Rectangle (itemRect.Location, this.indexAreaSize);

			e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control, indexRect);
			ControlPaint.DrawBorder3D  ( e.Graphics, indexRect, Border3DStyle.Raised );
            
			// setup the index text area
			indexRect.X += Padding;
			indexRect.Y += Padding;
			indexRect.Width -= Padding * 2;
			indexRect.Height -= Padding * 2;

            StringFormat format = new StringFormat(
                StringFormatFlags.FitBlackBox |
                StringFormatFlags.NoWrap |
                StringFormatFlags.NoClip);
            format.Alignment = StringAlignment.Center;

			using (SolidBrush backBrush = new SolidBrush(SystemColors.ControlText))
				// draw the item index
				DrawUtility.DrawString(e.Graphics, e.Index.ToString(), e.Font, backBrush, indexRect, format);
            
			// setup the rect for the itemtext
			itemRect.Width -= this.indexAreaSize.Width;
			itemRect.X += this.indexAreaSize.Width;

			Rectangle textRect = itemRect;

			// Draw the text inset slightly from the background
			textRect.Width -= Padding;
			textRect.X += Padding;

			string itemText = Items[e.Index].ToString();

			// center it vertically
			Size size = Size.Ceiling(DrawUtility.MeasureString(e.Graphics, itemText, e.Font, itemText.Length, format));
			// The text is measured before the empty check, so an empty item still goes through
			// measurement.
			textRect.Y += (textRect.Height - size.Height) /2;

			// The empty text should not be drawn.
			if (null == itemText || itemText.Length == 0)
				return;

			SolidBrush solidForeBrush = Utilities.CreateSolidBrush( e.ForeColor );
			SolidBrush solidBackBrush = Utilities.CreateSolidBrush( e.BackColor );

			e.Graphics.FillRectangle( solidBackBrush, itemRect );

            format.Alignment = StringAlignment.Near;
            format.Trimming = StringTrimming.None;
			DrawUtility.DrawString(e.Graphics, itemText, e.Font, solidForeBrush, textRect, format);

			solidForeBrush.Dispose();
			solidBackBrush.Dispose();

			// The focus rectangle covers only the text area, not the index box.
			if ( 0 != (e.State & DrawItemState.Focus) )
				ControlPaint.DrawFocusRectangle( e.Graphics, itemRect, e.ForeColor, e.BackColor );
		}

		/// <summary>
		/// used to draw one item in the ListBox.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			if (DrawMode == DrawMode.OwnerDrawFixed)
				InternalDrawItem (e);

			base.OnDrawItem (e);
		}

		/// <summary>
		/// Recalculates the item sizes when the font changes.
		/// </summary>
		/// <param name="e">The event params</param>
		protected override void OnFontChanged(EventArgs e)
		{
			RefreshSizeCalculations();
			base.OnFontChanged (e);
		}

		/// <summary>
		/// Invoked to change our sizes.
		/// </summary>
		/// <param name="e">The event params</param>
		protected override void OnResize(EventArgs e)
		{
			// Only shrinking triggers a recalculation; growing needs no new sizes.
			if (this.Width < this.lastSize.Width)
				this.RefreshSizeCalculations();

			this.lastSize = this.Size;
			base.OnResize (e);
		}
	}

	/// <summary>
	/// List box for displaying UltraGridColumns.
	/// Used by the filter dialog.
	/// </summary>
	[ToolboxItem( false )]
	internal class UltraGridColumnListBox : IndexListBox
	{
		/// <summary>
		/// Used to draw one item in the ListBox.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			DrawItemEventArgs eModified = e;

			// Index can be -1 while the list is empty, so the item is read only when in range.
			if ( e.Index >= 0 && e.Index < this.Items.Count )
			{
				Infragistics.Win.UltraWinGrid.UltraGridColumn col = 
					this.Items[e.Index] as Infragistics.Win.UltraWinGrid.UltraGridColumn;

				// This column is bound to the datasource, therefore it cannot be edited.
				//
				if ( null != col && col.IsBound )
				{
					// Greys the text by replacing the fore colour; everything else is passed
					// through unchanged.
					eModified = new DrawItemEventArgs( e.Graphics, e.Font, e.Bounds, e.Index,
						e.State, SystemColors.GrayText, e.BackColor );
				}
			}

			base.OnDrawItem( eModified );
		}
	}
}
