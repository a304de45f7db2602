namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// The kind of keyboard message a <see cref="KeyHookEventArgs"/> reports.
	/// </summary>
	internal enum KeyHookEventType
	{
		/// <summary>A key was pressed.</summary>
		KeyDown,

		/// <summary>A key was released.</summary>
		KeyUp,

		/// <summary>A key was pressed (the key down message of the hook).</summary>
		CM_KeyDown = KeyDown,
	}
}
