/*
 * Pairs a toolbar with its RelativeHiddenToolbarLocation and serializes that pair as the location
 * plus the toolbar's key, not the toolbar object itself. After deserialization only the key and
 * the location are known. Initialize must then be called with the owning manager to resolve the
 * key back to a toolbar, and Toolbar stays null until it succeeds.
 */
using System;
using Infragistics.Shared;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	#region RelativeHiddenToolbarInfo Class
	[Serializable]
    internal sealed class RelativeHiddenToolbarInfo : ISerializable
	{
		private UltraToolbar toolbar;
		/// <summary>
		/// Holds the key read during deserialization until Initialize resolves it; not used by
		/// instances built with the public constructor.
		/// </summary>
		private string deserializedToolbarKey;
		private RelativeHiddenToolbarLocation relativeLocation;

		public RelativeHiddenToolbarInfo(UltraToolbar toolbar, RelativeHiddenToolbarLocation relativeLocation)
		{
			this.toolbar = toolbar;
			this.relativeLocation = relativeLocation;
		}

		#region Serialization
		private RelativeHiddenToolbarInfo(SerializationInfo info, StreamingContext context)
		{
			#region Infrastructure

			// Entries are matched by name, so their order in the stream doesn't matter; unknown
			// names are skipped, and a missing entry leaves its field at the default.
			foreach (SerializationEntry item in info)
			{
				#region Infrastructure
				string propertyName = item.Name;
				#endregion Infrastructure

				#region Switch
				switch (propertyName)
				{
					#region RelativeLocation
					case "RelativeLocation":
						{
							// The current field value is passed as the fallback for
							// DeserializeProperty.
							this.relativeLocation = (RelativeHiddenToolbarLocation)Utils.DeserializeProperty(item,
									typeof(RelativeHiddenToolbarLocation), this.relativeLocation);

							continue;
						}
					#endregion RelativeLocation
					#region ToolbarKey
					case "ToolbarKey":
						{
							this.deserializedToolbarKey = (string)Utils.DeserializeProperty(item,
									typeof(string), this.deserializedToolbarKey);

							continue;
						}
					#endregion ToolbarKey
					default:
						{
							continue;
						}
				}
				#endregion Switch
			}

			#endregion Infrastructure
		}
		#endregion Serialization

		#region ISerializable Interface Methods
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Utils.SerializeProperty(info, "RelativeLocation", this.RelativeLocation);

			// Writes the toolbar's key, not the toolbar, so Toolbar must be set here, either by
			// the public constructor or by a successful Initialize.
			Utils.SerializeProperty(info, "ToolbarKey", this.Toolbar.Key);
		}
		#endregion

		#region Initialize
		public bool Initialize(UltraToolbarsManager toolbarsManager)
		{
			// Looks up the deserialized key in the manager's toolbar collection; when it isn't
			// found, false is returned and Toolbar is left unchanged.
			int index = toolbarsManager.Toolbars.IndexOf(deserializedToolbarKey);

			if (index < 0)
				return false;

			this.toolbar = toolbarsManager.Toolbars[index];

			return true;
		}
		#endregion Initialize

		#region Properties (public)

		#region RelativeLocation Property

		/// <summary>
		/// Gets the placement of the hidden toolbar relative to the other tools.
		/// </summary>
		public RelativeHiddenToolbarLocation RelativeLocation
		{
			get { return this.relativeLocation; }
		}

		#endregion RelativeLocation Property

		#region Toolbar Property

		public UltraToolbar Toolbar
		{
			get { return this.toolbar; }
		}

		#endregion Toolbar Property

		#endregion Properties
	}
	#endregion RelativeHiddenToolbarInfo Class
}
