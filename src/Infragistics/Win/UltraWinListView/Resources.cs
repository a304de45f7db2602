/*
 * Static lookups by resource name, each forwarded unchanged to SR; the private constructor keeps
 * the class from being instantiated, and Customizer exposes the customizer held by
 * ResourceCustomizerHolder.
 */
namespace Infragistics.Win.UltraWinListView
{
    using System.Resources;
    using Infragistics.Shared;

    public class Resources
    {
        #region Members
        private Resources()
        {
        }
        #endregion Members
        #region Methods
        /// <summary>
        /// The name and the args array are passed on together, unchanged.
        /// </summary>
        public static string GetString(string name, params object[] args)
        {
            return SR.GetString(name, args);
        }
        public static string GetString(string name)
        {
            return SR.GetString(name);
        }
        public static object GetObject(string name)
        {
            return SR.GetObject(name);
        }
        #endregion Methods
        #region Properties
        public static Infragistics.Shared.ResourceCustomizer Customizer
        {
            get { return ResourceCustomizerHolder.Customizer; }
        }
        #endregion Properties
    }
}
