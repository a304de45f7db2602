using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An object whose properties can be saved to and loaded from presets.
	/// </summary>
	public interface ISupportPresets
	{
		string[] GetPresetProperties(PresetType presetType);
		string GetPresetTargetTypeName();
	}
}
