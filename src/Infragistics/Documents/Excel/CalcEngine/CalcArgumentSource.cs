using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Where a value given to <see cref="CalcArgumentHelper"/> comes from: an argument itself (direct), a cell of a
	/// reference or an element of an array (indirect).
	/// </summary>
	[Flags]
	internal enum CalcArgumentSource
	{
		/// <summary>The value is an argument of the function.</summary>
		Direct = 0,

		/// <summary>The value is in a cell of a reference.</summary>
		Reference = 0x1,

		/// <summary>The value is an element of an array.</summary>
		Array = 0x2,

		/// <summary>The value is not given directly: it is in a reference or an array.</summary>
		Indirect = Reference | Array,

		/// <summary>The argument is taken as a value (not as a reference).</summary>
		Value = 0x4,
	}
}
