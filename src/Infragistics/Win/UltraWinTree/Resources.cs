using System;
using System.Resources;
using System.Security;
using System.Runtime.InteropServices;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Controls access to the resource strings of the tree.<br />
	/// Use:<br />
	/// String [] args = { value1, value2 }; // zero or more items in params array<br />
	/// String  foo = Resources.GetString( name, args );
	/// </summary>
	public class Resources
	{
		/// <summary>
		/// Private so the class is only used through its static members.
		/// </summary>
		private Resources( ) : base( )
		{
		}

		/// <summary>
		/// The Customizer instance for accessing Customized strings.<br />
        /// If the customizer is null (the default), then it will use the string in the resource dll.
		/// </summary>
		public static ResourceCustomizer Customizer
		{
			get 
			{ 
				// a null customizer means the resource strings are used
				// unchanged.
				return ResourceCustomizerHolder.Customizer; 
			}
		}


		/// <summary>
        /// Retrieves the string for the given tag from the ResourceManager.
		/// </summary>
		/// <param name="name">The name of the resource to retrieve.</param>
		/// <param name="args">Optional arguments to insert into a formatted resource string.</param>
		public static string GetString( string name, params object [] args )
		{
            // args are passed on for formatting into the resource string; none are needed for a
            // plain lookup.
            return SR.GetString(name, args);
		}

        /// <summary>
        /// Retrieves the string for the given tag from the ResourceManager.
        /// </summary>
        /// <param name="name">The name of the resource to retrieve.</param>
        public static string GetString( string name )
        {
	        return SR.GetString(name);
        }

        /// <summary>
        /// Returns an object from the resx file
        /// </summary>
        /// <param name="name">The name of the resource to retrieve.</param>
        /// <returns> Returns the objectvalue from the resx file</returns>
        public static object GetObject(string name)
        {
            return SR.GetObject(name);
        }
    }
}
