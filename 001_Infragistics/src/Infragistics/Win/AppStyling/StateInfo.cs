using System;
using System.Collections.Generic;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The appearance a style gives a role in one state: the appearance properties set, their values
	/// packed in bit order (one value for each set bit of <see cref="AppearanceFlags"/>), and the
	/// names of the library resources the state takes its other values from.
	/// </summary>
	internal sealed class StateInfo
	{
		private AppearancePropFlags appearanceFlags;
		private object[] appearanceValues;
		private List<string> resources;

		internal StateInfo(AppearancePropFlags appearanceFlags, object[] appearanceValues)
		{
			this.appearanceFlags = appearanceFlags;
			this.appearanceValues = appearanceValues ?? new object[0];
		}

		internal AppearancePropFlags AppearanceFlags { get { return this.appearanceFlags; } }

		internal object[] AppearanceValues { get { return this.appearanceValues; } }

		private object appearance;

		/// <summary>
		/// The state's values as an appearance: each value is set on the appearance property named
		/// like its flag.
		/// </summary>
		internal AppearanceData GetAppearance()
		{
			if (this.appearance == null)
			{
				object boxed = new AppearanceData();
				long bits = (long)this.appearanceFlags;
				int index = 0;
				for (long bit = 1; bits != 0 && index < this.appearanceValues.Length; bit <<= 1)
				{
					if ((bits & bit) == 0)
						continue;
					bits &= ~bit;
					object value = this.appearanceValues[index++];
					System.Reflection.PropertyInfo property = typeof(AppearanceData).GetProperty(((AppearancePropFlags)bit).ToString());
					if (value != null && property != null && property.CanWrite && property.PropertyType.IsInstanceOfType(value))
						property.SetValue(boxed, value, null);
				}
				this.appearance = boxed;
			}
			return (AppearanceData)this.appearance;
		}

		internal bool HasResources { get { return this.resources != null && this.resources.Count > 0; } }

		internal List<string> Resources
		{
			get
			{
				if (this.resources == null)
					this.resources = new List<string>();
				return this.resources;
			}
		}
	}
}
