/*
 * Holds a vertical scroll bar element tied to one ScrollBarInfo, also set as its primary context;
 * Initialize rebinds an existing element to other info and resets the base element with it.
 */
#region Using Directives

using Infragistics.Win.UltraWinScrollBar;

#endregion //Using Directives

namespace Infragistics.Win.Misc
{
	#region VeritcalScrollBarUIElement Class

	internal class VeritcalScrollBarUIElement : ScrollBarUIElement
	{
		private ScrollBarInfo scrollInfo;

		#region Constructor

		public VeritcalScrollBarUIElement(UIElement parent, ScrollBarInfo scrollInfo) : base(parent, scrollInfo)
		{
			this.scrollInfo = scrollInfo;

			this.PrimaryContext = scrollInfo;
		}

		#endregion Constructor

		#region Initialize
		internal void Initialize(ScrollBarInfo scrollInfo)
		{
			// The same info exits before Reset, leaving the element unchanged.
			if (this.scrollInfo == scrollInfo)
				return;

			this.scrollInfo = scrollInfo;
			this.PrimaryContext = scrollInfo;
			this.Reset(scrollInfo);
		} 
		#endregion //Initialize
	}

	#endregion //VeritcalScrollBarUIElement Class
}
