using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// A keyboard message seen by the <see cref="KeyboardHookManager"/>. A handler sets <see cref="Handled"/> to keep
	/// the message from its window.
	/// </summary>
	internal class KeyHookEventArgs : EventArgs
	{
		private int hookCode;
		private KeyHookEventType eventType;
		private Keys keyData;
		private bool handled;

		internal KeyHookEventArgs(int hookCode, KeyHookEventType eventType, Keys keyData)
		{
			this.hookCode = hookCode;
			this.eventType = eventType;
			this.keyData = keyData;
		}

		/// <summary>The hook code the message came with (0 for a message taken from the queue).</summary>
		internal int HookCode
		{
			get { return this.hookCode; }
		}

		internal KeyHookEventType EventType
		{
			get { return this.eventType; }
		}

		/// <summary>The key with the modifier keys held.</summary>
		internal Keys KeyData
		{
			get { return this.keyData; }
		}

		/// <summary>The key without the modifier keys.</summary>
		internal Keys KeyCode
		{
			get { return this.keyData & Keys.KeyCode; }
		}

		internal bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}
	}
}
