/*
 * Ties the column to the calc engine through a formula holder created on first need, which keeps
 * the formula and the column's calc reference. The IFormulaProvider members expose that reference,
 * the grid as calc participant and the layout's calc manager, and all three are null while the
 * column has no layout. Setting Formula, or reading CalcReference with a layout, creates the
 * holder, whereas Formula's getter, HasFormulaHolder and HasActiveFormula check for it first and
 * never create one.
 */
using System;
using System.ComponentModel;
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		private FormulaHolder formulaHolder;

		/// <summary>
		/// The formula whose values the column's cells show, calculated by the grid's calc manager.
		/// </summary>
		[DefaultValue(null)]
		public string Formula
		{
			// A column never given a formula reports null without allocating a holder.
			get { return this.HasFormulaHolder ? this.FormulaHolder.Formula : null; }
			set { this.FormulaHolder.Formula = value; }
		}

		internal bool ShouldSerializeFormula( )
		{
			return ! string.IsNullOrEmpty( this.Formula );
		}

		internal FormulaHolder FormulaHolder
		{
			get
			{
				if ( null == this.formulaHolder )
					this.formulaHolder = new FormulaHolder( this );

				return this.formulaHolder;
			}
		}

		internal bool HasFormulaHolder
		{
			get { return null != this.formulaHolder; }
		}

		internal bool HasActiveFormula
		{
			get { return this.HasFormulaHolder && this.FormulaHolder.HasActiveFormula; }
		}

		internal ColumnReference CalcReference
		{
			get { return null != this.Layout ? (ColumnReference)this.FormulaHolder.CalcReference : null; }
		}

		#region IFormulaProvider

		IUltraCalcReference IFormulaProvider.Reference
		{
			get { return this.CalcReference; }
		}

		IUltraCalcParticipant IFormulaProvider.Participant
		{
			get { return null != this.Layout ? this.Layout.Grid as IUltraCalcParticipant : null; }
		}

		IUltraCalcManager IFormulaProvider.CalcManager
		{
			get { return null != this.Layout ? this.Layout.CalcManager : null; }
		}

		/// <summary>
		/// The reference of the column's cell of a row (or of the cell itself), else the column's.
		/// </summary>
		IUltraCalcReference IFormulaProviderEx.GetReferenceFromContext( object context )
		{
			UltraGridCell cell = context as UltraGridCell;
			// A row of another band yields no cell, so the column's own reference is returned.
			if ( null == cell && context is UltraGridRow && ( (UltraGridRow)context ).Band == this.Band )
				cell = ( (UltraGridRow)context ).Cells[ this ];

			// A cell of a different column also falls through to the column's reference.
			if ( null != cell && cell.Column == this )
				return cell.CalcReference;

			return this.CalcReference;
		}

		ReferenceNode IFormulaProviderEx.FormulaDialogReferenceNode
		{
			get
			{
				ColumnReference reference = this.CalcReference;
				return null != reference ? new ReferenceNode( reference, null, false, this.Key ) : null;
			}
		}

		#endregion // IFormulaProvider
	}
}
