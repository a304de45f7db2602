using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region Fields

		private int minWidth;
		private int maxWidth;
		private bool lockedWidth;
		private bool proportionalResize;

		#endregion // Fields

		#region MinWidth

		/// <summary>
		/// The smallest width the column can be sized to; 0 sets no minimum.
		/// </summary>
		public int MinWidth
		{
			get { return this.minWidth; }
			set
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "MinWidth", value, null );

				if ( this.minWidth != value )
				{
					this.minWidth = value;
					this.NotifyPropChange( PropertyIds.MinWidth );
				}
			}
		}

		/// <summary>
		/// Resets MinWidth to 0.
		/// </summary>
		public void ResetMinWidth( )
		{
			this.MinWidth = 0;
		}

		/// <summary>
		/// Used by property browser to determine if MinWidth should be persisted.
		/// </summary>
		protected bool ShouldSerializeMinWidth( )
		{
			return 0 != this.minWidth;
		}

		#endregion // MinWidth

		#region MaxWidth

		/// <summary>
		/// The largest width the column can be sized to; 0 sets no maximum.
		/// </summary>
		public int MaxWidth
		{
			get { return this.maxWidth; }
			set
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException( "MaxWidth", value, null );

				if ( this.maxWidth != value )
				{
					this.maxWidth = value;
					this.NotifyPropChange( PropertyIds.MaxWidth );
				}
			}
		}

		/// <summary>
		/// Resets MaxWidth to 0.
		/// </summary>
		public void ResetMaxWidth( )
		{
			this.MaxWidth = 0;
		}

		/// <summary>
		/// Used by property browser to determine if MaxWidth should be persisted.
		/// </summary>
		protected bool ShouldSerializeMaxWidth( )
		{
			return 0 != this.maxWidth;
		}

		/// <summary>
		/// The width the column may grow to: MaxWidth, but never less than MinWidth; 0 when no
		/// maximum is set.
		/// </summary>
		internal int MaxWidthActual
		{
			get { return this.maxWidth > 0 ? Math.Max( this.maxWidth, this.minWidth ) : 0; }
		}

		#endregion // MaxWidth

		#region GetColumnWidthRange

		/// <summary>
		/// The widths the column may be sized to: MinWidth and MaxWidthActual (0: no maximum), or, for a column in
		/// a group, what the group leaves it beside its other columns on the same level.
		/// </summary>
		internal void GetColumnWidthRange( bool byMouse, bool adjustGroupWidthAlso, ref int minWidth, ref int maxWidth )
		{
			minWidth = this.minWidth;
			maxWidth = this.MaxWidthActual;

			UltraGridGroup group = this.Group;
			if ( null != group )
				group.GetColumnWidthRange( byMouse, adjustGroupWidthAlso, this, ref minWidth, ref maxWidth );
		}

		#endregion // GetColumnWidthRange

		#region LockedWidth

		/// <summary>
		/// Whether the column keeps its width when the user or the layout's auto fit resizes the
		/// columns around it.
		/// </summary>
		public bool LockedWidth
		{
			get { return this.lockedWidth; }
			set
			{
				if ( this.lockedWidth != value )
				{
					this.lockedWidth = value;
					this.NotifyPropChange( PropertyIds.LockedWidth );
				}
			}
		}

		/// <summary>
		/// Resets LockedWidth to false.
		/// </summary>
		public void ResetLockedWidth( )
		{
			this.LockedWidth = false;
		}

		/// <summary>
		/// Used by property browser to determine if LockedWidth should be persisted.
		/// </summary>
		protected bool ShouldSerializeLockedWidth( )
		{
			return this.lockedWidth;
		}

		#endregion // LockedWidth

		#region ProportionalResize

		/// <summary>
		/// Whether the column takes its share of a width change of its group or of the grid.
		/// </summary>
		public bool ProportionalResize
		{
			get { return this.proportionalResize; }
			set
			{
				if ( this.proportionalResize != value )
				{
					this.proportionalResize = value;
					this.NotifyPropChange( PropertyIds.ProportionalResize );
				}
			}
		}

		/// <summary>
		/// Resets ProportionalResize to false.
		/// </summary>
		public void ResetProportionalResize( )
		{
			this.ProportionalResize = false;
		}

		/// <summary>
		/// Used by property browser to determine if ProportionalResize should be persisted.
		/// </summary>
		protected bool ShouldSerializeProportionalResize( )
		{
			return this.proportionalResize;
		}

		#endregion // ProportionalResize
	}
}
