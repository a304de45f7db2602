namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A checkbox UI element displayed in a column header, which controls the checked state
	/// of the rows in the band as a whole.
	/// </summary>
	public class HeaderCheckBoxUIElement : CheckBoxUIElement
	{		
		internal const int HEADERCHECKBOXPADDING = 3;

		#region Constructor

		public HeaderCheckBoxUIElement( UIElement parent ) : base ( parent )
		{
        }

		#endregion Constructor
		
		#region Column

		/// <summary>
		/// This attribute allows us to access the UltraGridColumn objects associated with the UIElement. 
		/// </summary>
		/// <returns>The object that is the data context of the element.</returns>
		public UltraGridColumn Column
		{
			get
			{	
				return (UltraGridColumn)this.GetContext(typeof(UltraGridColumn));
			}
		}

		#endregion Column
		
		#region Rows

		/// <summary>
		/// This property allows us to retrieve the rows collection the header check box will manage. 
		/// In case of the row filters, this will be the filtered collection (a ViewableRowsCollection) 
		/// </summary>
		/// <returns>The object that is the data context of the element.</returns>
		public RowsCollection Rows
		{
			get
			{	
				return (RowsCollection)this.GetContext(typeof(RowsCollection));
			}
		}

		#endregion Rows

		#region Header

		/// <summary>
		/// This attribute allows us to access the column Header  the UIElement is associated with. 
		/// </summary>
		/// <returns>The ColumnHeader object.</returns>
		public ColumnHeader Header
		{
			get
			{	
				return (ColumnHeader)this.GetContext(typeof(ColumnHeader));
			}
		}

		#endregion	Header

		#region Grid

		/// <summary>
		/// This attribute allows us to access the Grid. 
		/// </summary>
		/// <returns>The UltraGridBase object.</returns>
		public UltraGridBase Grid
		{
			get
			{	
				return (UltraGridBase)this.GetContext(typeof(UltraGridBase));
			}
		}

		#endregion	Grid

		#region DrawBackColor

		/// <summary>
		/// Touch metrics skip the base back color, so only the checkbox glyph is painted.
		/// </summary>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			if ( this.AreTouchMetricsEnabled )
				return;
			
			base.DrawBackColor(ref drawParams);
		}	
	
		#endregion

		/// <summary>
		/// Called when the element has been clicked.
		/// </summary>
		protected internal override void OnClick()
		{
			// Only do the click logic if the left button was click down'd on the element.
			//
			if (this.leftButtonDown)
				this.DoClick();

			// The flag is cleared after every click, so a later click without a fresh left press
			// does not toggle the rows.
			this.leftButtonDown = false;
		}

		/// <summary>
		/// Does nothing with no column, no grid, or at design time. Otherwise it runs the base
		/// click first and then pushes the resulting CheckState to the rows.
		/// </summary>
		private void DoClick()
		{
			UltraGridColumn column = this.Column;

			UltraGridBase grid = column != null ? column.GetGrid() : null;
			if (grid == null || grid.DesignMode)
				return;

			RowsCollection rows  = this.Rows;

			// We should do the click since the logic there also ensures that the cell is 
			// still in edit mode so we can do the check logic below.
			//
			base.OnClick();

			if (column != null)
			{
				HeaderCheckBoxSynchronization syncState = column.HeaderCheckBoxSynchronizationResolved;

				switch ( syncState )
				{
					case HeaderCheckBoxSynchronization.None:
					{
						break;
					}
					case HeaderCheckBoxSynchronization.Band:
					{
						// A null rows collection applies the state to the whole band. The return
						// keeps the per-collection update below from also running.
						column.SetHeaderCheckedState(null, this.CheckState);
						return;
					}

					case HeaderCheckBoxSynchronization.RowsCollection:
					{
						break;
					}

					default:
					{
						break;
					}
				}

				// None, RowsCollection and any other value reach this point. They update only the
				// rows collection in this element's context, and only when there is one.
				if (rows != null)
					column.SetHeaderCheckedState(rows, this.CheckState);
			}
		}
	}
}
