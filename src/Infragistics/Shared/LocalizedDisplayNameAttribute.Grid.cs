using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Shared
{
	/// <summary>
	/// DisplayNameAttribute extension that supports Infragistics localization.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
	internal sealed class LocalizedDisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
	{
		/// <summary>
		/// The stored value is a resource key, not display text. The base DisplayName is never set,
		/// so the override alone supplies the name.
		/// </summary>
		bool loaded;
		string resourceName;
		string displayName; 

		public LocalizedDisplayNameAttribute(string resourceName) 
		{
			this.resourceName = resourceName;
		} 

		/// <summary>
		/// Gets the display name stored in this attribute.
		/// </summary>
		/// <returns>The <see cref="DisplayName"/> property of the <see cref="DisplayNameAttribute"/> or null if the property was not supplied.</returns>
		public override string DisplayName 
		{ 
			get 
			{ 
				// Resolved once and cached. Unlike the other attributes this uses GetString, so a
				// customized string can apply here.
				if (!loaded)
				{
					loaded = true;
					displayName = Res.GetString((CultureInfo)null, this.resourceName);
				}
				return displayName;
			} 
		} 
	}
}
