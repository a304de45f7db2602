using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Gives the state a button is drawn in.
	/// </summary>
	public interface IButtonDrawStateSource
	{
		CheckState CheckState { get; }
		UIElementButtonState ElementButtonState { get; }
		System.Windows.Forms.ButtonState ButtonDrawState { get; }
	}
}
