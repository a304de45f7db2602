using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinSpellChecker;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The base class for implementing <i>EditorOwnerInfo</i> for Control's based on UltraFormattedTextEditorBase class.
	/// </summary>
	internal class FormattedTextEditorOwnerInfoBase : EditorButtonControlBase.EditorButtonOwnerInfo
	{
		#region Member Vars
		/// <summary>
		/// The reference to the control.
		/// </summary>
		protected UltraFormattedTextEditorBase control;
		#endregion Member Vars

		#region Infragistics Source Cleanup (Region)







		
















#region FormattedTextEditorOwnerInfoBase 

		/// <summary>
		/// The base constructor runs before the null check, so it receives the null too. The check
		/// still prevents a null stored field.
		/// </summary>
		internal FormattedTextEditorOwnerInfoBase(UltraFormattedTextEditorBase control) : base(control)
		{
			if (control == null)
				throw new ArgumentNullException();

			this.control = control;
		}

#endregion // FormattedTextEditorOwnerInfoBase

#region Control

		internal UltraFormattedTextEditorBase Control
		{
			get { return this.control; }
		}

#endregion // Control

#region GetPadding

		/// <summary>
		/// Called to determine the control's padding.
		/// </summary>
		/// <param name="ownerContext">Owner context returned from a call to <see cref="EmbeddableEditorBase.BeginPaint"/></param>
		/// <param name="padding">Returns the padding for the editor.</param>
		/// <returns>True if the control should expose edit area padding.</returns>
		public override bool GetPadding(object ownerContext, out Size padding)
		{
			// The control's Padding is always applied, so the editor never falls back to its own
			// default padding.
			padding = this.Control.Padding;
			return true;
		}

#endregion // GetPadding

#region GetValue
		/// <summary>
		/// Returns the value to be formatted.
		/// </summary>
		/// <param name="ownerContext">The owner context returned by BeginPaint</param>
		/// <returns>The value of the editor.</returns>
		public override object GetValue(object ownerContext)
		{
			// The cached parsed value is used so that painting does not reparse the text on every
			// call.
			return this.Control.GetCachedParsedValue();
		}
#endregion //GetValue

		#region Infragistics Source Cleanup (Region)







#region ResolveAppearance

		public override bool ResolveAppearance(
			object ownerContext,
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps,
			EmbeddableEditorArea area,
			bool hotTracking,
			string customArea)
		{
			// Text and Default areas share the control's appearance. The return value is true even
			// if nothing was resolved.
			if ( EmbeddableEditorArea.Text == area || EmbeddableEditorArea.Default == area )
			{
				this.Control.ResolveAppearance( ref appearance, ref requestedProps );
				return true;
			}
			else if (EmbeddableEditorArea.Custom == area && null != customArea)
			{
				// The custom area is delegated only when a name is given. A null name falls
				// through to false.
				return this.Control.ResolveCustomAreaAppearance(ref appearance, ref requestedProps, customArea);
			}
			// if the area passed in isn't supported by the control then return false
			return false;
		}

#endregion // ResolveAppearance

#region GetImageTransparentColor

		public override System.Drawing.Color GetImageTransparentColor( object ownerContext )
		{
			return this.Control.ImageTransparentColorResolved;
		}

#endregion // GetImageTransparentColor

#region GetImageList

		public override ImageList GetImageList( object ownerContext )
		{
			return this.Control.ImageList;
		}

#endregion // GetImageList

#region EnterEditModeOnClick

		public override bool EnterEditModeOnClick(object ownerContext)
		{
			return false;
		}

#endregion // EnterEditModeOnClick

#region GetBorderStyle

		/// <summary>
		/// The control's resolved border style is reported, and true means the editor uses it
		/// instead of its own default.
		/// </summary>
		public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
		{
			borderStyle = this.Control.BorderStyleResolved;
			return true;
		}

#endregion // GetBorderStyle

#region WrapText

		public override bool WrapText(object ownerContext)
		{
			return this.Control.WrapText;
		}

		#endregion WrapText

		#region OnEditorMouseDown
		/// <summary>
		/// Setting EatMessage stops the base handling, so a click never enters edit mode on the
		/// label.
		/// </summary>
		public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
		{
			// do nothing - this eats the event so that the control doesn't enter into edit mode
			e.EatMessage = true;
		}
		#endregion // OnEditorMouseDown

		#region GetTextRenderingMode

		/// <summary>
		/// Returns the TextRenderingMode to use when rendering text. Note: this method is only called 
		/// when TextRenderingMode is set to ClearTypeGridFit and the OS does not properly support 
		/// that value.
		/// </summary>
		/// <param name="ownerContext">The ownerContext</param>
		/// <returns></returns>
		public override TextRenderingMode GetTextRenderingMode(object ownerContext)
		{
			return this.Control.TextRenderingMode;
		}
		#endregion //GetTextRenderingMode

		#region IsKeyMapped
		/// <summary>
		/// Checks the keys mapped to the control and determines if one of the mapped keys should 
		/// be interpreted as a closeup key.
		/// </summary>
		/// <param name="keyData">The flags indicating which key has been pressed.</param>
		/// <param name="element">The element that has focus</param>
		/// <returns>True if the key is interpreted as a close up key.</returns>
		public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
		{
			// Returns false so no key is treated as a close-up key by this owner.
			return false;
		}
		#endregion //IsKeyMapped

		#region GetScrollBarLook

		public override ScrollBarLook GetScrollBarLook(object ownerContext)
		{
			// Returns null when the control has no scroll bar look, letting the editor use its
			// default.
			if (!this.Control.HasScrollbarLook)
				return null;

			return this.Control.ScrollBarLook;
		}
		#endregion //GetScrollBarLook

		#region SuppressEnterLeaveInvalidation

		public override bool SuppressEnterLeaveInvalidation(object ownerContext)
		{
			// Returns true so that mouse enter and leave do not invalidate the element.
			return true;
		}
		#endregion //SuppressEnterLeaveInvalidation

		#endregion // Infragistics Source Cleanup (Region)

		#endregion // Infragistics Source Cleanup (Region)
	}
}
