using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// A component that tells the design environment of changes to its properties.
	/// </summary>
	public interface IUltraComponent
	{
		/// <summary>
		/// Whether changes to the component's properties notify the design environment.
		/// </summary>
		bool DesignerChangeNotificationsEnabled { get; set; }
	}
}
