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
	public class GalleryToolItemGroupSettings : SubObjectBaseWithAppearanceManager
	{
		#region Appearance ids

		internal enum AppearanceIds
		{
			Header,
			ItemArea,
		}

		protected override Enum[] AppearanceManagerPropIds
		{
			get { return new Enum[] { PropertyIds.HeaderAppearance, PropertyIds.ItemAreaAppearance }; }
		}

		#endregion // Appearance ids

		#region Member Variables

		private object owner;
		private DefaultableBoolean showHeader = DefaultableBoolean.Default;

		#endregion // Member Variables

		#region Constructors

		internal GalleryToolItemGroupSettings(object owner) : base(null)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Creates the settings from their serialized values.
		/// </summary>
		protected GalleryToolItemGroupSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "ShowHeader")
					this.showHeader = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.showHeader);
			}
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			if (this.ShouldSerializeShowHeader())
				Utils.SerializeProperty(info, "ShowHeader", this.showHeader);
		}

		#endregion // Constructors

		#region Owner

		/// <summary>
		/// Hands the settings to their owner after deserialization.
		/// </summary>
		internal void Initialize(object owner)
		{
			this.owner = owner;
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

		/// <summary>
		/// The appearances, on the appearances of the toolbars manager that the owner belongs to.
		/// </summary>
		private AppearancesManager OwnerAppearances
		{
			get
			{
				this.appearances = GalleryToolItemSettings.GetAppearances(this.owner, this.appearances);
				return this.AppearanceManager;
			}
		}

		/// <summary>The appearance of a group's header.</summary>
		[LocalizedDescription("LD_GalleryToolItemGroupSettings_P_HeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase HeaderAppearance
		{
			get { return this.OwnerAppearances.GetAppearance((int)AppearanceIds.Header); }
			set { this.OwnerAppearances.SetAppearance((int)AppearanceIds.Header, value); }
		}

		/// <summary>Whether a header appearance is set.</summary>
		[Browsable(false)]
		public bool HasHeaderAppearance
		{
			get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.Header); }
		}

		/// <summary>The appearance of the area that holds a group's items.</summary>
		[LocalizedDescription("LD_GalleryToolItemGroupSettings_P_ItemAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ItemAreaAppearance
		{
			get { return this.OwnerAppearances.GetAppearance((int)AppearanceIds.ItemArea); }
			set { this.OwnerAppearances.SetAppearance((int)AppearanceIds.ItemArea, value); }
		}

		/// <summary>Whether an item area appearance is set.</summary>
		[Browsable(false)]
		public bool HasItemAreaAppearance
		{
			get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.ItemArea); }
		}

		/// <summary>
		/// Whether the group's header shows; Default leaves it to the gallery.
		/// </summary>
		[LocalizedDescription("LD_GalleryToolItemGroupSettings_P_ShowHeader")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowHeader
		{
			get { return this.showHeader; }
			set { this.SetEnumProperty(ref this.showHeader, value, PropertyIds.ShowHeader); }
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

		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || this.ShouldSerializeShowHeader();
		}

		public override void Reset()
		{
			base.Reset();
			this.ResetShowHeader();
		}

		#endregion // Base Class Overrides
	}
}
