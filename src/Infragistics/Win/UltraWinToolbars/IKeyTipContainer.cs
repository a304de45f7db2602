using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An item whose key tips show as a group (the ribbon, a ribbon tab, a menu).
	/// </summary>
	public interface IKeyTipContainer
	{
		/// <summary>Closes the container when its key tips go.</summary>
		void Deactivate();

		/// <summary>The providers whose key tips show.</summary>
		IKeyTipProvider[] GetKeyTipProviders();

		/// <summary>Whether the key tips of the container above are used again.</summary>
		bool ReuseParentKeyTips { get; }
	}
}
