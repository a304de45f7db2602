/*
 * Gives a property or field a display name resolved lazily from the resource name passed to the
 * constructor. Unlike the description attribute, it uses SR.GetString, so a customized string
 * takes precedence over the assembly's resource file.
 */
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
    // <summary>
    // Localize the DisplayName for a property or an enumeration
    // </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]

        internal sealed class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        private bool loaded = false;
        /// <summary>
        /// The key handed to SR; the base DisplayName is never set, because the getter is
        /// overridden.
        /// </summary>
        private string resourceName;
        private string displayName;
        
        // <summary>
        // Constructor
        // </summary>
        public LocalizedDisplayNameAttribute(string resourceName)
        {
            this.resourceName = resourceName;
        }
        
        // <summary>
        // Name to display.
        // </summary>
        public override string DisplayName
        {
            get
            {
                if (!loaded)
                {
                    loaded = true;
                    // Resolved once and cached. A name found in neither the customized strings nor
                    // the resources caches an empty string.
                    displayName = SR.GetString(null, resourceName);
                }
                return displayName;
            }
        }
    }
}
