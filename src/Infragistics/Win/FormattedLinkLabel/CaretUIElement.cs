using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// UIElement for caret in the text element.
	/// </summary>
	public class CaretUIElement : UIElement
	{
		private System.Windows.Forms.Timer timer;
		private bool caretVisible;
		private DefaultableBoolean timerTickCaretVisibleOverride;
		/// <summary>
		/// Stays -1 until a line is assigned through LineNumber.
		/// </summary>
		private int lineNumber = -1;

		/// <summary>
		/// Initializes a new <see cref="CaretUIElement"/>
		/// </summary>
		/// <param name="parent">Parent element</param>
		public CaretUIElement(UIElement parent) : base( parent ) { }

		/// <summary>
		/// Called by the framework to fill in an AppearanceData with values appropriate for the element.
		/// </summary>
		/// <param name="appData">AppearanceData object whose properties will be resolved.</param>
		/// <param name="flags">Value indicating which properties should be resolved. Derived classes should resolve the properties specified by the value of this parameter.</param>
		protected override void InitAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			AppearanceData parentAppData;

			parentAppData = new AppearanceData();
			AppearancePropFlags paFlags = AppearancePropFlags.BackColor;

			((FormattedTextUIElement)this.parentElement).ResolveParentAppearance( ref parentAppData, ref paFlags );

			// The caret takes the RGB inverse of the parent's back color so it contrasts with any
			// background. For example, a back color of (255, 255, 200) gives (0, 0, 55). Alpha is
			// always fully opaque.
			appData.BackColor = Color.FromArgb(255 - parentAppData.BackColor.R, 255 - parentAppData.BackColor.G, 255 - parentAppData.BackColor.B);
		}

		private static int CaretTimerInterval { get { return NativeWindowMethods.CaretBlinkTime; } }

        private System.Windows.Forms.Timer Timer
		{
			get
			{
				if (this.timer == null)
				{
					// The timer is created on first use and dropped again by Stop, so a later
					// Start builds a fresh one here.
					this.timer = Utilities.CreateTimer();
					this.timer.Tick += new EventHandler(this.OnTimerTick);

					int interval = CaretTimerInterval;
					// A non-positive system blink time falls back to the editor's default caret
					// interval.
					if (interval <= 0)
						interval = EditorWithMask.DEFAULT_CARET_INTERVAL;

					this.timer.Interval = interval;
				}

				return this.timer;
			}
		}

		internal FormattedTextEditInfo EditInfo
		{
			get
			{
				FormattedLinkEmbeddableUIElement ttEmbeddableElem = (FormattedLinkEmbeddableUIElement)this.GetAncestor(typeof(FormattedLinkEmbeddableUIElement));

				if (ttEmbeddableElem == null)
					return null;

				return ttEmbeddableElem.EditInfo;
			}
		}

		/// <summary>
		/// Indicates whether this element is drawn.
		/// </summary>
		public override bool IsElementDrawn 
		{ 
			get
			{
				// The caret is drawn only in the visible blink phase, and only while an edit
				// session exists, has focus and asks for the caret.
				if (this.caretVisible)
				{
					FormattedTextEditInfo editInfo = EditInfo;

					if (null != editInfo &&
						editInfo.IsFocused &&
						editInfo.ShouldDrawCaretUIElement)
					{
						return true;
					}
				}

				return false;
			}
		}

		private void OnTimerTick( object sender, EventArgs e )
		{
			// A pending override is applied once on the next tick and then cleared. After Start or
			// ReDisplay this keeps the caret shown for a full interval instead of hiding it on the
			// first tick.
			if ( DefaultableBoolean.Default != this.timerTickCaretVisibleOverride )
			{
				this.CaretVisible = ( DefaultableBoolean.True == this.timerTickCaretVisibleOverride );
				this.timerTickCaretVisibleOverride = DefaultableBoolean.Default;
			}
			else
				this.CaretVisible = !this.CaretVisible;
		}

        private bool CaretVisible
		{
			get
			{
				return this.caretVisible;
			}
			set
			{
				if (this.caretVisible != value)
				{
					this.caretVisible = value;

					// Invalidate the caret area to make it disappear or reappear.
					this.Invalidate();
				}
			}
		}

		internal void ReDisplay( )
		{
			this.CaretVisible = true;
			this.timerTickCaretVisibleOverride = DefaultableBoolean.True;

			this.Invalidate( );
		}

		internal void Start()
		{
			this.CaretVisible = true;
			this.timerTickCaretVisibleOverride = DefaultableBoolean.True;

			this.Invalidate();

			// With a non-positive system blink time the timer is never started, and the caret
			// stays shown without blinking.
			if ( CaretTimerInterval > 0 )
				this.Timer.Start();
		}

		internal void Stop()
		{
			this.CaretVisible = false;
			this.timerTickCaretVisibleOverride = DefaultableBoolean.False;

			// Disposing and clearing the timer here means the next Start goes through the lazy
			// Timer property again.
			if (this.timer != null)
			{
				this.timer.Stop();
				this.timer.Dispose();
				this.timer = null;
			}

			this.Invalidate();
		}

		/// <summary>
		/// Is called when element is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			if (this.timer != null)
			{
				// The handler is detached before disposing so that a queued tick cannot reach this
				// disposed element.
				this.timer.Tick -= new EventHandler(this.OnTimerTick);
				this.timer.Dispose();
				this.timer = null;
			}

			base.OnDispose();
		}

		internal int LineNumber
		{
			get { return this.lineNumber; }
			set { this.lineNumber = value; }
		}

		#region Infragistics Code
		/// <summary>
		/// Indicates whether any portion of the element is visible in the client area of the control.
		/// </summary>
		/// <param name="inputType">Input Type.</param>
		/// <param name="point">Point to hit test.</param>
		/// <returns>True if element wants input notification.</returns>
		protected override bool WantsInputNotification( UIElementInputType inputType, Point point )
		{
			return false;
		}

        #endregion //Infragistics Code
	}
}
