/*
 * Holds a line's settings: fill, dash, join and end shapes, plus width, cap, compound type and pen
 * alignment.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// The properties of a line (ECMA-376 CT_LineProperties, the ln element).
	/// </summary>
	internal class CT_LineProperties
	{
		public IEG_LineFillProperties Fill { get; set; }
		public IEG_LineDashProperties LineDash { get; set; }
		/// <summary>
		/// A join object such as the bevel, miter or round one; its visitor tells which.
		/// </summary>
		public IEG_LineJoinProperties LineJoin { get; set; }
		/// <summary>
		/// Head and tail use the same end type, but each is its own instance.
		/// </summary>
		public CT_LineEndProperties HeadEnd { get; set; }
		public CT_LineEndProperties TailEnd { get; set; }
		/// <summary>
		/// Null leaves an attribute unset.
		/// </summary>
		public ST_LineWidth? W { get; set; }
		public ST_LineCap? Cap { get; set; }
		public ST_CompoundLine? Cmpd { get; set; }
		public ST_PenAlignment? Algn { get; set; }
	}
}
