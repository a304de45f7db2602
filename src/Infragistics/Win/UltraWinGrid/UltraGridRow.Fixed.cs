using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridRow
	{
		/// <summary>
		/// Whether the row is fixed (on top or at the bottom of its rows).
		/// </summary>
		internal bool FixedResolved
		{
			get { return FixedRowStyle.Default != this.FixedResolvedLocation; }
		}

		/// <summary>
		/// Whether the row is one of its rows' fixed rows, shown on top or at the bottom as its
		/// band's FixedRowStyle says. Fixing the row moves it after the rows fixed before it;
		/// unfixing it puts it back in the sort order of the other rows.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool Fixed
		{
			get
			{
				RowsCollection rows = this.ParentCollection;
				return null != rows && rows.HasFixedRowsBeenAllocated && rows.FixedRows.Contains( this );
			}
			set
			{
				if ( value == this.Fixed )
					return;

				RowsCollection rows = this.ParentCollection;
				if ( value )
				{
					rows.FixedRows.Add( this );
					rows.MoveFixedRowsToProperLocation( );
				}
				else
				{
					rows.FixedRows.Remove( this );
					rows.MoveRowToCorrectSortOrder( this );
				}

				UltraGridLayout layout = this.Layout;
				if ( null != layout )
				{
					layout.BumpGrandVerifyVersion( );
					layout.DirtyGridElement( );
				}
			}
		}

		/// <summary>
		/// A click on the row's fixed row indicator fixes the row, or unfixes it when it is fixed.
		/// </summary>
		internal void OnFixedRowIndicatorClicked( )
		{
			this.Fixed = ! this.Fixed;
		}
	}
}
