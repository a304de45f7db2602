using System;

namespace Infragistics.Documents.Excel.Serialization
{
	#region SheetSerializationCache Class

	/// <summary>
	/// What the save of a workbook works out for a sheet before its parts or records are written: the shapes on it
	/// and the ids given to them, and the relationship of the sheet's background picture.
	/// </summary>
	internal class SheetSerializationCache
	{
		#region Properties

		/// <summary>
		/// The relationship id of the background picture's image part, once that part is written.
		/// </summary>
		public string ImageBackgroundId { get; set; }

		/// <summary>
		/// The highest shape id given on the sheet.
		/// </summary>
		public uint MaxAssignedShapeId { get; set; }

		/// <summary>
		/// The shapes of the sheet, the patriarch (the sheet's drawing container) included.
		/// </summary>
		public int NumberOfShapes { get; set; }

		/// <summary>
		/// The shape id of the sheet's patriarch.
		/// </summary>
		public uint PatriarchShapeId { get; set; }

		#endregion // Properties
	}

	#endregion // SheetSerializationCache Class
}
