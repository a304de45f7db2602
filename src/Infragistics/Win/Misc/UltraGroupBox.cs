using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A group box: a header with a caption and an image over, on or inside a border that surrounds a
	/// content area, in which the group box holds its child controls.
	/// </summary>
	[ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraGroupBox.png")]
	[StyleClassName("UltraGroupBox")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[DefaultProperty("Text")]
	[LocalizedDescription("LD_UltraGroupBox")]
	public class UltraGroupBox : ControlBase, ISupportInitialize, IUltraLicensedComponent
	{
		#region Private Members

		internal UltraLicense license;
		private UltraGroupBoxUIElement controlElement;
		private int initializeCount;

		private GroupBoxBorderStyle borderStyle = GroupBoxBorderStyle.Default;
		private GroupBoxCaptionAlignment captionAlignment = GroupBoxCaptionAlignment.Default;
		private GroupBoxHeaderPosition headerPosition = GroupBoxHeaderPosition.Default;
		private GroupBoxVerticalTextOrientation verticalTextOrientation = GroupBoxVerticalTextOrientation.Default;
		private GroupBoxViewStyle viewStyle = GroupBoxViewStyle.Default;
		private UIElementBorderStyle headerBorderStyle = UIElementBorderStyle.Default;
		private AppearanceHolder headerAppearanceHolder;
		private AppearanceHolder contentAreaAppearanceHolder;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new group box.
		/// </summary>
		public UltraGroupBox()
		{
			this.license = Utilities.ValidateLicense(typeof(UltraGroupBox), this);

			// The group box itself does not take the focus; its child controls do.
			this.SetStyle(ControlStyles.Selectable, false);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
			this.TabStop = false;
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// The border drawn around the content area.
		/// </summary>
		[LocalizedDescription("LD_UltraGroupBox_P_BorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(GroupBoxBorderStyle.Default)]
		public GroupBoxBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set
			{
				if (value == this.borderStyle)
					return;

				Utilities.VerifyIsValidEnum(typeof(GroupBoxBorderStyle), (int)value);
				this.borderStyle = value;
				this.NotifyPropChange(GroupBoxPropertyIds.BorderStyle);
			}
		}

		/// <summary>
		/// Where the caption sits along the header.
		/// </summary>
		[LocalizedDescription("LD_UltraGroupBox_P_CaptionAlignment")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(GroupBoxCaptionAlignment.Default)]
		public GroupBoxCaptionAlignment CaptionAlignment
		{
			get { return this.captionAlignment; }
			set
			{
				if (value == this.captionAlignment)
					return;

				Utilities.VerifyIsValidEnum(typeof(GroupBoxCaptionAlignment), (int)value);
				this.captionAlignment = value;
				this.NotifyPropChange(GroupBoxPropertyIds.CaptionAlignment);
			}
		}

		/// <summary>
		/// The side of the content area the header is on, and whether it sits inside, on or outside the border.
		/// </summary>
		[LocalizedDescription("LD_UltraGroupBox_P_HeaderPosition")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(GroupBoxHeaderPosition.Default)]
		public GroupBoxHeaderPosition HeaderPosition
		{
			get { return this.headerPosition; }
			set
			{
				if (value == this.headerPosition)
					return;

				Utilities.VerifyIsValidEnum(typeof(GroupBoxHeaderPosition), (int)value);
				this.headerPosition = value;
				this.NotifyPropChange(GroupBoxPropertyIds.HeaderPosition);
			}
		}

		/// <summary>
		/// The direction of the caption's text when the header is on the left or right.
		/// </summary>
		[LocalizedDescription("LD_UltraGroupBox_P_VerticalTextOrientation")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(GroupBoxVerticalTextOrientation.Default)]
		public GroupBoxVerticalTextOrientation VerticalTextOrientation
		{
			get { return this.verticalTextOrientation; }
			set
			{
				if (value == this.verticalTextOrientation)
					return;

				Utilities.VerifyIsValidEnum(typeof(GroupBoxVerticalTextOrientation), (int)value);
				this.verticalTextOrientation = value;
				this.NotifyPropChange(GroupBoxPropertyIds.VerticalTextOrientation);
			}
		}

		/// <summary>
		/// The look of the header and border.
		/// </summary>
		[LocalizedDescription("LD_UltraGroupBox_P_ViewStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(GroupBoxViewStyle.Default)]
		public virtual GroupBoxViewStyle ViewStyle
		{
			get { return this.viewStyle; }
			set
			{
				if (value == this.viewStyle)
					return;

				Utilities.VerifyIsValidEnum(typeof(GroupBoxViewStyle), (int)value);
				this.viewStyle = value;
				this.OnViewStyleChanged(value);
				this.NotifyPropChange(GroupBoxPropertyIds.ViewStyle);
			}
		}

		/// <summary>
		/// The border drawn around the header.
		/// </summary>
		[LocalizedDescription("LD_UltraGroupBox_P_HeaderBorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(UIElementBorderStyle.Default)]
		public UIElementBorderStyle HeaderBorderStyle
		{
			get { return this.headerBorderStyle; }
			set
			{
				if (value == this.headerBorderStyle)
					return;

				Utilities.VerifyIsValidEnum(typeof(UIElementBorderStyle), (int)value);
				this.headerBorderStyle = value;
				this.NotifyPropChange(GroupBoxPropertyIds.HeaderBorderStyle);
			}
		}

		/// <summary>
		/// The appearance of the header.
		/// </summary>
		[LocalizedDescription("LD_UltraGroupBox_P_HeaderAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				if (this.headerAppearanceHolder == null)
					this.headerAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

				this.headerAppearanceHolder.Collection = this.Appearances;
				return this.headerAppearanceHolder.Appearance;
			}
			set
			{
				if (this.headerAppearanceHolder == null)
					this.headerAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

				this.headerAppearanceHolder.Collection = this.Appearances;
				this.headerAppearanceHolder.Appearance = value;
				this.NotifyPropChange(GroupBoxPropertyIds.HeaderAppearance);
			}
		}

		/// <summary>
		/// True when a header appearance was created.
		/// </summary>
		[Browsable(false)]
		public bool HasHeaderAppearance
		{
			get { return this.headerAppearanceHolder != null && this.headerAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// True when the header appearance holds a setting.
		/// </summary>
		protected bool ShouldSerializeHeaderAppearance()
		{
			return this.headerAppearanceHolder != null && this.headerAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the header appearance.
		/// </summary>
		public void ResetHeaderAppearance()
		{
			if (this.headerAppearanceHolder != null)
			{
				this.headerAppearanceHolder.Reset();
				this.NotifyPropChange(GroupBoxPropertyIds.HeaderAppearance);
			}
		}

		/// <summary>
		/// The appearance of the content area.
		/// </summary>
		[LocalizedDescription("LD_UltraGroupBox_P_ContentAreaAppearance")]
		[LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public AppearanceBase ContentAreaAppearance
		{
			get
			{
				if (this.contentAreaAppearanceHolder == null)
					this.contentAreaAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

				this.contentAreaAppearanceHolder.Collection = this.Appearances;
				return this.contentAreaAppearanceHolder.Appearance;
			}
			set
			{
				if (this.contentAreaAppearanceHolder == null)
					this.contentAreaAppearanceHolder = GroupBoxUtil.CreateAppearanceHolder(this.SubObjectPropChangeHandler);

				this.contentAreaAppearanceHolder.Collection = this.Appearances;
				this.contentAreaAppearanceHolder.Appearance = value;
				this.NotifyPropChange(GroupBoxPropertyIds.ContentAreaAppearance);
			}
		}

		/// <summary>
		/// True when a content area appearance was created.
		/// </summary>
		[Browsable(false)]
		public bool HasContentAreaAppearance
		{
			get { return this.contentAreaAppearanceHolder != null && this.contentAreaAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// True when the content area appearance holds a setting.
		/// </summary>
		protected bool ShouldSerializeContentAreaAppearance()
		{
			return this.contentAreaAppearanceHolder != null && this.contentAreaAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the content area appearance.
		/// </summary>
		public void ResetContentAreaAppearance()
		{
			if (this.contentAreaAppearanceHolder != null)
			{
				this.contentAreaAppearanceHolder.Reset();
				this.NotifyPropChange(GroupBoxPropertyIds.ContentAreaAppearance);
			}
		}

		/// <summary>
		/// The area inside the border and beside the header, in which docked and anchored child controls are laid out.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				UltraGroupBoxUIElement element = this.UIElement;
				if (element == null)
					return base.DisplayRectangle;

				element.VerifyChildElements();

				Rectangle rect = element.ContentArea.Rect;
				int border = this.BorderWidth;
				rect.Inflate(-border, -border);

				Rectangle header = element.Header.Rect;
				if (header.Width > 0 && header.Height > 0 && rect.IntersectsWith(header))
				{
					if (this.HeaderIsOnTop)
						rect = Rectangle.FromLTRB(rect.Left, Math.Max(rect.Top, header.Bottom), rect.Right, rect.Bottom);
					else if (this.HeaderIsOnBottom)
						rect = Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, Math.Min(rect.Bottom, header.Top));
					else if (this.HeaderIsOnLeft)
						rect = Rectangle.FromLTRB(Math.Max(rect.Left, header.Right), rect.Top, rect.Right, rect.Bottom);
					else
						rect = Rectangle.FromLTRB(rect.Left, rect.Top, Math.Min(rect.Right, header.Left), rect.Bottom);
				}

				rect.Width = Math.Max(0, rect.Width);
				rect.Height = Math.Max(0, rect.Height);
				return rect;
			}
		}

		#endregion Properties

		#region Resolved Properties

		/// <summary>
		/// The border style in use: Default resolves through the application style to Rounded.
		/// </summary>
		[Browsable(false)]
		public virtual GroupBoxBorderStyle BorderStyleResolved
		{
			get
			{
				object val;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.GroupBoxBorderStyle, out val))
					val = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.GroupBoxBorderStyle, this.borderStyle, GroupBoxBorderStyle.Default, GroupBoxBorderStyle.Rounded);

				return (GroupBoxBorderStyle)val;
			}
		}

		/// <summary>
		/// The caption alignment in use: Default resolves to Near.
		/// </summary>
		[Browsable(false)]
		public GroupBoxCaptionAlignment CaptionAlignmentResolved
		{
			get
			{
				object val;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.GroupBoxCaptionAlignment, out val))
					val = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.GroupBoxCaptionAlignment, this.captionAlignment, GroupBoxCaptionAlignment.Default, GroupBoxCaptionAlignment.Near);

				return (GroupBoxCaptionAlignment)val;
			}
		}

		/// <summary>
		/// The header position in use: Default resolves to TopOnBorder.
		/// </summary>
		[Browsable(false)]
		public virtual GroupBoxHeaderPosition HeaderPositionResolved
		{
			get
			{
				object val;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.GroupBoxHeaderPosition, out val))
					val = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.GroupBoxHeaderPosition, this.headerPosition, GroupBoxHeaderPosition.Default, GroupBoxHeaderPosition.TopOnBorder);

				return (GroupBoxHeaderPosition)val;
			}
		}

		/// <summary>
		/// The vertical text orientation as set on the control or its style, Default left for the header to resolve.
		/// </summary>
		internal GroupBoxVerticalTextOrientation VerticalTextOrientationUnresolved
		{
			get
			{
				object val;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.GroupBoxVerticalTextOrientation, out val))
					val = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.GroupBoxVerticalTextOrientation, this.verticalTextOrientation, GroupBoxVerticalTextOrientation.Default, GroupBoxVerticalTextOrientation.Default);

				return (GroupBoxVerticalTextOrientation)val;
			}
		}

		/// <summary>
		/// The view style in use: Default resolves through the application style's view style, else to Office2007.
		/// </summary>
		[Browsable(false)]
		public GroupBoxViewStyle ViewStyleResolved
		{
			get
			{
				object val;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.GroupBoxViewStyle, out val))
					val = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.GroupBoxViewStyle, StyleUtils.GetGroupBoxViewStyle(this, StyleUtils.CachedProperty.GroupBoxViewStyle), this.viewStyle, GroupBoxViewStyle.Default, GroupBoxViewStyle.Office2007);

				return (GroupBoxViewStyle)val;
			}
		}

		/// <summary>
		/// The header border style in use: Default resolves to None.
		/// </summary>
		[Browsable(false)]
		public UIElementBorderStyle HeaderBorderStyleResolved
		{
			get
			{
				object val;
				if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.HeaderBorderStyle, out val))
					val = StyleUtils.CacheBorderStylePropertyValue(this, StyleUtils.CachedProperty.HeaderBorderStyle, StyleUtils.GetSpecificRole(this, StyleUtils.Role.UltraGroupBoxHeader), this.headerBorderStyle, UIElementBorderStyle.None);

				return (UIElementBorderStyle)val;
			}
		}

		#endregion Resolved Properties

		#region Layout Metrics

		internal bool HeaderIsOnTop
		{
			get
			{
				GroupBoxHeaderPosition p = this.HeaderPositionResolved;
				return p == GroupBoxHeaderPosition.TopInsideBorder || p == GroupBoxHeaderPosition.TopOnBorder || p == GroupBoxHeaderPosition.TopOutsideBorder;
			}
		}

		internal bool HeaderIsOnBottom
		{
			get
			{
				GroupBoxHeaderPosition p = this.HeaderPositionResolved;
				return p == GroupBoxHeaderPosition.BottomInsideBorder || p == GroupBoxHeaderPosition.BottomOnBorder || p == GroupBoxHeaderPosition.BottomOutsideBorder;
			}
		}

		internal bool HeaderIsOnLeft
		{
			get
			{
				GroupBoxHeaderPosition p = this.HeaderPositionResolved;
				return p == GroupBoxHeaderPosition.LeftInsideBorder || p == GroupBoxHeaderPosition.LeftOnBorder || p == GroupBoxHeaderPosition.LeftOutsideBorder;
			}
		}

		internal bool HeaderIsOnRight
		{
			get
			{
				GroupBoxHeaderPosition p = this.HeaderPositionResolved;
				return p == GroupBoxHeaderPosition.RightInsideBorder || p == GroupBoxHeaderPosition.RightOnBorder || p == GroupBoxHeaderPosition.RightOutsideBorder;
			}
		}

		internal bool HeaderIsHorizontal
		{
			get { return this.HeaderIsOnTop || this.HeaderIsOnBottom; }
		}

		internal bool HeaderIsVertical
		{
			get { return !this.HeaderIsHorizontal; }
		}

		internal bool HeaderIsInsideBorder
		{
			get
			{
				GroupBoxHeaderPosition p = this.HeaderPositionResolved;
				return p == GroupBoxHeaderPosition.TopInsideBorder || p == GroupBoxHeaderPosition.BottomInsideBorder || p == GroupBoxHeaderPosition.LeftInsideBorder || p == GroupBoxHeaderPosition.RightInsideBorder;
			}
		}

		internal bool HeaderIsOnBorder
		{
			get
			{
				GroupBoxHeaderPosition p = this.HeaderPositionResolved;
				return p == GroupBoxHeaderPosition.TopOnBorder || p == GroupBoxHeaderPosition.BottomOnBorder || p == GroupBoxHeaderPosition.LeftOnBorder || p == GroupBoxHeaderPosition.RightOnBorder;
			}
		}

		internal bool HeaderIsOutsideBorder
		{
			get { return !this.HeaderIsInsideBorder && !this.HeaderIsOnBorder; }
		}

		/// <summary>
		/// True when the header runs the whole length of its side (the Office and Visual Studio view styles with the
		/// header off the border); else it is as long as its caption.
		/// </summary>
		internal bool HeaderSpansEntireContentArea
		{
			get
			{
				if (this.HeaderIsOnBorder)
					return false;

				switch (this.ViewStyleResolved)
				{
					case GroupBoxViewStyle.Office2003:
					case GroupBoxViewStyle.Office2007:
					case GroupBoxViewStyle.VisualStudio2005:
					case GroupBoxViewStyle.VisualStudio2010:
						return true;
				}

				return false;
			}
		}

		internal bool BordersAreRectangular
		{
			get { return this.BorderStyleResolved != GroupBoxBorderStyle.Rounded; }
		}

		/// <summary>
		/// The width in pixels of the resolved border.
		/// </summary>
		internal int BorderWidth
		{
			get
			{
				switch (this.BorderStyleResolved)
				{
					case GroupBoxBorderStyle.None:
						return 0;
					case GroupBoxBorderStyle.RectangularInset:
					case GroupBoxBorderStyle.RectangularRaised:
						return 3;
					case GroupBoxBorderStyle.Header3D:
					case GroupBoxBorderStyle.Parallel3D:
					case GroupBoxBorderStyle.Rectangular3D:
					case GroupBoxBorderStyle.HeaderDoubleSolid:
					case GroupBoxBorderStyle.ParallelDoubleSolid:
					case GroupBoxBorderStyle.RectangularDoubleSolid:
						return 2;
				}

				return 1;
			}
		}

		/// <summary>
		/// The space between the ends of a header that does not span the content area and the corners of the border.
		/// </summary>
		internal int OutsideHeaderSpacing
		{
			get { return this.HeaderSpansEntireContentArea ? 0 : 6; }
		}

		internal int InsideHeaderCaptionPadding
		{
			get { return 2; }
		}

		internal int HeaderInsideBorderOffset
		{
			get { return 1; }
		}

		internal int HeaderOutsideBorderOffset
		{
			get { return 2; }
		}

		/// <summary>
		/// Whether the header's text follows the TextHAlign of its appearance rather than the caption alignment:
		/// only a header that spans the content area has room to place its text.
		/// </summary>
		internal bool ShouldHonorHeaderTextHAlign(ref AppearanceData appData)
		{
			return this.HeaderSpansEntireContentArea && appData.HasPropertyBeenSet(AppearancePropFlags.TextHAlign);
		}

		/// <summary>
		/// Whether the header shows an expansion indicator (only an expandable group box has one).
		/// </summary>
		protected internal virtual bool HasExpansionIndicator
		{
			get { return false; }
		}

		internal Size ExpansionIndicatorSize
		{
			get { return new Size(13, 13); }
		}

		internal int ExpansionIndicatorOffsetFromBorder
		{
			get { return 3; }
		}

		internal int ExpansionIndicatorOffsetFromCaption
		{
			get { return 3; }
		}

		/// <summary>
		/// False only for a collapsed expandable group box.
		/// </summary>
		internal bool IsExpanded
		{
			get
			{
				UltraExpandableGroupBox expandable = this as UltraExpandableGroupBox;
				return expandable == null || expandable.Expanded;
			}
		}

		#endregion Layout Metrics

		#region Appearance Resolution

		/// <summary>
		/// Resolves the appearance of the header: the header role and the header appearance, then the control's.
		/// </summary>
		public void ResolveHeaderAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.ResolveHeaderAppearanceInternal(ref appearance, ref requestedProps);
		}

		internal virtual void ResolveHeaderAppearanceInternal(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo order;
			UIRole role = StyleUtils.GetRole(this, StyleUtils.GetSpecificRole(this, StyleUtils.Role.UltraGroupBoxHeader), out order);

			if (order.UseStyleBefore && role != null)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if (order.UseControlInfo && this.HasHeaderAppearance)
				this.headerAppearanceHolder.Appearance.MergeData(ref appearance, ref requestedProps);

			if (order.UseStyleAfter && role != null)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if (!this.Enabled && (requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// Resolves the appearance of the content area: the content area role and appearance, then the control's.
		/// </summary>
		public void ResolveContentAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo order;
			UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.UltraGroupBoxContentArea, out order);

			if (order.UseStyleBefore && role != null)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			if (order.UseControlInfo && this.HasContentAreaAppearance)
				this.contentAreaAppearanceHolder.Appearance.MergeData(ref appearance, ref requestedProps);

			if (order.UseStyleAfter && role != null)
				role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Normal);

			this.ResolveAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// The caption is drawn near the start of the header and the image to its left.
		/// </summary>
		protected override void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}

			base.ResolveDefaultAppearance(ref appearance, ref requestedProps);
		}

		#endregion Appearance Resolution

		#region Control Element

		/// <summary>
		/// The main element of the control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraGroupBoxUIElement UIElement
		{
			get
			{
				if (this.controlElement == null && !this.IsDisposed)
					this.controlElement = new UltraGroupBoxUIElement(this);

				return this.controlElement;
			}
		}

		/// <summary>
		/// The main element of the control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		#endregion Control Element

		#region Initialization

		/// <summary>
		/// True between BeginInit and EndInit.
		/// </summary>
		[Browsable(false)]
		protected internal bool IsInitializing
		{
			get { return this.initializeCount > 0; }
		}

		void ISupportInitialize.BeginInit()
		{
			this.initializeCount++;
			this.OnBeginInit();
		}

		void ISupportInitialize.EndInit()
		{
			if (this.initializeCount > 0)
				this.initializeCount--;

			if (this.initializeCount == 0)
				this.OnEndInit();
		}

		/// <summary>
		/// Called when initialization begins.
		/// </summary>
		protected virtual void OnBeginInit()
		{
		}

		/// <summary>
		/// Called when initialization has completed: lays the elements out again.
		/// </summary>
		protected virtual void OnEndInit()
		{
			StyleUtils.DirtyCachedPropertyVals(this);

			if (this.controlElement != null)
				this.controlElement.DirtyChildElements();

			this.PerformLayout();
		}

		#endregion Initialization

		#region Design Mode

		internal bool IsDesignMode
		{
			get { return this.DesignMode; }
		}

		internal bool IsInDesignMode
		{
			get
			{
				for (Control control = this; control != null; control = control.Parent)
				{
					if (control.Site != null && control.Site.DesignMode)
						return true;
				}

				return false;
			}
		}

		#endregion Design Mode

		#region Preferred Size

		/// <summary>
		/// The size of the whole control for content of the given size: the content plus the header and border.
		/// </summary>
		protected Size GetPreferredControlSize(Size contentSize)
		{
			Rectangle display = this.DisplayRectangle;
			Size size = this.Size;
			return new Size(contentSize.Width + Math.Max(0, size.Width - display.Width), contentSize.Height + Math.Max(0, size.Height - display.Height));
		}

		/// <summary>
		/// The preferred size: the child controls' extent plus the header and border.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			Rectangle display = this.DisplayRectangle;
			Size content = Size.Empty;
			foreach (Control child in this.Controls)
			{
				if (!child.Visible)
					continue;

				content.Width = Math.Max(content.Width, child.Right - display.Left + child.Margin.Right);
				content.Height = Math.Max(content.Height, child.Bottom - display.Top + child.Margin.Bottom);
			}

			return this.GetPreferredControlSize(content);
		}

		/// <summary>
		/// The default size of a new group box.
		/// </summary>
		protected override Size DefaultSize
		{
			get { return new Size(200, 110); }
		}

		#endregion Preferred Size

		#region Overrides

		internal virtual void OnViewStyleChanged(GroupBoxViewStyle newValue)
		{
		}

		/// <summary>
		/// Redraws the controls in the content area after its look changed.
		/// </summary>
		protected virtual void RefreshPanel()
		{
		}

		/// <summary>
		/// Clears the cached resolved values and lays the elements and child controls out again when a group box property changes.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (e.ChangeInfo.PropId is GroupBoxPropertyIds)
			{
				StyleUtils.DirtyCachedPropertyVals(this);

				if (this.controlElement != null)
					this.controlElement.DirtyChildElements();

				if (!this.IsInitializing)
				{
					this.PerformLayout();
					this.RefreshPanel();
				}
			}

			base.OnPropertyChanged(e);
		}

		/// <summary>
		/// Lays the child controls out again once the header and border moved with the size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (this.controlElement != null)
				this.controlElement.DirtyChildElements();

			base.OnResize(e);
		}

		/// <summary>
		/// The header's caption changed: the header and the child controls' area are laid out again.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);

			if (!this.IsInitializing)
				this.PerformLayout();
		}

		/// <summary>
		/// The mnemonic of the caption selects the first child control.
		/// </summary>
		protected override bool ProcessMnemonic(char charCode)
		{
			if (this.UseMnemonic && this.CanSelect == false && Control.IsMnemonic(charCode, this.Text) && this.Enabled && this.Visible)
			{
				Control parent = this.Parent;
				if (parent != null)
					parent.SelectNextControl(this, true, true, true, false);

				return true;
			}

			return base.ProcessMnemonic(charCode);
		}

		/// <summary>
		/// Creates the group box's component role for application styling.
		/// </summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new MiscControlRole(this, StyleUtils.ComponentType.UltraGroupBox);
		}

		/// <summary>
		/// Creates the accessible object of the group box.
		/// </summary>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new GroupBoxAccessibleObject(this);
		}

		/// <summary>
		/// Releases the control's element.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.controlElement != null)
			{
				this.controlElement.Dispose();
				this.controlElement = null;
			}

			base.Dispose(disposing);
		}

		#endregion Overrides

		#region IUltraLicensedComponent

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion IUltraLicensedComponent

		#region GroupBoxAccessibleObject

		/// <summary>
		/// The accessible object of a group box: a grouping named by its caption.
		/// </summary>
		protected class GroupBoxAccessibleObject : Control.ControlAccessibleObject
		{
			/// <summary>
			/// Initializes the accessible object of the given group box.
			/// </summary>
			public GroupBoxAccessibleObject(UltraGroupBox groupBox)
				: base(groupBox)
			{
			}

			/// <summary>
			/// A group box is a grouping.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.Grouping; }
			}
		}

		#endregion GroupBoxAccessibleObject
	}
}
