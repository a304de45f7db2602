/*
 * Holds a shape's lock flags as plain booleans, one per lock; each starts false, so a new instance
 * locks nothing.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The locks of a shape (ECMA-376 CT_ShapeLocking).
	/// </summary>
	internal class CT_ShapeLocking
	{
		public bool NoGrp { get; set; }
		public bool NoSelect { get; set; }
		public bool NoRot { get; set; }
		public bool NoChangeAspect { get; set; }
		public bool NoMove { get; set; }
		public bool NoResize { get; set; }
		public bool NoEditPoints { get; set; }
		public bool NoAdjustHandles { get; set; }
		public bool NoChangeArrowheads { get; set; }
		public bool NoChangeShapeType { get; set; }
		/// <summary>
		/// NoTextEdit stands where a picture lock has NoCrop; the other ten flags match those of a
		/// picture.
		/// </summary>
		public bool NoTextEdit { get; set; }
	}
}
