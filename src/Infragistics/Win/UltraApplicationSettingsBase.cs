using System;
using System.ComponentModel;
using System.Configuration;

namespace Infragistics.Win
{
	/// <summary>
	/// The application settings a component saves its layout in, kept apart for each component by its settings key.
	/// </summary>
	public abstract class UltraApplicationSettingsBase : ApplicationSettingsBase
	{
		/// <summary>
		/// Creates the settings of the component under the settings key.
		/// </summary>
		protected UltraApplicationSettingsBase( IComponent owner, string settingsKey ) : base( owner, settingsKey ?? string.Empty )
		{
		}
	}
}
