using System;
using System.ComponentModel;
using System.IO;

namespace Infragistics.Documents.Excel
{ 
	/// <summary>
	/// Provides static methods used to write <see cref="Workbook"/> objects to a BIFF8 file or stream.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete( "Deprecated. The BIFF8Writer class has been replaced by the Save instance methods of Workbook." )]
	public class BIFF8Writer
	{
		/// <summary>
		/// The private constructor prevents instances, since every member is static.
		/// </summary>
		private BIFF8Writer()
		{	
		}

		#region Public Methods

		/// <summary>
		/// Writes the data from the <see cref="Workbook"/> object to a BIFF8 formatted file. 
		/// </summary>
		/// <param name="workbook">The workbook to write.</param>
		/// <param name="fileName">The name of the file to write the workbook to.</param>
		/// <exception cref="System.ArgumentNullException">Thrown if the <paramref name="workbook"/> is null.</exception>
		public static void WriteWorkbookToFile( Workbook workbook, string fileName )
		{
			// Only workbook is checked; fileName and outStream are passed to Save without any
			// check of their own.
			if( workbook == null )
				throw new ArgumentNullException( "workbook", Utilities.GetString( "LE_ArgumentNullException_Workbook" ) );

			// Passing null as the second argument keeps whatever default Save applies, so no
			// format or options are chosen here.
			workbook.Save( fileName, null );
		}

		/// <summary>
		/// Writes the data from the <see cref="Workbook"/> object to a BIFF8 formatted stream. 
		/// </summary>
		/// <param name="workbook">The workbook to write.</param>
		/// <param name="outStream">The stream to write the data to.</param>
		/// <exception cref="System.ArgumentNullException">Thrown if the <paramref name="workbook"/> is null.</exception>
		public static void WriteWorkbookToStream( Workbook workbook, System.IO.Stream outStream )
		{
			if( workbook == null )
				throw new ArgumentNullException( "workbook", Utilities.GetString( "LE_ArgumentNullException_Workbook" ) );

			workbook.Save( outStream, null );
		}

		/// <summary>
		/// Writes the data from the <see cref="Workbook"/> object to a BIFF8 formatted stream. 
		/// </summary>
		/// <param name="workbook">The workbook to write.</param>
		/// <param name="outStream">The stream to write the data to.</param>
		/// <exception cref="System.ArgumentNullException">Thrown if the <paramref name="workbook"/> is null.</exception>
		public static void WriteWorkbookToStreamEx( Workbook workbook, System.IO.Stream outStream )
		{
			// This does exactly the same as WriteWorkbookToStream, and both forward the stream to
			// Workbook.Save.
			if( workbook == null )
				throw new ArgumentNullException( "workbook", Utilities.GetString( "LE_ArgumentNullException_Workbook" ) );

			workbook.Save( outStream, null );
		}
		#endregion // END Public Methods
	}
}
