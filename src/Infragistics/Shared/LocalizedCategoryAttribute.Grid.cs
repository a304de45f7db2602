using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Shared
{
	/// <summary>
	/// CategoryAttribute extension class that supports Infragistics localization.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
	{
		/// <summary>
		/// Creates an new LocalizedCategoryAttribute instance.
		/// </summary>
		/// <param name="category">Category name for this attribute.</param>
		public LocalizedCategoryAttribute(string category) : base(category)
		{
		}

		/// <summary>
		/// Overridden. 
		/// </summary>
		/// <param name="value">Category value</param>
		/// <returns>Returns localized string.</returns>
		protected override string GetLocalizedString(string value)
		{
			// Don't use Customized strings for property categories!
			return Res.GetUncustomizedString((CultureInfo)null, value);
		}
	}
}
