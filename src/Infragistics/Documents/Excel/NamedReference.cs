using System;
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Collections;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A defined name of a workbook: a name with a formula, scoped to the workbook or to one worksheet.
	/// </summary>
	public class NamedReference : NamedReferenceBase
	{
		#region Member Variables

		private readonly NamedReferenceCollection collection;
		private NamedCalcReference calcReference;
		private SingleTargetFormula formula;
		private bool isInitializing;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Makes a name of the collection's workbook (the name is not added to the collection).
		/// </summary>
		internal NamedReference( NamedReferenceCollection collection, object scope )
			: this( collection, scope, false )
		{
		}

		internal NamedReference( NamedReferenceCollection collection, object scope, bool hidden )
			: base( scope, false )
		{
			this.collection = collection;
			this.Hidden = hidden;
		}

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// The calc reference that owns the name's formula; made when first asked for and kept.
		/// </summary>
		internal override IExcelCalcReference CalcReference
		{
			get
			{
				if ( this.calcReference == null )
					this.calcReference = new NamedCalcReference( this );

				return this.calcReference;
			}
		}

		#endregion // Base Class Overrides

		#region Methods

		/// <summary>
		/// Sets the formula of the name, read in the workbook's cell reference mode.
		/// </summary>
		public void SetFormula( string formula )
		{
			Workbook workbook = this.Workbook;
			this.SetFormula( formula, workbook != null ? workbook.CellReferenceMode : CellReferenceMode.A1 );
		}

		/// <summary>
		/// Sets the formula of the name, read in the given cell reference mode and the workbook's culture.
		/// </summary>
		public void SetFormula( string formula, CellReferenceMode cellReferenceMode )
		{
			Workbook workbook = this.Workbook;
			this.SetFormula( formula, cellReferenceMode, workbook != null ? workbook.CultureResolved : CultureInfo.CurrentCulture );
		}

		/// <summary>
		/// Sets the formula of the name, read in the given cell reference mode and culture.
		/// </summary>
		public void SetFormula( string formula, CellReferenceMode cellReferenceMode, CultureInfo culture )
		{
			if ( formula == null )
				throw new ArgumentNullException( "formula" );

			FormulaContext context = FormulaParser.CreateFormulaContext( this.Workbook, this.Scope as Sheet, null, -1,
				culture, cellReferenceMode, FormulaType.NamedReferenceFormula );

			SingleTargetFormula parsed = (SingleTargetFormula)Formula.Parse( formula, FormulaType.NamedReferenceFormula, context, null );
			this.SetFormulaInternal( parsed, true );
		}

		/// <summary>
		/// Makes the formula the formula of the name and, in a workbook, of its calc reference.
		/// </summary>
		internal override void SetFormulaInternal( SingleTargetFormula formula, bool canClearPreviouslyCalculatedValue )
		{
			this.formula = formula;

			if ( this.Workbook == null )
				return;

			RefBase reference = this.CalcReference as RefBase;
			if ( reference != null )
				reference.SetFormula( formula, canClearPreviouslyCalculatedValue );
		}

		/// <summary>
		/// Called when the name joins the workbook's names: its formula joins the calculation. The hidden _FilterDatabase
		/// name of a worksheet gives the worksheet's filter region (an .xls file keeps the region in that name alone).
		/// </summary>
		internal void OnAddedToCollection()
		{
			if ( this.formula != null )
				this.SetFormulaInternal( this.formula, false );

			Worksheet worksheet = this.Scope as Worksheet;
			if ( worksheet != null && this.formula != null && this.IsBuiltIn && this.BuiltInName == BuiltInName.FilterDatabase )
				worksheet.FilterSettings.SynchronizeWithNamedReference( this, false );
		}

		/// <summary>
		/// The cells the formula refers to, one region per reference; null when the formula is not made of references
		/// only (e.g. a constant or a calculation).
		/// </summary>
		private List<WorksheetRegion> GetReferencedRegionsHelper()
		{
			if ( this.formula == null || this.formula.PostfixTokenList == null )
				return null;

			Workbook workbook = this.Workbook;
			FormulaContext context = new FormulaContext( workbook, this.formula );

			List<WorksheetRegion> regions = new List<WorksheetRegion>();
			foreach ( FormulaToken token in this.formula.PostfixTokenList )
			{
				// A list of references (A1,B2:C3) is kept as the references and the union operators between them.
				if ( token is UnionOperator || token is ParenToken )
					continue;

				OperandToken operand = token as OperandToken;
				if ( operand == null )
					return null;

				IExcelCalcReference calcValue = operand.GetCalcValue( context ) as IExcelCalcReference;
				RefBase reference = calcValue != null ? ExcelCalcEngine.GetResolvedReference( calcValue ) as RefBase : null;
				if ( reference == null )
					return null;

				IList<WorksheetRegion> group = reference.GetRegionGroup();
				if ( group == null || group.Count == 0 )
					return null;

				regions.AddRange( group );
			}

			return regions.Count > 0 ? regions : null;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the formula of the name (null when none is set).
		/// </summary>
		public Formula Formula
		{
			get { return this.formula; }
		}

		internal override SingleTargetFormula FormulaInternal
		{
			get { return this.formula; }
			set { this.SetFormulaInternal( value, true ); }
		}

		/// <summary>
		/// True while the name, formula and hidden state of a new name are filled in.
		/// </summary>
		internal bool IsInitializing
		{
			get { return this.isInitializing; }
			set { this.isInitializing = value; }
		}

		/// <summary>
		/// Gets the cell the formula refers to, when it refers to one cell only; otherwise null.
		/// </summary>
		public WorksheetCell ReferencedCell
		{
			get
			{
				WorksheetRegion region = this.ReferencedRegion;
				if ( region == null || region.IsSingleCell == false )
					return null;

				return region.Worksheet.Rows[ region.FirstRow ].Cells[ region.FirstColumn ];
			}
		}

		/// <summary>
		/// Gets the region the formula refers to, when it refers to one region (or cell) only; otherwise null.
		/// </summary>
		public WorksheetRegion ReferencedRegion
		{
			get
			{
				List<WorksheetRegion> regions = this.GetReferencedRegionsHelper();
				if ( regions == null || regions.Count != 1 )
					return null;

				return regions[ 0 ];
			}
		}

		/// <summary>
		/// Gets the regions the formula refers to, when it is a list of references; otherwise null.
		/// </summary>
		public WorksheetRegion[] ReferencedRegions
		{
			get
			{
				List<WorksheetRegion> regions = this.GetReferencedRegionsHelper();
				return regions != null ? regions.ToArray() : null;
			}
		}

		internal object ScopeInternal
		{
			get { return this.Scope; }
		}

		/// <summary>
		/// Gets the workbook of the name.
		/// </summary>
		public Workbook Workbook
		{
			get
			{
				if ( this.collection != null && this.collection.Workbook != null )
					return this.collection.Workbook;

				Workbook workbook = this.Scope as Workbook;
				if ( workbook != null )
					return workbook;

				Sheet sheet = this.Scope as Sheet;
				return sheet != null ? sheet.Workbook : null;
			}
		}

		#endregion // Properties
	}
}
