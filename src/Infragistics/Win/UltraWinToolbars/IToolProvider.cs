using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Creates the tools of a registered tool type.
	/// </summary>
	public interface IToolProvider
	{
		/// <summary>A new tool of the type with the id, with the key.</summary>
		ToolBase CreateToolInstance(Guid toolID, string key);
	}
}
