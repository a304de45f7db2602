namespace Infragistics.Win
{
	/// <summary>
	/// Handles a mouse event on an embeddable element.
	/// </summary>
	public delegate void EmbeddableMouseEventHandler(object sender, EmbeddableMouseEventArgs e);
}
