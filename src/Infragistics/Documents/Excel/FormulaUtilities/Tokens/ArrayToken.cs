/*
 * Holds an array constant from a formula as a jagged grid of Constant values. GetCalcValue
 * converts the grid once into a two-dimensional ExcelCalcValue array and returns that same array
 * on later calls. IsEquivalentTo compares two grids element by element. ToString writes the braced
 * literal, using a value separator derived from the context culture's decimal separator.
 */
#region Using directives

using System;
using System.Text;

using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Constants;
using Infragistics.Documents.Excel.Serialization;

#endregion Using directives

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	internal class ArrayToken : OperandToken
	{
		#region Member Variables

		/// <summary>
		/// Indexed [outer, inner] to match values[outer][inner], and stays null until GetCalcValue
		/// first runs.
		/// </summary>
		private Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue[,] arrayForCalcManager;
		/// <summary>
		/// The outer length and the first inner array's length set the grid size, and every inner
		/// array is read as if it had that first length.
		/// </summary>
		private Constant[][] values;

		#endregion //Member Variables

		#region Ctor

		public ArrayToken ( TokenClass tokenClass )
			: base( tokenClass )
		{
		}

		/// <summary>
		/// Tokens built from values always start in the Array token class.
		/// </summary>
		public ArrayToken ( Constant[][] values )
			: this( TokenClass.Array )
		{
			this.values = values;
		}

		#endregion //Ctor

		#region Delegated

		#region FormulaTokenVisitor methods

		public override void Accept ( FormulaTokenVisitor visitor ) { visitor.VisitArrayToken( this ); }
		public override TResult Accept<TResult> ( FormulaTokenVisitor<TResult> visitor ) { return visitor.VisitArrayToken( this ); }
		public override TResult Accept<TArgument, TResult> ( FormulaTokenVisitor<TArgument, TResult> visitor, TArgument argument ) { return visitor.VisitArrayToken( this, argument ); }

		#endregion	// FormulaTokenVisitor methods

		#region GetCalcValue

		public override object GetCalcValue( FormulaContext context )
		{
			// The converted values are cached after the first call.
			if ( this.arrayForCalcManager == null )
			{
				int rowCount = this.values.Length;
				// An empty outer array throws here because values[0] is read, and an inner array
				// shorter than the first one throws inside the loop below.
				int columnCount = this.values[ 0 ].Length;

				this.arrayForCalcManager = new Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue[ rowCount, columnCount ];

				for ( int j = 0; j < columnCount; j++ )
				{
					for ( int i = 0; i < rowCount; i++ )
					{
						this.arrayForCalcManager[ i, j ] = new Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue( this.values[ i ][ j ].CalcValue );
					}
				}
			}

			return this.arrayForCalcManager;
		}

		#endregion	// GetCalcValue

		#region IsEquivalentTo

		/// <summary>
		/// Retuns true if the values in this Token are equivalent to the values of the comparison token.
		/// </summary>
		/// <param name="sourceContext">The context of this instance.</param>
		/// <param name="comparisonToken">FormulaToken to compare to this instance</param>
		/// <param name="comparisonContext">The context of the comparison instance.</param>
		/// <returns>True if the values in this token are equivalent to the values of the comparison token.</returns>
		public override bool IsEquivalentTo( FormulaContext sourceContext, FormulaToken comparisonToken, FormulaContext comparisonContext )
		{
			if ( false == base.IsEquivalentTo( sourceContext, comparisonToken, comparisonContext ) )
				return false;

			ArrayToken comparisonArrayToken = (ArrayToken)comparisonToken;

			// The outer lengths and then the first inner lengths must match before any element is
			// compared, and the cast above runs only after base.IsEquivalentTo has accepted the
			// token.
			if ( this.values.Length != comparisonArrayToken.values.Length )
				return false;

			if ( this.values[ 0 ].Length != comparisonArrayToken.values[ 0 ].Length )
				return false;

			int rowCount = this.values.Length;
			int columnCount = this.values[ 0 ].Length;

			for ( int j = 0; j < columnCount; j++ )
			{
				for ( int i = 0; i < rowCount; i++ )
				{
					// Elements are compared with Constant.Equals, and the first mismatch returns
					// false.
					if ( !this.values[ i ][ j ].Equals( comparisonArrayToken.values[ i ][ j ] ) )
						return false;
				}
			}

			return true;
		}

		#endregion //IsEquivalentTo

		#region Token

		public override Token Token
		{
			get
			{
				switch ( this.TokenClass )
				{
					case TokenClass.Reference:

						return Token.ArrayR;


					case TokenClass.Value:

						return Token.ArrayV;


					case TokenClass.Array:

						return Token.ArrayA;
				}

				// Any class other than Reference, Value or Array falls back to ArrayV.
				return Token.ArrayV;
			}
		}

		#endregion //Token

		#region ToString

		public override string ToString( FormulaContext context, GetFormulaStringInfo getFormulaStringInfo )
		{
			string decimalSeparator = context.Culture.NumberFormat.NumberDecimalSeparator;
			// The value separator comes from FormulaParser, based on the culture's decimal
			// separator.
			char matrixValueSeparator = FormulaParser.GetMatrixValueSeparatorResolved( decimalSeparator );

			StringBuilder builder = new StringBuilder( "{" );

			// Example: values {{1,2},{3,4}} with a ',' separator gives {1,3;2,4}, because each ';'
			// group holds one inner index taken across all the outer arrays.
			int columns = this.values.Length;
			int rows = this.values[ 0 ].Length;

			// Write the string out in the order that it was defined in the formula, which is in rows
			for ( int i = 0; i < rows; i++ )
			{
				for ( int j = 0; j < columns; j++ )
				{
					builder.Append( this.values[ j ][ i ].ToString( context.Culture ) );
					if ( j != columns - 1 )
					{
						builder.Append( matrixValueSeparator );
					}
				}
				if ( i != rows - 1 )
					builder.Append( ';' );
			}
			builder.Append( '}' );

			return builder.ToString();
		}

		#endregion //ToString

		#region Values

		public Constant[][] Values
		{
			get { return this.values; }
			set { this.values = value; }
		}

		#endregion //Values

		#endregion //Delegated
	}

}
