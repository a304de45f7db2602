namespace Infragistics.Win
{
	/// <summary>
	/// Handles the event a value list fires when its items change.
	/// </summary>
	public delegate void ValueListChangedEventHandler(object sender, ValueListChangedEventArgs e);
}
