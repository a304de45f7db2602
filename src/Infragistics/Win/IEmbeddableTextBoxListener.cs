/*
 * Declares the callbacks an embeddable text box makes to its listener as its text changes, as
 * focus leaves it, and for its key, click, hover and mouse events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Receives the events of an embeddable text box.
	/// </summary>
	public interface IEmbeddableTextBoxListener
	{
		void OnTextChanged();
		void OnLeave();
		void OnKeyDown(System.Windows.Forms.KeyEventArgs e);
		void OnKeyUp(System.Windows.Forms.KeyEventArgs e);
		void OnMouseWheel(System.Windows.Forms.MouseEventArgs e);
		void OnKeyPress(KeyPressEventArgs e);
		/// <summary>
		/// Click, double click and hover pass no event arguments.
		/// </summary>
		void OnClick();
		void OnDoubleClick();
		void OnMouseHover();
		void OnMouseMove(MouseEventArgs e);
		void OnMouseDown(MouseEventArgs e);
		void OnMouseUp(MouseEventArgs e);
	}
}
