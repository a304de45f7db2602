using System;
using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Win;
using System.Drawing;

namespace Infragistics.Win.UltraActivityIndicator
{
	/// <summary>
	/// Native progress bar control used to draw a themed marquee indicator.
	/// </summary>
	internal class ThemedActivityIndicatorOverlay : Control, IEmbeddedControl
	{
		#region Private Members
        private const int WM_USER = 0x400;
        private const int PBM_SETMARQUEE = (WM_USER + 10);
        private const int PBS_MARQUEE = 8;

        private const int WS_EX_LAYOUTRTL = 0x400000;
        private const int WS_EX_RIGHT = 0x1000;
        private const int WS_EX_RTLREADING = 0x2000;
        private const int WS_EX_LEFTSCROLLBAR = 0x4000;

		private ActivityIndicatorInfoBase activityIndicatorInfo;
		#endregion //Private Members

		#region Constructors/Overrides

		/// <summary>
		/// Initializes a new instance of the <see cref="ThemedActivityIndicatorOverlay"/> class.
		/// </summary>
		/// <param name="activityIndicatorInfo"></param>
		public ThemedActivityIndicatorOverlay(ActivityIndicatorInfoBase activityIndicatorInfo)
		{			
			this.activityIndicatorInfo = activityIndicatorInfo;

			//set the control styles.
			this.SetStyle( ControlStyles.UserPaint, false );
			this.SetStyle( ControlStyles.Selectable, false );
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );

			this.BackColor = Color.Transparent;
		}
		/// <summary>
		/// Initializes the parameters required to create the control.
		/// </summary>
		protected override CreateParams CreateParams 
		{
			get
			{	
				CreateParams cp = base.CreateParams;
		
				cp.ClassName = "msctls_progress32";
				// Marquee mode is left off in design mode, so the control does not animate in the
				// designer.
				if ( ! this.IsDesignMode )
					cp.Style |= PBS_MARQUEE;		

				if ( this.RightToLeft == RightToLeft.Yes )
				{
                    // The mirrored layout flips the native marquee; the other right-to-left bits
                    // are cleared so they are not combined with it.
                    cp.ExStyle |= WS_EX_LAYOUTRTL;
					cp.ExStyle &= ~( WS_EX_RIGHT | WS_EX_RTLREADING | WS_EX_LEFTSCROLLBAR );
				}		

				return cp;
			}
		}

        /// <summary>
        /// Raises the HandleCreated event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);

            // Handle creation restarts the native animation, since only a live handle can receive
            // the marquee message.
            this.StartStopAnimation(this.Visible && this.ActivityIndicatorInfo.Enabled);
        }

        /// <summary>
		/// Raises the VisibleChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			// If we are not using theming we want to make sure that we are not visible.
			//
			if ( !this.ActivityIndicatorInfo.IsUsingThemes && this.Visible )
				this.Visible = false;
			else
                this.StartStopAnimation(this.Visible && this.ActivityIndicatorInfo.Enabled);
			
			base.OnVisibleChanged (e);
		}
		#endregion //Constructors/Overrides

		#region Properties

		#region ActivityIndicatorInfo

		internal ActivityIndicatorInfoBase ActivityIndicatorInfo
		{
			get{ return this.activityIndicatorInfo; }
		}
		#endregion //ActivityIndicatorInfo

		#region IsDesignMode

		internal bool IsDesignMode
		{
			get
			{
				if ( this.DesignMode )
					return true;

				if ( null != this.Parent && null != this.Parent.Site )
					return this.Parent.Site.DesignMode;

				return false;
			}
		}
		#endregion //IsDesignMode

		#endregion // Properties

		#region Methods

		#region ResetAnimation

        internal void ResetAnimation(bool isRunning)
        {
            // Turning the marquee on with a zero speed restarts it before the real state and speed
            // are applied.
            NativeWindowMethods.SendMessage(this.Handle, ThemedActivityIndicatorOverlay.PBM_SETMARQUEE, new System.IntPtr(1), new System.IntPtr(0));
            this.StartStopAnimation(isRunning);
        }

        #endregion //ResetAnimation
        #region StartStopAnimation

        internal void StartStopAnimation(bool start)
        {
            // The speed in the last parameter is the raw AnimationSpeed, not the resolved value.
            NativeWindowMethods.SendMessage(this.Handle, ThemedActivityIndicatorOverlay.PBM_SETMARQUEE, new System.IntPtr( start ? 1: 0 ), new System.IntPtr(this.ActivityIndicatorInfo.AnimationSpeed));			
        }

		#endregion //StartStopAnimation

		#endregion //Methods

		#region IEmbeddedControl Members
		UIElement IEmbeddedControl.OwningElement
		{
			get 
			{
				return this.ActivityIndicatorInfo.Element; 
			}
		}

		#endregion
	}
}
