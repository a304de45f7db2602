using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Converts the values an editor passes between its owner, itself and the display, in place of
	/// or before the editor's own conversion.
	/// </summary>
	public interface IEditorDataFilter
	{
		/// <summary>
		/// The converted value; sets <see cref="EditorDataFilterConvertArgs.Handled"/> when the value
		/// returned is the conversion's result.
		/// </summary>
		object Convert(EditorDataFilterConvertArgs conversionArgs);
	}
}
