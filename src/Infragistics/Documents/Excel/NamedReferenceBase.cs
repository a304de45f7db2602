using System;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A name formulas can use: its text, its scope (the workbook, or one worksheet for a local name), what it stands
	/// for, and the calc reference the calculation engine resolves it through.
	/// </summary>
	public abstract partial class NamedReferenceBase
	{
		#region Member Variables

		private string name;
		private readonly object scope;
		private readonly bool isBuiltIn;
		private SingleTargetFormula formulaInternal;
		private string comment;
		private bool hidden;
		private bool isFunction;
		private bool isMacroName;

		#endregion // Member Variables

		#region Constructor

		internal NamedReferenceBase( string name, object scope, bool isBuiltIn )
			: this( scope, isBuiltIn )
		{
			this.Name = name;
		}

		/// <summary>
		/// A name whose text is set after it is made (through <see cref="Name"/>).
		/// </summary>
		internal NamedReferenceBase( object scope, bool isBuiltIn )
		{
			this.scope = scope;
			this.isBuiltIn = isBuiltIn;
		}

		#endregion // Constructor

		#region Base Class Overrides

		public override string ToString()
		{
			return this.name;
		}

		#endregion // Base Class Overrides

		#region Methods

		/// <summary>
		/// Gets the text of a built-in name (as Excel writes it, e.g. "Print_Area"; ECMA-376 Part 1 §18.2.5, the
		/// "_xlnm." prefix is added where the name is written).
		/// </summary>
		internal static string NameFromBuiltInName( BuiltInName builtInName )
		{
			switch ( builtInName )
			{
				case BuiltInName.ConsolidateArea: return "Consolidate_Area";
				case BuiltInName.AutoOpen: return "Auto_Open";
				case BuiltInName.AutoClose: return "Auto_Close";
				case BuiltInName.Extract: return "Extract";
				case BuiltInName.Database: return "Database";
				case BuiltInName.Criteria: return "Criteria";
				case BuiltInName.PrintArea: return "Print_Area";
				case BuiltInName.PrintTitles: return "Print_Titles";
				case BuiltInName.Recorder: return "Recorder";
				case BuiltInName.DataForm: return "Data_Form";
				case BuiltInName.AutoActivate: return "Auto_Activate";
				case BuiltInName.AutoDeactivate: return "Auto_Deactivate";
				case BuiltInName.SheetTitle: return "Sheet_Title";
				case BuiltInName.FilterDatabase: return "_FilterDatabase";
			}

			throw new ArgumentOutOfRangeException( "builtInName" );
		}

		// The built-in name whose text the name is, without regard to case; null for none.
		private static BuiltInName? BuiltInNameFromName( string name )
		{
			for ( BuiltInName builtInName = BuiltInName.ConsolidateArea; builtInName <= BuiltInName.FilterDatabase; builtInName++ )
			{
				if ( String.Equals( name, NamedReferenceBase.NameFromBuiltInName( builtInName ), StringComparison.OrdinalIgnoreCase ) )
					return builtInName;
			}

			return null;
		}

		/// <summary>
		/// Makes the formula the formula of the name (<see cref="NamedReference"/> also sets it in the calculation
		/// network).
		/// </summary>
		internal virtual void SetFormulaInternal( SingleTargetFormula formula, bool canClearPreviouslyCalculatedValue )
		{
			this.formulaInternal = formula;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets or sets the text of the name.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set
			{
				if ( value == null )
					throw new ArgumentNullException( "value" );

				this.name = value;
			}
		}

		/// <summary>
		/// Gets the scope of the name: the workbook (or workbook reference) for a global name, the worksheet for a
		/// local one.
		/// </summary>
		public object Scope
		{
			get { return this.scope; }
		}

		/// <summary>
		/// Whether the name is a built-in name: made as one, or named with the text of one (Print_Area,
		/// _FilterDatabase, ...), as Excel takes such a name.
		/// </summary>
		internal bool IsBuiltIn
		{
			get { return this.isBuiltIn || NamedReferenceBase.BuiltInNameFromName( this.name ).HasValue; }
		}

		/// <summary>
		/// Gets the built-in name the text of the name is (the first one for another name).
		/// </summary>
		internal BuiltInName BuiltInName
		{
			get { return NamedReferenceBase.BuiltInNameFromName( this.name ).GetValueOrDefault(); }
		}

		/// <summary>
		/// Gets or sets the comment of the name.
		/// </summary>
		public string Comment
		{
			get { return this.comment; }
			set { this.comment = value; }
		}

		/// <summary>
		/// Whether the name is hidden (not shown to the user: the names the workbook keeps for its own use).
		/// </summary>
		internal bool Hidden
		{
			get { return this.hidden; }
			set { this.hidden = value; }
		}

		/// <summary>
		/// Whether the name stands for a function or command (the definedName function attribute).
		/// </summary>
		internal bool IsFunction
		{
			get { return this.isFunction; }
			set { this.isFunction = value; }
		}

		/// <summary>
		/// Whether the name is the name of a macro (the definedName vbProcedure and xlm attributes).
		/// </summary>
		internal bool IsMacroName
		{
			get { return this.isMacroName; }
			set { this.isMacroName = value; }
		}

		internal virtual NameType Type
		{
			get { return NameType.Normal; }
		}

		/// <summary>
		/// Gets the calc reference the calculation engine resolves the name through.
		/// </summary>
		internal abstract IExcelCalcReference CalcReference { get; }

		/// <summary>
		/// Gets or sets the formula of the name (a name of another workbook keeps the formula its link part gives;
		/// <see cref="NamedReference"/> sets its own in the calculation network).
		/// </summary>
		internal virtual SingleTargetFormula FormulaInternal
		{
			get { return this.formulaInternal; }
			set { this.formulaInternal = value; }
		}

		/// <summary>
		/// Gets the workbook the name is defined in: the workbook reference (or a worksheet reference of it) that is
		/// its scope for a name of another workbook, this workbook's own reference for a name of the workbook or one of
		/// its worksheets; null for a name in no workbook.
		/// </summary>
		internal WorkbookReferenceBase WorkbookReference
		{
			get
			{
				WorkbookReferenceBase workbookReference = this.scope as WorkbookReferenceBase;
				if ( workbookReference != null )
					return workbookReference;

				WorksheetReference worksheetReference = this.scope as WorksheetReference;
				if ( worksheetReference != null )
					return worksheetReference.WorkbookReference;

				Workbook workbook = this.scope as Workbook;
				if ( workbook == null )
				{
					Sheet sheet = this.scope as Sheet;
					workbook = sheet != null ? sheet.Workbook : null;
				}

				return workbook != null ? workbook.CurrentWorkbookReference : null;
			}
		}

		#endregion // Properties
	}
}
