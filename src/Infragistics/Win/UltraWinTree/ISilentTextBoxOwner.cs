using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// The owner of the text box a node's label is edited in: the keys typed in the text box are handed to it.
	/// </summary>
	public interface ISilentTextBoxOwner
	{
		/// <summary>A key pressed in the text box.</summary>
		void OnKeyDown( KeyEventArgs e );

		/// <summary>A character typed in the text box.</summary>
		void OnKeyPress( KeyPressEventArgs e );

		/// <summary>A key released in the text box.</summary>
		void OnKeyUp( KeyEventArgs e );

		/// <summary>True when the owner processes the dialog key instead of the text box.</summary>
		bool ShouldProcessDialogKey( Keys keyData );
	}
}
