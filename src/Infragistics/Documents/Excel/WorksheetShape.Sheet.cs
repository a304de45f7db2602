namespace Infragistics.Documents.Excel
{
	public abstract partial class WorksheetShape
	{
		#region Properties

		/// <summary>
		/// Gets the sheet (worksheet or chartsheet) whose shapes hold the shape, directly or through a group; null while
		/// no sheet holds it.
		/// </summary>
		public virtual Sheet Sheet
		{
			get
			{
				IWorksheetShapeOwner owner = this.Owner;

				Sheet sheet = owner as Sheet;
				if ( sheet != null )
					return sheet;

				WorksheetShape group = owner as WorksheetShape;
				if ( group != null )
					return group.Sheet;

				return this.Worksheet;
			}
		}

		/// <summary>
		/// Gets the workbook of the sheet that holds the shape; null while no sheet holds it.
		/// </summary>
		public Workbook Workbook
		{
			get
			{
				Sheet sheet = this.Sheet;
				return sheet != null ? sheet.Workbook : null;
			}
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Throws when the shape cannot be turned or flipped.
		/// </summary>
		internal virtual void VerifyOrientationChange()
		{
		}

		#endregion // Methods
	}
}
