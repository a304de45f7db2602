using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kind of a transition drawn between two states of an element.
	/// </summary>
	public enum UIElementTransitionType
	{
		Fade
	}
}
