/*
 * Holds the data types used to read and write Excel 2007 workbook parts. FormatSchemeSerializer
 * writes a DrawingML format scheme through a part manager. The LegacyShape classes carry VML shape
 * attributes, and LegacyShapeData also computes an eight-value anchor from a shape's corner cells.
 * ProtectionInfo and SerializationNumberFormatInfo are built from resolved
 * WorksheetCellFormatData, and their ApplyTo methods copy values back onto format data.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal class FormatSchemeSerializer
	{
		public FormatSchemeSerializer(Worksheet ws)
		{
			this.Worksheet = ws;
		}

		public Worksheet Worksheet { get; private set; }

		/// <summary>
		/// Static, so the Worksheet property is not used here. The part manager's XmlWriteManager
		/// is passed to DMLExtensions.Save, which writes the style matrix under the fmtScheme
		/// element name in the DrawingML namespace.
		/// </summary>
		public static void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, Serialization.XLSX.DML.CT_StyleMatrix fmtScheme)
		{
			XmlWriteManager writer = partManager.XmlWriteManager;
			Serialization.XLSX.DML.DMLExtensions.Save(fmtScheme, partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fmtScheme");
		}
	}

	/// <summary>
	/// Pairs the raw VML document bytes with the shape data list. Both references are stored
	/// exactly as given.
	/// </summary>
	internal class LegacyDrawingHFInfo
	{
		public readonly byte[] VmlDocumentContent;
		public readonly List<LegacyShapeData> ShapeData;

		public LegacyDrawingHFInfo(byte[] vmlDocumentContent, List<LegacyShapeData> shapeData)
		{
			this.VmlDocumentContent = vmlDocumentContent;
			this.ShapeData = shapeData;
		}
	}

	internal class LegacyShapeData : ILegacyShapeData
	{
		/// <summary>
		/// Layout: [0] left column index, [1] its x offset in pixels, [2] top row index, [3] its y
		/// offset in pixels; [4] to [7] hold the same four values for the bottom-right corner.
		/// </summary>
		private int[] _anchorData;
		private ImageHolder _imageHolder;
		private WorksheetShape _shape;

		#region Attributes

		public bool? AutoFill;
		public bool? AutoLine;
		public bool? AutoPict;
		public ST_CF? CF;
		public int? Checked;
		public bool? ColHidden;
		public int? Column;
		public bool? DefaultSize;
		public int? DropLines;
		public string DropStyle;
		public int? Dx;
		public bool? FirstButton;
		public Formula FmlaMacro { get; set; }
		public string FmlaLink;
		public string FmlaRange;
		public bool HasShadow;
		public string ImageId;
		public int? Inc;
		public ST_InsetMode? InsetMode;
		public LegacyShapeLockData LockElement;
		public string LCT;
		public int? Max;
		public int? Min;
		public bool? MapOCX;
		public bool? MoveWithCells;
		public bool? NoThreeD;
		public ST_ObjectType ObjectType;
		public int? Page;
		public LegacyShapePathData PathElement;
		public bool? PrintObject;
		public int? Row;
		public bool? RowHidden;
		public int Sel;
		public string SelType;
		public string ShapeId;
		public bool? SizeWithCells;
		public string SpId;
		public string Style;
		public bool? Stroked;
		public string StrokeColor;
		public UnknownStructure TextBoxCache;
		public string TextHAlign;
		public string TextVAlign;
		public string Type;
		public int? Val;
		public bool? Visible;
		#endregion //Attributes

		public LegacyShapeData() 
		{
			// Starts at all zeros, so AnchorData returns a full eight-element array even if
			// InitializeAnchorData is never called or skips the fill.
			this._anchorData = new int[]
				{
					0,0,
					0,0,
					0,0,
					0,0
				};
		}

		/// <summary>
		/// The shape is recorded in every case. The anchor is filled only when both corner cells
		/// have a worksheet; otherwise it keeps its earlier values, which are zeros from the
		/// constructor.
		/// </summary>
		public void InitializeAnchorData(WorksheetShape shape)
		{
			_shape = shape;
			Worksheet worksheet = shape.Worksheet;
			if (shape.TopLeftCornerCell.Worksheet != null &&
				shape.BottomRightCornerCell.Worksheet != null)
			{
				this._anchorData[0] = shape.TopLeftCornerCellInternal.ColumnIndex;
				this._anchorData[2] = shape.TopLeftCornerCellInternal.RowIndex;

				this._anchorData[4] = shape.BottomRightCornerCellInternal.ColumnIndex;
				this._anchorData[6] = shape.BottomRightCornerCellInternal.RowIndex;
				
				double columnWidthInPixels = (double)worksheet.GetColumnWidthInPixels(shape.TopLeftCornerCellInternal.ColumnIndex, true);
				// The corner position is a percentage of the cell's size. For example, a 65-pixel
				// column with X = 50 gives 32.5, which rounds away from zero to 33.
				this._anchorData[1] = (int)MathUtilities.MidpointRoundingAwayFromZero(columnWidthInPixels * (double)shape.TopLeftCornerPosition.X / 100);
				double rowHeightInPixels = (double)worksheet.GetRowHeightInPixels( shape.TopLeftCornerCellInternal.RowIndex, true);
				this._anchorData[3] = (int)MathUtilities.MidpointRoundingAwayFromZero(rowHeightInPixels * (double)shape.TopLeftCornerPosition.Y / 100);

				columnWidthInPixels = (double)worksheet.GetColumnWidthInPixels(shape.BottomRightCornerCellInternal.ColumnIndex, true);
				this._anchorData[5] = (int)MathUtilities.MidpointRoundingAwayFromZero(columnWidthInPixels * (double)shape.BottomRightCornerPosition.X / 100);
				rowHeightInPixels = (double)worksheet.GetRowHeightInPixels(shape.BottomRightCornerCellInternal.RowIndex, true);
				this._anchorData[7] = (int)MathUtilities.MidpointRoundingAwayFromZero(rowHeightInPixels * (double)shape.BottomRightCornerPosition.Y / 100);
			}
		}

		#region Properties

		public int [] AnchorData
		{
			get
			{
				return this._anchorData;
			}
		}

		public ImageHolder ImageHolder
		{
			get { return _imageHolder; }
			set { _imageHolder = value; }
		}

		public WorksheetShape Shape
		{
			get { return _shape; }
		}

		/// <summary>
		/// Null attributes count as visible. The shape is hidden only when Visible is explicitly
		/// false, or when RowHidden or ColHidden is explicitly true.
		/// </summary>
		public bool VisibleResolved
		{
			get
			{
				if ((this.Visible == false) || 
					(this.RowHidden == true) ||
					(this.ColHidden == true))
					return false;

				return true;
			}
		}

		#endregion //Properties
	}

	internal class LegacyShapeTypeData
	{
		#region Attributes
		public string					Id;
		public string Coordsize;
		public float? Spt;
		public string Path;

		public LegacyShapeStrokeData	StrokeElement;
		public LegacyShapePathData		PathElement;
		public LegacyShapeLockData		LockElement;
		#endregion //Attributes
	}

	internal class LegacyShapeStrokeData
	{
		#region Attributes
		public ST_StrokeJoinStyle? JoinStyle;
		#endregion //Attributes
	}

	internal class LegacyShapePathData
	{
		#region Attributes
		public bool? ShadowOk;
		public bool? ExtrusionOk;
		public bool? StrokeOk;
		public bool? FillOk;
		public bool? GradientShapeOk;
		public ST_ConnectType? ConnectType;
		#endregion //Attributes
	}

	internal class LegacyShapeLockData
	{
		#region Attributes
		public ST_Ext? Ext;
		public bool? Rotation;
		public bool? ShapeType;
		#endregion //Attributes
	}

	#region Excel 14 File info types

	/// <summary>
	/// Both flags are nullable, and null means not specified.
	/// </summary>
	internal class ProtectionInfo
	{
		#region Private Vars

		private bool? hidden = null;
		private bool? locked = null;

		#endregion Private Vars

		public override bool Equals(object obj)
		{
			return ProtectionInfo.HasSameData(this, obj as ProtectionInfo);
		}

		/// <summary>
		/// Convert.ToInt32 maps a null flag to 0, just as it maps false, so those two cases hash
		/// alike. Shifting locked by one bit keeps locked and hidden from cancelling each other
		/// out.
		/// </summary>
		public override int GetHashCode()
		{
			int hash = 0;

			hash ^= Convert.ToInt32(hidden);
			hash ^= (Convert.ToInt32(locked) << 1);

			return hash;
		}

		public bool? Hidden
		{
			get { return this.hidden; }
			set { this.hidden = value; }
		}

		public bool? Locked
		{
			get { return this.locked; }
			set { this.locked = value; }
		}

		public bool IsDefault
		{
			get { return !hidden.HasValue && !locked.HasValue; }
		}

		/// <summary>
		/// Only Locked is copied onto formatData; Hidden is not written.
		/// </summary>
		internal void ApplyTo(WorksheetCellFormatData formatData)
		{
			formatData.Locked = XlsxUtilities.ToExcelDefaultableBoolean(this.Locked);
		}

		public static ProtectionInfo CreateProtectionInfo( WorksheetCellFormatData formatData )
		{
			return CreateProtectionInfo( formatData, false );
		}

		/// <summary>
		/// Returns null when Locked resolves to True and creation isn't forced. Otherwise Locked
		/// becomes true only for a resolved True, and Hidden stays null. For example, forceCreate
		/// with Locked resolved True gives Locked = true.
		/// </summary>
		public static ProtectionInfo CreateProtectionInfo( WorksheetCellFormatData formatData, bool forceCreate )
		{
			ExcelDefaultableBoolean locked = formatData.LockedResolved;

			// it's ok to determine default protection by locked = true only, as 
			// hidden=false is already the default protection.
			// 
			if ( !forceCreate &&
				 locked == ExcelDefaultableBoolean.True )
				return null;

			ProtectionInfo protectionInfo = new ProtectionInfo();
			protectionInfo.Locked = ( locked == ExcelDefaultableBoolean.True );

			return ( protectionInfo );
		}

		internal static bool HasSameData(ProtectionInfo prot1, ProtectionInfo prot2)
		{
			if (prot1 == null && prot2 == null)
				return true;

			if (prot1 == null || prot2 == null)
				return false;

			// The value and HasValue are compared together, so null and false count as different.
			if (prot1.hidden.GetValueOrDefault() == prot2.hidden.GetValueOrDefault() && prot1.hidden.HasValue == prot2.hidden.HasValue)
			{
				if (prot1.locked.GetValueOrDefault() == prot2.locked.GetValueOrDefault() && prot1.locked.HasValue == prot2.locked.HasValue)
					return true;
			}

			return false;
		}
	}

	internal class SerializationNumberFormatInfo
	{
		public string FormatCode { get; set; }
		public uint FormatId { get; set; }

		/// <summary>
		/// A non-empty FormatCode takes priority and ends the method.
		/// </summary>
		internal void ApplyTo( WorksheetCellFormatData formatData )
		{
			if ( !string.IsNullOrEmpty( FormatCode ) )
			{
				formatData.FormatString = FormatCode;
				return;
			}

			if (this.FormatId >= 0 )
			{
				// FormatId is cast to int and used as an index into the workbook's Formats
				// collection.
				formatData.FormatString = formatData.Workbook.Formats[(int)FormatId];
				return;
			}
		}

		/// <summary>
		/// Reads the resolved format index and stores it as FormatId. FormatCode comes from
		/// Formats.GetFormatForSave for that same index.
		/// </summary>
		public static SerializationNumberFormatInfo CreateNumberFormatInfo( WorksheetCellFormatData formatData )
		{
			int formatIndex = formatData.FormatStringIndexResolved;
			
			SerializationNumberFormatInfo numberFormat = new SerializationNumberFormatInfo();
			numberFormat.FormatCode = formatData.Workbook.Formats.GetFormatForSave(formatIndex );
			numberFormat.FormatId = (uint) formatIndex;

			return numberFormat;
		}
	}

	#endregion // Excel 14 File info types
}
