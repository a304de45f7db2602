using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An item activated by the mnemonic of its caption.
	/// </summary>
	public interface IProcessMnemonic
	{
		/// <summary>Whether the item is the active one.</summary>
		bool IsActive { get; }

		/// <summary>Makes the item the active one; true when it became active.</summary>
		bool Activate();

		/// <summary>Does what the mnemonic does; true when it was processed.</summary>
		bool ProcessMnemonic();
	}
}
