using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// A scroll bar control: a <see cref="ScrollBarInfo"/> drawn by its control element, whose
	/// value, range, steps and look it exposes, and whose scroll and value change it passes on as
	/// its own events (when its event manager lets them fire).
	/// </summary>
	[ToolboxItem(true)]
	[DefaultEvent("ValueChanged")]
	public class UltraScrollBar : UltraControlBase, ISupportInitialize
	{
		private ScrollBarInfo scrollBarInfo;
		private UltraScrollBarControlUIElement controlElement;
		private UltraScrollBarEventManager eventManager;
		private ScrollBarKeyActionMappings keyActionMappings;
		private AppearanceHolder appearanceHolder;
		private Size nonAutoSize = Size.Empty;

		/// <summary>Fired when the value is about to change by a scroll; the handler may change the new value.</summary>
		public event ScrollEventHandler Scroll;
		/// <summary>Fired after the value changed.</summary>
		public event EventHandler ValueChanged;

		/// <summary>Creates a vertical scroll bar.</summary>
		public UltraScrollBar()
		{
			this.SetStyle(ControlStyles.Selectable, true);
		}

		#region ScrollBarInfo

		/// <summary>True once the scroll bar's settings have been made.</summary>
		[Browsable(false)]
		public bool HasScrollBarInfo
		{
			get { return this.scrollBarInfo != null; }
		}

		/// <summary>The scroll bar's settings and state.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ScrollBarInfo ScrollBarInfo
		{
			get
			{
				if (this.scrollBarInfo == null)
				{
					this.scrollBarInfo = new ScrollBarInfo(this, Orientation.Vertical, null);
					this.scrollBarInfo.Scroll += this.OnScrollBarInfoScroll;
					this.scrollBarInfo.ValueChanged += this.OnScrollBarInfoValueChanged;
				}
				return this.scrollBarInfo;
			}
		}

		private void OnScrollBarInfoScroll(object sender, ScrollEventArgs e)
		{
			if (this.Scroll != null && this.EventManager.CanFireEvent(UltraScrollBarEventIds.Scroll))
			{
				this.EventManager.IncrementInProgress(UltraScrollBarEventIds.Scroll);
				try
				{
					this.Scroll(this, e);
				}
				finally
				{
					this.EventManager.DecrementInProgress(UltraScrollBarEventIds.Scroll);
				}
			}
		}

		private void OnScrollBarInfoValueChanged(object sender, EventArgs e)
		{
			if (this.ValueChanged != null && this.EventManager.CanFireEvent(UltraScrollBarEventIds.ValueChanged))
			{
				this.EventManager.IncrementInProgress(UltraScrollBarEventIds.ValueChanged);
				try
				{
					this.ValueChanged(this, e);
				}
				finally
				{
					this.EventManager.DecrementInProgress(UltraScrollBarEventIds.ValueChanged);
				}
			}
		}

		/// <summary>The event manager that enables and disables the control's events.</summary>
		[Browsable(false)]
		public UltraScrollBarEventManager EventManager
		{
			get
			{
				if (this.eventManager == null)
					this.eventManager = new UltraScrollBarEventManager(this);
				return this.eventManager;
			}
		}

		#endregion //ScrollBarInfo

		#region Forwarded settings

		/// <summary>Vertical or horizontal.</summary>
		public Orientation Orientation
		{
			get { return this.ScrollBarInfo.Orientation; }
			set { this.ScrollBarInfo.Orientation = value; }
		}

		/// <summary>The least value.</summary>
		public int Minimum
		{
			get { return this.ScrollBarInfo.Minimum; }
			set { this.ScrollBarInfo.Minimum = value; }
		}

		/// <summary>The greatest value.</summary>
		public int Maximum
		{
			get { return this.ScrollBarInfo.Maximum; }
			set { this.ScrollBarInfo.Maximum = value; }
		}

		/// <summary>The value.</summary>
		public int Value
		{
			get { return this.ScrollBarInfo.Value; }
			set { this.ScrollBarInfo.Value = value; }
		}

		/// <summary>The step of the arrow buttons.</summary>
		public int SmallChange
		{
			get { return this.ScrollBarInfo.SmallChange; }
			set { this.ScrollBarInfo.SmallChange = value; }
		}

		/// <summary>The step of a click on the track.</summary>
		public int LargeChange
		{
			get { return this.ScrollBarInfo.LargeChange; }
			set { this.ScrollBarInfo.LargeChange = value; }
		}

		/// <summary>Whether the bar disables itself while its range holds no values to scroll through.</summary>
		public bool AutoDisable
		{
			get { return this.ScrollBarInfo.AutoDisable; }
			set { this.ScrollBarInfo.AutoDisable = value; }
		}

		/// <summary>The greatest value the thumb can be dragged to.</summary>
		[Browsable(false)]
		public int MaximumDragValue
		{
			get { return this.ScrollBarInfo.MaximumDragValue; }
		}

		/// <summary>Sets the range and steps at once.</summary>
		public void Initialize(int minimum, int maximumDragValue, int smallChange, int largeChange)
		{
			this.ScrollBarInfo.Initialize(minimum, maximumDragValue, smallChange, largeChange);
		}

		/// <summary>Performs a scroll action.</summary>
		public bool PerformAction(ScrollBarAction action)
		{
			return this.ScrollBarInfo.PerformAction(action);
		}

		/// <summary>The size the control takes when it does not size itself.</summary>
		public Size NonAutoSize
		{
			get { return this.nonAutoSize.IsEmpty ? this.Size : this.nonAutoSize; }
			set
			{
				this.nonAutoSize = value;
				if (!value.IsEmpty)
					this.Size = value;
			}
		}

		/// <summary>The appearance of the control.</summary>
		public AppearanceBase Appearance
		{
			get
			{
				if (this.appearanceHolder == null)
					this.appearanceHolder = new AppearanceHolder();
				return this.appearanceHolder.Appearance;
			}
			set
			{
				if (this.appearanceHolder == null)
					this.appearanceHolder = new AppearanceHolder();
				this.appearanceHolder.Appearance = value;
				this.Invalidate();
			}
		}

		#endregion //Forwarded settings

		#region Keyboard and mouse

		/// <summary>The keys the control maps to scroll actions.</summary>
		public ScrollBarKeyActionMappings KeyActionMappings
		{
			get
			{
				if (this.keyActionMappings == null)
					this.keyActionMappings = new ScrollBarKeyActionMappings();
				return this.keyActionMappings;
			}
		}

		/// <summary>The state the key mappings are matched against.</summary>
		[Browsable(false)]
		public ScrollBarState CurrentState
		{
			get { return this.HasScrollBarInfo && this.scrollBarInfo.IsScrollInProgress ? ScrollBarState.ThumbDrag : ScrollBarState.None; }
		}

		/// <summary>Performs the scroll action a key maps to.</summary>
		internal bool InternalPerformKeyAction(ScrollBarAction action, bool shift, bool control, bool fireEndScroll)
		{
			return this.ScrollBarInfo.PerformAction(action, fireEndScroll || !this.ScrollBarInfo.IsScrollInProgress);
		}

		/// <summary>Moves the value to the place on the track under the point (client coordinates).</summary>
		internal void ScrollHere(Point point)
		{
			ScrollBarInfo info = this.ScrollBarInfo;
			bool vertical = info.Orientation == Orientation.Vertical;
			Rectangle client = this.ClientRectangle;
			int arrow = vertical ? SystemInformation.VerticalScrollBarArrowHeight : SystemInformation.HorizontalScrollBarArrowWidth;
			int start = (vertical ? client.Top : client.Left) + arrow;
			int length = (vertical ? client.Height : client.Width) - 2 * arrow;
			if (length <= 0)
				return;
			int position = Math.Max(0, Math.Min(length, (vertical ? point.Y : point.X) - start));
			int range = info.MaximumDragValue - info.Minimum;
			info.Value = info.Minimum + (int)Math.Round((double)range * position / length);
		}

		#endregion //Keyboard and mouse

		#region Element

		/// <summary>The control's main element.</summary>
		[Browsable(false)]
		public UltraScrollBarControlUIElement UIElement
		{
			get
			{
				if (this.controlElement == null)
					this.controlElement = new UltraScrollBarControlUIElement(this);
				return this.controlElement;
			}
		}

		/// <summary>The control's main element.</summary>
		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		/// <summary>The default size of a vertical scroll bar.</summary>
		protected override Size DefaultSize
		{
			get { return new Size(SystemInformation.VerticalScrollBarWidth, 80); }
		}

		/// <summary>Releases the settings and the element.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.scrollBarInfo != null)
				{
					this.scrollBarInfo.Scroll -= this.OnScrollBarInfoScroll;
					this.scrollBarInfo.ValueChanged -= this.OnScrollBarInfoValueChanged;
					this.scrollBarInfo.Dispose();
					this.scrollBarInfo = null;
				}
				if (this.controlElement != null)
				{
					this.controlElement.Dispose();
					this.controlElement = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion //Element

		#region ISupportInitialize

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
			this.Invalidate();
		}

		#endregion //ISupportInitialize
	}
}
