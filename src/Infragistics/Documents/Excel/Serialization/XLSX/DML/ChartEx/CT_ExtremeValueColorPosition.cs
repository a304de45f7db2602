using System;
using System.Xml.Serialization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// Specifies the minimum extreme as the color location
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The minimum color position shall always be 0, so this element contributes no additional information to the color gradient
	/// formatting. Its presence in the file shall be ignored, and this color shall be interpolated based on this as the minimum value present
	/// within this data set.
	/// </para>
	/// </remarks>
	internal class CT_ExtremeValueColorPosition
	{
		/// <summary>
		/// This type has no attributes or children. Only its presence as a child of an end position
		/// matters.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();

			if (type != null)
				return type.Name;

			return base.ToString();
		}
	}
}
