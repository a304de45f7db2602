using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// This class contains all the string resources
    /// for the assembly. In addition to being one 
    /// central location for strings, it supports 
    /// localization and allows customization of the
    /// strings.
    /// </summary>
    /// <seealso cref="Infragistics.Shared.ResourceCustomizer"/>
    /// <seealso cref="Infragistics.Win.AppStyling.Runtime.ResourceCustomizerLocator.Customizer"/>
    public class Resources
    {
        /// <summary>
        /// Standard constructor should be private for static classes
        /// </summary>
        private Resources() { }

        /// <summary>
        /// Used by the controls to get the current instance of the ResourceCustomizer.
        /// To customize the resources, get this customizer and add/replace a resource
        /// for your specific needs.
        /// </summary>
        public static Infragistics.Shared.ResourceCustomizer Customizer
        {
            // Returns the shared customizer, so a change made through it affects every text looked
            // up through SR.
            get
            {
                return ResourceCustomizerLocator.Customizer;
            }
        }

        internal static string GetString( string name, params object[] args )
        {
            return SR.GetString( name, args );
        }

        internal static string GetString( string name )
        {
            return SR.GetString( name );
        }

        internal static object GetObject( string name )
        {
            return SR.GetObject( name );
        }
    }
}
