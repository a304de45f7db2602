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
	/// The properties of one instance of a tool: where it stands on its toolbar, menu or ribbon
	/// group (a separator before it, its visibility, its button group and sizes on a ribbon),
	/// beside the <see cref="SharedProps"/> that all instances of the tool share.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class InstanceProps : ToolPropsBase, ISerializable
	{
		#region Member Variables

		private ToolBase tool;
		private bool isFirstInGroup;
		private bool recentlyUsed = true;
		private string buttonGroup;
		private DefaultableBoolean visible = DefaultableBoolean.Default;
		private DefaultableBoolean spring = DefaultableBoolean.Default;
		private RibbonToolSize minimumSizeOnRibbon = RibbonToolSize.Default;
		private RibbonToolSize preferredSizeOnRibbon = RibbonToolSize.Default;
		private string toolTipText;
		private string toolTipTitle;

		#endregion // Member Variables

		#region Constructors

		internal InstanceProps(ToolBase tool)
		{
			this.tool = tool;
		}

		private InstanceProps(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "IsFirstInGroup":
						this.isFirstInGroup = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.isFirstInGroup);
						break;
					case "RecentlyUsed":
						this.recentlyUsed = (bool)Utils.DeserializeProperty(entry, typeof(bool), this.recentlyUsed);
						break;
					case "ButtonGroup":
						this.buttonGroup = (string)Utils.DeserializeProperty(entry, typeof(string), this.buttonGroup);
						break;
					case "Visible":
						this.visible = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.visible);
						break;
					case "Spring":
						this.spring = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.spring);
						break;
					case "MinimumSizeOnRibbon":
						this.minimumSizeOnRibbon = (RibbonToolSize)Utils.DeserializeProperty(entry, typeof(RibbonToolSize), this.minimumSizeOnRibbon);
						break;
					case "PreferredSizeOnRibbon":
						this.preferredSizeOnRibbon = (RibbonToolSize)Utils.DeserializeProperty(entry, typeof(RibbonToolSize), this.preferredSizeOnRibbon);
						break;
					case "ToolTipText":
						this.toolTipText = (string)Utils.DeserializeProperty(entry, typeof(string), this.toolTipText);
						break;
					case "ToolTipTitle":
						this.toolTipTitle = (string)Utils.DeserializeProperty(entry, typeof(string), this.toolTipTitle);
						break;
				}
			}
		}

		#endregion // Constructors

		#region Serialization

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			if (this.ShouldSerializeIsFirstInGroup())
				Utils.SerializeProperty(info, "IsFirstInGroup", this.isFirstInGroup);

			if (this.ShouldSerializeRecentlyUsed())
				Utils.SerializeProperty(info, "RecentlyUsed", this.recentlyUsed);

			if (this.ShouldSerializeButtonGroup())
				Utils.SerializeProperty(info, "ButtonGroup", this.buttonGroup);

			if (this.ShouldSerializeVisible())
				Utils.SerializeProperty(info, "Visible", this.visible);

			if (this.ShouldSerializeSpring())
				Utils.SerializeProperty(info, "Spring", this.spring);

			if (this.ShouldSerializeMinimumSizeOnRibbon())
				Utils.SerializeProperty(info, "MinimumSizeOnRibbon", this.minimumSizeOnRibbon);

			if (this.ShouldSerializePreferredSizeOnRibbon())
				Utils.SerializeProperty(info, "PreferredSizeOnRibbon", this.preferredSizeOnRibbon);

			if (this.ShouldSerializeToolTipText())
				Utils.SerializeProperty(info, "ToolTipText", this.toolTipText);

			if (this.ShouldSerializeToolTipTitle())
				Utils.SerializeProperty(info, "ToolTipTitle", this.toolTipTitle);
		}

		#endregion // Serialization

		#region Owner

		protected internal override ToolBase Tool
		{
			get { return this.tool; }
		}

		protected internal override UltraToolbarsManager ToolbarsManager
		{
			get { return this.tool != null ? this.tool.ToolbarsManager : null; }
		}

		internal override void Initialize(ToolBase tool)
		{
			this.tool = tool;
			base.Initialize(tool);
		}

		#endregion // Owner

		#region Properties

		/// <summary>
		/// Whether a separator stands before the instance.
		/// </summary>
		[LocalizedDescription("LD_InstanceProps_P_IsFirstInGroup")]
		[LocalizedCategory("LC_Appearance")]
		public bool IsFirstInGroup
		{
			get { return this.isFirstInGroup; }
			set
			{
				if (this.isFirstInGroup == value)
					return;

				this.VerifyCanBeModified();
				this.isFirstInGroup = value;
				this.BumpToolMetricsVersion();
				this.NotifyPropChange(PropertyIds.IsFirstInGroup);
			}
		}

		internal bool ShouldSerializeIsFirstInGroup()
		{
			return this.isFirstInGroup;
		}

		public void ResetIsFirstInGroup()
		{
			this.IsFirstInGroup = false;
		}

		/// <summary>
		/// Whether the instance counts as recently used, so a menu that shows recently used tools
		/// only shows it.
		/// </summary>
		[LocalizedDescription("LD_InstanceProps_P_RecentlyUsed")]
		[LocalizedCategory("LC_Behavior")]
		public bool RecentlyUsed
		{
			get { return this.recentlyUsed; }
			set
			{
				if (this.recentlyUsed == value)
					return;

				this.recentlyUsed = value;
				this.NotifyPropChange(PropertyIds.RecentlyUsed);
			}
		}

		internal bool ShouldSerializeRecentlyUsed()
		{
			return !this.recentlyUsed;
		}

		public void ResetRecentlyUsed()
		{
			this.RecentlyUsed = true;
		}

		/// <summary>
		/// The key of the button group the instance joins on a ribbon group; instances with the
		/// same key stand together in one group.
		/// </summary>
		[LocalizedDescription("LD_InstanceProps_P_ButtonGroup")]
		[LocalizedCategory("LC_Appearance")]
		public string ButtonGroup
		{
			get { return this.buttonGroup ?? string.Empty; }
			set
			{
				if (this.ButtonGroup == (value ?? string.Empty))
					return;

				this.VerifyCanBeModified();
				this.buttonGroup = value;
				this.BumpToolMetricsVersion();
				this.NotifyPropChange(PropertyIds.ButtonGroup);
			}
		}

		internal bool ShouldSerializeButtonGroup()
		{
			return !string.IsNullOrEmpty(this.buttonGroup);
		}

		public void ResetButtonGroup()
		{
			this.ButtonGroup = null;
		}

		/// <summary>
		/// Whether the instance is shown; Default leaves it to the tool.
		/// </summary>
		[LocalizedDescription("LD_InstanceProps_P_Visible")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible == value)
					return;

				if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				this.visible = value;
				this.BumpToolMetricsVersion();
				this.NotifyPropChange(PropertyIds.Visible);
			}
		}

		internal bool ShouldSerializeVisible()
		{
			return this.visible != DefaultableBoolean.Default;
		}

		public void ResetVisible()
		{
			this.Visible = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Whether the instance stretches to fill the free space of its toolbar; Default leaves
		/// it to the tool's shared setting.
		/// </summary>
		[LocalizedDescription("LD_InstanceProps_P_Spring")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean Spring
		{
			get { return this.spring; }
			set
			{
				if (this.spring == value)
					return;

				if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				this.VerifyCanBeModified();
				this.spring = value;
				this.BumpToolMetricsVersion();
				this.NotifyPropChange(PropertyIds.Spring);
			}
		}

		internal bool ShouldSerializeSpring()
		{
			return this.spring != DefaultableBoolean.Default;
		}

		public void ResetSpring()
		{
			this.Spring = DefaultableBoolean.Default;
		}

		/// <summary>
		/// The smallest size the instance takes on a ribbon group as the group shrinks.
		/// </summary>
		[LocalizedDescription("LD_InstanceProps_P_MinimumSizeOnRibbon")]
		[LocalizedCategory("LC_Appearance")]
		public RibbonToolSize MinimumSizeOnRibbon
		{
			get { return this.minimumSizeOnRibbon; }
			set
			{
				if (this.minimumSizeOnRibbon == value)
					return;

				if (!Enum.IsDefined(typeof(RibbonToolSize), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(RibbonToolSize));

				this.VerifyCanBeModified();
				this.minimumSizeOnRibbon = value;
				this.BumpToolMetricsVersion();
				this.NotifyPropChange(PropertyIds.MinimumSizeOnRibbon);
			}
		}

		internal bool ShouldSerializeMinimumSizeOnRibbon()
		{
			return this.minimumSizeOnRibbon != RibbonToolSize.Default;
		}

		public void ResetMinimumSizeOnRibbon()
		{
			this.MinimumSizeOnRibbon = RibbonToolSize.Default;
		}

		/// <summary>
		/// The size the instance takes on a ribbon group while the group has room.
		/// </summary>
		[LocalizedDescription("LD_InstanceProps_P_PreferredSizeOnRibbon")]
		[LocalizedCategory("LC_Appearance")]
		public RibbonToolSize PreferredSizeOnRibbon
		{
			get { return this.preferredSizeOnRibbon; }
			set
			{
				if (this.preferredSizeOnRibbon == value)
					return;

				if (!Enum.IsDefined(typeof(RibbonToolSize), value))
					throw new InvalidEnumArgumentException("value", (int)value, typeof(RibbonToolSize));

				this.VerifyCanBeModified();
				this.preferredSizeOnRibbon = value;
				this.BumpToolMetricsVersion();
				this.NotifyPropChange(PropertyIds.PreferredSizeOnRibbon);
			}
		}

		internal bool ShouldSerializePreferredSizeOnRibbon()
		{
			return this.preferredSizeOnRibbon != RibbonToolSize.Default;
		}

		public void ResetPreferredSizeOnRibbon()
		{
			this.PreferredSizeOnRibbon = RibbonToolSize.Default;
		}

		/// <summary>
		/// The tool tip text of the instance; when set, it is shown instead of the tool's shared one.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		public string ToolTipText
		{
			get { return this.toolTipText ?? string.Empty; }
			set
			{
				if (this.ToolTipText == (value ?? string.Empty))
					return;

				this.toolTipText = value;
				this.NotifyPropChange(PropertyIds.ToolTipText);
			}
		}

		internal bool ShouldSerializeToolTipText()
		{
			return !string.IsNullOrEmpty(this.toolTipText);
		}

		public void ResetToolTipText()
		{
			this.ToolTipText = null;
		}

		/// <summary>
		/// The tool tip title of the instance; when set, it is shown instead of the tool's shared one.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		public string ToolTipTitle
		{
			get { return this.toolTipTitle ?? string.Empty; }
			set
			{
				if (this.ToolTipTitle == (value ?? string.Empty))
					return;

				this.toolTipTitle = value;
				this.NotifyPropChange(PropertyIds.ToolTipTitle);
			}
		}

		internal bool ShouldSerializeToolTipTitle()
		{
			return !string.IsNullOrEmpty(this.toolTipTitle);
		}

		public void ResetToolTipTitle()
		{
			this.ToolTipTitle = null;
		}

		#endregion // Properties

		#region Methods

		public override void Reset()
		{
			base.Reset();

			this.ResetIsFirstInGroup();
			this.ResetRecentlyUsed();
			this.ResetButtonGroup();
			this.ResetVisible();
			this.ResetSpring();
			this.ResetMinimumSizeOnRibbon();
			this.ResetPreferredSizeOnRibbon();
			this.ResetToolTipText();
			this.ResetToolTipTitle();
		}

		protected internal override bool ShouldSerialize()
		{
			return base.ShouldSerialize() ||
				this.ShouldSerializeIsFirstInGroup() ||
				this.ShouldSerializeRecentlyUsed() ||
				this.ShouldSerializeButtonGroup() ||
				this.ShouldSerializeVisible() ||
				this.ShouldSerializeSpring() ||
				this.ShouldSerializeMinimumSizeOnRibbon() ||
				this.ShouldSerializePreferredSizeOnRibbon() ||
				this.ShouldSerializeToolTipText() ||
				this.ShouldSerializeToolTipTitle();
		}

		/// <summary>
		/// A copy of these props for another instance of the tool.
		/// </summary>
		internal InstanceProps Clone(ToolBase newTool)
		{
			InstanceProps clone = new InstanceProps(newTool);
			clone.InitializeFrom(this);
			clone.isFirstInGroup = this.isFirstInGroup;
			clone.recentlyUsed = this.recentlyUsed;
			clone.buttonGroup = this.buttonGroup;
			clone.visible = this.visible;
			clone.spring = this.spring;
			clone.minimumSizeOnRibbon = this.minimumSizeOnRibbon;
			clone.preferredSizeOnRibbon = this.preferredSizeOnRibbon;
			clone.toolTipText = this.toolTipText;
			clone.toolTipTitle = this.toolTipTitle;
			return clone;
		}

		/// <summary>
		/// Takes the placement of an instance that a merge replaces: its separator, visibility
		/// and button group, so the merged instance stands where the replaced one stood.
		/// </summary>
		internal void CopyMergeProps(InstanceProps source)
		{
			if (source == null)
				return;

			this.isFirstInGroup = source.isFirstInGroup;
			this.visible = source.visible;
			this.buttonGroup = source.buttonGroup;
		}

		#endregion // Methods
	}
}
