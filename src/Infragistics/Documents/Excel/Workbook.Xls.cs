using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.StructuredStorage;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords;

namespace Infragistics.Documents.Excel
{
	// What the workbook keeps of an .xls file ([MS-XLS]) beside its model: the settings of workbook records the model
	// has no other place for, the drawing group's properties, the theme as read, the object ids other objects hold,
	// and the other streams of the compound file, written back with the workbook.
	public partial class Workbook
	{
		#region Static Variables

		/// <summary>
		/// Reads an .xls file into the workbook; set by the .xls load manager when its type is initialized.
		/// </summary>
		internal static Func<Workbook, Stream, string, WorkbookLoadOptions, WorkItem> _LoadBIFF8Func;

		/// <summary>
		/// Writes the workbook as an .xls file; set by the .xls save manager when its type is initialized.
		/// </summary>
		internal static Func<Workbook, Stream, WorkbookSaveOptions, WorkItem> _SaveBIFF8Func;

		#endregion // Static Variables

		#region Member Variables

		private readonly List<ushort> reservedObjIds = new List<ushort>();
		private readonly Dictionary<string, byte[]> additionalStructuredStorageFiles = new Dictionary<string, byte[]>( StringComparer.OrdinalIgnoreCase );

		#endregion // Member Variables

		#region Properties

		/// <summary>
		/// Whether the external data of the workbook is refreshed when it is opened (REFRESHALL).
		/// </summary>
		internal bool RefreshAll { get; set; }

		/// <summary>
		/// The range shown when the workbook is embedded as an OLE object (OLESIZE), if the file gives one.
		/// </summary>
		internal WorksheetRegionAddress? OleSize { get; set; }

		/// <summary>
		/// Whether a sheet written to an .xls file had ActiveX controls (ACTIVEXMARKER).
		/// </summary>
		internal bool Has2003ActiveXMarker { get; set; }

		/// <summary>
		/// Whether the file loaded was encrypted with an open password (FILEPASS).
		/// </summary>
		internal bool WasOpenPasswordUsedOnLoad { get; set; }

		/// <summary>
		/// The primary and tertiary properties of the drawing group ([MS-ODRAW] OfficeArtDggContainer), as read.
		/// </summary>
		internal List<PropertyTableBase_PropertyValue> DrawingProperties1 { get; set; }

		internal List<PropertyTableBase_PropertyValue> DrawingProperties3 { get; set; }

		/// <summary>
		/// The theme of a THEME record as read (the zip package of a theme part) and the version number it came with.
		/// </summary>
		internal byte[] CustomThemeData { get; set; }

		internal uint CustomThemeDataIndex { get; set; }

		/// <summary>
		/// The object ids of the drawing objects other objects (OLE objects) hold: a save gives them to no other object.
		/// </summary>
		internal List<ushort> ReservedObjIds
		{
			get { return this.reservedObjIds; }
		}

		/// <summary>
		/// The streams of the compound file the workbook was read from that the model does not hold, by their path.
		/// </summary>
		internal Dictionary<string, byte[]> AdditionalStructuredStorageFiles
		{
			get { return this.additionalStructuredStorageFiles; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Reads the .xls file in the stream into the workbook.
		/// </summary>
		internal static void LoadXls( Workbook workbook, Stream stream, WorkbookLoadOptions loadOptions )
		{
			RuntimeHelpers.RunClassConstructor( typeof( WorkbookLoadManagerExcel2003 ).TypeHandle );
			Workbook.RunSynchronously( _LoadBIFF8Func( workbook, stream, "stream", loadOptions ) );
		}

		/// <summary>
		/// Writes the workbook to the stream as an .xls file.
		/// </summary>
		internal void SaveXls( Stream stream, WorkbookSaveOptions saveOptions )
		{
			RuntimeHelpers.RunClassConstructor( typeof( WorkbookSaveManagerExcel2003 ).TypeHandle );
			Workbook.RunSynchronously( _SaveBIFF8Func( this, stream, saveOptions ) );
		}

		private static void RunSynchronously( WorkItem workItem )
		{
			if ( workItem == null )
				return;

			if ( workItem.IsComplete == false )
				WorkItemScheduler.Synchronous().Execute( workItem );

			workItem.RethrowIfExceptional();
		}

		/// <summary>
		/// Keeps a stream of the compound file the workbook was read from.
		/// </summary>
		internal void CacheAdditionalStructuredStorageFile( string path, Stream stream )
		{
			byte[] data = new byte[ stream.Length - stream.Position ];
			stream.Read( data, 0, data.Length );
			this.additionalStructuredStorageFiles[ path ] = data;
		}

		/// <summary>
		/// Keeps every stream under the storage that the load read into the model or that a save makes again: all but
		/// the workbook stream, the property sets (the document properties) and the encryption stream.
		/// </summary>
		internal void CacheAdditionalStructuredStorageFiles( StructuredStorageManager manager, DirectoryEntry storage, string path )
		{
			foreach ( DirectoryEntry child in storage.Children )
			{
				string childPath = path.Length == 0 ? child.Name : path + "/" + child.Name;

				if ( child.IsStorage )
				{
					this.CacheAdditionalStructuredStorageFiles( manager, child, childPath );
					continue;
				}

				if ( child.Type != DirectoryEntryType.Stream || path.Length == 0 && Workbook.IsStreamOfTheModel( child.Name ) )
					continue;

				if ( this.additionalStructuredStorageFiles.ContainsKey( childPath ) == false )
					this.additionalStructuredStorageFiles[ childPath ] = manager.GetData( child );
			}
		}

		private static bool IsStreamOfTheModel( string name )
		{
			switch ( name.ToLowerInvariant() )
			{
				case "workbook":
				case "book":
				case "\x0005summaryinformation":
				case "\x0005documentsummaryinformation":
				case "encryption":
					return true;
			}

			return false;
		}

		/// <summary>
		/// Refuses the password a file was opened with.
		/// </summary>
		internal void ThrowInvalidPasswordException()
		{
			throw new InvalidPasswordException();
		}

		/// <summary>
		/// Refuses a file encrypted with an algorithm that cannot be read.
		/// </summary>
		internal static void ThrowEncryptionAlgorithmNotSupportedException()
		{
			throw new NotSupportedException( "The encryption algorithm of the file is not supported." );
		}

		#endregion // Methods
	}
}
