using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// A splitter docked beside another control of its container: dragging it resizes that control, and its
	/// button collapses the control and restores it to <see cref="RestoreExtent"/>.
	/// </summary>
	[ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.UltraSplitter.png")]
	[StyleClassName("UltraSplitter")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[DefaultEvent("CollapsedChanged")]
	[LocalizedDescription("LD_UltraSplitter")]
	public class UltraSplitter : ControlBase, ISplitterOwner, IUltraLicensedComponent
	{
		#region Private Members

		private const int ButtonExtentDefault = 50;
		private const double DragIndicatorOpacityDefault = 0.5;

		private UltraLicense license;
		private UltraSplitterControlUIElement controlElement;
		private bool collapsed;
		private int restoreExtent;
		private int buttonExtent;
		private Color dragIndicatorColor = Color.Empty;
		private double dragIndicatorOpacity;
		private CollapseUIType collapseUIType = CollapseUIType.Button;

		private static readonly object EventCollapsedChanged = new object();
		private static readonly object EventSplitterDragStart = new object();
		private static readonly object EventSplitterDragging = new object();
		private static readonly object EventSplitterDragCompleted = new object();
		private static readonly object EventSplitterDragCancelled = new object();

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new splitter docked to the left.
		/// </summary>
		public UltraSplitter()
		{
			this.license = Utilities.ValidateLicense(typeof(UltraSplitter), this);

			this.SetStyle(ControlStyles.Selectable, false);
			this.Dock = DockStyle.Left;
			this.Size = new Size(6, 6);
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Whether the control the splitter resizes is collapsed.
		/// </summary>
		[LocalizedDescription("LD_UltraSplitter_P_Collapsed")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public bool Collapsed
		{
			get { return this.collapsed; }
			set
			{
				if (value == this.collapsed)
					return;

				Control target = this.TargetControl;
				if (value && target != null)
				{
					int extent = this.GetTargetExtent();
					if (extent > 0)
						this.restoreExtent = extent;
				}

				this.collapsed = value;

				if (target != null)
				{
					target.Visible = !value;
					if (!value && this.restoreExtent > 0)
						this.SetTargetExtent(this.restoreExtent);
				}

				this.ControlUIElement.DirtyChildElements();
				this.OnCollapsedChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// The extent the resized control takes when the splitter is restored from the collapsed state.
		/// </summary>
		[LocalizedDescription("LD_UltraSplitter_P_RestoreExtent")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(0)]
		public int RestoreExtent
		{
			get { return this.restoreExtent; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");

				this.restoreExtent = value;
			}
		}

		/// <summary>
		/// The length of the collapse button (0: the default length).
		/// </summary>
		[LocalizedDescription("LD_UltraSplitter_P_ButtonExtent")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(0)]
		public int ButtonExtent
		{
			get { return this.buttonExtent; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");

				this.buttonExtent = value;
				this.ControlUIElement.DirtyChildElements();
			}
		}

		/// <summary>
		/// The colour of the indicator shown while the splitter is dragged (empty: the control's dark colour).
		/// </summary>
		[LocalizedDescription("LD_UltraSplitter_P_DragIndicatorColor")]
		[LocalizedCategory("LC_Appearance")]
		public Color DragIndicatorColor
		{
			get { return this.dragIndicatorColor; }
			set { this.dragIndicatorColor = value; }
		}

		/// <summary>
		/// The opacity of the indicator shown while the splitter is dragged (0: half transparent).
		/// </summary>
		[LocalizedDescription("LD_UltraSplitter_P_DragIndicatorOpacity")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(0.0)]
		public double DragIndicatorOpacity
		{
			get { return this.dragIndicatorOpacity; }
			set
			{
				if (value < 0 || value > 1)
					throw new ArgumentOutOfRangeException("value");

				this.dragIndicatorOpacity = value;
			}
		}

		/// <summary>
		/// How the splitter shows that it can collapse the control it resizes.
		/// </summary>
		[LocalizedDescription("LD_UltraSplitter_P_CollapseUIType")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(CollapseUIType.Button)]
		public CollapseUIType CollapseUIType
		{
			get { return this.collapseUIType; }
			set
			{
				this.collapseUIType = value;
				this.ControlUIElement.DirtyChildElements();
			}
		}

		/// <summary>
		/// The control the splitter resizes: the visible or collapsed control docked to the same side whose edge
		/// touches the splitter.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control TargetControl
		{
			get
			{
				Control parent = this.Parent;
				if (parent == null)
					return null;

				DockStyle dock = this.Dock;
				foreach (Control control in parent.Controls)
				{
					if (control == this || control.Dock != dock)
						continue;

					bool touches;
					switch (dock)
					{
						case DockStyle.Left: touches = control.Right == this.Left || (!control.Visible && control.Left == this.Left); break;
						case DockStyle.Right: touches = control.Left == this.Right || (!control.Visible && control.Right == this.Right); break;
						case DockStyle.Top: touches = control.Bottom == this.Top || (!control.Visible && control.Top == this.Top); break;
						case DockStyle.Bottom: touches = control.Top == this.Bottom || (!control.Visible && control.Bottom == this.Bottom); break;
						default: touches = false; break;
					}

					if (touches)
						return control;
				}

				return null;
			}
		}

		private bool IsVertical
		{
			get { return this.Dock == DockStyle.Left || this.Dock == DockStyle.Right; }
		}

		/// <summary>
		/// Returns the element that draws the splitter and handles its mouse input.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if (this.controlElement == null)
					this.controlElement = new UltraSplitterControlUIElement(this, this);

				return this.controlElement;
			}
		}

		#endregion Properties

		#region Events

		/// <summary>Raised after the splitter collapsed or restored the control it resizes.</summary>
		[LocalizedDescription("LD_UltraSplitter_E_CollapsedChanged")]
		[LocalizedCategory("LC_Property Changed")]
		public event EventHandler CollapsedChanged
		{
			add { this.Events.AddHandler(EventCollapsedChanged, value); }
			remove { this.Events.RemoveHandler(EventCollapsedChanged, value); }
		}

		/// <summary>Raised when a drag of the splitter starts.</summary>
		public event EventHandler<SplitterDragStartEventArgs> SplitterDragStart
		{
			add { this.Events.AddHandler(EventSplitterDragStart, value); }
			remove { this.Events.RemoveHandler(EventSplitterDragStart, value); }
		}

		/// <summary>Raised while the splitter is dragged.</summary>
		public event EventHandler<SplitterDraggingEventArgs> SplitterDragging
		{
			add { this.Events.AddHandler(EventSplitterDragging, value); }
			remove { this.Events.RemoveHandler(EventSplitterDragging, value); }
		}

		/// <summary>Raised when a drag of the splitter completed and the control it resizes took its new extent.</summary>
		public event EventHandler<SplitterDragCompletedEventArgs> SplitterDragCompleted
		{
			add { this.Events.AddHandler(EventSplitterDragCompleted, value); }
			remove { this.Events.RemoveHandler(EventSplitterDragCompleted, value); }
		}

		/// <summary>Raised when a drag of the splitter was cancelled.</summary>
		public event EventHandler<SplitterDragCancelledEventArgs> SplitterDragCancelled
		{
			add { this.Events.AddHandler(EventSplitterDragCancelled, value); }
			remove { this.Events.RemoveHandler(EventSplitterDragCancelled, value); }
		}

		/// <summary>Raises <see cref="CollapsedChanged"/>.</summary>
		protected virtual void OnCollapsedChanged(EventArgs e)
		{
			EventHandler handler = this.Events[EventCollapsedChanged] as EventHandler;
			if (handler != null)
				handler(this, e);
		}

		private void RaiseEvent<T>(object key, T e) where T : EventArgs
		{
			EventHandler<T> handler = this.Events[key] as EventHandler<T>;
			if (handler != null)
				handler(this, e);
		}

		#endregion Events

		#region ISplitterOwner

		DockStyle ISplitterOwner.SplitterDock
		{
			get { return this.Dock; }
		}

		bool ISplitterOwner.CanStartDrag
		{
			get { return this.Enabled && !this.collapsed && this.TargetControl != null; }
		}

		int ISplitterOwner.ButtonExtent
		{
			get { return this.buttonExtent > 0 ? this.buttonExtent : ButtonExtentDefault; }
		}

		int ISplitterOwner.MinExtent
		{
			get
			{
				Control target = this.TargetControl;
				if (target == null)
					return 0;

				return this.IsVertical ? target.MinimumSize.Width : target.MinimumSize.Height;
			}
		}

		int ISplitterOwner.MaxExtent
		{
			get
			{
				Control parent = this.Parent;
				Control target = this.TargetControl;
				if (parent == null || target == null)
					return 0;

				// The target may grow by the room of the fill area: the container's extent less the extents of
				// the other controls docked along the same axis.
				bool vertical = this.IsVertical;
				int free = vertical ? parent.DisplayRectangle.Width : parent.DisplayRectangle.Height;
				foreach (Control control in parent.Controls)
				{
					if (control == target || !control.Visible)
						continue;

					if (vertical && (control.Dock == DockStyle.Left || control.Dock == DockStyle.Right))
						free -= control.Width;
					else if (!vertical && (control.Dock == DockStyle.Top || control.Dock == DockStyle.Bottom))
						free -= control.Height;
				}

				Size maximum = target.MaximumSize;
				int limit = vertical ? maximum.Width : maximum.Height;
				free = Math.Max(0, free);
				return limit > 0 ? Math.Min(limit, free) : free;
			}
		}

		Color ISplitterOwner.DragIndicatorColor
		{
			get { return this.dragIndicatorColor.IsEmpty ? SystemColors.ControlDark : this.dragIndicatorColor; }
		}

		double ISplitterOwner.DragIndicatorOpacity
		{
			get { return this.dragIndicatorOpacity > 0 ? this.dragIndicatorOpacity : DragIndicatorOpacityDefault; }
		}

		UIElementBorderStyle ISplitterOwner.SplitterBorderStyle
		{
			get { return UIElementBorderStyle.None; }
		}

		UIElementButtonStyle ISplitterOwner.SplitterButtonStyle
		{
			get { return UIElementButtonStyle.Default; }
		}

		UIRole ISplitterOwner.SplitterElementUIRole
		{
			get { return StyleUtils.GetRole(this, this.IsVertical ? StyleUtils.Role.UltraSplitterVertical : StyleUtils.Role.UltraSplitterHorizontal); }
		}

		UIRole ISplitterOwner.SplitterButtonElementUIRole
		{
			get
			{
				StyleUtils.Role role;
				switch (this.Dock)
				{
					case DockStyle.Top: role = StyleUtils.Role.UltraSplitterButtonDockedTop; break;
					case DockStyle.Right: role = StyleUtils.Role.UltraSplitterButtonDockedRight; break;
					case DockStyle.Bottom: role = StyleUtils.Role.UltraSplitterButtonDockedBottom; break;
					default: role = StyleUtils.Role.UltraSplitterButtonDockedLeft; break;
				}

				return StyleUtils.GetRole(this, role);
			}
		}

		/// <summary>
		/// Returns the width (docked left or right) or height (docked top or bottom) of the control the splitter
		/// resizes.
		/// </summary>
		public int GetTargetExtent()
		{
			Control target = this.TargetControl;
			if (target == null)
				return 0;

			return this.IsVertical ? target.Width : target.Height;
		}

		/// <summary>
		/// Sets the width (docked left or right) or height (docked top or bottom) of the control the splitter
		/// resizes.
		/// </summary>
		public void SetTargetExtent(int extent)
		{
			Control target = this.TargetControl;
			if (target == null)
				return;

			if (this.IsVertical)
				target.Width = extent;
			else
				target.Height = extent;
		}

		/// <summary>
		/// Collapses the control the splitter resizes, or restores it.
		/// </summary>
		public void Toggle()
		{
			this.Collapsed = !this.Collapsed;
		}

		void ISplitterOwner.ResolveSplitterAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UIRole role = ((ISplitterOwner)this).SplitterElementUIRole;
			StyleUtils.ResolveAppearance(this.HasAppearance ? this.Appearance : null, role, RoleState.Normal,
				StyleUtils.GetResolutionOrder(this), ref appearance, ref requestedProps);

			this.ResolveAppearance(ref appearance, ref requestedProps);
		}

		void ISplitterOwner.ResolveButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState)
		{
			RoleState state = RoleState.Normal;
			if ((buttonState & UIElementButtonState.MouseDown) != 0)
				state = RoleState.Pressed;
			else if ((buttonState & UIElementButtonState.MouseOver) != 0)
				state = RoleState.HotTracked;

			UIRole role = ((ISplitterOwner)this).SplitterButtonElementUIRole;
			StyleUtils.ResolveAppearance(role, state, ref appearance, ref requestedProps);
			StyleUtils.ResolveAppearance(role, RoleState.Normal, ref appearance, ref requestedProps);

			this.ResolveAppearance(ref appearance, ref requestedProps);
		}

		void ISplitterOwner.OnSplitterDragStart(UltraSplitterUIElement.UltraSplitterUIElementDragStartInfo info)
		{
			this.RaiseEvent(EventSplitterDragStart, new SplitterDragStartEventArgs(this.TargetControl, info.SplitterOrientation));
		}

		void ISplitterOwner.OnSplitterDragging(UltraSplitterUIElement.UltraSplitterUIElementDraggingInfo info)
		{
			this.RaiseEvent(EventSplitterDragging, new SplitterDraggingEventArgs(this.TargetControl, info.SplitterOrientation,
				info.MouseLocation, info.OriginalTargetExtent, info.NewTargetExtent, info.MinTargetExtent, info.MaxTargetExtent));
		}

		void ISplitterOwner.OnSplitterDragCompleted(UltraSplitterUIElement.UltraSplitterUIElementDragCompletedInfo info)
		{
			this.RaiseEvent(EventSplitterDragCompleted, new SplitterDragCompletedEventArgs(this.TargetControl, info.SplitterOrientation,
				info.MouseLocation, info.OriginalTargetExtent, info.MinTargetExtent, info.MaxTargetExtent));
		}

		void ISplitterOwner.OnSplitterDragCancelled(UltraSplitterUIElement.UltraSplitterUIElementDragCancelledInfo info)
		{
			this.RaiseEvent(EventSplitterDragCancelled, new SplitterDragCancelledEventArgs(this.TargetControl, info.SplitterOrientation));
		}

		#endregion ISplitterOwner

		#region AppStyling

		/// <summary>
		/// Creates the component role of the splitter.
		/// </summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new MiscControlRole(this, StyleUtils.ComponentType.UltraSplitter);
		}

		#endregion AppStyling

		#region IUltraLicensedComponent

		UltraLicense IUltraLicensedComponent.License
		{
			get { return this.license; }
		}

		#endregion IUltraLicensedComponent
	}
}
