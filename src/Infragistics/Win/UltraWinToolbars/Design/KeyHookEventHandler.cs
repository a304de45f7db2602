namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Handles the <see cref="KeyboardHookManager.KeyHook"/> event.
	/// </summary>
	internal delegate void KeyHookEventHandler(object sender, KeyHookEventArgs e);
}
