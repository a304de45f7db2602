using System;

namespace Infragistics.Shared
{
    // <summary>
    // Localize the TabCaption for a Property Page
    // </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    
        internal sealed class LocalizedUltraPropertyPageAttribute : UltraPropertyPageAttribute
    {
        // <summary>
        // Constructor
        // </summary>
        public LocalizedUltraPropertyPageAttribute(string tabCaption, Type ultraPropControlType)
            : base(tabCaption, ultraPropControlType)
        {
        }
        
        // <summary>
        // Constructor
        // </summary>
        public LocalizedUltraPropertyPageAttribute(string tabCaption, string ultraPropControlType)
            : base(tabCaption, ultraPropControlType)
        {
        }

        // <summary>
        // Tab caption of this class->interface pair.
        // </summary>
        public override string TabCaption
        {
            get
            {
                // Looked up on every read without caching; the base caption serves as the resource
                // name.
                return SR.GetUncustomizedString(null, base.TabCaption);
            }
        }
    }
}
