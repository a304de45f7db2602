/*
 * Wraps one named shared object's custom properties. The base class does all storing, flushing,
 * resetting and color-category work, and this type only supplies the property definitions, looked
 * up by its key.
 */
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Settings for a shared object that holds custom properties.
	/// </summary>
	public class SharedObjectSettings : CustomPropertyOwnerSettingsBase
	{
		#region Constructor

		internal SharedObjectSettings(StyleSetSettings owner, string name, SharedObjectStyleInfo info)
			: base(owner, name, info)
		{
		}

		#endregion //Constructor

		#region GetPropertiesDefinitions

		internal override AppStyleProperty[] GetPropertiesDefinitions()
		{
			// These definitions seed CustomProperties and drive color-category setup in the base
			// class; if null is returned, the property manager stays unpopulated.
			return StyleManager.GetSharedObjectProperties( this.Key );
		}

		#endregion //GetPropertiesDefinitions
	}
}
