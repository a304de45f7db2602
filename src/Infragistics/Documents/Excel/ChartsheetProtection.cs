namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The protection of a chartsheet: while it is protected, what the user may still change (the objects of the
	/// chart, the chart's contents).
	/// </summary>
	public class ChartsheetProtection : SheetProtection
	{
		internal ChartsheetProtection( Chartsheet chartsheet )
			: base( chartsheet )
		{
		}

		/// <summary>
		/// Whether the contents of the chart may be edited while the chartsheet is protected.
		/// </summary>
		public bool AllowEditContents { get; internal set; }

		/// <summary>
		/// Whether the objects of the chart may be edited while the chartsheet is protected.
		/// </summary>
		public bool AllowEditObjects { get; internal set; }

		/// <summary>
		/// Protects the chartsheet with the password (null for none); an option left null keeps its value. Nothing
		/// changes when the chartsheet is protected already.
		/// </summary>
		internal void Protect( object password, bool? allowEditObjects, bool? allowEditContents )
		{
			if ( this.PasswordInfo.IsProtected )
				return;

			if ( allowEditObjects.HasValue )
				this.AllowEditObjects = allowEditObjects.Value;

			if ( allowEditContents.HasValue )
				this.AllowEditContents = allowEditContents.Value;

			this.PasswordInfo.Protect( password );
		}
	}
}
