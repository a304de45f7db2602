using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The messages a zoom panel intercepts.
	/// </summary>
	public enum ZoomPanelMessages
	{
		All
	}
}
