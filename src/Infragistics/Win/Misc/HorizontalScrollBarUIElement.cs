/*
 * Holds a horizontal scroll bar element bound to one ScrollBarInfo, which also serves as its
 * primary context; Initialize rebinds an existing element to other info and resets it.
 */
#region Using Directives

using Infragistics.Win.UltraWinScrollBar;

#endregion //Using Directives

namespace Infragistics.Win.Misc
{
	#region HorizontalScrollBarUIElement Class

	internal class HorizontalScrollBarUIElement : ScrollBarUIElement
	{
		private ScrollBarInfo scrollInfo;

		#region Constructor

		public HorizontalScrollBarUIElement(UIElement parent, ScrollBarInfo scrollInfo) : base(parent, scrollInfo)
		{
			this.scrollInfo = scrollInfo;
			
			this.PrimaryContext = scrollInfo;
		}
		
		#endregion Constructor

		#region Initialize
		internal void Initialize(ScrollBarInfo scrollInfo)
		{
			// Passing the info already held returns early, skipping Reset so the current state
			// stays.
			if (this.scrollInfo == scrollInfo)
				return;

			this.scrollInfo = scrollInfo;
			this.PrimaryContext = scrollInfo;
			this.Reset(scrollInfo);
		} 
		#endregion //Initialize
	}

	#endregion //HorizontalScrollBarUIElement Class
}
