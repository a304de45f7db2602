/*
 * Wrappers used as filter values. One tags a string as a regex or wildcard pattern; the other
 * stands for a grid column and shows as its caption in brackets. The column wrapper compares equal
 * to its bare column or to another wrapper of the same column, and it hashes as the column does.
 */
using System;
using System.Windows.Forms;







using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// This class is used to provide specially handled filter operators.
	/// </summary>
	internal class SpecialOperandClass
	{
		internal enum SpecialOperandType
		{
			Regex			= 0,
			Wildcard		= 1
		}

		private SpecialOperandType			operandType;
		private string						val;

		internal SpecialOperandClass (SpecialOperandType operandType, string val)
		{
			this.val = val;
			this.operandType = operandType;
		}

		internal SpecialOperandType OperandType
		{
			get { return operandType; }
		}

		public override string ToString()
		{
			// A null pattern prints as an empty string.
			if (null == val)
				return "";
			return val;
		}
	}

	/// <summary>
	/// Description for class ColumnValueListDataValue
	/// </summary>
	internal class ColumnValueListDataValue
	{
		internal UltraGridColumn	column;

		internal ColumnValueListDataValue( UltraGridColumn column )
		{
			// Rejecting null here lets Equals, ToString and GetHashCode use column without checks.
			if ( column == null )
				throw new ArgumentNullException();

			this.column = column;
		}

		public override bool Equals( object val )
		{
			ColumnValueListDataValue colVal = val as ColumnValueListDataValue;
			return val == this.column || ( null != colVal && colVal.column == this.column );
		}

		internal static string GetCaptionAsSingleLine( UltraGridColumn column )
		{
			string s = column.CustomFilterDialogCaptionResolved;
			// A null caption is treated as empty before being flattened to one line.
			if ( null == s )
				s = string.Empty;

			return GridUtils.ToSingleLine( s );
		}

		public static string ToString( UltraGridColumn column )
		{
			return "[" + GetCaptionAsSingleLine( column ) + "]";
		}

		public override string ToString() { return ColumnValueListDataValue.ToString( this.column ); }

		public override int GetHashCode()
		{
			return this.column.GetHashCode( );
		}
	}
}
