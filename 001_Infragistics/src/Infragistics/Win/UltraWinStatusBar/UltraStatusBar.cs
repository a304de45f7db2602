using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// A status bar: a row of panels along the bottom of a form, each showing a text, the date, the time or a
	/// progress bar, sized by its <see cref="UltraStatusPanel.SizingMode"/>.
	/// </summary>
	[ToolboxItem(true)]
	[DefaultProperty("Panels")]
	public class UltraStatusBar : UltraControlBase, ISupportInitialize
	{
		#region Member Variables

		private UltraStatusPanelsCollection panels;
		private ViewStyle viewStyle = ViewStyle.Default;
		private UltraStatusBarUIElement controlElement;
		private bool listensToTimer;
		private DefaultableBoolean sizeGripVisible = DefaultableBoolean.Default;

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
