/*
 * Creates and holds gesture support for one control. Create uses the touch-capable
 * GestureManagerUnsafe when the OS version reports any touch support, and falls back to this plain
 * manager when touch is unsupported or that creation throws. The manager keeps only the control.
 * From the control it finds the gesture consumer, lazily builds a GestureElementStyleInfo from the
 * control's component role, and exposes the two gesture element roles. Dispose drops the control
 * reference, after which Control and Consumer return null.
 */
using System;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
    /// <summary>
    /// Provides gesture support on touch enabled OS's (in WPF this is referred to as Manipulation)
    /// </summary>
    internal class GestureManager : IDisposable
    {
        #region Private Members

        private Control control;
        private GestureElementStyleInfo styleInfo;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="GestureManager"/>
        /// </summary>
        /// <param name="control"></param>
        internal GestureManager(Control control)
        {
            if (control == null)
                throw new ArgumentNullException("control");

            this.control = control;
        }
        #endregion //Constructor	
    
        #region Methods

        #region Create
        internal static GestureManager Create(Control control)
        {
            GestureManager gm = null;

            // Systems with a major version below 6 skip the touch manager entirely.
            if(TouchSupportLevel != TouchSupportLevel.None)
            {
                // Any exception from the touch manager is swallowed, so creation continues with
                // the plain manager.
                try
                {
                    gm = GestureManagerUnsafe.Create(control);
                }
                catch
                {
                }
            }

            // Reached when touch is unsupported or the touch manager could not be built, so Create
            // returns a manager for any non-null control; a null control throws in the
            // constructor.
            if (gm == null)
                gm = new GestureManager(control);

            return gm;
        }
        #endregion //Create	
	    #endregion //Methods

        #region Properties

        #region Control
        internal Control Control
        {
            get { return this.control; }
        }
        #endregion //Control

        #region Consumer
        internal IGestureConsumer Consumer
        {
            get
            {
                // The field is read once so that both checks see the same reference.
                Control control = this.control;

                // this should be the UltraControlBase for buttons, labels, etc.
                IGestureConsumer consumer = control as IGestureConsumer;

                // The control itself is tried first, then its owning UltraControlBase; the result
                // is null when neither implements IGestureConsumer.
                if (consumer != null)
                    return consumer;

                UltraControlBase uc = GetUltraControl(control);

                // this will be whatever control the element uses
                return uc as IGestureConsumer;
            }
        }
        #endregion //Consumer

        internal GestureElementStyleInfo StyleInfo
        {
            get 
            {
                // Built once on first access, and only for IUltraControl controls; for other
                // controls it stays null and the check repeats on every get.
                if (this.styleInfo == null)
                {
                    IUltraControl ultraControl = this.Control as IUltraControl;
                    if (ultraControl != null)
                        this.styleInfo = new GestureElementStyleInfo(ultraControl.ComponentRole);
                }

                return this.styleInfo; 
            }
        }
        #endregion //Properties

        #region IDisposable Members

        /// <summary>
        /// Releases resources used by the GestureManager
        /// </summary>
        public virtual void Dispose()
        {
            // null out the control ref
            this.control = null;
        }

        /// <summary>
        /// Forwards to the virtual Dispose, so overrides also run when the manager is disposed
        /// through the IDisposable returned by GestureInfo.CreateGestureManager.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose();
        }

        #endregion //IDisposable Members	

        #region Base Class Overrides

        #region TouchSupportLevel
        internal static TouchSupportLevel TouchSupportLevel
        {
            get
            {
                System.Version version = Environment.OSVersion.Version;

                // Major version 6 is split by minor version. Example: 6.0 returns Flicks, while
                // 6.1 reaches the final return and gets Gestures; any major above 6 gets Gestures.
                if (version.Major < 6)
                    return TouchSupportLevel.None;

                if (version.Major > 6)
                    return TouchSupportLevel.Gestures;

                int minorVersion = version.Minor;

                // Vista
                if (minorVersion == 0)
                    return TouchSupportLevel.Flicks;

                return TouchSupportLevel.Gestures;
            }
        }
        #endregion //TouchSupportLevel
    
        #endregion //Base Class Overrides

        #region UIRole

        /// <summary>
        /// Requires StyleInfo, which exists only when the control implements IUltraControl.
        /// </summary>
        internal Infragistics.Win.AppStyling.UIRole PressAndHoldIndicatorRole
        {
            get
            {
                return this.StyleInfo.GetRole(typeof(PressAndHoldIndicatorUIElement));
            }
        }

        internal Infragistics.Win.AppStyling.UIRole DragSelectionRectangleRole
        {
            get
            {
                return this.StyleInfo.GetRole(typeof(SelectionRectangleUIElement));
            }
        }
        #endregion //UIRole

        #region GetUltraControl
        /// <summary>
        /// Finds the owning UltraControlBase: the control itself, else the control reached through
        /// the main element of an IUltraControlElement, else null.
        /// </summary>
        internal static UltraControlBase GetUltraControl(Control control)
        {
            UltraControlBase uc = control as UltraControlBase;

            if (uc != null)
                return uc;

            IUltraControlElement element = control as IUltraControlElement;

            if (element == null)
                return null;

            return element.MainUIElement.UltraControl as UltraControlBase;
        }
        #endregion //GetUltraControl
    }
}
