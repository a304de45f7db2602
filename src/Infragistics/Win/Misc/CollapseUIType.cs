using System;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// How a splitter shows that it can collapse the control it resizes.
	/// </summary>
	public enum CollapseUIType
	{
		Button
	}
}
