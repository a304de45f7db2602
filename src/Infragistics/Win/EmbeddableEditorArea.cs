using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The area of an embeddable editor an appearance is resolved for.
	/// </summary>
	public enum EmbeddableEditorArea
	{
		Default,
		None,
		All,
		Element,
		Text,
		NullText,
		Value,
		Prompt,
		MaskLiterals,
		AroundText,
		Button,
		DropDown,
		Fill,
		Object,
		Custom
	}
}
