using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region Fields

		// Only a clone has clone data; it keeps the column it was cloned from and the width and
		// visible position the clone proposes.
		private ColumnCloneData cloneData;

		// Set on a clone handed to event handlers in place of the live column.
		internal bool isCloneForEvents;

		#endregion // Fields

		#region Clone

		/// <summary>
		/// Creates a clone of the source column: a column of the same band and key with the
		/// source's settings, that remembers the source and its width and visible position.
		/// </summary>
		internal UltraGridColumn( UltraGridColumn source ) : this( source.band, source.Key )
		{
			this.cloneData = new ColumnCloneData( );
			this.InitializeFrom( source, PropertyCategories.All );

			this.cloneData.clonedFromCol = source;
			this.cloneData.width = source.Width;
			this.cloneData.visiblePosition = source.Header.VisiblePosition;
		}

		/// <summary>
		/// A clone of the column, for events that propose a change to it before it is made.
		/// </summary>
		internal UltraGridColumn Clone( )
		{
			return new UltraGridColumn( this );
		}

		/// <summary>
		/// The clone data of a clone; null for a live column.
		/// </summary>
		internal ColumnCloneData CloneData
		{
			get { return this.cloneData; }
		}

		/// <summary>
		/// The column a clone was cloned from; null for a live column.
		/// </summary>
		internal UltraGridColumn ClonedFromColumn
		{
			get { return null != this.cloneData ? this.cloneData.clonedFromCol : null; }
		}

		#endregion // Clone
	}
}
