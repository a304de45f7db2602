using System;
using System.Diagnostics;
using System.Linq;

namespace Infragistics.Documents.Excel
{
	// A built-in cell style - its type (the builtinId) and outline level name it, and it can be reset to its preset
	// format.

	/// <summary>
	/// A built-in style of a workbook.
	/// </summary>
	[DebuggerDisplay( "Built-in style: {Name,nq}" )]
	internal partial class WorkbookBuiltInStyle : WorkbookStyle
	{
		#region Member Variables

		private readonly BuiltInStyleType _type;
		private readonly byte _outlineLevel;
		private bool _isCustomized;

		#endregion // Member Variables

		#region Constructor

		internal WorkbookBuiltInStyle( Workbook workbook, IWorksheetCellFormat styleFormat, BuiltInStyleType type, byte outlineLevel )
			: base( workbook, styleFormat )
		{
			_type = type;

			// Only the row and column level styles have an outline level (1 to 7 in the name, 0 to 6 stored).
			if ( type == BuiltInStyleType.RowLevel || type == BuiltInStyleType.ColumnLevel )
				_outlineLevel = outlineLevel;
		}

		#endregion // Constructor

		#region Properties

		internal override StyleCategory Category
		{
			get { return StyleCategory.BuiltIn; }
		}

		public override bool IsBuiltIn
		{
			get { return true; }
		}

		/// <summary>
		/// Whether the style's format was changed from its preset (customBuiltin).
		/// </summary>
		internal bool IsCustomized
		{
			get { return _isCustomized; }
			set { _isCustomized = value; }
		}

		internal override bool IsNormalStyle
		{
			get { return _type == BuiltInStyleType.Normal; }
		}

		/// <summary>
		/// The name of the built-in style; it cannot be changed.
		/// </summary>
		public override string Name
		{
			get { return WorkbookStyleCollection.GetBuiltInStyleName( _type, _outlineLevel ); }
			set
			{
				if ( value != this.Name )
					throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_BuiltInStyleName" ) );
			}
		}

		/// <summary>
		/// The outline level of a row or column level style (0 for RowLevel_1).
		/// </summary>
		internal byte OutlineLevel
		{
			get { return _outlineLevel; }
		}

		// The Normal style and a changed built-in style are always saved, the others while a format uses them.
		internal override bool ShouldSaveIn2003
		{
			get { return this.IsNormalStyle || _isCustomized || base.ShouldSaveIn2003; }
		}

		internal override bool ShouldSaveIn2007
		{
			get { return this.IsNormalStyle || _isCustomized || base.ShouldSaveIn2007; }
		}

		internal BuiltInStyleType Type
		{
			get { return _type; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// A change of the Normal style's font changes the workbook's default font (the worksheets measure their default
		/// row height again).
		/// </summary>
		internal override void OnCellFormatValueChanged( WorksheetCellFormatOptions associatedStyleOption )
		{
			if ( this.IsNormalStyle && this.Workbook != null && ( associatedStyleOption & WorksheetCellFormatOptions.ApplyFontFormatting ) != 0 )
				this.Workbook.OnDefaultFontChanged();

			base.OnCellFormatValueChanged( associatedStyleOption );
		}

		/// <summary>
		/// A copy of the style for the workbook.
		/// </summary>
		internal WorkbookBuiltInStyle Clone( Workbook workbook )
		{
			WorkbookBuiltInStyle clone = new WorkbookBuiltInStyle( workbook, this.StyleFormatInternal.CloneInternal( workbook, false ), _type, _outlineLevel );
			clone._isCustomized = _isCustomized;
			return clone;
		}

		/// <summary>
		/// Gives the style the format of its preset again (the Normal style without a preset: no values of its own).
		/// </summary>
		public override void Reset()
		{
			WorkbookBuiltInStyle preset = WorkbookStyleCollection.PresetCellStyles.FirstOrDefault( s => s._type == _type && s._outlineLevel == _outlineLevel );

			if ( preset != null )
				this.StyleFormatInternal.SetFormatting( preset.StyleFormatInternal );
			else
				this.StyleFormatInternal.ResetFormatOptions( WorkbookStyleCollection.AllFormatOptions );

			this.StyleFormatInternal.FormatOptions = preset != null ? preset.StyleFormatInternal.FormatOptions : WorkbookStyleCollection.AllFormatOptions;
			_isCustomized = false;
		}

		#endregion // Methods
	}
}
