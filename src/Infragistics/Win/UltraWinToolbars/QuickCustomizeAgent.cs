using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The menu agent of a toolbar's quick customize tool.
	/// </summary>
	internal class QuickCustomizeAgent : QuickCustomizeAgentBase
	{
		internal QuickCustomizeAgent(QuickCustomizeTool quickCustomizeTool)
			: base(quickCustomizeTool)
		{
		}

		/// <summary>
		/// The toolbars the quick customize menu offers: those on the toolbar's row for the
		/// toolbar picker, else the toolbar alone.
		/// </summary>
		internal UltraToolbarBase[] RootToolbars
		{
			get
			{
				UltraToolbarBase toolbar = this.QuickCustomizeTool != null ? this.QuickCustomizeTool.Toolbar : null;

				if (toolbar == null)
					return new UltraToolbarBase[0];

				UltraToolbarBase[] rootToolbars = toolbar.GetToolbarPickerRootToolbars();
				return rootToolbars ?? new UltraToolbarBase[] { toolbar };
			}
		}
	}
}
