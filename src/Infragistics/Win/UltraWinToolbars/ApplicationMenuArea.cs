using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuArea Class

	/// <summary>
	/// Class which specifies the area where a list of tags and menu items appear in the application menu
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public abstract class ApplicationMenuArea : ApplicationMenuAreaBase
	{
		#region Constructor

		/// <summary>
		/// Area of a ribbon ApplicationMenu; tooltips are shown by default.
		/// </summary>
		internal ApplicationMenuArea( ApplicationMenu fileMenu )
            : base( fileMenu )
		{
		}
            
        /// <summary>
        /// Constructor used during deserialization to setup a new instance using the serialized state passed in.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected ApplicationMenuArea( SerializationInfo info, StreamingContext context ) 
            :
            base( info, context )
		{
		}

		#endregion //Constructor

		#region Internal Properties		

		internal override bool DefaultShowTooltips 
		{
			get 
			{
				return true;
			}
		}

		#endregion 

		#region Public Properties

		#region FileMenu

		/// <summary>
		/// Returns the applicationmenu that this instance is related to.
		/// </summary>
		[Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ApplicationMenu ApplicationMenu
		{
			get
			{
				// Null when the owning menu is not an ApplicationMenu.
				return this.FileMenu as ApplicationMenu;
			}
		}
		#endregion //FileMenu
		
		#endregion //Public Properties	
  
	}

	#endregion //ApplicationMenuArea Class
}
