using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A managed wrapper class for a checked rows within an UltraGridCombo control
	/// </summary>
	public class CheckedRowsCollection : Infragistics.Shared.SubObjectsCollectionBase, System.Collections.Generic.IEnumerable<UltraGridRow>
	{
		#region Private Members

		// We need a collection of all UltraGridRow's in the row collection, shown or hidden.
		//
		private System.Collections.Generic.Dictionary<object, UltraGridRow> allRows;
		/// <summary>
		/// Keyed by the data value of each checked row, so a value appears at most once even if
		/// several rows share it.
		/// </summary>
		private System.Collections.Generic.Dictionary<object, UltraGridRow> checkedRows;
		/// <summary>
		/// Starts dirty so the first access builds both dictionaries.
		/// </summary>
		private bool allDirty = true;
		private bool checkedRowsDirty = true;
		private UltraCombo ultraCombo;


		/// <summary>
		/// Cache of checked keys for Values; set to null whenever the dictionaries are rebuilt.
		/// </summary>
		private System.Collections.Generic.List<object> values;

		/// <summary>
		/// Last seen BandZero.RowFiltersVersion; a change means the row set may differ and forces a
		/// full rebuild.
		/// </summary>
		private int rowFiltersVersion = int.MinValue;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Constructor that takes a combo as an argument
		/// </summary>
		/// <param name="ultraCombo">The UltraCombo that owns this collection</param>
		internal CheckedRowsCollection( UltraCombo ultraCombo )
		{
			if ( ultraCombo == null )
				throw new ArgumentNullException( "ultraCombo" );

			this.ultraCombo = ultraCombo;

			UltraGridBand band = this.ultraCombo.DisplayLayout.BandZero;
			// Captures the current version so the first VerifyCollection does not treat it as a
			// change.
			this.rowFiltersVersion = null == band ? int.MinValue : band.RowFiltersVersion;
		}

		#endregion Constructor

		#region Private Properties

		// A collection of all UltraGridRow's in the row collection, shown or hidden.
		//
		private System.Collections.Generic.Dictionary<object, UltraGridRow> AllRows
		{
			get
			{
				this.VerifyCollection();
				return this.allRows;
			}
		}
		private System.Collections.Generic.Dictionary<object, UltraGridRow> CheckedRows
		{
			get { this.VerifyCollection( ); return this.checkedRows; }
		}


		#endregion Private Properties

		#region Public Methods and Properties

		#region Indexer

		/// <summary>
		/// Indexer that lets the user get a rowt by index
		/// </summary>
		public UltraGridRow this[ int index ]
		{
			get
			{
				// Reads the base list, which holds rows in the order they were added during the
				// last rebuild; VerifyCollection runs first so the list is current.
				this.VerifyCollection();
				return this.List[ index ] as UltraGridRow;
			}
		}

		/// <summary>
		/// Indexer that lets the user get a row by data value
		/// </summary>
		public UltraGridRow this[ object value ]
		{
			get
			{
				this.VerifyCollection();

				UltraGridRow row = null;
				this.CheckedRows.TryGetValue(value, out row);
				return row;
			}
		}

		#endregion Indexer

		#region Count

		/// <summary>
		/// Gets the number of rows in the collection
		/// </summary>
		public override int Count
		{
			get
			{	
				this.VerifyCollection();

				return this.CheckedRows.Count;
			}
		}

		#endregion Count

		#region VerifyCollection

		private void VerifyCollection()
		{
			// A changed filter version marks everything dirty; VerifyRowFiltersVersion also stores
			// the new version, so it reports each change once.
			this.allDirty = this.allDirty || this.VerifyRowFiltersVersion();

			if ( this.allDirty || this.checkedRowsDirty )
			{
				// Clear the values cache since the collection is being re-populated.
				//
				this.values = null;

				bool allDirty = this.allDirty;
				// A full rebuild always rebuilds the checked rows too, because both come from the
				// same pass over the rows.
				bool checkedRowsDirty = allDirty || this.checkedRowsDirty;

				if ( null == this.allRows )
					this.allRows = new System.Collections.Generic.Dictionary<object,UltraGridRow>( this.ultraCombo.Rows.Count );
				if ( null == this.checkedRows )
					this.checkedRows = new System.Collections.Generic.Dictionary<object,UltraGridRow>( );

				if ( allDirty )
				{
					this.allRows.Clear( );
					this.allDirty = false;
				}

				if ( checkedRowsDirty )
				{
					this.ClearCheckedRows( );
					this.checkedRowsDirty = false;
				}

				UltraGridBand band = this.ultraCombo.DisplayLayout.BandZero;

				if ( null != band )
				{
					// Without both a value column and a check-state column nothing is added,
					// leaving the collection empty.
					UltraGridColumn dataValueColumn = band != null && band.Columns.Exists( this.ultraCombo.ValueMemberResolved ) 
						? band.Columns[ this.ultraCombo.ValueMemberResolved ] : null;
					UltraGridColumn checkColumn = band != null && band.Columns.Exists( this.ultraCombo.CheckedListSettings.CheckStateMember ) 
						? band.Columns[ this.ultraCombo.CheckedListSettings.CheckStateMember ] : null;
					if ( null != dataValueColumn && null != checkColumn )
					{
						RowsCollection rows = this.ultraCombo.Rows;
						RowEnumerator e = rows.GetEnumerator( );
						while ( e.MoveNext( ) )
						{
							UltraGridRow row = e.Current;
							// Unbound columns have no data-source value, so their value is read
							// from the cell instead.
							object cellValue = checkColumn.IsBound ? row.GetCellValue( checkColumn ) : row.Cells[ checkColumn ].Value;
							object dataValue = dataValueColumn.IsBound ? row.GetCellValue( dataValueColumn ) : row.Cells[ dataValueColumn ].Value;

							// Rows whose value is null or DBNull are skipped, so they can never be
							// looked up or shown as checked.
							if ( null != dataValue && dataValue != DBNull.Value )
							{
								// On a duplicate data value the first row wins; later rows with
								// the same value are ignored.
								if ( allDirty && ! this.allRows.ContainsKey( dataValue ) )
									this.allRows.Add( dataValue, row );

								if ( checkedRowsDirty )
								{
									// Only CheckState.Checked counts; Indeterminate and Unchecked
									// rows are left out.
									CheckState checkState = CheckedListSettings.ToCheckState(checkColumn, cellValue);
									bool isChecked = CheckState.Checked == checkState;
									
									if ( isChecked && ! this.checkedRows.ContainsKey( dataValue ) )
										this.AddCheckedRow( dataValue, row );
								}
							}
						}
					}
				}
			}
		}
	
		#endregion VerifyCollection

		#region VerifyRowFiltersVersion

		private bool VerifyRowFiltersVersion()
		{
			UltraGridBand band = this.ultraCombo.DisplayLayout.BandZero;
			if (null == band)
				return false;

			int newVersion = band.RowFiltersVersion;
			// Compares and records in one step, so a second call right after returns false.
			bool ret = newVersion != this.rowFiltersVersion;
			this.rowFiltersVersion = newVersion;

			return ret;
		}

		#endregion VerifyRowFiltersVersion

		#region AddCheckedRow

		/// <summary>
		/// Keeps the base list and the dictionary in step; both must always hold the same rows.
		/// </summary>
		private void AddCheckedRow( object dataValue, UltraGridRow row )
		{
			this.List.Add( row );

			this.checkedRows.Add( dataValue, row );
		}

		#endregion AddCheckedRow

		#region ClearCheckedRows

		private void ClearCheckedRows()
		{
			this.List.Clear();
			if ( null != this.checkedRows )
				this.checkedRows.Clear( );
		}

		#endregion ClearCheckedRows

		#region DirtyAll

		/// <summary>
		/// Forces a rebuild of all rows and checked rows on the next access.
		/// </summary>
		internal void DirtyAll()
		{
			this.allDirty = true;
			this.checkedRowsDirty = true;
		}

		#endregion DirtyAll

		#region DirtyCheckedRows

		/// <summary>
		/// Rebuilds only the checked set on the next access and keeps the all-rows dictionary.
		/// </summary>
		internal void DirtyCheckedRows()
		{
			this.checkedRowsDirty = true;
		}

		#endregion DirtyCheckedRows

		#region Values

		internal System.Collections.Generic.List<object> Values
		{
			get
			{
				this.VerifyCollection( );

				if ( null == this.values )
				{
					// Order follows the dictionary enumeration, not the order of rows in the grid.
					System.Collections.Generic.Dictionary<object, UltraGridRow> checkedRows = this.CheckedRows;
					this.values = new System.Collections.Generic.List<object>(checkedRows.Count);
					foreach (System.Collections.Generic.KeyValuePair<object, UltraGridRow> entry in checkedRows)
						this.values.Add(entry.Key);
				}

				return this.values;
			}
		}

		#endregion //Values

		#region Equals

		/// <summary>
		/// Order-insensitive set comparison: null or empty matches only an empty checked set. A
		/// list containing duplicates can be wrongly rejected or accepted because only counts and
		/// membership are checked.
		/// </summary>
		internal bool Equals(System.Collections.Generic.List<object> values)
		{
			this.VerifyCollection();

			if (null == values || 0 == values.Count)
				return 0 == this.checkedRows.Count;

			if (this.checkedRows.Count != values.Count)
				return false;

			foreach (object value in values)
				if (null == this[value])
					return false;

			return true;
		}

		#endregion //Equals

		#region ToString

		/// <summary>
		/// Returns the "display text" for the checked rows in this collection.
		/// </summary>
		/// <remarks>
		/// <p class="body">The display text for each row is created by converting the value of the cell in the DisplayMember 
		/// column to a string. This display text values are separated by the ListSeparatorResolved value. </p>
		/// </remarks>
		/// <returns></returns>
		public override string ToString()
		{
			// Uses the culture's list separator when the combo has no checked-list settings.
			string s = !this.ultraCombo.HasCheckedListSettings ? 
				System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator
				: this.ultraCombo.CheckedListSettings.ListSeparatorResolved;

			return this.ToString( s );
		}

		/// <summary>
		/// Returns the "display text" for the checked rows in this collection. The checked row's display texts are 
		/// separated by the specified seperator.
		/// </summary>
		/// <param name="listSeparator">The string seperator used to separate row display text values.</param>
		/// <remarks>
		/// <p class="body">The display text for each row is created by converting the value of the cell in the DisplayMember 
		/// column to a string.</p>
		/// </remarks>
		public string ToString( string listSeparator )
		{
			this.VerifyCollection( );
			System.Collections.Generic.Dictionary<object, UltraGridRow> checkedRows = this.CheckedRows;
			if ( 0 == checkedRows.Count )
				return string.Empty;

			System.Collections.Generic.List<object> values = new System.Collections.Generic.List<object>( checkedRows.Count );
			foreach ( System.Collections.Generic.KeyValuePair<object, UltraGridRow> entry in checkedRows )
				values.Add( entry.Key );

			return this.ToString( values, listSeparator );
		}
		
		/// <summary>
		/// Values are looked up among all rows, shown or hidden, so checked values stay listed when
		/// filtered out of view.
		/// </summary>
		internal string ToString( System.Collections.IList values, string listSeparator )
		{
			if ( null == values || 0 == values.Count )
				return string.Empty;

			UltraGridBand band = this.ultraCombo.DisplayLayout.BandZero;
			string displayMemberColumnName = this.ultraCombo.DisplayMemberResolved;
			// No display column found means no text can be built and an empty string is returned.
			UltraGridColumn displayMemberColumn = band != null && band.Columns.Exists( displayMemberColumnName ) 
				? band.Columns[ displayMemberColumnName ] : null;
			if ( null == displayMemberColumn )
				return string.Empty;
			
			// Use the dictionary that contains all the rows, shown or hidden.
			// 
			this.VerifyCollection( );
			System.Collections.Generic.Dictionary<object, UltraGridRow> allRows = this.AllRows;
			if ( 0 == allRows.Count )
				return string.Empty;

			System.Collections.Generic.List<string> displayTexts = new System.Collections.Generic.List<string>( values.Count );

			for ( int i = 0; i < values.Count; i++ )
			{
				UltraGridRow row = null;
				object value = values[ i ];
				// Values with no matching row are dropped silently.
				if ( allRows.TryGetValue( value, out row ) )
				{
					string displayTextForValue = row.GetCellText( displayMemberColumn );

					// Filter out empty display texts.
					// 
					if ( ! string.IsNullOrEmpty( displayTextForValue ) )
						displayTexts.Add( displayTextForValue );
				}
			}
						
			int numTexts = displayTexts.Count;

			if ( 0 == numTexts )
				return string.Empty;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			// The separator goes only between items; for "A","B","C" with ", " the result is "A,
			// B, C".
			for ( int i = 0; i < numTexts; i++ )
			{
				sb.Append( displayTexts[ i ] );
				if ( i < numTexts - 1 )
					sb.Append( listSeparator );
			}

			return sb.ToString();
		}

		#endregion ToString

		#region Dispose

		/// <summary>
		/// Overriden. Disposes the object.
		/// </summary>
		public override void Dispose()
		{
			if ( null != this.allRows )
				this.allRows = null;

			if ( null != this.checkedRows )
				this.checkedRows = null;

			base.Dispose();
		}

		#endregion Dispose

		#region All

		/// <summary>
		/// Returns an array of all the checked rows.
		/// </summary>
		public override object[] All
		{
			get
			{
				// Built from the dictionary, so order can differ from the indexer's base list
				// order.
				System.Collections.Generic.Dictionary<object, UltraGridRow>.ValueCollection checkedRowsCollection = this.CheckedRows.Values;
				UltraGridRow[] rows = new UltraGridRow[checkedRowsCollection.Count];
				checkedRowsCollection.CopyTo( rows, 0 );

				return rows;
			}
			set
			{
				throw new System.NotSupportedException();
			}
		}

		#endregion All

		#region InitialCapacity

		/// <summary>
		/// Provides a way for inherited classes to set the initial capacity of the collection
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				// A small starting capacity; typically few rows are checked.
				return 5;
			}
		}

		#endregion InitialCapacity

		#region IsReadOnly

		/// <summary>
		/// Returns true if the collection is readonly and you cannot add or insert items in the collection or clear or nullify specific indexes in the collection.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		#endregion IsReadOnly

		#endregion Public Methods and Properties

		#region IEnumerable<UltraGridRow> Members

		/// <summary>
		/// Implements IEnumerable<UltraGridRow>
		/// </summary>
		/// <returns></returns>
		System.Collections.Generic.IEnumerator<UltraGridRow> System.Collections.Generic.IEnumerable<UltraGridRow>.GetEnumerator( )
		{
			this.VerifyCollection();

			foreach ( UltraGridRow row in this.CheckedRows.Values )
				yield return row;
		}

		#endregion
	}
}
