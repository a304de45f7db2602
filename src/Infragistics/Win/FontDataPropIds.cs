using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The ids of the properties whose changes FontData reports in its PropChangeInfo.
	/// </summary>
	public enum FontDataPropIds
	{
		Bold,
		Italic,
		Name,
		SizeInPoints,
		Strikeout,
		Underline
	}
}
