using System;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;


namespace Infragistics.Win.Misc.CommonControls
{
	/// <summary>
	/// AnimationControl
	/// </summary>
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	[ToolboxBitmap(typeof(ControlBase), "ToolboxBitmaps.CLR2.AnimationControl.png")]
	[DefaultProperty("FileName")]
	[DefaultEvent("StateChanged")]
	[LocalizedDesignerName("AnimationControl")]
	[Designer("Infragistics.Win.Misc.CommonControls.Design.AnimationControlDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
	[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl")]
	public class AnimationControl : CommonControlBase, Infragistics.Shared.IUltraLicensedComponent
	{

		#region Member Vars

		/// <summary>
		/// Set during construction; validation throws if the control is not licensed.
		/// </summary>
		private Infragistics.Shared.UltraLicense license;
		private BorderStyle borderStyle = BorderStyle.Fixed3D;

		// other
		private string filename = string.Empty;
		private bool autoPlay = false;
		private bool autoCenter = false;
		private bool transparent = true;
		private bool useTimer = false;
		private bool isOpen = false;
		/// <summary>
		/// Passing -1 as the repeat count plays the clip until it is stopped.
		/// </summary>
		private const int IndefiniteRepetitions = -1;
		private const int StartFrameDefault = 0;
		/// <summary>
		/// An end frame of -1 plays to the last frame of the clip.
		/// </summary>
		private const int EndFrameDefault = -1;
		/// <summary>
		/// Frame numbers are packed into 16-bit halves, so 0xffff is the largest value that fits.
		/// </summary>
		private const int MaxFrameNumber = 0xffff;
		private bool isPlaying = false;
		private AnimationType animationSource = AnimationType.AviFile;
		/// <summary>
		/// Module handle for the shell library; nonzero only while loaded, and freed on dispose.
		/// </summary>
		private IntPtr hModuleShell = IntPtr.Zero;

		// Event keys
		private static readonly object EventStateChanged = new object();

		// Property defaults
		private const BorderStyle BorderStyleDefault = BorderStyle.Fixed3D;
		private const bool AutoPlayDefault = false;
		private const bool AutoCenterDefault = false;
		private const bool TransparentDefault = true;
		private const bool UseTimerDefault = false;
		private const AnimationType AnimationSourceDefault = AnimationType.AviFile;

		#endregion Member Vars

		#region Constructor

		public AnimationControl()
		{
			// Validates whether the user has the right license to use the control
			// if not throws an Exception
			this.license = Infragistics.Win.Misc.Utilities.ValidateLicense(typeof(AnimationControl), this);

			// The control cannot be selected, so it never takes focus.
			this.SetStyle(ControlStyles.Selectable, false);
			this.TabStop = false;
		}

		#endregion Constructor

		#region CommonControlType

		protected override CommonControlClasses CommonControlType
		{
			get
			{
				return CommonControlClasses.AnimateClass;
			}
		}

		#endregion CommonControlType	
    
		#region CreateParams

		protected override CreateParams CreateParams 
		{
			[SecurityPermission( SecurityAction.InheritanceDemand,Flags=SecurityPermissionFlag.UnmanagedCode )]
			[SecurityPermission( SecurityAction.LinkDemand,Flags=SecurityPermissionFlag.UnmanagedCode )]
			get 
			{
				CreateParams cp = base.CreateParams;

				// Replace the ClassName with the native animation control class name
				cp.ClassName	= "SysAnimate32";
				cp.Caption		= string.Empty;

				AddBorderStyle( cp, borderStyle );
				

				// Style bits are read only when the handle is created, so the setters below
				// recreate the control to apply them.
				if (this.AutoCenter)
					cp.Style |= 0x1;

				if (this.AutoPlay)
					cp.Style |= 0x4;

				if (this.Transparent)
					cp.Style |= 0x2;

				if (this.UseTimer)
					cp.Style |= 0x8;
				
				return cp;
			}
		}

		#endregion CreateParams

		#region OnNonClientBackColorChanged

		/// <summary>
		/// Notifies the control of a change in the Background Color.
		/// </summary>
		/// <remarks>
		/// <p class="body">When an animation is open, the control is recreated so that
		/// the new color is applied.</p>
		/// </remarks>
		/// <param name="e">Contains information about the event.</param>
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);

			// The native control picks up the background color only when it opens a clip, so an
			// open clip needs a new window.
			if (this.IsOpen)
				this.RecreateControl();
		}

		#endregion OnNonClientBackColorChanged

		#region OnHandleCreated

		/// <summary>
		/// OnHandleCreated
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleCreated(EventArgs e)
		{
			// A new native window starts with nothing open or playing, whatever the flags held
			// before.
			this.isOpen = false;
			this.isPlaying = false;
			
			base.OnHandleCreated( e );

			// With AutoPlay set, the current source is opened as soon as the window exists.
			if ( this.AutoPlay )
				this.Open();
		}

		#endregion OnHandleCreated

		#region Font

		/// <summary>
		/// Font
		/// </summary>
		/// <remarks>
		/// <p class="body">This property isn't used by the control.</p>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}

			set
			{
				base.Font = value;
			}
		}

		#endregion Font
    
		#region ForeColor

		/// <summary>
		/// ForeColor
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}

			set
			{
				base.ForeColor = value;
			}
		}

		#endregion ForeColor
    
		#region TabStop

		/// <summary>
		/// TabStop
		/// </summary>
		[DefaultValue(false)]
		public new bool TabStop
		{
			get
			{
				return base.TabStop;
			}

			set
			{
				base.TabStop = value;
			}
		}

		#endregion TabStop
    
		#region DefaultImeMode

		/// <summary>
		/// DefaultImeMode
		/// </summary>
		protected override ImeMode DefaultImeMode
		{
            get { return ImeMode.Disable; }
		}

		#endregion DefaultImeMode

		#region ImeMode

		/// <summary>
		/// ImeMode
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new ImeMode ImeMode
		{
			get
			{
				return base.ImeMode;
			}

			set
			{
				base.ImeMode = value;
			}
		}

		#endregion ImeMode

        #region Text

		/// <summary>
		/// Text
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get
			{
				return base.Text;
			}

			set
			{
				base.Text = value;
			}
		}

		#endregion Text

		#region ProcessCommandMessage

		/// <summary>
		/// Native start and stop notices keep IsPlaying in step with the window and raise
		/// StateChanged.
		/// </summary>
		[SecurityPermission( SecurityAction.LinkDemand,UnmanagedCode=true )]
		protected override void ProcessCommandMessage(ref Message m, int notificationCode)
		{
			switch (notificationCode)
			{
				case NativeWindowMethods.ACN_START:
					this.isPlaying = true;
					this.OnStateChanged( EventArgs.Empty );
					break;
				case NativeWindowMethods.ACN_STOP:
					this.isPlaying = false;
					this.OnStateChanged( EventArgs.Empty );
					break;
			}
		}

		#endregion ProcessCommandMessage

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// Close runs before the shell library is freed, because an open shell animation may
			// use that module.
			this.Close();
			this.UnloadShellLibrary();
		   
			base.Dispose( disposing );
		}

		#endregion Dispose

		#region RecreateControl

		protected override void RecreateControl()
		{
			// Captured before Close, which stops playback and clears the flag.
			bool wasPlaying = this.IsPlaying;

			if ( this.IsHandleCreated && this.IsOpen )
			{
				this.Close();
				// Closing does not raise StateChanged itself, so listeners are told here.
				this.OnStateChanged( EventArgs.Empty );
			}

			base.RecreateControl();
			
			// Playback resumes from the start; the previous frame range and repeat count are lost.
			if (wasPlaying && !this.IsPlaying)
				this.Play();
		}

		#endregion RecreateControl

		#region WndProc

		[SecurityPermission( SecurityAction.LinkDemand,UnmanagedCode=true )]
		protected override void WndProc(ref Message m)
		{
			const int wmNcHitest = 0x0084;
			const int wmEraseBkgnd = 0x0014;
			const int htClient = 1;

            // Hits inside the client area count as client, others as border, so the control
            // answers mouse messages itself.
            if (m.Msg == wmNcHitest)
            {
				IntPtr lparam = m.LParam;
				int value = unchecked((int)lparam.ToInt64());
				// The low and high 16 bits hold signed screen coordinates, for example 0xFFF60064
				// gives x = 100, y = -10.
				int x = (short)(value & MaxFrameNumber);
				int y = (short)(value >> 16);
				System.Drawing.Point point = this.PointToClient(new Point(x, y));
				Rectangle rect = this.ClientRectangle;
				
				if (rect.Contains(point))
				{
					m.Result = new IntPtr(htClient);
				}
				else
				{
					m.Result =  new IntPtr(NativeWindowMethods.HTBORDER);
				}

				return;
			}
			else if( m.Msg == wmEraseBkgnd && IntPtr.Zero != m.WParam && !this.IsOpen )
			{
				
				Graphics g = null;
				PaintEventArgs pe = null;
				
				try
				{
					g = Graphics.FromHdc(m.WParam);
					NativeWindowMethods.RECT rc = new NativeWindowMethods.RECT();
					NativeWindowMethods.GetClientRect( new HandleRef(this, this.Handle), ref rc);

					pe = new System.Windows.Forms.PaintEventArgs(g, rc.ToRectangle());
					this.OnPaintBackground(pe);
					// Returning 1 reports the background as erased, so the default erase is
					// skipped.
					m.Result = new IntPtr(1);
					return;
				}
				finally
				{
					if(pe != null )
						pe.Dispose();

					if ( null != g )
						g.Dispose();
				}
			}

			base.WndProc (ref m);
		}

		#endregion WndProc

		#region Properties


		#region IsPlaying

		/// <summary>
		/// IsPlaying
		/// </summary>
		[Browsable(false)]
		public bool IsPlaying
		{
			get
			{
				return this.isPlaying;
			}
		}

		#endregion IsPlaying
	
		#region IsOpen

		/// <summary>
		/// IsOpen
		/// </summary>
		[Browsable(false)]
		public bool IsOpen
		{
			get
			{
				return this.isOpen;
			}
		}

		#endregion IsOpen
    
		#region FileName

		/// <summary>
		/// FileName
		/// </summary>
		[Editor("Infragistics.Win.Misc.CommonControls.Design.AVIFileEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DefaultValue("")]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl_P_FileName")]
		public string FileName
		{
			get
			{
				return this.filename;
			}

			set 
			{
				if (this.filename == value)
					return;

				// True only when a file animation is playing; shell animations are not resumed by
				// a new file name.
				bool wasFilePlaying = this.IsPlaying ? this.IsFileAnimation : false;

				// A shell animation keeps playing while only the file name changes.
				if( this.IsFileAnimation )
				{
					if ( this.IsPlaying )
						this.Stop();

					if ( this.IsOpen )
						this.Close();
				}

				this.filename = value;
				
				// Play switches the source to file animation as it opens the new name.
				if ( this.autoPlay || wasFilePlaying )
					this.Play(value);
			}
		}

		#endregion FileName

		#region AutoPlay

		/// <summary>
		/// AutoPlay
		/// </summary>
		[DefaultValue(false)]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl_P_AutoPlay")]
		public bool AutoPlay
		{
			get
			{
				return this.autoPlay;
			}

			set
			{
				if ( this.autoPlay == value )
					return;

				this.autoPlay = value;

				this.RecreateControl();
			}
		}

		#endregion AutoPlay

		#region AutoCenter

		/// <summary>
		/// AutoCenter
		/// </summary>
		[DefaultValue(false)]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Appearance")]
		[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl_P_AutoCenter")]
		public bool AutoCenter 
		{
			get
			{
				return this.autoCenter;
			}

			set
			{
				if ( this.autoCenter == value )
					return;

				this.autoCenter = value;

				this.RecreateControl();
			}
		}

		#endregion AutoCenter

		#region UseTimer

		/// <summary>
		/// UseTimer
		/// </summary>
		[DefaultValue(false)]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl_P_UseTimer")]
		public bool UseTimer 
		{
			get
			{
				return this.useTimer;
			}

			set
			{
				if ( this.useTimer == value )
					return;

				this.useTimer = value;

				this.RecreateControl();
			}
		}

		#endregion UseTimer

		#region Transparent

		/// <summary>
		/// Transparent
		/// </summary>
		[DefaultValue(true)]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Behavior")]
		[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl_P_Transparent")]
		public bool Transparent
		{
			get
			{
				return this.transparent;
			}

			set
			{
				if ( this.transparent == value )
					return;

				this.transparent = value;
				
				this.RecreateControl();
			}
		}

		#endregion Transparent

		#region BorderStyle

		[Infragistics.Shared.MiscLocalizedCategory("LC_Appearance")]
		[DefaultValue(AnimationControl.BorderStyleDefault)]
		[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl_P_BorderStyle")]
		public BorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set 
			{
				if ( this.borderStyle == value )
					return;

				// Undefined values are rejected before the field changes, so the stored style
				// stays valid.
				if (!Enum.IsDefined(typeof(BorderStyle), value))
				{
					throw new InvalidEnumArgumentException(
						Shared.SR.GetString("LE__Exception_2"),
						(int)value, typeof(BorderStyle));
				}
				
				this.borderStyle = value;
				
				// Without a handle the new style is applied when the window is created.
				if (this.IsHandleCreated)
				{
					this.UpdateBorderStyle( value );
					this.RecreateControl();
				}
			}
		}

		#endregion BorderStyle

		#region AnimationSource

		[DefaultValue(AnimationControl.AnimationSourceDefault)]
		[Infragistics.Shared.MiscLocalizedCategory("LC_Appearance")]
		[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl_P_AnimationSource")]
		public AnimationType AnimationSource
		{
			get
			{
				return this.animationSource;
			}
			set 
			{
				if ( this.animationSource == value )
					return;

				if (!Enum.IsDefined(typeof(AnimationType), value))
				{
					throw new InvalidEnumArgumentException(
						Shared.SR.GetString("LE__Exception_2"),
						(int)value, typeof(AnimationType));
				}

				// If we're playing, remember so we can resume playing.
				bool wasPlaying = this.IsPlaying;
				
				this.Close();
				this.animationSource = value;
				
				if ( this.AutoPlay || wasPlaying )
					this.Play();
			}
		}

		#endregion AnimationSource

		#region IsFileAnimation

		/// <summary>
		/// IsFileAnimation
		/// </summary>
		internal bool IsFileAnimation
		{
			get
			{
				return this.animationSource == AnimationType.AviFile;
			}
		}

		#endregion IsFileAnimation

		#region DefaultSize

		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new Size( 184, 60 );
			}
		}
		#endregion DefaultSize


		#endregion Properties

		#region Methods


		#region Open

		/// <param name="source"></param>
        /// <param name="filename"></param>
		private void Open( AnimationType source, string filename )
		{
			// Without a native window the call is ignored and IsOpen stays false.
			if ( !this.IsHandleCreated )
				return;

			// A repeated open of the same source is ignored, and for files the same name is
			// ignored too.
			if ( this.IsOpen && source == this.AnimationSource )
			{
				// if the filename is the same then we can ignore the call
				if ( !this.IsFileAnimation || filename == this.filename )
					return;
			}

			this.Close();
			this.animationSource = source;

			IntPtr instance = IntPtr.Zero;

			if ( source == AnimationType.AviFile )
			{
				// The file name is stored even if the open fails.
				this.filename = filename;
				
				instance = NativeWindowMethods.SendMessage(
					this.Handle, 
					NativeWindowMethods.ACM_OPEN, 
					IntPtr.Zero, 
					this.filename );
			}
			else
			{
				this.LoadShellLibrary();

				// For shell animations the source value is sent as the resource id within the
				// shell library.
				instance = NativeWindowMethods.SendMessage( 
					this.Handle, 
					NativeWindowMethods.ACM_OPEN,
					this.hModuleShell, 
					(IntPtr)(int)source );
			}

			// A zero result means the open failed, and IsOpen stays false.
			if ( instance != IntPtr.Zero )
			   this.isOpen = true;
		}

		/// <param name="filename"></param>
		public void Open( string filename )
		{
			this.Open( AnimationType.AviFile, filename );
		}

		public void Open()
		{
			this.Open( this.AnimationSource, this.FileName );
		}

		#endregion Open

		#region Stop

		public void Stop()
		{
			if ( !this.IsOpen )
				return;

			if ( !this.IsHandleCreated )
				return;

			NativeWindowMethods.SendMessage(
				this.Handle,
				NativeWindowMethods.ACM_STOP,
				IntPtr.Zero, IntPtr.Zero);

			this.isPlaying = false;
		}

		#endregion Stop

		#region Seek

		/// <param name="frame"></param>
		public void Seek(int frame)
		{	
			// Playing one frame from frame to frame shows that single frame.
			this.Play( 1, frame, frame );
		}

		#endregion Seek

		#region Close

		public void Close()
		{
			if ( this.IsPlaying )
				this.Stop();

			if ( !this.isOpen )
				return;

			if ( !this.IsHandleCreated )
				return;

			// Cleared before the message so later calls see the clip as closed even if the message
			// fails.
			this.isOpen = false;

			// Opening with no name closes the current clip in the native control.
			NativeWindowMethods.SendMessage(
				this.Handle, 
				NativeWindowMethods.ACM_OPEN,
				IntPtr.Zero, IntPtr.Zero );

			// Repaints so the erase handling in WndProc draws the background over the last frame.
			this.Invalidate();
		}

		#endregion Close

		#region Play

		/// <param name="source"></param>
        /// <param name="filename"></param>
		/// <param name="repetitions"></param>
        /// <param name="startFrame"></param>
        /// <param name="endFrame"></param>
		private void Play( AnimationType source, string filename, int repetitions, int startFrame, int endFrame )
		{
			// Opening first keeps the source and file in step with what is played; a failed open
			// ends the call.
			this.Open( source, filename );

			if ( !this.IsOpen )
				return;

			if ( !this.IsHandleCreated )
				return;

			// select only the lower WORD of the START and END frame
			startFrame = Math.Min(startFrame, MaxFrameNumber);
			endFrame = Math.Min(endFrame, MaxFrameNumber);

			// The start frame goes in the low word and the end frame in the high word, for example
			// 2 and 10 give 0x000A0002.
			int framesToPlay = NativeWindowMethods.MakeLong(startFrame, endFrame); 

			IntPtr val = NativeWindowMethods.SendMessage(
				this.Handle,
				NativeWindowMethods.ACM_PLAY, 
				(IntPtr)repetitions,
				(IntPtr)framesToPlay);
		}

		/// <summary>
		/// play an animation AVI.
		/// </summary>
        /// <param name="filename">name of the AVI.
        /// can be relative to current dir.</param>
        /// <param name="repetitions">number of times to repeat or -1 indefinitely.</param>
        /// <param name="startFrame">starting frame of avi less than 65536.</param>
        /// <param name="endFrame">ending frame of avi less than 65536.</param>
		public void Play(string filename, int repetitions, int startFrame, int endFrame)
		{
			Play( AnimationType.AviFile, filename, repetitions, startFrame, endFrame );
		}
		
		/// <summary>
		/// play an animation AVI.
		/// </summary>
        /// <param name="filename">name of the AVI.
        /// can be relative to current dir</param>
		/// <param name="repetitions">number of times to repeat or -1 indefinitely</param>
		public void Play( string filename, int repetitions )
		{
			Play(filename, repetitions, StartFrameDefault, EndFrameDefault);
		}

		/// <summary>
		/// play an animation AVI.
		/// </summary>
        /// <param name="filename">name of the AVI.
        /// can be relative to current dir.</param>
		public void Play( string filename )
		{
			Play(filename, IndefiniteRepetitions);
		}
		
		/// <summary>
		/// play an animation AVI.
		/// </summary>
        /// <param name="repetitions">number of times to repeat or -1 indefinitely.</param>
        /// <param name="startFrame">starting frame of avi less than 65536.</param>
        /// <param name="endFrame">ending frame of avi less than 65536.</param>
		public void Play( int repetitions, int startFrame, int endFrame)
		{
			Play( this.AnimationSource, this.FileName, repetitions, startFrame, endFrame);
		}

		/// <summary>
		/// replay the AVI.
		/// </summary>
        /// <param name="repetitions">number of times to repeat or -1 indefinitely.</param>
		public void Play( int repetitions )
		{
			Play(repetitions, StartFrameDefault, EndFrameDefault);
		}

		/// <summary>
		/// replay the AVI.
		/// </summary>
		public void Play()
		{
			Play( IndefiniteRepetitions, StartFrameDefault, EndFrameDefault);
		}

		#endregion Play


		#region Shell Library helpers


		#region IsShellModuleLoaded

		private bool IsShellModuleLoaded
		{
			get
			{
				return this.hModuleShell != IntPtr.Zero;
			}
		}

		#endregion IsShellModuleLoaded

		#region LoadShellLibrary

		private void LoadShellLibrary()
		{
			if ( this.IsShellModuleLoaded )
				return;

			// Loaded as a data file only, so its animation resources can be read without running
			// any of its code.
			this.hModuleShell = NativeWindowMethods.LoadLibraryEx(
                "shell32.dll", 
              IntPtr.Zero, 
                NativeWindowMethods.LOAD_LIBRARY_AS_DATAFILE);
		}

		#endregion LoadShellLibrary

		#region UnloadShellLibrary

		private void UnloadShellLibrary()
		{
			if ( !this.IsShellModuleLoaded )
				return;

			NativeWindowMethods.FreeLibrary( this.hModuleShell );

			// Cleared so a later load starts again and a second unload does nothing.
			this.hModuleShell = IntPtr.Zero;
		}

		#endregion UnloadShellLibrary



		#endregion Shell Library helpers


		#endregion Methods

		#region Events

		#region StateChanged

		/// <summary>
		/// StateChanged Event. Indicates that the starting or stopping of the animation.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedCategory("LC_Property Changed")]
		[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl_E_StateChanged")]
		public event EventHandler StateChanged
		{
			add
			{
				Events.AddHandler(EventStateChanged, value);
			}
			remove
			{
				Events.RemoveHandler(EventStateChanged, value);
			}
		}

		/// <summary>
		/// Raises the StateChanged Event
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data</param>
		protected virtual void OnStateChanged(EventArgs e) 
		{
			// Internal callers always pass EventArgs.Empty; a null argument is rejected.
			if (e == null)
			{
				throw new ArgumentNullException(Shared.SR.GetString("LE__Exception_6"));
			}
			
			EventHandler eh = (EventHandler)Events[EventStateChanged];
			
			if (eh != null)
				eh(this, e);
		}

		#endregion StateChanged

		#endregion Events

		#region Infragistics.Shared.IUltraLicensedComponent Members

		Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License 
		{
			get { return this.license; }
		}

		#endregion

		#region About

		/// <summary>
		/// Returns/sets information about the control. To get design time UI associated with the <b>About</b> property, choose the down arrow in the <b>Value</b> column of the Properties window in Visual Studio .NET.
		/// </summary>
		[Infragistics.Shared.MiscLocalizedCategory("LC_Design")]
		[Infragistics.Shared.MiscLocalizedDescription("LD_AnimationControl_P_About")]
		[DesignOnly(true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(Shared.AboutDialogEditor), typeof(UITypeEditor))]
		[MergableProperty(false)]
		public object About
		{
			// Always null; the property exists only to open the about dialog in the designer.
			get
			{
				// We do not want this property to serialize. This is not an actual
				// serializable property that gets persisted but what this does is 
				// execute the editor which pops up the about dialog.
				//
				return null;
			}
		}

		#endregion
	}
}
