using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kind of a track bar tick mark.
	/// </summary>
	public enum TickmarkType
	{
		Major,
		Minor,
		Midpoint
	}
}
