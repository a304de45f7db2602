using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace Infragistics.Shared
{
	/// <summary>
	/// Class that provides the funcionality of customizing resources
	/// </summary>
	[ComVisibleAttribute(false)]
	public sealed class ResourceCustomizer
	{
		private Hashtable customizedStrings;
		/// <summary>
		/// Bumped on every change, even when nothing was stored, so callers can compare it to tell
		/// when cached strings are stale.
		/// </summary>
		private int versionNumber = 0;

		private Hashtable CustomizedStrings
		{
			get
			{
				// Created lazily, so a customizer that never sets strings never allocates the
				// table.
				if ( this.customizedStrings == null )
					this.customizedStrings = new Hashtable( );

				return this.customizedStrings;
			}
		}

		/// <summary>
		/// The version number of the customized strings. Changes whenever the strings are modified.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int CustomizedStringsVersion
		{
			get
			{
				return this.versionNumber;
			}
		}

		/// <summary>
		/// Gets the customized resource string.
		/// </summary>
		/// <param name="name">The name of the resource. </param>
		/// <returns>The customized localized string, or null if the string has not been modified. </returns>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This method is designed for internal use and is not intended for use outside of the product's object model.</p>
		/// </remarks>
		public string GetCustomizedString( string name )
		{
			if ( this.CustomizedStrings.Contains( name ) )
				return this.CustomizedStrings[ name ] as string;

			return null;
		}

		/// <summary>
		/// Removes all customized string values thereby restoring all localized string resources to their original values.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This method is designed for internal use and is not intended for use outside of the product's object model.</p>
		/// </remarks>
		public void ResetAllCustomizedStrings( )
		{
			// When the table was never created there is nothing to clear, and the version stays
			// unchanged.
			if ( this.customizedStrings != null )
			{
				this.customizedStrings.Clear( );
				this.versionNumber++;
			}			
		}

		/// <summary>
		/// Removes the customized string value thereby restoring the localized string resource to its original value.
		/// </summary>
		/// <param name="name">The name of the resource. </param>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This method is designed for internal use and is not intended for use outside of the product's object model.</p>
		/// </remarks>
		public void ResetCustomizedString( string name )
		{
			this.SetCustomizedString( name, null );
		}

		/// <summary>
		/// Sets the customized localized string.
		/// </summary>
		/// <param name="name">The name of the resource, for example, "SummaryMinFunctionDescriptionText". </param>
		/// <param name="customizedText">The new localized string, or null to use the original string. </param>
		/// <remarks>
		/// <p class="note"><b>Note:</b> This method is designed for internal use and is not intended for use outside of the product's object model.</p>
		/// </remarks>
		public void SetCustomizedString( string name, string customizedText )
		{
			// Removing first lets Add be used without an error for a name that already exists.
			if ( this.CustomizedStrings.Contains( name ) )
				this.CustomizedStrings.Remove( name );

			// Null means "use the original", so no entry is stored and GetCustomizedString then
			// returns null.
			if ( customizedText != null )
				this.CustomizedStrings.Add( name, customizedText );

			this.versionNumber++;
		}
	}
}
