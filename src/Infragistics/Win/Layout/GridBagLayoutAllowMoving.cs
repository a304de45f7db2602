using System;

namespace Infragistics.Win.Layout
{
	/// <summary>
	/// Whether the user may move an item of a grid bag layout.
	/// </summary>
	public enum GridBagLayoutAllowMoving
	{
		Default,
		None,
		AllowOriginXChange,
		AllowAll
	}
}
