using System;
using System.Collections.Generic;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Orders custom style properties by name (the order of the property lists of the shared
	/// objects).
	/// </summary>
	internal class AppStylePropertyComparer : IComparer<AppStyleProperty>
	{
		public int Compare(AppStyleProperty x, AppStyleProperty y)
		{
			if (object.ReferenceEquals(x, y))
				return 0;

			if (null == x)
				return -1;

			if (null == y)
				return 1;

			return StyleUtilities.StringComparer.Compare(x.PropertyName, y.PropertyName);
		}
	}
}
