using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Custom type converter to improve the 
	/// experience for the 'Label' property
	/// </summary>
	public class ProgressBarLabelTypeConverter : StringConverter
	{
		#region GetStandardValuesSupported
		/// <summary>
		/// Indicates that a standard set of label tokens can be picked from a list.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		#endregion //GetStandardValuesSupported

		#region GetStandardValues
		/// <summary>
		/// Returns the label tokens that can be picked from the list.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// The label tokens offered in the property grid drop-down. Free text is still allowed
			// because this is a StringConverter.
			return new TypeConverter.StandardValuesCollection(new string[]
			{
				"[Percent]",
				"[RemainingPercent]",
				"[Formatted]",
				"[RemainingFormatted]",
				"[Remaining]",
				"[Completed]",
				"[Minimum]",
				"[Maximum]",
				"[Value]",
				"[Range]"
			});
		}
		#endregion //GetStandardValues
	}
}
