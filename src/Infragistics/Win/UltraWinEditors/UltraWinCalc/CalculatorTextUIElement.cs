using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// <see cref="Infragistics.Win.TextUIElement"/> provides the text display area for <see cref="UltraCalculator"/>.
	/// </summary>
	public	class	CalculatorTextUIElement : TextUIElement
	{
		/// <summary>
		/// Initializes a new <see cref="TextUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="text">The display text.</param>
		public CalculatorTextUIElement( UIElement parent,
			string text )
			: base ( parent, text )
		{
		}

		/// <summary>
		/// Overriden. Initializes the appearance for this element.
		/// </summary>
		/// <param name="appearance">Appearance structure to initialize.</param>
		/// <param name="requestedProps">Flags indicating which appearance properties are not yet resolved..</param>
		protected override void InitAppearance( ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps )
		{
            this.UltraCalculator.ResolveEditAppearance(ref appearance, ref requestedProps);
		}

		internal UltraCalculator UltraCalculator
		{
			get{ return this.Control as UltraCalculator; }
		}

		/// <summary>
		/// Returns the BorderStyle that will be used when drawing the border style.
		/// </summary>
		public override Infragistics.Win.UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraCalculator calc = this.UltraCalculator;
				// Without a calculator the edit area falls back to an inset border.
				if ( calc == null )
					return UIElementBorderStyle.Inset;

				return calc.BorderStyleEditAreaResolved;
			}
		}
		/// <summary>
		/// Called to determine whether the element should draw its backcolor.
		/// </summary>
		protected override bool DrawsBackColor
		{
			get
			{ 
				return true;
			}
		}
		/// <summary>
		/// Called when drawing this element using XP themes.
		/// </summary>
		protected override bool DrawTheme( ref UIElementDrawParams drawParams ) 
		{
			UltraControlBase controlBase = this.Control as UltraControlBase;

			if( controlBase != null && !controlBase.UseOsThemesResolved )
				return false;
			
			// Like the button element, both the control and its parent must allow OS themes.
			controlBase = this.Control.Parent as UltraControlBase;

			if( controlBase != null && !controlBase.UseOsThemesResolved )
				return false;

			ThemedEdit.EditState state = ThemedEdit.EditState.Normal;

			bool result = Infragistics.Win.XPThemes.Edit.DrawEditArea( state, ref drawParams, this.Rect, drawParams.InvalidRect );

			// The text is drawn on top only when the themed edit background was painted.
			if( result )
				this.DrawForeground( ref drawParams );

			return result;
		}
		/// <summary>
		/// Indicates whether the element should draw a focus state if the item with which it is associated with is focused.
		/// </summary>
		protected override bool DrawsFocusRect 
		{
			get
			{
				UltraCalculator calc = this.Control as UltraCalculator;

				// A focus rectangle shows only when the calculator has focus and ShowFocus is on.
				if ( calc != null && calc.Focused )
					return calc.ShowFocus;

				return false;
			}
		}

		/// <summary>
		/// Returns the <see cref="AppStyling.UIRole"/>.
		/// </summary>
		public override AppStyling.UIRole UIRole
		{
			get 
			{
                return StyleUtils.GetRole(this.GetComponentRole(), StyleUtils.Role.UltraCalculatorEditArea);
            }
		}

	}

}
