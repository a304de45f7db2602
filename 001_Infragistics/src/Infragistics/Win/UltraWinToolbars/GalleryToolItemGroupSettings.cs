using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The settings of gallery groups: the appearances of a group's header and item area and
	/// whether the header shows. A gallery and each of its groups have such settings; a group's
	/// value comes from the group, else the gallery.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GalleryToolItemGroupSettings : SubObjectBase, ISerializable, IDeserializationCallback
	{
		#region Appearance ids

		internal enum AppearanceIds
		{
			Header,
			ItemArea,
		}

		private static Enum[] AppearanceManagerPropIds
		{
			get { return new Enum[] { PropertyIds.HeaderAppearance, PropertyIds.ItemAreaAppearance }; }
		}

		#endregion // Appearance ids

		#region Member Variables

		private object owner;
		private AppearancesManager appearances;
		private DefaultableBoolean showHeader = DefaultableBoolean.Default;

		#endregion // Member Variables

		#region Constructors

		internal GalleryToolItemGroupSettings(object owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Creates the settings from their serialized values.
		/// </summary>
		protected GalleryToolItemGroupSettings(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Appearances":
						this.appearances = (AppearancesManager)Utils.DeserializeProperty(entry, typeof(AppearancesManager), null);
						break;
					case "ShowHeader":
						this.showHeader = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.showHeader);
						break;
					default:
						if (entry.Name == TagSerializationName)
							this.DeserializeTag(entry);
						break;
				}
			}
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.appearances != null && this.appearances.ShouldSerialize())
				Utils.SerializeProperty(info, "Appearances", this.appearances);

			if (this.ShouldSerializeShowHeader())
				Utils.SerializeProperty(info, "ShowHeader", this.showHeader);

			this.SerializeTag(info);
		}

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (this.appearances != null)
			{
				this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.appearances.Initialize(null, AppearanceManagerPropIds);
			}
		}

		#endregion // Constructors

		#region Owner

		private UltraToolbarsManager ToolbarsManager
		{
			get { return GalleryToolItemSettings.GetToolbarsManager(this.owner); }
		}

		/// <summary>
		/// Hands the settings to their owner after deserialization.
		/// </summary>
		internal void Initialize(object owner)
		{
			this.owner = owner;

			UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
			if (this.appearances != null && toolbarsManager != null)
				this.appearances.Appearances = toolbarsManager.Appearances;
		}

		/// <summary>
		/// A copy of the settings for another owner.
		/// </summary>
		internal GalleryToolItemGroupSettings Clone(object newOwner)
		{
			GalleryToolItemGroupSettings clone = new GalleryToolItemGroupSettings(newOwner);

			if (this.HasHeaderAppearance)
				clone.HeaderAppearance = (AppearanceBase)this.HeaderAppearance.Clone();

			if (this.HasItemAreaAppearance)
				clone.ItemAreaAppearance = (AppearanceBase)this.ItemAreaAppearance.Clone();

			clone.showHeader = this.showHeader;
			clone.Tag = this.Tag;
			return clone;
		}

		#endregion // Owner

		#region Properties

		private AppearancesManager AppearanceManager
		{
			get
			{
				if (this.appearances == null)
				{
					this.appearances = new AppearancesManager(AppearanceManagerPropIds);
					this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
					if (toolbarsManager != null)
						this.appearances.Appearances = toolbarsManager.Appearances;
				}

				return this.appearances;
			}
		}

		/// <summary>The appearance of a group's header.</summary>
		[LocalizedDescription("LD_GalleryToolItemGroupSettings_P_HeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HeaderAppearance
		{
			get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.Header); }
			set { this.AppearanceManager.SetAppearance((int)AppearanceIds.Header, value); }
		}

		/// <summary>Whether a header appearance is set.</summary>
		[Browsable(false)]
		public bool HasHeaderAppearance
		{
			get { return this.appearances != null && this.appearances.HasAppearance((int)AppearanceIds.Header); }
		}

		/// <summary>The appearance of the area that holds a group's items.</summary>
		[LocalizedDescription("LD_GalleryToolItemGroupSettings_P_ItemAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ItemAreaAppearance
		{
			get { return this.AppearanceManager.GetAppearance((int)AppearanceIds.ItemArea); }
			set { this.AppearanceManager.SetAppearance((int)AppearanceIds.ItemArea, value); }
		}

		/// <summary>Whether an item area appearance is set.</summary>
		[Browsable(false)]
		public bool HasItemAreaAppearance
		{
			get { return this.appearances != null && this.appearances.HasAppearance((int)AppearanceIds.ItemArea); }
		}

		/// <summary>
		/// Whether the group's header shows; Default leaves it to the gallery.
		/// </summary>
		[LocalizedDescription("LD_GalleryToolItemGroupSettings_P_ShowHeader")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowHeader
		{
			get { return this.showHeader; }
			set
			{
				if (this.showHeader == value)
					return;

				if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				this.showHeader = value;
				this.NotifyPropChange(PropertyIds.ShowHeader);
			}
		}

		/// <summary>Whether the header setting differs from Default.</summary>
		public bool ShouldSerializeShowHeader()
		{
			return this.showHeader != DefaultableBoolean.Default;
		}

		/// <summary>Resets the header setting.</summary>
		public void ResetShowHeader()
		{
			this.ShowHeader = DefaultableBoolean.Default;
		}

		#endregion // Properties

		#region Base Class Overrides

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if (propChange.Source == this.appearances)
			{
				this.NotifyPropChange(propChange.PropId, propChange.Trigger);
				return;
			}

			base.OnSubObjectPropChanged(propChange);
		}

		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize()
				|| (this.appearances != null && this.appearances.ShouldSerialize())
				|| this.ShouldSerializeShowHeader();
		}

		public override void Reset()
		{
			base.Reset();

			if (this.appearances != null)
				this.appearances.Reset();

			this.ResetShowHeader();
		}

		protected override void OnDispose()
		{
			if (this.appearances != null)
			{
				this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.appearances.Dispose();
				this.appearances = null;
			}

			base.OnDispose();
		}

		#endregion // Base Class Overrides
	}
}
