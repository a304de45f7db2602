/*
 * Orders ResourceSettings objects by their Name, using string comparison, for sorting code that
 * takes a non-generic IComparer.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// A comparer class for <see cref="ResourceSettings"/> class.
    /// </summary>
    internal class ResourceSettingsComparer : IComparer
    {
        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            ResourceSettings resSettingsX = x as ResourceSettings;
            ResourceSettings resSettingsY = y as ResourceSettings;

            // Both arguments must be ResourceSettings instances with a non-null Name.
            return resSettingsX.Name.CompareTo(resSettingsY.Name);
        }
        #endregion // IComparer Members
    }
}
