using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;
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
	/// The settings of menus: those of the toolbars manager, which all menus use, and those of a popup menu tool,
	/// which win over them for its menu. Beside the settings every tool owner has, a menu has its label display
	/// style and the appearances of its icon area and side strip.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class MenuSettings : SettingsBase, ISerializable, IDeserializationCallback
	{
		#region Private Vars

		/// <summary>
		/// The slots of the appearances manager, in the order of AppearanceManagerPropIds.
		/// </summary>
		internal enum AppearanceIds
		{
			IconArea,
			IconAreaExpanded,
			SideStrip,
		}

		private LabelMenuDisplayStyle labelDisplayStyle = LabelMenuDisplayStyle.Default;

		private AppearancesManager appearances;

		#endregion //Private Vars

		#region Constructor

		/// <summary>
		/// Creates the settings of the menus of an owner (the toolbars manager or a popup menu tool).
		/// </summary>
		internal MenuSettings(object owner) : base(owner)
		{
		}

		#endregion //Constructor

		#region Private Properties

		private AppearancesManager AppearanceManager
		{
			get
			{
				if (null == this.appearances)
					this.CreateAppearancesManager();

				return this.appearances;
			}
		}

		private static Enum[] AppearanceManagerPropIds
		{
			get
			{
				return new Enum[]
				{
					PropertyIds.IconAreaAppearance,
					PropertyIds.IconAreaExpandedAppearance,
					PropertyIds.SideStripAppearance,
				};
			}
		}

		#endregion //Private Properties

		#region Public Properties

		#region IconAreaAppearance

		/// <summary>
		/// The appearance of the menu's icon area (the strip behind the tools' images).
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_MenuSettings_P_IconAreaAppearance")]
		public AppearanceBase IconAreaAppearance
		{
			get { return AppearanceManager.GetAppearance((int)AppearanceIds.IconArea); }
			set { AppearanceManager.SetAppearance((int)AppearanceIds.IconArea, value); }
		}

		/// <summary>
		/// Returns true if an icon area appearance is assigned.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasIconAreaAppearance
		{
			get { return null != this.appearances && this.appearances.HasAppearance((int)AppearanceIds.IconArea); }
		}

		/// <summary>
		/// Returns true if the icon area appearance is to be serialized.
		/// </summary>
		protected bool ShouldSerializeIconAreaAppearance()
		{
			return null != this.appearances && this.appearances.ShouldSerializeAppearance((int)AppearanceIds.IconArea);
		}

		/// <summary>
		/// Resets the icon area appearance.
		/// </summary>
		public void ResetIconAreaAppearance()
		{
			if (null != this.appearances)
				this.appearances.ResetAppearance((int)AppearanceIds.IconArea);
		}

		#endregion //IconAreaAppearance

		#region IconAreaExpandedAppearance

		/// <summary>
		/// The appearance of the icon area of the tools a full menu shows beside its recently used ones.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_MenuSettings_P_IconAreaExpandedAppearance")]
		public AppearanceBase IconAreaExpandedAppearance
		{
			get { return AppearanceManager.GetAppearance((int)AppearanceIds.IconAreaExpanded); }
			set { AppearanceManager.SetAppearance((int)AppearanceIds.IconAreaExpanded, value); }
		}

		/// <summary>
		/// Returns true if an expanded icon area appearance is assigned.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasIconAreaExpandedAppearance
		{
			get { return null != this.appearances && this.appearances.HasAppearance((int)AppearanceIds.IconAreaExpanded); }
		}

		/// <summary>
		/// Returns true if the expanded icon area appearance is to be serialized.
		/// </summary>
		protected bool ShouldSerializeIconAreaExpandedAppearance()
		{
			return null != this.appearances && this.appearances.ShouldSerializeAppearance((int)AppearanceIds.IconAreaExpanded);
		}

		/// <summary>
		/// Resets the expanded icon area appearance.
		/// </summary>
		public void ResetIconAreaExpandedAppearance()
		{
			if (null != this.appearances)
				this.appearances.ResetAppearance((int)AppearanceIds.IconAreaExpanded);
		}

		#endregion //IconAreaExpandedAppearance

		#region LabelDisplayStyle

		/// <summary>
		/// How the label tools of the menu are shown.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_MenuSettings_P_LabelDisplayStyle")]
		[DefaultValue(LabelMenuDisplayStyle.Default)]
		public LabelMenuDisplayStyle LabelDisplayStyle
		{
			get { return this.labelDisplayStyle; }
			set
			{
				if (this.labelDisplayStyle != value)
				{
					if (!Enum.IsDefined(typeof(LabelMenuDisplayStyle), value))
						throw new InvalidEnumArgumentException("LabelDisplayStyle", (int)value, typeof(LabelMenuDisplayStyle));

					this.VerifyCanBeModified();

					this.labelDisplayStyle = value;

					this.NotifyPropChange(PropertyIds.LabelDisplayStyle);
				}
			}
		}

		/// <summary>
		/// Returns true if the label display style is not the default.
		/// </summary>
		protected bool ShouldSerializeLabelDisplayStyle()
		{
			return LabelMenuDisplayStyle.Default != this.labelDisplayStyle;
		}

		/// <summary>
		/// Resets the label display style to the default.
		/// </summary>
		public void ResetLabelDisplayStyle()
		{
			this.LabelDisplayStyle = LabelMenuDisplayStyle.Default;
		}

		#endregion //LabelDisplayStyle

		#region SideStripAppearance

		/// <summary>
		/// The appearance of the menu's side strip.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_MenuSettings_P_SideStripAppearance")]
		public AppearanceBase SideStripAppearance
		{
			get { return AppearanceManager.GetAppearance((int)AppearanceIds.SideStrip); }
			set { AppearanceManager.SetAppearance((int)AppearanceIds.SideStrip, value); }
		}

		/// <summary>
		/// Returns true if a side strip appearance is assigned.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSideStripAppearance
		{
			get { return null != this.appearances && this.appearances.HasAppearance((int)AppearanceIds.SideStrip); }
		}

		/// <summary>
		/// Returns true if the side strip appearance is to be serialized.
		/// </summary>
		protected bool ShouldSerializeSideStripAppearance()
		{
			return null != this.appearances && this.appearances.ShouldSerializeAppearance((int)AppearanceIds.SideStrip);
		}

		/// <summary>
		/// Resets the side strip appearance.
		/// </summary>
		public void ResetSideStripAppearance()
		{
			if (null != this.appearances)
				this.appearances.ResetAppearance((int)AppearanceIds.SideStrip);
		}

		#endregion //SideStripAppearance

		#endregion //Public Properties

		#region Private Methods

		private void CreateAppearancesManager()
		{
			this.appearances = new AppearancesManager(AppearanceManagerPropIds);
			this.appearances.SubObjectPropChanged += new PropChangeEventHandler(SubObjectPropChangeHandler);

			UltraToolbarsManager provider = this.ToolbarsManager;

			if (provider != null)
				this.appearances.Appearances = provider.Appearances;
		}

		#endregion //Private Methods

		#region Serialization

		/// <summary>
		/// Used internally to deserialize the object.
		/// </summary>
		protected MenuSettings(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while (enumerator.MoveNext())
			{
				SerializationEntry entry = enumerator.Current;
				switch (entry.Name)
				{
					case "LabelDisplayStyle":
						this.labelDisplayStyle = (LabelMenuDisplayStyle)Utils.DeserializeProperty(entry, typeof(LabelMenuDisplayStyle), this.labelDisplayStyle);
						break;

					case "Appearances":
						this.appearances = (AppearancesManager)Utils.DeserializeProperty(entry, typeof(AppearancesManager), this.appearances);
						break;
				}
			}
		}

		/// <summary>
		/// Writes the settings that differ from their defaults.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (null != this.appearances && this.appearances.ShouldSerialize())
				Utils.SerializeProperty(info, "Appearances", this.appearances);

			if (this.ShouldSerializeLabelDisplayStyle())
				Utils.SerializeProperty(info, "LabelDisplayStyle", this.labelDisplayStyle);

			base.GetObjectData(info, context);
		}

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (null != this.appearances)
			{
				this.appearances.SubObjectPropChanged += new PropChangeEventHandler(SubObjectPropChangeHandler);
				this.appearances.Initialize(null, AppearanceManagerPropIds);
			}
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		#endregion Serialization

		#region Base Class Overrides

		/// <summary>
		/// Hands the appearances the toolbars manager's appearances collection once the owner is known.
		/// </summary>
		protected internal override void Initialize(object owner)
		{
			base.Initialize(owner);

			if (null != this.appearances && null != this.ToolbarsManager)
				this.appearances.Appearances = this.ToolbarsManager.Appearances;
		}

		internal override SettingsBase Clone(object newOwner)
		{
			MenuSettings clone = new MenuSettings(newOwner);
			clone.InitializeFrom(this);
			return clone;
		}

		internal override void InitializeFrom(SettingsBase settings)
		{
			base.InitializeFrom(settings);

			MenuSettings menuSettings = settings as MenuSettings;

			if (null == menuSettings)
				return;

			if (menuSettings.labelDisplayStyle != LabelMenuDisplayStyle.Default)
				this.labelDisplayStyle = menuSettings.labelDisplayStyle;

			if (menuSettings.ShouldSerializeIconAreaAppearance())
				this.IconAreaAppearance = (AppearanceBase)menuSettings.IconAreaAppearance.Clone();

			if (menuSettings.ShouldSerializeIconAreaExpandedAppearance())
				this.IconAreaExpandedAppearance = (AppearanceBase)menuSettings.IconAreaExpandedAppearance.Clone();

			if (menuSettings.ShouldSerializeSideStripAppearance())
				this.SideStripAppearance = (AppearanceBase)menuSettings.SideStripAppearance.Clone();
		}

		/// <summary>
		/// Disposes the appearances.
		/// </summary>
		protected override void OnDispose()
		{
			if (null != this.appearances)
			{
				this.appearances.SubObjectPropChanged -= new PropChangeEventHandler(SubObjectPropChangeHandler);
				this.appearances.Dispose();
			}

			base.OnDispose();
		}

		/// <summary>
		/// Raises a change of an appearance under the appearance's property id.
		/// </summary>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			if (propChange.Source == this.appearances)
			{
				this.NotifyPropChange(propChange.PropId, propChange.Trigger);
				return;
			}

			base.OnSubObjectPropChanged(propChange);
		}

		/// <summary>
		/// Resets every setting to its default.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			if (null != this.appearances)
				this.appearances.Reset();

			this.ResetLabelDisplayStyle();
		}

		/// <summary>
		/// Returns true if any setting differs from its default.
		/// </summary>
		protected internal override bool ShouldSerialize()
		{
			return base.ShouldSerialize()
				|| (null != this.appearances && this.appearances.ShouldSerialize())
				|| this.ShouldSerializeLabelDisplayStyle();
		}

		#endregion //Base Class Overrides
	}
}
