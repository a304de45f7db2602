using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// A status bar: a row of panels along the bottom of a form, each showing a text, the date, the time or a
	/// progress bar, sized by its <see cref="UltraStatusPanel.SizingMode"/>.
	/// </summary>
	[ToolboxItem(true)]
	[DefaultProperty("Panels")]
	public class UltraStatusBar : UltraControlBase, ISupportInitialize, IStatusBar
	{
		#region Member Variables

		private UltraStatusPanelsCollection panels;
		private ViewStyle viewStyle = ViewStyle.Default;
		private UltraStatusBarUIElement controlElement;
		private bool listensToTimer;
		private DefaultableBoolean sizeGripVisible = DefaultableBoolean.Default;
		private IToolbarsManager toolbarsManager;
		private bool autoSense = true;
		private string statusText;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates a status bar docked at the bottom of its container.
		/// </summary>
		public UltraStatusBar()
		{
			this.Dock = DockStyle.Bottom;
			this.SetStyle(ControlStyles.Selectable, false);
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The panels, from left to right.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UltraStatusPanelsCollection Panels
		{
			get
			{
				if (null == this.panels)
				{
					this.panels = new UltraStatusPanelsCollection();
					this.panels.SubObjectPropChanged += this.OnPanelsChanged;
				}

				return this.panels;
			}
		}

		/// <summary>The look of the bar.</summary>
		[DefaultValue(ViewStyle.Default)]
		public ViewStyle ViewStyle
		{
			get { return this.viewStyle; }
			set
			{
				this.viewStyle = value;
				this.DirtyElements();
			}
		}

		/// <summary>The look drawn: Default is Standard.</summary>
		[Browsable(false)]
		public ViewStyle ViewStyleResolved
		{
			get { return this.viewStyle == ViewStyle.Default ? ViewStyle.Standard : this.viewStyle; }
		}

		/// <summary>
		/// Whether the size grip shows at the right end of the bar; by default it shows while the bar can size its
		/// container (see <see cref="CanResizeContainer"/>).
		/// </summary>
		[DefaultValue(DefaultableBoolean.Default)]
		public DefaultableBoolean SizeGripVisible
		{
			get { return this.sizeGripVisible; }
			set
			{
				this.sizeGripVisible = value;
				this.DirtyElements();
			}
		}

		/// <summary>Whether the size grip shows.</summary>
		internal bool SizeGripVisibleResolved
		{
			get
			{
				if (this.sizeGripVisible == DefaultableBoolean.Default)
					return this.CanResizeContainer();

				return this.sizeGripVisible == DefaultableBoolean.True;
			}
		}

		/// <summary>The colours of the bar's view style.</summary>
		internal MicrosoftColorTable MSColors
		{
			get
			{
				switch (this.ViewStyleResolved)
				{
					case ViewStyle.Office2003:
						return Office2003ColorTable.Colors;
					case ViewStyle.VisualStudio2005:
						return VisualStudio2005ColorTable.Colors;
					default:
						return Office2007ColorTable.Colors;
				}
			}
		}

		/// <summary>The control's main element.</summary>
		[Browsable(false)]
		public UltraStatusBarUIElement UIElement
		{
			get
			{
				if (null == this.controlElement)
					this.controlElement = new UltraStatusBarUIElement(this);

				return this.controlElement;
			}
		}

		/// <summary>The control's main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>The height of a status bar.</summary>
		protected override Size DefaultSize
		{
			get { return new Size(200, 23); }
		}

		/// <summary>
		/// Whether the bar shows its panels; while false it shows <see cref="StatusText"/> in their place (the
		/// manager of its form sets both as the mouse moves over the tools).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AutoSense
		{
			get { return this.autoSense; }
			set
			{
				if (value == this.autoSense)
					return;

				this.autoSense = value;
				this.DirtyElements();
			}
		}

		/// <summary>The text shown in place of the panels while <see cref="AutoSense"/> is false.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string StatusText
		{
			get { return this.statusText; }
			set
			{
				if (value == this.statusText)
					return;

				this.statusText = value;
				this.DirtyElements();
			}
		}

		/// <summary>
		/// The manager that draws the caption and borders of the bar's form; it hands itself to the bars of its form.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
			set
			{
				if (value == this.toolbarsManager)
					return;

				if (null != this.toolbarsManager)
				{
					this.toolbarsManager.Disposed -= this.OnToolbarsManagerDisposed;
					this.toolbarsManager.FormDisplayStyleChanged -= this.OnToolbarsManagerChanged;
					this.toolbarsManager.ToolbarFormBorderStyleChanged -= this.OnToolbarsManagerChanged;
					this.toolbarsManager.FormActivationChanged -= this.OnToolbarsManagerChanged;
				}

				this.toolbarsManager = value;

				if (null != value)
				{
					value.Disposed += this.OnToolbarsManagerDisposed;
					value.FormDisplayStyleChanged += this.OnToolbarsManagerChanged;
					value.ToolbarFormBorderStyleChanged += this.OnToolbarsManagerChanged;
					value.FormActivationChanged += this.OnToolbarsManagerChanged;
				}

				this.DirtyElements();
			}
		}

		/// <summary>The style of the borders the manager draws around the form; None without a manager.</summary>
		internal ToolbarFormBorderStyle ToolbarFormBorderStyle
		{
			get { return null == this.toolbarsManager ? ToolbarFormBorderStyle.None : this.toolbarsManager.ToolbarFormBorderStyle; }
		}

		/// <summary>Whether the manager draws the form with rounded borders.</summary>
		internal bool IsFormRounded
		{
			get { return null != this.toolbarsManager && this.toolbarsManager.FormDisplayStyle != FormDisplayStyle.Standard; }
		}

		/// <summary>The form the bar stands on directly.</summary>
		internal Form ParentForm
		{
			get { return this.Parent as Form; }
		}

		/// <summary>Whether the bar is docked along the bottom edge of its container, outside all the others.</summary>
		internal bool IsDockedBottom
		{
			get { return this.Dock == DockStyle.Bottom && null != this.Parent && this.Bottom == this.Parent.ClientSize.Height; }
		}

		#endregion // Properties

		#region Events

		/// <summary>
		/// Occurs before the size grip begins to size the bar's container; cancelling it leaves the container as it
		/// is.
		/// </summary>
		public event CancelEventHandler BeforeDragSizeGrip;

		/// <summary>
		/// Raises the event of the id with its arguments.
		/// </summary>
		internal void FireEvent(StatusBarEventIds id, EventArgs e)
		{
			switch (id)
			{
				case StatusBarEventIds.BeforeDragSizeGrip:
					if (null != this.BeforeDragSizeGrip)
						this.BeforeDragSizeGrip(this, (CancelEventArgs)e);
					break;
			}
		}

		#endregion // Events

		#region Methods

		/// <summary>
		/// Whether the size grip can size the bar's container: a sizable form, not maximized or minimized, that holds
		/// the bar docked at its bottom.
		/// </summary>
		internal bool CanResizeContainer()
		{
			Form form = this.Parent as Form;

			if (null == form || this.Dock != DockStyle.Bottom || form.WindowState != FormWindowState.Normal)
				return false;

			return form.FormBorderStyle == FormBorderStyle.Sizable || form.FormBorderStyle == FormBorderStyle.SizableToolWindow;
		}

		/// <summary>
		/// Creates the accessible object of the size grip.
		/// </summary>
		protected internal virtual AccessibleObject CreateAccessibilityInstance(SizeGripUIElement sizeGrip)
		{
			return new SizeGripUIElement.SizeGripAccessibleObject(sizeGrip);
		}

		private void OnPanelsChanged(PropChangeInfo propChange)
		{
			this.VerifyTimer();
			this.DirtyElements();
		}

		private void OnToolbarsManagerChanged(object sender, EventArgs e)
		{
			this.DirtyElements();
		}

		private void OnToolbarsManagerDisposed(object sender, EventArgs e)
		{
			this.ToolbarsManager = null;
		}

		private void DirtyElements()
		{
			if (null != this.controlElement)
				this.controlElement.DirtyChildElements();

			this.Invalidate();
		}

		/// <summary>
		/// Date and time panels are drawn again each time the shared status bar timer ticks.
		/// </summary>
		private void VerifyTimer()
		{
			bool needsTimer = false;

			if (null != this.panels && !this.IsDisposed)
			{
				for (int i = 0; i < this.panels.Count; i++)
				{
					PanelStyle style = this.panels[i].Style;
					if (style == PanelStyle.Date || style == PanelStyle.Time)
						needsTimer = true;
				}
			}

			if (needsTimer == this.listensToTimer)
				return;

			this.listensToTimer = needsTimer;

			if (needsTimer)
				TimerManager.TimeElapsed += this.OnTimeElapsed;
			else
				TimerManager.TimeElapsed -= this.OnTimeElapsed;
		}

		private void OnTimeElapsed(object sender, EventArgs e)
		{
			if (!this.IsDisposed && this.IsHandleCreated)
				this.DirtyElements();
		}

		/// <summary>Stops listening to the timer and releases the element.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.ToolbarsManager = null;

				if (this.listensToTimer)
				{
					TimerManager.TimeElapsed -= this.OnTimeElapsed;
					this.listensToTimer = false;
				}

				if (null != this.controlElement)
				{
					this.controlElement.Dispose();
					this.controlElement = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion // Methods

		#region ISupportInitialize

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
			this.DirtyElements();
		}

		#endregion // ISupportInitialize
	}
}
