using System;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The settings of the application menu's footer toolbar.
	/// </summary>
	[Serializable()]
	public class ApplicationMenuFooterToolbarSettings : ToolbarSettingsBase
	{
		internal ApplicationMenuFooterToolbarSettings( ApplicationMenuFooterToolbar toolbar ) : base( toolbar )
		{
		}

		protected ApplicationMenuFooterToolbarSettings( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
	}
}
