#region Using directives.

using System;
using System.Data;

#endregion Using directives.

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Utility functions for resource string retrieval and formatting.
	/// </summary>
	public class Resources
    {
        #region Customizable Resources

        /// <summary>
        /// Passes through the customizer owned by ExplorerBarResources; this class keeps no state
        /// of its own.
        /// </summary>
        public static Infragistics.Shared.ResourceCustomizer Customizer
        {
            get { return ResourceCustomizerLocator.Customizer; }
        }

        #endregion
        #region GetString	

        /// <summary>
		/// Retrieves the specified resource string with optional formatting.
		/// </summary>
		/// <param name="name">Resource name.</param>
		/// <param name="args">Formatting arguments.</param>
		/// <returns>A <see cref="String"/> containing the specified string resource.</returns>
		public static string GetString( string name, params object[] args )
		{
            // The args are handed to SR.GetString for formatting. A call with only a name binds to
            // the single-argument overload below, not to this one with an empty array.
            return Shared.SR.GetString(name, args);
		}


		/// <summary>
		/// Retrieves the specified resource string.
		/// </summary>
		/// <param name="name">Resource name.</param>
		/// <returns>A <see cref="String"/> containing the specified string resource.</returns>
		public static string GetString( string name )
		{
            return Shared.SR.GetString(name);
		}
		#endregion GetString	
    
        #region GetObject

		/// <summary>
		/// Retrieves the specified resource object.
		/// </summary>
		/// <param name="name">Resource name.</param>
		/// <returns>The specifed resource object.</returns>
		public static object GetObject( string name )
		{
            // Returns the raw resource object, so callers cast it to the type they expect.
            return Shared.SR.GetObject(name);
		}
		#endregion GetObject	
    }   // Resources
}
