using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A validator the editors ask about the controls it validates (UltraValidator implements it):
	/// whether an editor's element is validated, whether a value is valid, and the error appearance
	/// the element draws with. Validators register their controls with <see cref="ValidatorManager"/>.
	/// </summary>
	public interface IUltraValidator
	{
		/// <summary>True if the value is valid for the validated control (the extendee).</summary>
		bool IsValueValid(Control extendee, object value, bool isProvidedEditor);

		/// <summary>Merges the error appearance of the extendee into the element's appearance.</summary>
		void ResolveErrorAppearance(Control extendee, bool isProvidedEditor, EmbeddableUIElementBase embeddableElement, ref AppearanceData appearance, ref AppearancePropFlags requestedProps);

		/// <summary>
		/// True if the element is validated by this validator; gives the validated control and whether
		/// the element's editor is the one the control provides.
		/// </summary>
		bool ShouldValidate(EmbeddableUIElementBase embeddableElement, out Control extendee, out bool isProvidedEditor);
	}
}
