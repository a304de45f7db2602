namespace Infragistics.Win
{
	/// <summary>
	/// A component or control that hands an embeddable editor to the owners that use it as their editor component.
	/// </summary>
	public interface IProvidesEmbeddableEditor
	{
		/// <summary>The editor the component provides.</summary>
		EmbeddableEditorBase Editor { get; }
	}
}
