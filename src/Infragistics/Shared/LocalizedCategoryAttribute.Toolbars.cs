using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
    // <summary>
    // Categorize the properties
    // </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
   
        internal sealed class LocalizedCategoryAttribute : CategoryAttribute
    {

        // <summary>
        // Constructor
        // </summary>
        public LocalizedCategoryAttribute(string category)
            : base(category)
        {
        }

        // <summary>
        // Retrieve a localized version of the category
        // </summary>
        protected override string GetLocalizedString(string value)
        {
            // Uses the uncustomized lookup, so category names in the property grid ignore runtime
            // string customization. The category passed in serves as the resource name.
            return SR.GetUncustomizedString(null, value);
        }
    }
}
