using System;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridLayout
	{
		/// <summary>
		/// The calc manager of the layout's grid, which calculates the formulas of its columns and
		/// summaries.
		/// </summary>
		internal IUltraCalcManager CalcManager
		{
			get { return null != this.grid ? this.grid.CalcManager : null; }
		}

		/// <summary>
		/// The layout's root reference in the calc network.
		/// </summary>
		internal GridReference CalcReference
		{
			get
			{
				if ( null == this.calcReference && null != this.grid )
					this.calcReference = new GridReference( this );

				return this.calcReference;
			}
		}

		/// <summary>
		/// Whether the calc manager is not told of the layout's changes: while they are suspended,
		/// and while the layout has no grid.
		/// </summary>
		internal bool CalcManagerNotificationsSuspended
		{
			get { return this.calcManagerNotificationsSuspended_Counter > 0 || null == this.grid; }
		}

		internal void SuspendCalcManagerNotifications( )
		{
			this.calcManagerNotificationsSuspended_Counter++;
		}

		internal void ResumeCalcManagerNotifications( )
		{
			if ( this.calcManagerNotificationsSuspended_Counter > 0 )
				this.calcManagerNotificationsSuspended_Counter--;
		}
	}
}
