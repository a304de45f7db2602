using System;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;


namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// <see cref="Infragistics.Win.ButtonUIElement"/> for CalculatorButton's.
	/// </summary>
	public class CalculatorButtonUIElement : ButtonUIElement 
	{
		/// <summary>
		/// Initializes a new <see cref="CalculatorButtonUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="context">The calculator button represented by this element.</param>
		public CalculatorButtonUIElement( UIElement parent, CalculatorButton context )
			: base( parent )
		{
			this.PrimaryContext = context;
		}

		internal void Initialize( CalculatorButton context )
		{
            this.PrimaryContext = context;
		}

		internal StyleUtils.Role GetRoleEnum()
		{
            // Each button type maps to its own style role; any other type uses the general
            // calculator button role.
            switch ( this.Button.Type )
            {
                case CalculatorButtonType.Numeric:
                {
                    return StyleUtils.Role.UltraCalculatorButtonNumeric;
                }
                case CalculatorButtonType.ActionButton:
                {
                    return StyleUtils.Role.UltraCalculatorButtonAction;
                }
                case CalculatorButtonType.Operator:
                {
                    return StyleUtils.Role.UltraCalculatorButtonOperator;
                }
                case CalculatorButtonType.OperatorImmediateAction:
                {
                    return StyleUtils.Role.UltraCalculatorButtonImmediateAction;
                }
                case CalculatorButtonType.OperatorPerformImmediateThenPendingCalculations:
                {
                    return StyleUtils.Role.UltraCalculatorButtonImmediateThenPendingCalculations;
                }
                case CalculatorButtonType.OperatorPerformPendingCalculations:
                {
                    return StyleUtils.Role.UltraCalculatorButtonPendingCalculations;
                }
                default:
                {
                    return StyleUtils.Role.UltraCalculatorButton;
                }
            }
		}
		internal UIRole GetRole()
		{
			return StyleUtils.GetRole( this.UltraCalculator, GetRoleEnum() );
		}

		private CalculatorButton Button
		{
			get
			{
				return this.PrimaryContext as CalculatorButton;
			}
		}

		internal UltraCalculator UltraCalculator
		{
			get
			{ 
				return this.Control as UltraCalculator;
			}
		}

		/// <summary>
		/// <see cref="ButtonUIElement.InitAppearance"/>.
		/// </summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            CalculatorButton context = this.Button;

            // Resolve the role's pressed state first when pressed, then the hot tracking
            // appearance and the button's own appearance.
            ResolutionOrderInfo order = StyleUtils.GetResolutionOrder(this.UltraCalculator);
            UIRole role = this.UIRole;

            // The pressed role appearance is applied only when app styling is set to come before
            // or after the control's own settings.
            if (this.IsPressed == true)
            {
                if (order.UseStyleBefore == true || order.UseStyleAfter == true)
                {
                    if (role != null)
                        role.ResolveAppearance(ref appearance, ref requestedProps, RoleState.Pressed);
                }
            }

            // Hot-tracking is resolved before the button's normal appearance, so hover values take
            // priority for any property set by both.
            if (this.IsMouseOver == true)
            {
                context.ResolveHotTrackingAppearance( this, ref appearance, ref requestedProps );
            }

            context.ResolveAppearance( this, ref appearance, ref requestedProps );

			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// <see cref="ButtonUIElement.OnClick"/>.
		/// </summary>
		protected internal override void OnClick()
		{
			// Clicks are ignored for hidden buttons and for anything other than a left-button
			// press.
			if (this.Button.Visible && this.leftButtonDown)
				this.UltraCalculator.OnCalcButtonClick(this.Button);
		}

		/// <summary>
		/// Positions the child elements
		/// </summary>
		protected override void PositionChildElements()
		{
			// Set the button's Text property to our button's caption
			//
			this.Text = this.Button.Text;

			base.PositionChildElements();
		}

		/// <summary>
		/// <see cref="ButtonUIElement.IsButtonStyleMouseActive"/>.
		/// </summary>
		protected override bool IsButtonStyleMouseActive
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// <see cref="ButtonUIElement.IsElementDrawn"/>.
		/// </summary>
		public override bool IsElementDrawn
		{
			get
			{
				return this.Button.Visible;
			}
		}
		/// <summary>
		/// <see cref="ButtonUIElement.DrawTheme"/>.
		/// </summary>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams ) 
		{
			UltraControlBase controlBase = this.Control as UltraControlBase;

			if( controlBase != null && !controlBase.UseOsThemesResolved )
				return false;
			
			// Themes are turned off if either the control or its parent opts out of OS themes;
			// this reads Control.Parent directly.
			controlBase = this.Control.Parent as UltraControlBase;

			if( controlBase != null && !controlBase.UseOsThemesResolved )
				return false;

			return base.DrawTheme( ref drawParams );
		}

        /// <summary>
        /// Returns the <see cref="AppStyling.UIRole"/> associated with the element.
        /// </summary>
        public override AppStyling.UIRole UIRole
        {
            get { return this.GetRole(); }
        }

        /// <summary>
        /// Returns the cached <see cref="RightToLeft"/> value of the element.
        /// </summary>
        public override RightToLeft RightToLeft
        {
            get
            {
                // always return No since the calculator should not have this setting changed
                return RightToLeft.No;
            }
        }
	}
}
