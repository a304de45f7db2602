using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.Notifications;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Used to specify explorer bar item settings.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class UltraExplorerBarItemSettings : UltraExplorerBarSettingsBase, ISerializable, INotificationBadgeSettingsOwner
	{
		#region Constants

		/// <summary>
		/// Height and Indent use these sentinels instead of an enum Default member.
		/// ShouldSerializeHeight, ShouldSerializeIndent and the matching Reset methods all compare
		/// against these constants, so changing one changes what counts as "not set".
		/// </summary>
		internal const int defaultHeight = 0;
		internal const int defaultIndent = -1;

		#endregion // Constants

		#region Member Variables

		private ItemDragStyle allowDragCopy;
		private ItemDragStyle allowDragMove;
		private int height;
		/// <summary>
		/// The field starts at -1 so that a new instance already equals defaultIndent. With it,
		/// ShouldSerializeIndent returns false until the value is changed.
		/// </summary>
		private int indent = defaultIndent;
		private ItemHotTrackStyle hotTrackStyle;
		private UIElementBorderStyle hotTrackBorderStyle;
		private ItemStyle style;
		private DefaultableBoolean useDefaultImage;
		private UltraExplorerBarItemAppearances appearancesSmall;
		private UltraExplorerBarItemAppearances appearancesLarge;
		private DefaultableBoolean enabled;
		private SeparatorStyle separatorStyle;
		private DefaultableBoolean reserveImageSpace;
		private NotificationBadgeSettings notificationBadgeSettings;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// The owner is passed to the base class, which the Item and parent lookups rely on.
		/// </summary>
		internal UltraExplorerBarItemSettings(object owner) : base(owner)
		{
		}

		/// <summary>
		/// This creates an instance with no owner, so Item and the badge parent resolve to null
		/// until an owner is set.
		/// </summary>
		internal UltraExplorerBarItemSettings() : base(null)
		{
		}

		/// <summary>
		/// Constructor used for serialization.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The serialization context.</param>
		protected UltraExplorerBarItemSettings(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Entries are matched by name and unknown names fall through the switch. A stream that
			// omits a property leaves its field at the value passed in as the fallback. For
			// Indent, that fallback is the field initializer of -1, not zero.
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "AllowDragCopy": this.allowDragCopy = (ItemDragStyle)Utils.DeserializeProperty(entry, typeof(ItemDragStyle), this.allowDragCopy); break;
					case "AllowDragMove": this.allowDragMove = (ItemDragStyle)Utils.DeserializeProperty(entry, typeof(ItemDragStyle), this.allowDragMove); break;
					case "AppearancesLarge": this.appearancesLarge = (UltraExplorerBarItemAppearances)Utils.DeserializeProperty(entry, typeof(UltraExplorerBarItemAppearances), this.appearancesLarge); break;
					case "AppearancesSmall": this.appearancesSmall = (UltraExplorerBarItemAppearances)Utils.DeserializeProperty(entry, typeof(UltraExplorerBarItemAppearances), this.appearancesSmall); break;
					case "Enabled": this.enabled = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.enabled); break;
					case "Height": this.height = (int)Utils.DeserializeProperty(entry, typeof(int), this.height); break;
					case "HotTrackStyle": this.hotTrackStyle = (ItemHotTrackStyle)Utils.DeserializeProperty(entry, typeof(ItemHotTrackStyle), this.hotTrackStyle); break;
					case "HotTrackBorderStyle": this.hotTrackBorderStyle = (UIElementBorderStyle)Utils.DeserializeProperty(entry, typeof(UIElementBorderStyle), this.hotTrackBorderStyle); break;
					case "Indent": this.indent = (int)Utils.DeserializeProperty(entry, typeof(int), this.indent); break;
					// This assigns through the property rather than the field, so the deserialized
					// badge settings get the SubObjectPropChanged handler attached. Direct field
					// assignment would leave badge changes unreported to this object.
					case "NotificationBadgeSettings": this.NotificationBadgeSettings = (NotificationBadgeSettings)Utils.DeserializeProperty(entry, typeof(NotificationBadgeSettings), this.notificationBadgeSettings); break;
					case "Style": this.style = (ItemStyle)Utils.DeserializeProperty(entry, typeof(ItemStyle), this.style); break;
					case "UseDefaultImage": this.useDefaultImage = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.useDefaultImage); break;
					case "ReserveImageSpace": this.reserveImageSpace = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.reserveImageSpace); break;
					case "SeparatorStyle": this.separatorStyle = (SeparatorStyle)Utils.DeserializeProperty(entry, typeof(SeparatorStyle), this.separatorStyle); break;
				}
			} 

			if (this.appearancesLarge != null)
				this.appearancesLarge.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if (this.appearancesSmall != null)
				this.appearancesSmall.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}
		#endregion //Constructor

		#region ISerializable Members

		/// <summary>
		/// The link demand requires callers of this explicit interface member to hold serialization
		/// formatter permission.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Base data is written first, then each property only when its ShouldSerialize method
			// reports a non-default value. A default value is therefore absent from the stream and
			// restored from the fallback on load.
			base.GetObjectData(info, context);

			if (this.ShouldSerializeAllowDragCopy())
				Utils.SerializeProperty(info, "AllowDragCopy", this.allowDragCopy);

			if (this.ShouldSerializeAllowDragMove())
				Utils.SerializeProperty(info, "AllowDragMove", this.allowDragMove);

			if (this.ShouldSerializeAppearancesLarge())
				Utils.SerializeProperty(info, "AppearancesLarge", this.appearancesLarge);

			if (this.ShouldSerializeAppearancesSmall())
				Utils.SerializeProperty(info, "AppearancesSmall", this.appearancesSmall);

			if (this.ShouldSerializeEnabled())
				Utils.SerializeProperty(info, "Enabled", this.enabled);

			if (this.ShouldSerializeHeight())
				Utils.SerializeProperty(info, "Height", this.height);

			if (this.ShouldSerializeHotTrackStyle())
				Utils.SerializeProperty(info, "HotTrackStyle", this.hotTrackStyle);

			if (this.ShouldSerializeHotTrackBorderStyle())
				Utils.SerializeProperty(info, "HotTrackBorderStyle", this.hotTrackBorderStyle);

			if (this.ShouldSerializeIndent())
				Utils.SerializeProperty(info, "Indent", this.indent);

			if (this.ShouldSerializeNotificationBadgeSettings())
				Utils.SerializeProperty(info, "NotificationBadgeSettings", this.notificationBadgeSettings);

			if (this.ShouldSerializeStyle())
				Utils.SerializeProperty(info, "Style", this.style);

			if (this.ShouldSerializeUseDefaultImage())
				Utils.SerializeProperty(info, "UseDefaultImage", this.useDefaultImage);

			if (this.ShouldSerializeReserveImageSpace())
				Utils.SerializeProperty(info, "ReserveImageSpace", this.reserveImageSpace);

			if (this.ShouldSerializeSeparatorStyle())
				Utils.SerializeProperty(info, "SeparatorStyle", this.separatorStyle);
		}
		#endregion //ISerializable Members

		#region Properties

		#region AllowDragCopy

		/// <summary>
		/// Controls whether an item can be dragged.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_AllowDragCopy")]
		[LocalizedCategory("LC_Behavior")]
		public ItemDragStyle AllowDragCopy
		{
			get
			{
				return this.allowDragCopy;
			}

			set
			{
				// VerifyCanBeModified runs before the comparison, so even assigning the current
				// value goes through that check. Notification is raised only on a real change.
				this.VerifyCanBeModified();

				if (value != this.allowDragCopy)
				{
					this.allowDragCopy = value;
					this.NotifyPropChange(PropertyIds.AllowDragCopy);
				}

			}
		}

		#endregion // AllowDragCopy

		#region AllowDragMove

		/// <summary>
		/// Controls whether an item can be (moved) dragged.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_AllowDragMove")]
		[LocalizedCategory("LC_Behavior")]
		public ItemDragStyle AllowDragMove
		{
			get
			{
				return this.allowDragMove;
			}
			set
			{
				this.VerifyCanBeModified();
				if (value != this.allowDragMove)
				{
					this.allowDragMove = value;
					this.NotifyPropChange(PropertyIds.AllowDragMove);
				}
			}
		}

		#endregion // AllowDragMove

		#region AppearancesSmall

		/// <summary>
		/// Returns an instance of an UltraExplorerBaritemAppearances object containing all of the
		/// appearance properties applicable for the item when it is displayed in a small item style.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_AppearancesSmall")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraExplorerBarItemAppearances AppearancesSmall
		{
			// The appearance object is created lazily on first read and hooked to
			// SubObjectPropChangeHandler. Changes inside it then surface as an AppearancesSmall
			// property change on this object.
			get
			{
				if (this.appearancesSmall == null)
				{
					this.appearancesSmall = new UltraExplorerBarItemAppearances(this);
					this.appearancesSmall.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearancesSmall;
			}
		}

		/// <summary>
		/// Returns true if the item has a AppearancesSmall object associated with it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearancesSmall
		{
			// This checks the field without touching the getter, so asking the question never
			// allocates an appearance object.
			get
			{
				return this.appearancesSmall != null;
			}
		}

		#endregion // AppearancesSmall

		#region AppearancesLarge

		/// <summary>
		/// Returns an instance of an UltraExplorerBaritemAppearances object containing all of the
		/// appearance properties applicable for the item when it is displayed in a large item style.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_AppearancesLarge")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraExplorerBarItemAppearances AppearancesLarge
		{
			// The appearance object is created lazily and hooked the same way, so changes inside
			// it are reported as AppearancesLarge changes.
			get
			{
				if (this.appearancesLarge == null)
				{
					this.appearancesLarge = new UltraExplorerBarItemAppearances(this);
					this.appearancesLarge.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearancesLarge;
			}
		}

		/// <summary>
		/// Returns true if the item has a AppearancesLarge object associated with it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool HasAppearancesLarge
		{
			get
			{
				return this.appearancesLarge != null;
			}
		}

		#endregion // AppearancesLarge

		#region Enabled

		/// <summary>
		/// Determines whether the item is enabled or disabled.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				this.VerifyCanBeModified();

				if (value != this.enabled)
				{
					this.enabled = value;
					this.NotifyPropChange(PropertyIds.Enabled);
				}

			}
		}

		#endregion // Enabled

		#region Height

		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_Height")]
		[LocalizedCategory("LC_Behavior")]
		public int Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.VerifyCanBeModified();

				if (value != this.height)
				{
					this.height = value;
					this.NotifyPropChange(PropertyIds.Height);
				}
			}
		}

		#endregion // Height

		#region HotTrackStyle

		/// <summary>
		/// Get or sets the value indicating how the item should visually indicate a hot tracked state by default.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_HotTrackStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ItemHotTrackStyle HotTrackStyle
		{
			get
			{
				return this.hotTrackStyle;
			}

			set
			{
				this.VerifyCanBeModified();

				if (value != this.hotTrackStyle)
				{
					this.hotTrackStyle = value;
					this.NotifyPropChange(PropertyIds.HotTrackStyle);
				}
			}
		}

		#endregion // HotTrackStyle

		#region HotTrackBorderStyle

		/// <summary>
		/// Specifies the border style for an item when hot tracking.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_HotTrackBorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle HotTrackBorderStyle
		{
			get
			{
				return this.hotTrackBorderStyle;
			}
			set
			{
				this.VerifyCanBeModified();

				if (value != this.hotTrackBorderStyle)
				{
					this.hotTrackBorderStyle = value;
					this.NotifyPropChange(PropertyIds.HotTrackBorderStyle);
				}
			}
		}

		#endregion // HotTrackBorderStyle

		#region Indent

		/// <summary>
		/// Controls the indent of the item in its group.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_Indent")]
		[LocalizedCategory("LC_Appearance")]
		public int Indent
		{
			get
			{
				return this.indent;
			}
			set
			{
				VerifyCanBeModified();

				if (value != this.indent)
				{
					this.indent = value;
					this.NotifyPropChange(PropertyIds.Indent);
				}
			}
		}

		#endregion // Indent

		#region Style

		/// <summary>
		/// Controls the style of the item.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_Style")]
		[LocalizedCategory("LC_Behavior")]
		public ItemStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				this.VerifyCanBeModified();

				if (value != this.style)
				{
					this.style = value;
					this.NotifyPropChange(PropertyIds.Style);
				}
			}
		}

		#endregion // Style

		#region UseDefaultImage

		/// <summary>
		/// Indicates whether the item should use the default image. 
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_UseDefaultImage")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean UseDefaultImage
		{
			get
			{
				return this.useDefaultImage;
			}

			set
			{
				this.VerifyCanBeModified();

				if (value != this.useDefaultImage)
				{
					this.useDefaultImage = value;
					this.NotifyPropChange(PropertyIds.UseDefaultImage);
				}
			}
		}

		#endregion // UseDefaultImage

		#region SeparatorStyle

		/// <summary>
		/// Indicates whether the item should use a separator.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_SeparatorStyle")]
		[LocalizedCategory("LC_Appearance")]
		public SeparatorStyle SeparatorStyle
		{
			get
			{
				return this.separatorStyle;
			}

			set
			{
				this.VerifyCanBeModified();

				if (value != this.separatorStyle)
				{
					this.separatorStyle = value;
					this.NotifyPropChange(PropertyIds.SeparatorStyle);
				}
			}
		}
		#endregion // SeparatorStyle

		#region ReserveImageSpace

		/// <summary>
		/// Indicates whether image space should be reserved for the item.
		/// </summary>
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_ReserveImageSpace")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ReserveImageSpace
		{
			get { return this.reserveImageSpace; }
			set
			{
				this.VerifyCanBeModified();

				if (value != this.reserveImageSpace)
				{
					this.reserveImageSpace = value;
					this.NotifyPropChange(PropertyIds.ReserveImageSpace);
				}
			}
		}
		#endregion // ReserveImageSpace

		#endregion Properties

		#region Base Class Overrides

		#region Initialize

		/// <summary>
		/// Initializes the settings object and its owner.
		/// </summary>
		/// <param name="owner">The owner of this instance.</param>
		protected internal override void Initialize(object owner)
		{
			base.Initialize(owner);

			// The Has checks avoid creating appearance objects that do not exist yet. Only
			// existing ones are re-pointed at this instance.
			if (this.HasAppearancesLarge)
			    this.AppearancesLarge.Initialize(this);

			if (this.HasAppearancesSmall)
			    this.AppearancesSmall.Initialize(this);
		}

		#endregion //Initialize

		#region OnDispose

		/// <summary>
		/// Releases the notification badge settings before the base class is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// The handler is detached before disposal so the disposed badge settings keep no
			// reference back to this object. The field is cleared so later reads through the
			// getter create a fresh instance.
			if (this.notificationBadgeSettings != null)
			{
				this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.notificationBadgeSettings.Dispose();
				this.notificationBadgeSettings = null;
			}

			base.OnDispose();
		}

		#endregion //OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when the sub objects fires its 'SubObjectPropChanged'.
		/// </summary>
		/// <param name="propChange">Describes the change that occured.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// The source is compared by reference to decide which property id to report. A change
			// from an unrelated source is not forwarded.
			if (propChange.Source == this.appearancesLarge)
				this.NotifyPropChange(PropertyIds.AppearancesLarge, propChange);
			else if (this.notificationBadgeSettings != null && propChange.Source == this.notificationBadgeSettings)
				this.NotifyPropChange(PropertyIds.NotificationBadgeSettings, propChange);
			else if (propChange.Source == this.appearancesSmall)
				this.NotifyPropChange(PropertyIds.AppearancesSmall, propChange);
		}

		#endregion //OnSubObjectPropChanged

		#region ToString

		/// <summary>
		/// Override of ToString.
		/// </summary>
		/// <returns>Returns an empty string at design time in order to prevent the object name from being displayed on the design surface; otherwise the base string.</returns>
		public override string ToString()
		{
			// An empty string is returned only in design mode, and only when an explorer bar is
			// reachable. Otherwise the base text is used.
			if (this.ExplorerBar != null && this.ExplorerBar.IsDesignMode)
				return string.Empty;

			return base.ToString();
		}

		#endregion // ToString

		#endregion //Base Class Overrides

		#region ShouldSerialize Methods

		/// <summary>
		/// Determines whether object properties should be serialized.
		/// </summary>
		/// <returns>Returns true if any object properties need to be serialized.</returns>
		public override bool ShouldSerialize()
		{
			// Any non-default property of this class is enough to report that serialization is
			// needed. The base check runs only when none of them is set.
			if (this.ShouldSerializeAppearancesLarge() ||
				this.ShouldSerializeAppearancesSmall() ||
				this.ShouldSerializeAllowDragCopy() ||
				this.ShouldSerializeAllowDragMove() ||
				this.ShouldSerializeEnabled() ||
				this.ShouldSerializeHeight() ||
				this.ShouldSerializeHotTrackStyle() ||
				this.ShouldSerializeHotTrackBorderStyle() ||
				this.ShouldSerializeIndent() ||
				this.ShouldSerializeStyle() ||
				this.ShouldSerializeUseDefaultImage() ||
				this.ShouldSerializeSeparatorStyle() ||
				this.ShouldSerializeReserveImageSpace() ||
				this.ShouldSerializeNotificationBadgeSettings())
			{
				return true;
			}

			return base.ShouldSerialize();
		}

		#region ShouldSerializeAppearancesSmall

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if appearance object needs to be serialized.</returns>
		protected bool ShouldSerializeAppearancesSmall()
		{
			// A null appearance object means nothing to serialize, and the check does not create
			// one.
			return this.appearancesSmall != null
				? this.appearancesSmall.ShouldSerialize()
				: false;
		}

		#endregion // ShouldSerializeAppearancesSmall

		#region ShouldSerializeAppearancesLarge

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if appearance object needs to be serialized.</returns>
		protected bool ShouldSerializeAppearancesLarge()
		{
			return this.appearancesLarge != null ? this.appearancesLarge.ShouldSerialize() : false;
		}

		#endregion // ShouldSerializeAppearancesLarge

		#region ShouldSerializeAllowDragCopy

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the AllowDragCopy property needs to be serialized.</returns>
		protected bool ShouldSerializeAllowDragCopy()
		{
			return this.AllowDragCopy != ItemDragStyle.Default;
		}

		#endregion // ShouldSerializeAllowDragCopy

		#region ShouldSerializeAllowDragMove

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the AllowDragMove property needs to be serialized.</returns>
		protected bool ShouldSerializeAllowDragMove()
		{
			return this.AllowDragMove != ItemDragStyle.Default;
		}

		#endregion // ShouldSerializeAllowDragMove

		#region ShouldSerializeEnabled

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the Enabled property needs to be serialized.</returns>
		protected bool ShouldSerializeEnabled()
		{
			return this.enabled != DefaultableBoolean.Default;
		}
		#endregion // ShouldSerializeEnabled

		#region ShouldSerializeHeight

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the Height property needs to be serialized.</returns>
		protected bool ShouldSerializeHeight()
		{
			// A Height of zero is treated as unset and is not serialized.
			return this.Height != defaultHeight;
		}
		#endregion // ShouldSerializeHeight

		#region ShouldSerializeHotTrackStyle

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the HotTrackStyle property needs to be serialized.</returns>
		protected bool ShouldSerializeHotTrackStyle()
		{
			return this.HotTrackStyle != ItemHotTrackStyle.Default;
		}
		#endregion // ShouldSerializeHotTrackStyle

		#region ShouldSerializeHotTrackBorderStyle

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the HotTrackBorderStyle property needs to be serialized.</returns>
		protected bool ShouldSerializeHotTrackBorderStyle()
		{
			return this.HotTrackBorderStyle != UIElementBorderStyle.Default;
		}
		#endregion // ShouldSerializeHotTrackBorderStyle

		#region ShouldSerializeIndent

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the Indent property needs to be serialized.</returns>
		protected bool ShouldSerializeIndent()
		{
			// Only an Indent other than -1 is serialized. Zero counts as an explicit value.
			return this.Indent != defaultIndent;
		}
		#endregion // ShouldSerializeIndent

		#region ShouldSerializeStyle

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the Style property needs to be serialized.</returns>
		protected bool ShouldSerializeStyle()
		{
			return this.Style != ItemStyle.Default;
		}
		#endregion // ShouldSerializeStyle

		#region ShouldSerializeUseDefaultImage

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the UseDefaultImage property needs to be serialized.</returns>
		protected bool ShouldSerializeUseDefaultImage()
		{
			return this.UseDefaultImage != DefaultableBoolean.Default;
		}

		#endregion // ShouldSerializeUseDefaultImage

		#region ShouldSerializeSeparatorStyle

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the SeparatorStyle property needs to be serialized.</returns>
		protected bool ShouldSerializeSeparatorStyle()
		{
			return this.SeparatorStyle != SeparatorStyle.Default;
		}
		#endregion // ShouldSerializeSeparatorStyle

		#region ShouldSerializeReserveImageSpace

		/// <summary>
		/// Used internally and is not intended to be called from your code.
		/// </summary>
		/// <returns>True if the ReserveImageSpace property needs to be serialized.</returns>
		protected bool ShouldSerializeReserveImageSpace()
		{
			return this.ReserveImageSpace != DefaultableBoolean.Default;
		}
		#endregion // ShouldSerializeReserveImageSpace

		#endregion //ShouldSerialize Methods

		#region Reset Methods

		#region Reset

		/// <summary>
		/// Resets all properties of this instance to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		public override void Reset()
		{
			// Every property is reset through its own Reset method, so each value that actually
			// changes raises its own change notification. Base reset runs last.
			this.ResetAppearancesLarge();
			this.ResetAppearancesSmall();
			this.ResetAllowDragCopy();
			this.ResetAllowDragMove();
			this.ResetEnabled();
			this.ResetHeight();
			this.ResetHotTrackStyle();
			this.ResetHotTrackBorderStyle();
			this.ResetIndent();
			this.ResetStyle();
			this.ResetUseDefaultImage();
			this.ResetSeparatorStyle();
			this.ResetReserveImageSpace();
			this.ResetNotificationBadgeSettings();

			base.Reset();
		}
		#endregion // Reset

		#region ResetAppearances

		/// <summary>
		/// Resets the AppearancesSmall object to its default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearancesSmall()
		{
			// Nothing is created or reported when the appearance object was never allocated.
			if (this.appearancesSmall != null)
			{
				this.appearancesSmall.Reset();
				this.NotifyPropChange(PropertyIds.AppearancesSmall);
			}
		}
		#endregion // ResetAppearances

		#region ResetAppearancesAlternate

		/// <summary>
		/// Resets the AppearancesLarge object to its default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearancesLarge()
		{
			if (this.appearancesLarge != null)
			{
				this.appearancesLarge.Reset();
				this.NotifyPropChange(PropertyIds.AppearancesLarge);
			}
		}
		#endregion // ResetAppearancesAlternate

		#region ResetAllowDragCopy

		/// <summary>
		/// Resets the AllowDragCopy property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowDragCopy()
		{
			this.AllowDragCopy = ItemDragStyle.Default;
		}
		#endregion // ResetAllowDragCopy

		#region ResetAllowDragMove

		/// <summary>
		/// Resets the AllowDragMove property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowDragMove()
		{
			this.AllowDragMove = ItemDragStyle.Default;
		}
		#endregion // ResetAllowDragMove

		#region ResetEnabled

		/// <summary>
		/// Resets the Enabled property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEnabled()
		{
			this.Enabled = DefaultableBoolean.Default;
		}
		#endregion // ResetEnabled

		#region ResetHeight

		/// <summary>
		/// Resets the Height property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHeight()
		{
			this.Height = defaultHeight;
		}
		#endregion // ResetHeight

		#region ResetHotTrackStyle

		/// <summary>
		/// Resets the HotTrackStyle property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHotTrackStyle()
		{
			this.HotTrackStyle = ItemHotTrackStyle.Default;
		}
		#endregion // ResetHotTrackStyle

		#region ResetHotTrackBorderStyle

		/// <summary>
		/// Resets the HotTrackBorderStyle property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHotTrackBorderStyle()
		{
			this.HotTrackBorderStyle = UIElementBorderStyle.Default;
		}
		#endregion // ResetHotTrackBorderStyle

		#region ResetIndent

		/// <summary>
		/// Resets the Indent property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetIndent()
		{
			this.Indent = defaultIndent;
		}
		#endregion // ResetIndent

		#region ResetStyle

		/// <summary>
		/// Resets the Style property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetStyle()
		{
			this.Style = ItemStyle.Default;
		}
		#endregion // ResetStyle

		#region ResetUseDefaultImage

		/// <summary>
		/// Resets the UseDefaultImage property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetUseDefaultImage()
		{
			this.UseDefaultImage = DefaultableBoolean.Default;
		}
		#endregion // ResetUseDefaultImage

		#region ResetSeparatorStyle

		/// <summary>
		/// Resets the SeparatorStyle property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSeparatorStyle()
		{
			this.SeparatorStyle = SeparatorStyle.Default;
		}
		#endregion // ResetSeparatorStyle

		#region ResetReserveImageSpace

		/// <summary>
		/// Resets the ReserveImageSpace property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetReserveImageSpace()
		{
			this.ReserveImageSpace = DefaultableBoolean.Default;
		}
		#endregion // ResetReserveImageSpace

		#endregion //Reset Methods

		#region InitializeFrom

		#region Clone

		internal UltraExplorerBarItemSettings Clone()
		{
			// The clone keeps the same owner as this instance and takes its values through
			// InitializeFrom.
			var newInstance = new UltraExplorerBarItemSettings(this.Owner);
			newInstance.InitializeFrom(this);
			return newInstance;
		}
		#endregion // Clone

		#region InitializeFrom

		/// <summary>
		/// Copies the properties of the specified settings instance to this instance.
		/// </summary>
		/// <param name="sourceItemSettings">The source settings.</param>
		protected internal override void InitializeFrom(UltraExplorerBarSettingsBase sourceItemSettings)
		{
			base.InitializeFrom(sourceItemSettings);

			// The source is read through a cast to this type, and its fields are copied directly
			// without raising NotifyPropChange for each field.
			UltraExplorerBarItemSettings src = sourceItemSettings as UltraExplorerBarItemSettings;

			this.allowDragCopy = src.AllowDragCopy;
			this.allowDragMove = src.AllowDragMove;
			// Reading the source's public appearance getters allocates the source's appearance
			// objects if it had none. The copy then receives its own clones rather than shared
			// references.
			this.appearancesLarge = src.AppearancesLarge.Clone();
			this.appearancesLarge.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.appearancesSmall = src.AppearancesSmall.Clone();
			this.appearancesSmall.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.enabled = src.enabled;
			this.height = src.height;
			this.hotTrackStyle = src.hotTrackStyle;
			this.hotTrackBorderStyle = src.hotTrackBorderStyle;
			this.indent = src.indent;
			this.style = src.style;
			this.useDefaultImage = src.useDefaultImage;
			this.separatorStyle = src.separatorStyle;
			this.reserveImageSpace = src.reserveImageSpace;
		}
		#endregion // InitializeFrom

		#endregion // InitializeFrom

		#region Internal Properties

		#region Item

		/// <summary>
		/// This is null when the owner is a group or bar rather than an item.
		/// </summary>
		internal UltraExplorerBarItem Item
		{
			get { return this.Owner as UltraExplorerBarItem; }
		}
		#endregion // Item

		#endregion // Internal Properties

		#region NotificationBadgeSettings

		/// <summary>
		/// Returns an instance of a NotificationBadgeSettings object.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraExplorerBarItemSettings_P_NotificationBadgeSettings")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NotificationBadgeSettings NotificationBadgeSettings
		{
			get
			{
				// Badge settings are created lazily and hooked so that their internal changes
				// report as a NotificationBadgeSettings change on this object.
				if (this.notificationBadgeSettings == null)
				{
					this.notificationBadgeSettings = new NotificationBadgeSettings();
					this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.notificationBadgeSettings;
			}
			// Unlike the other setters, this one does not call VerifyCanBeModified before changing
			// the value.
			set
			{
				// A reference comparison means assigning the same instance again neither re-hooks
				// the handler nor raises a change. The old instance is unhooked before the new one
				// is hooked, and null is an accepted value.
				if (!object.ReferenceEquals(this.notificationBadgeSettings, value))
				{
					if (this.notificationBadgeSettings != null)
						this.notificationBadgeSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					this.notificationBadgeSettings = value;

					if (this.notificationBadgeSettings != null)
						this.notificationBadgeSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;

					this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
				}
			}
		}

		/// <summary>
		/// Returns true if the NotificationBadgeSettings object has been allocated; this is primarily useful in Visual Studio at design-time since the IDE will manage the lifetime of the object and create a new instance when you click on '...' to edit the various appearance properties.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasNotificationBadgeSettings { get { return this.notificationBadgeSettings != null; } }

		/// <summary>
		/// Determines whether the Notification Badge Settings object's properties need to be serialized. 
		/// </summary>
		public bool ShouldSerializeNotificationBadgeSettings()
		{
			// This is false when no badge settings were ever allocated, and the check avoids
			// allocating them.
			return this.notificationBadgeSettings != null && this.notificationBadgeSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Notification Badge Settings object's properties to their default states. 
		/// </summary>
		public void ResetNotificationBadgeSettings()
		{
			// Resetting drops the instance instead of resetting its values. The next read of the
			// property creates a new default instance.
			this.NotificationBadgeSettings = null;
		}
		#endregion //NotificationBadgeSettings

		#region INotificationBadgeSettingsOwner interface implementation

		/// <summary>
		/// The interface getter returns the raw field, so it can be null and never allocates. The
		/// public property, by contrast, always returns an instance.
		/// </summary>
		NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
		{
			get { return this.notificationBadgeSettings; }
		}

		/// <summary>
		/// This reports whether badge settings are allocated, using the same field check as the
		/// public HasNotificationBadgeSettings.
		/// </summary>
		bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
		{
			get { return this.HasNotificationBadgeSettings; }
		}

		/// <summary>
		/// The parent in the notification badge chain depends on the owner type. For an item, the
		/// parent is its group's item settings if the group has them. Otherwise it is the explorer
		/// bar's item settings, or the bar itself when the bar has none. For a group, the lookup
		/// starts at the explorer bar. For a bar owner, the bar itself is the parent. An owner not
		/// yet attached to a group or bar yields null, which ends the chain.
		/// </summary>
		INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
		{
			get
			{
				var item = this.Owner as UltraExplorerBarItem;
				if (item != null)
				{
					// The group level is tried before the bar level, so group-wide badge settings
					// take precedence over bar-wide ones for an item.
					if (item.Group != null && item.Group.HasItemSettings)
						return item.Group.ItemSettings;
					else if (item.ExplorerBar != null)
						return item.ExplorerBar.HasItemSettings ? item.ExplorerBar.ItemSettings : item.ExplorerBar;
					else
						return null;
				}

				var group = this.Owner as UltraExplorerBarGroup;
				if (group != null)
				{
					if (group.ExplorerBar != null)
						return group.ExplorerBar.HasItemSettings ? group.ExplorerBar.ItemSettings : group.ExplorerBar;
					else
						return null;
				}

				var bar = this.Owner as UltraExplorerBar;
				if (bar != null)
					return bar;

				return null;
			}
		} 
		#endregion //INotificationBadgeSettingsOwner interface implementation
	}
}
