using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The special filter operands registered by name, so that a filter condition saved with a special operand
	/// (written by its name) gets the operand back when it is loaded.
	/// </summary>
	public static class SpecialFilterOperands
	{
		private static readonly Dictionary<string, SpecialFilterOperand> registeredOperands =
			new Dictionary<string, SpecialFilterOperand>( StringComparer.Ordinal );

		/// <summary>
		/// Registers the operand under its name; an operand registered earlier under the same name is replaced.
		/// </summary>
		public static void Register( SpecialFilterOperand operand )
		{
			if ( null == operand )
				throw new ArgumentNullException( "operand" );

			lock ( registeredOperands )
				registeredOperands[ operand.Name ] = operand;
		}

		/// <summary>
		/// The operand registered under the name; null when there is none.
		/// </summary>
		public static SpecialFilterOperand GetRegisteredOperand( string name )
		{
			if ( null == name )
				return null;

			SpecialFilterOperand operand;

			lock ( registeredOperands )
				return registeredOperands.TryGetValue( name, out operand ) ? operand : null;
		}
	}
}
