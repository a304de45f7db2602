using System;

namespace Infragistics.Documents.Excel
{
	// Written from its callers (the column blocks and the cell formats the worksheet resolves, the CELL function, the
	// load and save managers): the data of a cell format - an element of the workbook's cache of cell formats, shared
	// by every cell, row, column or style that has the same format. Only the values its callers read are here: the
	// horizontal alignment, the locked state and the number format. A value not set (Default, or no format string)
	// resolves to the value of the Normal style of ECMA-376 Part 1 (18.8.1 alignment: general; 18.8.33 protection:
	// locked; 18.8.30 numFmtId 0: General), which is what a cell without a format of its own shows.

	/// <summary>
	/// The data of a cell format (the element the workbook keeps once for all its users).
	/// </summary>
	internal sealed class WorksheetCellFormatData : GenericCacheElementEx, IWorksheetCellFormat
	{
		#region Constants

		/// <summary>
		/// The number format of a cell without one (numFmtId 0).
		/// </summary>
		internal const string GeneralFormatString = "General";

		#endregion // Constants

		#region Member Variables

		private Workbook workbook;
		private readonly WorksheetCellFormatType type;

		private HorizontalCellAlignment alignment = HorizontalCellAlignment.Default;
		private ExcelDefaultableBoolean locked = ExcelDefaultableBoolean.Default;
		private string formatString;

		#endregion // Member Variables

		#region Constructor

		internal WorksheetCellFormatData( Workbook workbook, WorksheetCellFormatType type )
		{
			this.workbook = workbook;
			this.type = type;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The horizontal alignment set on the format (Default: not set).
		/// </summary>
		internal HorizontalCellAlignment Alignment
		{
			get { return this.alignment; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.alignment = value;
			}
		}

		/// <summary>
		/// The horizontal alignment a cell with this format shows.
		/// </summary>
		internal HorizontalCellAlignment AlignmentResolved
		{
			get { return this.alignment == HorizontalCellAlignment.Default ? HorizontalCellAlignment.General : this.alignment; }
		}

		/// <summary>
		/// The number format code set on the format (null: not set).
		/// </summary>
		internal string FormatString
		{
			get { return this.formatString; }
			set { this.formatString = value; }
		}

		/// <summary>
		/// The number format code a cell with this format shows.
		/// </summary>
		internal string FormatStringResolved
		{
			get { return this.formatString ?? WorksheetCellFormatData.GeneralFormatString; }
		}

		/// <summary>
		/// True when no value of the format is set.
		/// </summary>
		internal bool IsEmpty
		{
			get
			{
				return this.alignment == HorizontalCellAlignment.Default
					&& this.locked == ExcelDefaultableBoolean.Default
					&& this.formatString == null;
			}
		}

		/// <summary>
		/// Whether the cell is locked when the worksheet is protected (Default: not set).
		/// </summary>
		internal ExcelDefaultableBoolean Locked
		{
			get { return this.locked; }
			set
			{
				Utilities.VerifyEnumValue( value );
				this.locked = value;
			}
		}

		/// <summary>
		/// Whether a cell with this format is locked when the worksheet is protected.
		/// </summary>
		internal ExcelDefaultableBoolean LockedResolved
		{
			get { return this.locked == ExcelDefaultableBoolean.Default ? ExcelDefaultableBoolean.True : this.locked; }
		}

		/// <summary>
		/// What the format belongs to: cells, a style, or a differential format.
		/// </summary>
		internal WorksheetCellFormatType Type
		{
			get { return this.type; }
		}

		internal Workbook Workbook
		{
			get { return this.workbook; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A copy of the format for the workbook (not in any cache).
		/// </summary>
		public override object Clone( Workbook workbook )
		{
			WorksheetCellFormatData clone = new WorksheetCellFormatData( workbook, this.type );
			clone.alignment = this.alignment;
			clone.locked = this.locked;
			clone.formatString = this.formatString;
			return clone;
		}

		/// <summary>
		/// A copy of the format in the same workbook (not in any cache), to be changed and then cached.
		/// </summary>
		internal WorksheetCellFormatData CloneInternal()
		{
			return (WorksheetCellFormatData)this.Clone( this.workbook );
		}

		public override bool HasSameData( GenericCacheElement otherElement )
		{
			if ( object.ReferenceEquals( this, otherElement ) )
				return true;

			WorksheetCellFormatData other = otherElement as WorksheetCellFormatData;
			if ( other == null )
				return false;

			return this.type == other.type
				&& this.alignment == other.alignment
				&& this.locked == other.locked
				&& string.Equals( this.formatString, other.formatString, StringComparison.Ordinal );
		}

		public override int GetHashCode()
		{
			int hash = (int)this.type;
			hash = ( hash * 31 ) ^ (int)this.alignment;
			hash = ( hash * 31 ) ^ (int)this.locked;
			if ( this.formatString != null )
				hash = ( hash * 31 ) ^ this.formatString.GetHashCode();

			return hash;
		}

		#endregion // Methods
	}
}
