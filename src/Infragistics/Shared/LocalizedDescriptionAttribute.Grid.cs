using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms.Design;

namespace Infragistics.Shared
{	
	/// <summary>
	/// DescriptionAttribute extension that supports Infragistics localization.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All)]
	internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
	{
		/// <summary>
		/// Localization happens on the first read only. After that, base.Description already holds
		/// the localized text and must not be looked up again as a key.
		/// </summary>
		bool loaded;

		/// <summary>
		/// Creates a new LocalizedDescriptionAttribute instance.
		/// </summary>
		/// <param name="description">The description.</param>
		public LocalizedDescriptionAttribute(string description) : base(description)
		{
		}

		/// <summary>
		/// Gets the description stored in this attribute.
		/// </summary>
		/// <returns>The <see cref="Description"/> property of the <see cref="DescriptionAttribute"/> or null if the property was not supplied.</returns>
		public override string Description
		{
			get 
			{
				if ( !this.loaded )
				{ 
					// Set before the lookup so that a re-entrant read does not translate twice.
					this.loaded = true;
					
					// Don't use Customized strings for property descriptions!
					DescriptionValue = Res.GetUncustomizedString((CultureInfo)null, base.Description );
				}
				return base.Description; 
			}
		}
	}
}
