using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// What a button of the calculator's basic keypad is made with: its key text, its type and the
	/// keys that push it.
	/// </summary>
	internal struct CalculatorButtonInitializationInfo
	{
		internal readonly string Text;
		internal readonly CalculatorButtonType Type;
		internal readonly Keys KeyCode;
		internal readonly Keys SecondaryKeyCode;

		internal CalculatorButtonInitializationInfo(string text, CalculatorButtonType type, Keys keyCode, Keys secondaryKeyCode)
		{
			this.Text = text;
			this.Type = type;
			this.KeyCode = keyCode;
			this.SecondaryKeyCode = secondaryKeyCode;
		}
	}
}
