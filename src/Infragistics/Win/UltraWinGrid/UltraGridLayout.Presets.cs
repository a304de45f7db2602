using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The layout as a clone source and as the target of presets: the override carries the layout's appearances and
	/// behaviour settings, the view styles and the auto fit style its behaviour.
	/// </summary>
	public partial class UltraGridLayout
	{
		object System.ICloneable.Clone( )
		{
			return this.Clone( );
		}

		string[] ISupportPresets.GetPresetProperties( PresetType presetType )
		{
			List<string> properties = new List<string>( );

			if ( PresetType.Appearance == ( PresetType.Appearance & presetType ) )
				properties.Add( "Override" );

			if ( PresetType.Behavior == ( PresetType.Behavior & presetType ) )
			{
				if ( !properties.Contains( "Override" ) )
					properties.Add( "Override" );

				properties.Add( "ViewStyle" );
				properties.Add( "ViewStyleBand" );
				properties.Add( "AutoFitStyle" );
			}

			return properties.ToArray( );
		}

		string ISupportPresets.GetPresetTargetTypeName( )
		{
			return "UltraGridLayout";
		}
	}
}
