/*
 * Declares a single call that puts an element into edit mode and returns the editor through an out
 * parameter.
 */
namespace Infragistics.Win.AutoEditMode
{
    public interface IAutoEditMode
    {
        bool EnterEditMode(out EmbeddableEditorBase editor);
    }
}
