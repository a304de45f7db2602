using System;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// How a column stores an empty value in its data source.
	/// </summary>
	public enum Nullable
	{
		Automatic,
		DbNull,
		EmptyString,
		Nothing,
		Disallow
	}
}
