using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The base of the shapes of a worksheet (images, comments, charts, drawn shapes, groups), held by a
	/// <see cref="WorksheetShapeCollection"/>.
	/// </summary>
	public abstract partial class WorksheetShape
	{
		// A shape made through the API gets the defaults of its kind (its fill and outline).
		internal WorksheetShape()
			: this( true )
		{
		}

		/// <summary>
		/// Makes a shape; a shape read from a file (initializeDefaults false) gets only what the file gives it.
		/// </summary>
		internal WorksheetShape( bool initializeDefaults )
		{
			if ( initializeDefaults )
				this.InitializeDefaults();
		}

		// The default fill and outline (WorksheetShape.Fill.cs).
		partial void InitializeDefaults();
	}
}
