/*
 * Gives a member a description looked up once through SR's uncustomized resource strings. The text
 * passed to the constructor is used as the resource name, so customized strings never apply here.
 */
using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
    // <summary>
    // Localize the Decription attribute
    // </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]

        internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Set on the first read of Description, so the lookup runs once per attribute instance.
        /// </summary>
        private bool loaded = false;

        // <summary>
        // Constructor
        // </summary>
        public LocalizedDescriptionAttribute(string description)
            : base(description)
        {
        }

        // <summary>
        // Description value.
        // <summary>
        public override string Description
        {
            get
            {
                if (!loaded)
                {
                    // only load once.
                    loaded = true;
                    // Overwrites DescriptionValue. After the first read, base.Description holds
                    // the looked-up text rather than the resource name, and a name with no
                    // resource becomes an empty string.
                    DescriptionValue = SR.GetUncustomizedString(null, base.Description);
                }
                return base.Description;
            }
        }
    }
}
