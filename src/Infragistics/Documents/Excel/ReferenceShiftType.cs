namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// How the references of a formula follow a shift of cells.
	/// </summary>
	internal enum ReferenceShiftType
	{
		/// <summary>
		/// A reference keeps referring to the same cells: it moves with them, grows or shrinks with its area, and
		/// becomes #REF! when its cells are deleted.
		/// </summary>
		MaintainReference,
	}
}
