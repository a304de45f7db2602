using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The look of the ribbon and the caption it draws.
	/// </summary>
	public enum RibbonStyle
	{
		/// <summary>The fluent (Office 2007) ribbon.</summary>
		Fluent,
		/// <summary>The standard ribbon.</summary>
		Standard,
		/// <summary>The Office 2007 ribbon.</summary>
		Office2007,
		/// <summary>The Office 2010 ribbon.</summary>
		Office2010,
		/// <summary>The Office 2013 ribbon.</summary>
		Office2013,
		/// <summary>The scenic ribbon.</summary>
		Scenic
	}
}
