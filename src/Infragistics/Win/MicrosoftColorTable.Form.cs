/*
 * Every property is virtual and reads a SystemColors value on each get, so the colours follow the
 * current Windows colour settings, and a derived table can override any one of them. Many
 * properties return the same system colour and look identical until one is overridden. The
 * inactive variants swap the active caption and border colours for their inactive counterparts.
 */
using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colours of the form caption, the ribbon caption and its buttons and the rounded form borders
	/// the form and toolbars managers draw (neutral system colours, as the rest of the table).
	/// </summary>
	public partial class MicrosoftColorTable
	{
		/// <summary>
		/// All three glow colours return ControlLightLight, so checked, highlighted-checked and
		/// pressed buttons glow alike unless a derived table changes one.
		/// </summary>
		public virtual Color ButtonCheckedGlow
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ButtonHighlightCheckedGlow
		{
			get { return SystemColors.ControlLightLight; }
		}

		public virtual Color ButtonPressedGlow
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// The active back colour and its second colour run from ActiveCaption to
		/// GradientActiveCaption, the system's caption gradient pair.
		/// </summary>
		public virtual Color RibbonCaptionAreaActiveBackColor
		{
			get { return SystemColors.ActiveCaption; }
		}

		public virtual Color RibbonCaptionAreaActiveBackColor2
		{
			get { return SystemColors.GradientActiveCaption; }
		}

		public virtual Color RibbonCaptionAreaActiveForeColor
		{
			get { return SystemColors.ActiveCaptionText; }
		}

		/// <summary>
		/// BackColor and GradientDark both return ActiveCaption, and GradientLight takes
		/// GradientActiveCaption, matching the active pair above.
		/// </summary>
		public virtual Color RibbonCaptionAreaBackColor
		{
			get { return SystemColors.ActiveCaption; }
		}

		public virtual Color RibbonCaptionAreaBackColorGradientDark
		{
			get { return SystemColors.ActiveCaption; }
		}

		public virtual Color RibbonCaptionAreaBackColorGradientLight
		{
			get { return SystemColors.GradientActiveCaption; }
		}

		public virtual Color RibbonCaptionAreaForeColor
		{
			get { return SystemColors.ActiveCaptionText; }
		}

		/// <summary>
		/// Inactive and InactiveBackColor both return InactiveCaption, while the fore colour takes
		/// InactiveCaptionText, the system's text colour for that caption.
		/// </summary>
		public virtual Color RibbonCaptionAreaInactive
		{
			get { return SystemColors.InactiveCaption; }
		}

		public virtual Color RibbonCaptionAreaInactiveBackColor
		{
			get { return SystemColors.InactiveCaption; }
		}

		public virtual Color RibbonCaptionAreaInactiveForeColor
		{
			get { return SystemColors.InactiveCaptionText; }
		}

		/// <summary>
		/// Hot-tracked caption buttons use ControlDark for all three border colours and a gradient
		/// from ControlLight to ControlLightLight.
		/// </summary>
		public virtual Color RibbonCaptionButtonHotTrackedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonCaptionButtonHotTrackedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonCaptionButtonHotTrackedBorderInner
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonCaptionButtonHotTrackedGradientDark
		{
			get { return SystemColors.ControlLight; }
		}

		public virtual Color RibbonCaptionButtonHotTrackedGradientLight
		{
			get { return SystemColors.ControlLightLight; }
		}

		/// <summary>
		/// Pressed buttons keep the same ControlDark borders, but their gradient runs from
		/// ControlDark to ControlLight, one step darker than the hot-tracked state.
		/// </summary>
		public virtual Color RibbonCaptionButtonPressedBorderColor
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonCaptionButtonPressedBorderColor2
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonCaptionButtonPressedBorderInner
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonCaptionButtonPressedGradientDark
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color RibbonCaptionButtonPressedGradientLight
		{
			get { return SystemColors.ControlLight; }
		}

		/// <summary>
		/// Each inner rounded border layer has an inactive twin: ActiveBorder pairs with
		/// InactiveBorder, and ActiveCaption pairs with InactiveCaption.
		/// </summary>
		public virtual Color RoundedFormBorderInner
		{
			get { return SystemColors.ActiveBorder; }
		}

		public virtual Color RoundedFormBorderInnerInactive
		{
			get { return SystemColors.InactiveBorder; }
		}

		public virtual Color RoundedFormBorderInnermost
		{
			get { return SystemColors.ActiveCaption; }
		}

		public virtual Color RoundedFormBorderInnermostInactive
		{
			get { return SystemColors.InactiveCaption; }
		}

		public virtual Color RoundedFormBorderMiddle
		{
			get { return SystemColors.ActiveBorder; }
		}

		public virtual Color RoundedFormBorderMiddleInactive
		{
			get { return SystemColors.InactiveBorder; }
		}

		/// <summary>
		/// The outer layer instead steps from ControlDarkDark to ControlDark when inactive, going
		/// lighter rather than switching to an inactive system colour.
		/// </summary>
		public virtual Color RoundedFormBorderOuter
		{
			get { return SystemColors.ControlDarkDark; }
		}

		public virtual Color RoundedFormBorderOuterInactive
		{
			get { return SystemColors.ControlDark; }
		}

		public virtual Color SelectedTabForeColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// Highlight borders and highlighted fore colours take the selection pair Highlight and
		/// HighlightText, so text drawn in HighlightText sits on the system's matching background.
		/// </summary>
		public virtual Color ToolBorderHighlight
		{
			get { return SystemColors.Highlight; }
		}

		public virtual Color ToolBorderHighlight2
		{
			get { return SystemColors.Highlight; }
		}

		public virtual Color ToolBorderMouseDown2
		{
			get { return SystemColors.Highlight; }
		}

		public virtual Color ToolHighlightForecolor
		{
			get { return SystemColors.HighlightText; }
		}

		public virtual Color ToolHighlightPressedForecolor
		{
			get { return SystemColors.HighlightText; }
		}
	}
}
