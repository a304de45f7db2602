using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The category of a property in the application stylist, read from the resource string its category names.
	/// </summary>
	[AttributeUsage( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
	internal sealed class AppStylistCategoryAttribute : CategoryAttribute
	{
		/// <summary>
		/// Initializes a new instance for the given category.
		/// </summary>
		public AppStylistCategoryAttribute( AppStylistCategory category ) : base( category.ToString() )
		{
		}

		/// <summary>
		/// Returns the resource string of the category.
		/// </summary>
		protected override string GetLocalizedString( string value )
		{
			return MiscResourceLoader.GetUncustomizedString( null, value );
		}
	}
}
