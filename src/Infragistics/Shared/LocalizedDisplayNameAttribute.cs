using System;
using System.ComponentModel;
namespace Infragistics.Shared
{
	/// <summary>
	/// Display name attribute whose text is looked up in the resources.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, 
		 AllowMultiple=false,
		 Inherited=true)]
	internal sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute
	{
		/// <summary>
		/// This is not synchronized. Concurrent first reads may each do the lookup, but they store
		/// the same result.
		/// </summary>
		private bool loaded;
		private string resourceName;
		private string displayName;

		/// <summary>
		/// Initializes a new instance of a <see cref="LocalizedDisplayNameAttribute"/>
		/// </summary>
		/// <param name="resourceName">Resource that is associated with this instance</param>
		public LocalizedDisplayNameAttribute(string resourceName)
		{
			this.resourceName = resourceName;
		}

		/// <summary>
		/// Display name of the member associated with this attribute, loaded from the resources on first use.
		/// </summary>
		public override string DisplayName 
		{
			get 
			{
				if (!loaded)
				{
					loaded = true;
					// This goes through customizable lookup, unlike the other localized attributes
					// here. A missing name gives an empty display name, not the resource name.
					displayName = SR.GetString(null, resourceName);
				}

				return displayName; 
			}
		}
	}
}
