using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The tool that stands in a merged MDI parent's tools for a tool of another type: it keeps
	/// the tool's place and key, and shows the child's tool that the merge puts under it.
	/// </summary>
	internal class MdiMergePlaceholderTool : ButtonTool
	{
		internal MdiMergePlaceholderTool(string key)
			: base(key)
		{
		}

		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			MdiMergePlaceholderTool newTool = new MdiMergePlaceholderTool(this.Key);
			newTool.InitializeFrom(this, cloneNewInstance);
			return newTool;
		}
	}
}
