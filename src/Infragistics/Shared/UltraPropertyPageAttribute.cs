using System;
using System.Transactions;
using System.Security.Permissions;
using System.Management;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Text;

namespace Infragistics.Shared
{
	/// <summary>
	/// Specifies a custom property from that should be displayed on an UltraPropertyPageDialog.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	[ComVisible( false )]
	public class UltraPropertyPageAttribute : Attribute
	{
		private string tabCaption;
		private Type ultraPropControlType = null;
		private string propControlTypeName = null;

		/// <summary>
		/// Initializes a new instance of UltraPropertyPageAttribute
		/// </summary>
		/// <param name="tabCaption">The string that appears on the tab in the UltraPropertyPageDialog.</param>
		/// <param name="ultraPropControlType">The Type of control to display in the property page. Must inherit from UltraPropertyPageBase.</param>
		public UltraPropertyPageAttribute( string tabCaption, Type ultraPropControlType )
		{
			// The Type form checks its argument at construction, so a bad type surfaces when the
			// attribute is read rather than when the dialog opens.
			if( ultraPropControlType == null )
				throw new ArgumentNullException();

			// Make sure control type is correct
			//
			if( !ultraPropControlType.IsSubclassOf( typeof( UltraPropertyPageBase ) ) )
				throw new ArgumentException( SR.GetString( "LE_ArgumentException_20" ) );

			// A null caption becomes empty here, whereas the string form below keeps null as
			// given.
			this.tabCaption = tabCaption != null ? tabCaption : string.Empty;
			this.ultraPropControlType = ultraPropControlType;
		}

		/// <summary>
		/// Initializes a new instance of UltraPropertyPageAttribute
		/// </summary>
		public UltraPropertyPageAttribute( string tabCaption, string ultraPropControlType )
		{
			// The string form is not checked; the dialog expects "class name, assembly name" and
			// skips the page when it cannot be loaded.
			this.propControlTypeName = ultraPropControlType;
			this.tabCaption = tabCaption; 
		}			


		/// <summary>
		/// Returns the Type of control to display in the property page specified in the constructor.
		/// </summary>
		public Type UltraPropertyControlType
		{
			get { return this.ultraPropControlType; }
		}

		/// <summary>
		/// Returns the text that appears on the tab of the property page specified in the constructor.
		/// </summary>
		public virtual string TabCaption
		{
			get { return this.tabCaption; }
		}

		internal string PropertyPageTypeName
		{
			get 
			{
				// A given Type wins over the name, so the dialog only parses the name when no Type
				// was supplied.
				if( ultraPropControlType != null )
					return this.ultraPropControlType.FullName;
				else
					return this.propControlTypeName;
			}
		}
	}
}
