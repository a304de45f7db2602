/*
 * Shows one preview page's number as text, taking its appearance and border style from the hosting
 * preview control and passing left-button releases to that control's metrics. Initialize sets the
 * text, the stored number and the primary context together, so a freshly built element and a
 * reused one end up in the same state. A page frame creates it with 0 and sets the real number
 * when it lays out its children.
 */
namespace Infragistics.Win.Printing
{
    using System;
    using System.Drawing.Design;

    using System.Windows.Forms;
    using Infragistics.Win.UltraWinScrollBar;
    using Infragistics.Win.Layout;
    using Infragistics.Win.Printing;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;

	/// <summary>
	/// UIElement for the page number of a preview page.
	/// </summary>
	public class PreviewPageNumberUIElement : TextUIElement
	{
		#region Private Variables

		private int pageNumber;

		#endregion // Private Variables

		#region Constructors

		/// <summary>
		/// Used by a page frame, which places the number below its page.
		/// </summary>
		public PreviewPageNumberUIElement( PreviewPageFrameUIElement parent, int pageNumber ) 
			: base( parent, string.Empty )
		{
			this.Initialize( pageNumber );
		}

		/// <summary>
		/// Used by the page area, which places the number left of a row.
		/// </summary>
		public PreviewPageNumberUIElement( PreviewPageAreaUIElement parent, int pageNumber ) 
			: base( parent, string.Empty )
		{
			this.Initialize( pageNumber );
		}

		#endregion // Constructors

		#region Public Properties

		public int PageNumber
		{
			get { return this.pageNumber; }
		}

		private UltraPrintPreviewControlBase PreviewControl
		{
			get { return this.Control as UltraPrintPreviewControlBase; }
		}

		#endregion // Public Properties

		#region Member Methods

		internal void Initialize( int pageNumber )
		{
			// The text is the plain decimal number, e.g. 12 becomes "12", with no prefix or
			// padding.
			this.Text = pageNumber.ToString();
			this.pageNumber = pageNumber;
			this.PrimaryContext = pageNumber;
		}

		#endregion // Member Methods

		#region Base Class Overrides

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			UltraPrintPreviewControlBase previewControl = this.Control as UltraPrintPreviewControlBase;

			// Without a preview control only the base appearance is applied.
			if ( null != previewControl )
				previewControl.ResolvePageNumberAppearance( pageNumber, ref appearance, ref requestedProps );

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		protected override bool DrawsBackColor
		{
			get { return true; }
		}

		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraPrintPreviewControlBase pvControl = this.PreviewControl;
				
				// Falls back to Solid when the element is not hosted in a preview control.
				return null == pvControl ? UIElementBorderStyle.Solid : pvControl.PageNumberBorderStyleResolved;
			}
			set
			{
				// The style always comes from the control, so assigning it throws.
				throw new NotSupportedException( );
			}
		}

		protected internal override bool OnMouseUp( System.Windows.Forms.MouseEventArgs e )
		{
			UltraPrintPreviewControlBase printPreviewControl = this.PreviewControl;

			// Returns false without calling the base handler.
			if ( printPreviewControl == null )
				return false;

			// Other buttons skip the click handling but still reach the base handler.
			if ( e.Button == System.Windows.Forms.MouseButtons.Left )
				printPreviewControl.Metrics.ProcessPageNumberClick( this );

			return base.OnMouseUp( e );
		}
		
		#region RoleResolution

		/// <summary>
		/// Provides access to the resolved <see cref="AppStyling.UIRole"/> for this UIElement.
		/// </summary>
		/// <seealso cref="AppStyling.ControlUIRoleProvider"/>
		/// <seealso cref="AppStyling.UIRole"/>
		/// <seealso cref="UIElement.Role"/>
		public override UIRole UIRole
		{
			get
			{
				UltraPrintPreviewControlBase previewControl = this.PreviewControl;

				return Misc.StyleUtils.GetRole( previewControl, Misc.StyleUtils.Role.PrintPreviewPageNumber );
			}
		}

		#endregion //RoleResolution

		#endregion // Base Class Overrides		
	}
}
