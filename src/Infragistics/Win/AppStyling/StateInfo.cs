using System;
using System.Collections.Generic;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The appearance a style gives a role in one state: the appearance properties set, their values
	/// packed in bit order (one value for each set bit of <see cref="AppearanceInfo.AppearanceFlags"/>), and the
	/// names of the library resources the state takes its other values from.
	/// </summary>
	internal sealed class StateInfo : AppearanceInfo
	{
		private List<string> resources;

		internal StateInfo()
		{
		}

		internal StateInfo(AppearancePropFlags appearanceFlags, object[] appearanceValues)
			: base(appearanceFlags, appearanceValues)
		{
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

		/// <summary>True when the state has values, a color category or resources.</summary>
		internal override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || this.HasResources;
		}

		/// <summary>
		/// Adds a resource to the library with the given properties of this state. When the
		/// state is to use it, the state lists the resource and the properties move into it.
		/// </summary>
		internal ResourceInfo CreateResource(StyleLibraryInfo library, string resourceName, AppearancePropFlags properties, bool useResource)
		{
			ResourceInfo resource = library.AddResource(resourceName);
			resource.InitializeFrom(this, properties & this.AppearanceFlags);

			if (useResource)
			{
				if (!this.Resources.Contains(resourceName))
					this.Resources.Add(resourceName);

				StyleUtilities.IterateBitArrayHelper((long)(properties & this.AppearanceFlags), null, delegate(long bit, object context)
				{
					this.SetProperty((AppearancePropFlags)bit, null);
				});
			}

			return resource;
		}

		/// <summary>A copy whose resource list can change apart from this one's.</summary>
		internal StateInfo Clone()
		{
			StateInfo clone = new StateInfo(this.AppearanceFlags, (object[])this.AppearanceValues.Clone());
			clone.ColorCategory = this.ColorCategory;

			if (this.HasResources)
				clone.resources = new List<string>(this.resources);

			return clone;
		}
	}
}
