using System;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The settings of the mini toolbar; what it leaves at default comes from the manager's
	/// toolbar settings.
	/// </summary>
	[Serializable()]
	public class MiniToolbarSettings : ToolbarSettingsBase
	{
		internal MiniToolbarSettings(MiniToolbar miniToolbar) : base(miniToolbar)
		{
		}

		protected MiniToolbarSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
