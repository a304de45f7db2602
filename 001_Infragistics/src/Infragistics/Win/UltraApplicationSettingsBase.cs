using System.ComponentModel;
using System.Configuration;

namespace Infragistics.Win
{
	/// <summary>
	/// The base of a control's application settings: the settings of one owner component, kept apart
	/// from those of other instances by the settings key.
	/// </summary>
	public abstract class UltraApplicationSettingsBase : ApplicationSettingsBase
	{
		/// <summary>
		/// Initializes the settings of the owner under the settings key.
		/// </summary>
		protected UltraApplicationSettingsBase(IComponent owner, string settingsKey)
			: base(owner, settingsKey)
		{
		}
	}
}
