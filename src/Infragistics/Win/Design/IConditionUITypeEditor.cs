using System;
using System.Drawing.Design;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// The type editor of the properties that hold an <see cref="ICondition"/>.
	/// </summary>
	public class IConditionUITypeEditor : UITypeEditor
	{
	}
}
