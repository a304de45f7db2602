namespace Infragistics.Win.UltraWinForm
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    /// <summary>
    /// Element that displays the control box (system menu) image of the form.
    /// </summary>
    public class ControlBoxUIElement : ImageUIElement
    {
        private Form form = null;

        /// <summary>
        /// ControlBoxUIElement constructor.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="image">The ItemBox image element.</param>
        /// <param name="form">The form</param>
        public ControlBoxUIElement(UIElement parent, Image image, Form form)
            : base(parent, image)
        {
            this.form = form;
        }
    
		#region FormManager
		private Infragistics.Win.UltraWinForm.UltraFormManager FormManager
		{
			get
			{
				Infragistics.Win.UltraWinForm.UltraFormDockArea ufda = this.Control as Infragistics.Win.UltraWinForm.UltraFormDockArea;
				
					// Null when hosted outside an UltraFormDockArea; OnMouseDown then falls back
					// to base behavior.
					return ufda != null ? ufda.FormManager : null;
			}
		}

		#endregion //FormManager
	
		#region BorderSides
		/// <summary>
		/// BorderSides
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// No border sides are drawn, whatever value is set.
				return 0x0;
			}
			set
			{
				base.BorderSides = value;
			}
		}

		#endregion BorderSides
	
		#region DrawTheme
		/// <summary>
		/// DrawTheme override to allow turning off of theme support.
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
        {
            // Always draws with the normal renderer, never the OS theme.
            return false;
		}
		#endregion DrawTheme

		#region GetNonClientHitTestCode

		/// <summary>
		/// Called to retrieve the hit test code that corresponds to the UIElement.
		/// </summary>
		/// <param name="point">The point to hit test.</param>
		/// <returns>A IntPtr value corresponding to one of the HTxxx values.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override int GetNonClientHitTestCode( Point point )
		{
			return 1;
		}

		#endregion // GetNonClientHitTestCode

		#region InitAppearance

		/// <summary>
		/// Initializes appearance properties.
		/// </summary>
		/// <param name="appearanceData">The appearance structure object</param>
		/// <param name="requestedProps">Requested properties to resolve</param>
		protected override void InitAppearance(ref AppearanceData appearanceData, ref AppearancePropFlags requestedProps)
		{
			UltraFormDockArea ufda = this.Control as UltraFormDockArea;
			if ( null != ufda )
				ufda.FormManager.ResolveControlBoxAppearance( ref appearanceData, ref requestedProps );

			base.InitAppearance( ref appearanceData, ref requestedProps );
		}

		#endregion // InitAppearance

        #region OnDoubleClick

        /// <summary>
        /// Called when the element is double clicked.
        /// </summary>
        /// <param name="adjustableArea"></param>
        protected internal override void OnDoubleClick(bool adjustableArea)
        {
            // Double-clicking the system menu icon closes the form, as standard windows do.
            if (!adjustableArea)
                this.form.Close();
            
            base.OnDoubleClick (adjustableArea);
        }

		#endregion //OnDoubleClick

		#region OnMouseDown

		/// <summary>
		/// Called when left/middle/right mouse button is pressed over the element.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="adjustableArea"></param>
		/// <param name="captureMouseForElement"></param>
		/// <returns></returns>
		protected internal override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			Infragistics.Win.UltraWinForm.UltraFormManager fm = this.FormManager;

			if ( null != fm )
			{
				Rectangle rect;

				// A maximized MDI child's icon is drawn in the parent's area, so its rectangle
				// must map through the parent's coordinates.
				if ( this.form.IsMdiChild && FormWindowState.Maximized == this.form.WindowState )
				{
					Form parentForm = Infragistics.Win.Utilities.GetMdiParent( this.form );
					rect = parentForm.RectangleToScreen( this.Rect );
				}
				else
					rect = this.form.RectangleToScreen( this.Rect );

				fm.ShowSystemMenu( this.form, rect );
				// Returning true marks the mouse down as handled, so the base does no further
				// processing.
				return true;
			}

			return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
		}

		#endregion // OnMouseDown
		
		#region Initialize

        /// <summary>
        /// Initialize method.
        /// </summary>
        /// <param name="parent">The parent element</param>
        /// <param name="image">The image to display</param>
        /// <param name="form">The form</param>
        internal void Initialize(UIElement parent, Image image, Form form)
        {
            // Re-binds a pooled element to a new image, form and parent without building a new
            // one.
            this.Image = image;
            this.form = form;
            this.SetParent(parent);
        }
		#endregion Initialize
    }
}
