using System;
using System.Collections.Generic;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel
{
	// The workbook's document properties, its protection, the calculation settings a file stores beside the calculation
	// mode, and the parts a file holds that the object model does not read (VBA project, connections, pivot caches,
	// slicer caches, the Office extensibility parts), kept as they were loaded so that a save writes them back.
	public partial class Workbook
	{
		#region Static Variables

		/// <summary>
		/// Reads an .xlsx file into the workbook; set by the .xlsx load manager when its type is initialized.
		/// </summary>
		internal static Func<Workbook, System.IO.Stream, WorkbookLoadOptions, WorkItem> _LoadXLSXFunc;

		/// <summary>
		/// Writes the workbook as an .xlsx file; set by the .xlsx save manager when its type is initialized.
		/// </summary>
		internal static Func<Workbook, System.IO.Stream, WorkbookSaveOptions, WorkItem> _SaveXLSXFunc;

		#endregion // Static Variables

		#region Member Variables

		private DocumentProperties documentProperties;
		private WorkbookProtection protection;
		private Precision precision = Precision.UseRealCellValues;
		private bool recalculateBeforeSave = true;
		private bool saveExternalLinkedValues = true;
		private string vbaObjectName;
		private BinaryData vbaData2007;
		private List<PivotCacheInfo> pivotCaches;
		private List<PivotCacheInfo> pivotCaches2009;
		private List<BinaryData> slicerCaches;
		private List<BinaryData> customXmlParts;
		private List<BinaryData> customXmlPropertiesParts;

		#endregion // Member Variables

		#region DocumentProperties

		/// <summary>
		/// The properties of the document (author, title, ...), saved with the workbook.
		/// </summary>
		public DocumentProperties DocumentProperties
		{
			get
			{
				if ( this.documentProperties == null )
					this.documentProperties = new DocumentProperties( this );

				return this.documentProperties;
			}
		}

		#endregion // DocumentProperties

		#region Protection

		/// <summary>
		/// The protection of the workbook's structure and windows.
		/// </summary>
		public WorkbookProtection Protection
		{
			get
			{
				if ( this.protection == null )
					this.protection = new WorkbookProtection( this );

				return this.protection;
			}
		}

		/// <summary>
		/// True while the workbook is protected.
		/// </summary>
		public bool IsProtected
		{
			get { return this.protection != null && this.protection.PasswordInfo.IsProtected; }
		}

		#endregion // Protection

		#region Precision

		/// <summary>
		/// Whether formulas calculate with the stored values of the cells or with the values as they are displayed.
		/// </summary>
		public Precision Precision
		{
			get { return this.precision; }
			set
			{
				if ( this.precision == value )
					return;

				Utilities.VerifyEnumValue( value );
				this.precision = value;
			}
		}

		#endregion // Precision

		#region RecalculateBeforeSave

		/// <summary>
		/// Whether a workbook in manual calculation mode is calculated before it is saved.
		/// </summary>
		public bool RecalculateBeforeSave
		{
			get { return this.recalculateBeforeSave; }
			set { this.recalculateBeforeSave = value; }
		}

		#endregion // RecalculateBeforeSave

		#region SaveExternalLinkedValues

		/// <summary>
		/// Whether the values of the external workbooks the formulas reference are saved with the workbook.
		/// </summary>
		public bool SaveExternalLinkedValues
		{
			get { return this.saveExternalLinkedValues; }
			set { this.saveExternalLinkedValues = value; }
		}

		#endregion // SaveExternalLinkedValues

		#region VBA

		/// <summary>
		/// The VBA project of a macro-enabled file, kept as loaded (null when the workbook has none).
		/// </summary>
		internal BinaryData VBAData2007
		{
			get { return this.vbaData2007; }
			set { this.vbaData2007 = value; }
		}

		/// <summary>
		/// The name the VBA project gives the workbook.
		/// </summary>
		internal string VBAObjectName
		{
			get { return this.vbaObjectName; }
			set { this.vbaObjectName = value; }
		}

		#endregion // VBA

		#region Round-trip parts

		/// <summary>
		/// The connections part, kept as loaded.
		/// </summary>
		internal RoundTripControlData ExternalConnectionsCache { get; set; }

		/// <summary>
		/// The Office 2007 extensibility part (custom UI), kept as loaded.
		/// </summary>
		internal RoundTripControlData Office2007ExtensibilityCache { get; set; }

		/// <summary>
		/// The Office 2010 extensibility part (custom UI), kept as loaded.
		/// </summary>
		internal RoundTripControlData Office2010ExtensibilityCache { get; set; }

		#endregion // Round-trip parts

		#region Pivot caches

		internal bool HasPivotCaches
		{
			get { return this.pivotCaches != null && this.pivotCaches.Count != 0; }
		}

		internal bool HasPivotCaches2009
		{
			get { return this.pivotCaches2009 != null && this.pivotCaches2009.Count != 0; }
		}

		/// <summary>
		/// Keeps a pivot cache of the workbook's pivotCaches element.
		/// </summary>
		internal void AddPivotCache( PivotCacheInfo pivotCache )
		{
			if ( this.pivotCaches == null )
				this.pivotCaches = new List<PivotCacheInfo>();

			this.pivotCaches.Add( pivotCache );
		}

		/// <summary>
		/// Keeps a pivot cache of the workbook's 2009 extension (x14:pivotCaches).
		/// </summary>
		internal void AddPivotCache2009( PivotCacheInfo pivotCache )
		{
			if ( this.pivotCaches2009 == null )
				this.pivotCaches2009 = new List<PivotCacheInfo>();

			this.pivotCaches2009.Add( pivotCache );
		}

		internal IEnumerable<PivotCacheInfo> GetPivotCaches()
		{
			return (IEnumerable<PivotCacheInfo>)this.pivotCaches ?? new PivotCacheInfo[0];
		}

		internal IEnumerable<PivotCacheInfo> GetPivotCaches2009()
		{
			return (IEnumerable<PivotCacheInfo>)this.pivotCaches2009 ?? new PivotCacheInfo[0];
		}

		#endregion // Pivot caches

		#region Slicer caches

		internal bool HasSlicerCaches
		{
			get { return this.slicerCaches != null && this.slicerCaches.Count != 0; }
		}

		/// <summary>
		/// Keeps a slicer cache part of the workbook's 2009 extension.
		/// </summary>
		internal void AddSlicerCache( BinaryData slicerCache )
		{
			if ( this.slicerCaches == null )
				this.slicerCaches = new List<BinaryData>();

			this.slicerCaches.Add( slicerCache );
		}

		internal IEnumerable<BinaryData> GetSlicerCaches()
		{
			return (IEnumerable<BinaryData>)this.slicerCaches ?? new BinaryData[0];
		}

		#endregion // Slicer caches

		#region Custom XML parts

		/// <summary>
		/// The custom XML data parts (customXml/item#.xml), kept as loaded; null when the workbook has none.
		/// </summary>
		internal List<BinaryData> CustomXmlParts
		{
			get { return this.customXmlParts; }
		}

		/// <summary>
		/// The properties parts of the custom XML data parts (customXml/itemProps#.xml), in the same order; null when
		/// the workbook has none.
		/// </summary>
		internal List<BinaryData> CustomXmlPropertiesParts
		{
			get { return this.customXmlPropertiesParts; }
		}

		internal void AddCustomXmlPart( BinaryData customXmlPart )
		{
			if ( this.customXmlParts == null )
				this.customXmlParts = new List<BinaryData>();

			this.customXmlParts.Add( customXmlPart );
		}

		internal void AddCustomXmlPropertiesPart( BinaryData customXmlPropertiesPart )
		{
			if ( this.customXmlPropertiesParts == null )
				this.customXmlPropertiesParts = new List<BinaryData>();

			this.customXmlPropertiesParts.Add( customXmlPropertiesPart );
		}

		#endregion // Custom XML parts

		#region Open password

		/// <summary>
		/// Whether the workbook has the password it was opened with (the load options'), with which a save encrypts it.
		/// </summary>
		internal bool HasOpenPassword
		{
			get { return this.openPassword != null || this.openPasswordSecure != null; }
		}

		/// <summary>
		/// The open password as UTF-16 bytes; null when there is none.
		/// </summary>
		internal byte[] GetOpenPasswordUnicode()
		{
			if ( this.HasOpenPassword == false )
				return null;

			return Utilities.GetPasswordUnicode( this.openPassword, this.openPasswordSecure );
		}

		/// <summary>
		/// The encryption an .xlsx file saved with an open password gets.
		/// </summary>
		internal Infragistics.Documents.Core.MsoCrypto.OleDataSpacesEncryptionMode Preferred2007EncryptionMode { get; set; }

		/// <summary>
		/// The encryption an .xls file saved with an open password gets.
		/// </summary>
		internal Infragistics.Documents.Core.MsoCrypto.InPlaceTransformEncryptionMode Preferred2003EncryptionMode { get; set; }

		#endregion // Open password
	}
}
