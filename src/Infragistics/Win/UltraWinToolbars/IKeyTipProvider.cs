using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// An item that shows a key tip while the key tips are displayed (a tool, a ribbon tab, a toolbar,
	/// the application menu) and is activated by typing it.
	/// </summary>
	public interface IKeyTipProvider
	{
		/// <summary>Activates the item; true when it was activated.</summary>
		bool Activate();

		/// <summary>Where the key tip stands against <see cref="Location"/>.</summary>
		ContentAlignment Alignment { get; }

		/// <summary>The prefix of a key tip made for the item when it has none.</summary>
		string AutoGeneratePrefix { get; }

		/// <summary>The item's caption, from which a key tip is made.</summary>
		string Caption { get; }

		/// <summary>Whether activating the item closes the containers above it.</summary>
		bool DeactivateParentContainersOnActivate { get; }

		/// <summary>Whether the provider stands for the same item as <paramref name="provider"/>.</summary>
		bool Equals(IKeyTipProvider provider);

		/// <summary>The container whose key tips show when the item is activated, or null.</summary>
		IKeyTipContainer GetContainer();

		/// <summary>Whether the item is enabled.</summary>
		bool IsEnabled { get; }

		/// <summary>Whether the item is visible.</summary>
		bool IsVisible { get; }

		/// <summary>The item's key tip.</summary>
		string KeyTipValue { get; }

		/// <summary>Where the key tip is shown, in the coordinates of <see cref="OwningControl"/>.</summary>
		Point Location { get; }

		/// <summary>The mnemonic of the item's caption.</summary>
		char Mnemonic { get; }

		/// <summary>The control the item is shown on.</summary>
		Control OwningControl { get; }
	}
}
