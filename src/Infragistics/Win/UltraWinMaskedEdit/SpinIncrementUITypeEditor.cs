using Infragistics.Shared;
using System.Runtime.InteropServices;
using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	#region SpinIncrementUITypeEditor Class

	/// <summary>
	/// A UITypeEditor that allows setting primitive types using a simple TextBox.
	/// </summary>
	[ComVisible(false)]
	public class SpinIncrementUITypeEditor : PrimitiveTypeUITypeEditor
	{
		#region Properties

		#region Protected

		#region IsTypeSupported

		/// <summary>
		/// Returns true if the type is supported by the <see cref="SpinIncrementUITypeEditor"/>.
		/// </summary>
		/// <param name="type">The type to check for.</param>
		/// <returns>True for the numeric types and <see cref="DateTimeIncrement"/>; otherwise false.</returns>
		protected override bool IsTypeSupported(Type type)
		{
			// Only the built-in integer and floating-point types, decimal and DateTimeIncrement
			// can be stepped. Char, bool, string and every other type report false.
			if (type == typeof(Int16) ||
				type == typeof(UInt16) ||
				type == typeof(Int32) ||
				type == typeof(UInt32) ||
				type == typeof(Int64) ||
				type == typeof(UInt64) ||
				type == typeof(byte) ||
				type == typeof(sbyte) ||
				type == typeof(float) ||
				type == typeof(double) ||
				type == typeof(decimal) ||
				type == typeof(DateTimeIncrement) )
				return true;
			return false;
		}
		#endregion // IsTypeSupported

		#endregion // Protected		

		#endregion // Properties
	}

	#endregion // SpinIncrementUITypeEditor Class
}
