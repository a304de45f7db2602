namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
	/// Parameters that control how a row is processed during an export.
	/// </summary>
	public class ProcessRowParams
	{
	   private bool skipDescendats;
		private bool skipSiblings;
		private bool terminateExport;
		private bool skipRow;
		
		

		#region ProcessRowParams

		/// <summary>
		/// Initializes the process row parameters. 
		/// </summary>
		public ProcessRowParams( )
		{
			// All flags start false, so by default a row is exported together with its siblings
			// and descendants.
			this.Reset();
		}

		#endregion ProcessRowParams

		#region SkipDescendants

		/// <summary>
		/// Whether the replicator should skip exporting this row's children.
		/// </summary>
		public bool SkipDescendants
		{
			get
			{
				return this.skipDescendats;
			}

			set
			{				
				this.skipDescendats = value;
			}
		}

		#endregion SkipDescendants

		#region SkipSiblings

		/// <summary>
		/// Whether the replicator should skip exporting all other siblings of the current row.
		/// </summary>
		public bool SkipSiblings
		{
			get
			{
				return this.skipSiblings;
			}

			set
			{
				this.skipSiblings = value;
			}
		}

		#endregion SkipSiblings

		#region TerminateExport

		/// <summary>
		/// Whether the replicator should cease exporting.
		/// </summary>
		public bool TerminateExport
		{
			get
			{
				return this.terminateExport;
			}
			
			set
			{
				this.terminateExport = value;
			}
		}

		#endregion //TerminateExport

		#region Reset

		internal void Reset( )
		{
			// Clears the per-row decisions so the same instance can be reused for the next row.
			this.SkipDescendants = false;
			this.SkipSiblings    = false;
			this.TerminateExport = false;
			this.SkipRow         = false;
		} 

		#endregion Reset
		#region SkipRow

		/// <summary>
		/// Gets or sets whether the replciator should skip exporting the row.
		/// </summary>
		/// <remarks>
		/// <para class="body">By default, this property will have a value of <see langword="false"/>, meaning that the row will be part of the export operation. Under some scenarios - where rows have no functional value to the client - the row may need to be skipped during the export operation. Since we do not want to skip the descendants of this row, only this row itself, <see cref="ProcessRowParams.SkipDescendants"/> would not be a valid way to specify the desired functionality. Consequently, for this purpose, the <see cref="ProcessRowParams.SkipRow"/> property exists to allow the developer to skip a row during the export operation while still exporting the descendants of the skipped row.</para>
		/// </remarks>
		/// <seealso cref="ProcessRowParams.SkipDescendants"/>
		public bool SkipRow
		{
			get { return this.skipRow; }
			set { this.skipRow = value; }
		} 
		#endregion //SkipRow
	}
}
