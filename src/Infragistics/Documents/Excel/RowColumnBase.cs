namespace Infragistics.Documents.Excel
{
	// What a row and a column have in common.

	/// <summary>
	/// The base of a row or a column of a worksheet.
	/// </summary>
	public abstract class RowColumnBase
	{
		#region Member Variables

		private readonly Worksheet worksheet;
		private int index;

		#endregion // Member Variables

		#region Constructor

		internal RowColumnBase(Worksheet worksheet, int index)
		{
			this.worksheet = worksheet;
			this.index = index;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Whether the row or column is hidden.
		/// </summary>
		public abstract bool Hidden { get; set; }

		/// <summary>
		/// The index of the row or column in the worksheet.
		/// </summary>
		public int Index
		{
			get { return this.index; }
		}

		/// <summary>
		/// The worksheet the row or column belongs to.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return this.worksheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Sets the index when the row or column moved (an insert or remove before it).
		/// </summary>
		internal virtual void InitializeIndex(int index, bool applyingChangesToTree)
		{
			this.index = index;
		}

		#endregion // Methods
	}
}
