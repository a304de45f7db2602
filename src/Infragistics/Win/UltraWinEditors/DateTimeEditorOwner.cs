using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	///	Helper class for 'UltraDateTimeEditor' that provides the guts to get much of it's runtime behavior.
	/// </summary>
	public class DateTimeEditorOwner : 
	EditorButtonControlBase.EditorButtonOwnerInfo
	{
		// This is the control associated with the EditorOwnerBase.
		private UltraDateTimeEditor control = null;

		// This is a pointer to the embeddeable editors.
		private Infragistics.Win.DateTimeEditor embeddableEditor = null;

		/// <summary>
		/// Constructor for the DateTimeEditorOwner.
		/// </summary>
		/// <param name="control">The UltraDateTimeEditor control.</param>
		public DateTimeEditorOwner(UltraDateTimeEditor control) : base(control)
        {
			//Initialize the dependent values and Embaeddable Editor
			if (control == null)
				throw new ArgumentException(SR.GetString("LE_V2_Exception_3"));

			// The editor is read once here, so a DateTimeEditor swapped on the control later is
			// not seen by the members that use this field.
			this.control = control;
			this.embeddableEditor = control.DateTimeEditor;
		}


		#region Abstract implementations

		/// <summary>
		/// Called by the embeddable editor UI element when it's data type is resolved based on an editor's DataType
		/// setting or the type of it's data value.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override System.Type GetDataType(object ownerContext) 
		{
			// The type is fixed to DateTime whatever the context, so the editor never resolves its
			// data type from the value it holds.
			return typeof(DateTime);
		}

		/// <summary>
		/// Called to retrieve the format that shall be used to render the text in an editor.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="format"></param>
		/// <param name="provider"></param>
		public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
		{
			// A null format string or provider is passed through unchanged; the default for a null
			// provider is left to the editor.
			format   = this.control.FormatString;
			provider = this.control.FormatProvider;		
		}

		/// <summary>
		/// Called to determine if an additional space shall be inserted between the text of an editor and its border.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		public override bool GetPadding(object ownerContext, out System.Drawing.Size size)
		{
			// No extra space is asked for; the false return tells the editor to ignore the zero
			// size.
			size = new System.Drawing.Size(0,0);

			return false;
		}

		/// <summary>
		/// Called when getting the value of the editor.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override object GetValue(object ownerContext) { return this.control.Value; }

		/// <summary>
		/// Indicates if the editor is always in edit mode.
		/// </summary>
		/// <param name="editor"></param>
		/// <returns></returns>
		public override bool IsEditorAlwaysInEditMode(EmbeddableEditorBase editor) 
		{
			// Only the control's own editor is held in edit mode; any other editor passed in gets
			// false even when AlwaysInEditMode is set.
			if (editor == this.control.Editor && this.control.AlwaysInEditMode == true)
				return true;

			return false;
		}

		/// <summary>
		/// Implementation for resolving the appearance of the editor UI element.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		/// <param name="area"></param>
		/// <param name="hotTracking"></param>
		/// <param name="customArea"></param>
		/// <returns></returns>
		public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
			EmbeddableEditorArea area, bool hotTracking, string customArea) 
		{
			// Initialize the return flag.
			bool resolveApp = false;

			// Cast the control for the CMAs.
			UltraDateTimeEditor ultraDateTimeEditor = this.control;

			// Check for DropdownButton UIElement.
			if (area == EmbeddableEditorArea.DropDown)
			{
				// The drop-down, button, null text and text areas each take their appearance
				// straight from the control and always report it as resolved.
				ultraDateTimeEditor.ResolveDropDownAppearance(ref appearance, ref requestedProps);
				resolveApp = true;
			}
				// Check for Button UIElement.
			else if (area == EmbeddableEditorArea.Button)
			{
				ultraDateTimeEditor.ResolveButtonAppearance(ref appearance, ref requestedProps);
				resolveApp = true;
			}
				// Check for the NullText UIElement.
			else if (area == EmbeddableEditorArea.NullText)
			{
				// The trailing true marks the null-text case, which otherwise shares the text
				// area's appearance path.
				ultraDateTimeEditor.ResolveAppearance(ref appearance, ref requestedProps, true);
				resolveApp = true;
			}
				// Check for the EmbeddableImageTextUIElement.
			else if (area == EmbeddableEditorArea.Text)
			{
				ultraDateTimeEditor.ResolveAppearance(ref appearance, ref requestedProps);
				resolveApp = true;
			}

			// Check for the Custom Areas.
			if (area == EmbeddableEditorArea.Custom && customArea.Equals("SelectedText"))
				resolveApp = ultraDateTimeEditor.ResolveSelectedTextAppearance(ref appearance, ref requestedProps);


			// Any area that matched no branch above returns false, leaving its appearance to the
			// default resolution.
			return resolveApp;
		} // End ResolveAppearance()

		/// <summary>
		/// Indicates if the editor should draw a focus rect when it's text or image is drawn.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override bool ShouldDrawFocus(object ownerContext)
		{
			// A focus rectangle is drawn only in list style with the list closed, where the text
			// cannot be edited and the rectangle is the only sign of focus.
			if (this.control.DropDownStyle == DropDownStyle.DropDownList && !this.embeddableEditor.IsDroppedDown)
				return this.control.Focused;

			return false;
		}	// End ShouldDrawFocus()

		/// <summary>
		/// Called when getting the maximum value for input.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override object GetMaxValue(object ownerContext)
		{
			// Only max is filled, so VerifyMinMaxDate clamps the upper bound alone and min stays
			// null.
			Nullable<DateTime> min = null, max = null;
			max = new Nullable<DateTime>(this.control.MaxDate);

			this.VerifyMinMaxDate(ref min, ref max);

			// max always has a value here, because it was set above and VerifyMinMaxDate only
			// replaces a value, never clears one.
			return max.Value;
		}	// End GetMaxValue()


		/// <summary>
		/// Called when getting the minimum value for input.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override object GetMinValue(object ownerContext)
		{
			// Only min is filled, so VerifyMinMaxDate clamps the lower bound alone and max stays
			// null.
			Nullable<DateTime> min = null, max = null;
			min = new Nullable<DateTime>(this.control.MinDate);

			this.VerifyMinMaxDate(ref min, ref max);

			// min always has a value here, for the same reason max does in GetMaxValue.
			return min.Value;
		}	// End GetMinValue()


		/// <summary>
		/// Called at various points when trying to resolve the multiline property.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override bool IsMultiLine(object ownerContext) { return false; }

		/// <summary>
		/// IsReadOnly
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override bool IsReadOnly(object ownerContext) 
		{
			return this.control.ReadOnly;
		}	// End IsReadOnly()

		/// <summary>
		/// Get Drop Down List Offset
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override System.Drawing.Size GetDropDownListOffset(object ownerContext)
		{
			// If not invisible style, then offset by border size
			// so that it lines up below the edit control.
			if (this.control.DisplayStyleResolved != EmbeddableElementDisplayStyle.Standard)
				return Size.Empty;

			// The border widths of the control's resolved border style give the offset that places
			// the list under the edge of the frame.
			UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths(this.control.BorderStyleResolved, Border3DSide.All, this.control.UIElement);

			// Negate Left so that it is aligned with the left edge
			// of the border.
			return new Size(borderWidths.Left * -1, borderWidths.Bottom);
		}	// End GetDropDownListOffset()

		/// <summary>
		/// GetDisplayStyle, resolves the displayStyle
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext)
		{
			return this.control.DisplayStyleResolved;
		}	// End GetDisplayStyle()

		/// <summary>
		/// GetButtonStyle, resolved the buttonStyle
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="buttonStyle"></param>
		/// <returns></returns>
		public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
		{
			buttonStyle = this.control.ButtonStyleResolved;
			return true;
		}	// End GetButtonStyle()

		/// <summary>
		/// GetBorderStyle, resolved the border style
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="borderStyle"></param>
		/// <returns></returns>
		public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
		{
			borderStyle = this.control.BorderStyleResolved;
			return true;
		}	// End GetBorderStyle()

		/// <summary>
		/// DrawAsActive
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override DefaultableBoolean DrawAsActive(object ownerContext)
		{
			// IMO.  This should always be true if the control is in design mode.
			if ( this.DesignMode )
				return DefaultableBoolean.True;

			// The checks run in order: design mode, then disabled, then dropped down, so an open
			// list on a disabled control still draws inactive.
			if (!this.control.Enabled)
				return DefaultableBoolean.False;

			if (this.control.DateTimeEditor.IsDroppedDown)
				return DefaultableBoolean.True;

			// When always in edit mode with a non-standard display style, the control looks active
			// only while it holds focus or has the mouse over it.
			if( this.control.AlwaysInEditMode && 
					this.control.DisplayStyleResolved != EmbeddableElementDisplayStyle.Standard )
			{
				if ( this.control.ContainsFocus )
					return DefaultableBoolean.True;

				// If there is no primary element yet, this falls through to the active-form check
				// below.
				UltraDateTimeEditorUIElement primaryElement = this.control.UIElement;
				if ( null != primaryElement )
				{
					if ( primaryElement.IsMouseOverElement )
						return DefaultableBoolean.True;
					else
						return DefaultableBoolean.False;
				}
			}

			// see if our control is on the active form
			
			// get our form
			System.Windows.Forms.Form parentForm = TextEditorControlBase.GetParentForm( this.control );

			// A non-standard display style draws inactive when its form is not the active one,
			// even if the editor is still in edit mode.
			if ( this.control.DisplayStyleResolved != EmbeddableElementDisplayStyle.Standard && 
				!Infragistics.Win.Utilities.IsControlOnActiveForm(this.control) )
			{
				return DefaultableBoolean.False;
			}
						
			if (this.control.DateTimeEditor.IsInEditMode)
				return DefaultableBoolean.True;

			// Default leaves the choice to the editor's own rules.
			return DefaultableBoolean.Default;
		}	// End DrawAsActive()

		/// <summary>
		/// GetMaskInfo
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="mask"></param>
		/// <param name="dataMode"></param>
		/// <param name="displayMode"></param>
		/// <param name="clipMode"></param>
		/// <returns></returns>
		public override bool GetMaskInfo(object ownerContext, out string mask, out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode,
						out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode )
		{
			// All four mask settings come from the control, and true tells the editor to use them.
			mask = this.control.MaskInput;
			dataMode = this.control.MaskDataMode;
			displayMode = this.control.MaskDisplayMode;
			clipMode = this.control.MaskClipMode;

			return true;
		}	// End GetMaskInfo()

		/// <summary>
		/// Called when by an editor when it enters edit mode.
		/// </summary>
		/// <param name="editor">EmbeddableEditorBase who`s "IsInEditMode" changed.</param>
		public override void OnEnterEditor(EmbeddableEditorBase editor)
        {
			// This is skipped when already in edit mode, so re-entering does not restart editing.
			if ( this.control.DateTimeEditor.IsInEditMode == false )
			{
				// Get the element and tell it to enter edit mode.
				DateTimeEditorUIElement embeddableUIElement = this.control.UIElement.GetDescendant(typeof(DateTimeEditorUIElement)) as DateTimeEditorUIElement;
				// If no DateTimeEditorUIElement exists yet, edit mode is not entered, but the
				// children are still dirtied so they rebuild.
				if ( embeddableUIElement != null )
					this.control.DateTimeEditor.EnterEditMode(embeddableUIElement);

				// Passing true dirties the nested elements as well, so the buttons and text redraw
				// in the edit-mode layout.
				this.control.UIElement.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Called when by an editor when it leaves edit mode.
		/// </summary>
		/// <param name="editor"></param>
		public override void OnLeaveEditor(EmbeddableEditorBase editor)
		{
			// Tell the content element to exit edit mode.
			if (this.control.DateTimeEditor.IsInEditMode &&
				this.control.AlwaysInEditMode == false)
			{
				// An editor that is always in edit mode never leaves it here; the other controls
				// are dirtied so they redraw in display layout.
				this.control.DateTimeEditor.ExitEditMode(false, true);
				this.control.UIElement.DirtyChildElements(true);
			}
		}

		/// <summary>
		/// Quickie implementation which handles the case of being a list and wanting enter to drop down the list (cascaded calls to child editors)
		/// </summary>
		/// <param name="keyData">Key being tested</param>
		/// <param name="element">UIElement if available that this key is about to be asserted against</param>
		/// <returns>True if the key should be passed through to the UIElement/TextBox</returns>
		public override bool IsKeyMapped(System.Windows.Forms.Keys keyData, EmbeddableUIElementBase element)
		{
			// Key mapping is left entirely to the control's input-key rules.
			return this.control.InternalIsInputKey(keyData);
		}

		/// <summary>
		/// Called when getting the ImageList object for the editor.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override System.Windows.Forms.ImageList GetImageList(object ownerContext)
		{
			return this.control.ImageList;
		}	// End of GetImageList()

		/// <summary>
		/// GetImageTransparentColor, called when trying to resolve the transparent color to use when drawing an image.  
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override System.Drawing.Color GetImageTransparentColor(object ownerContext)
		{
			return this.control.ImageTransparentColorResolved;
		}	// End GetImageTransparentColor()

		/// <summary>
		/// Nullable
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override bool IsNullable(object ownerContext)
		{
			// The field is copied to a local before it is tested and used.
			UltraDateTimeEditor control = this.control;

			// With no control, the base class decides whether null is allowed.
			if (control == null)
				return base.IsNullable(ownerContext);

			return control.Nullable;
		}	// End IsNullable()

		/// <summary>
		/// GetNullText
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="nullText"></param>
		/// <returns></returns>
		public override bool GetNullText(object ownerContext, out string nullText)
		{
			UltraDateTimeEditor control = this.control;

			// With no control, the base class supplies the null text; otherwise the control's text
			// is always used, even when empty.
			if (control == null)
				return base.GetNullText(ownerContext, out nullText);

			nullText = control.NullText;
			return true;
		}	// End GetNullText()

		/// <summary>
		/// GetPromptChar
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="promptChar"></param>
		/// <returns></returns>
		public override bool GetPromptChar(object ownerContext, out char promptChar)
		{
			// The control's prompt character is always used, and it is never left to the editor's
			// default.
			promptChar = this.control.PromptChar;
			return true;
		}	// End GetPromptChar()

		/// <summary>
		/// Called to get the ContextMenu currently assigned to the owning control.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override ContextMenu GetContextMenu(object ownerContext)
		{
			// Return the context menu of the owner, if there is one.
			if (this.control.ContextMenu != null)
				return this.control.ContextMenu;

			// With no context menu on the control, the base class supplies one.
			return base.GetContextMenu(ownerContext);
		}

		#endregion // Abstract implementations


		#region Private helpers for the Min and Max Dates

		/// <summary>
		/// Determines the provider to use for formatting and then asks that provider for the DateTimeFormatInfo to use.
		/// </summary>
		internal IFormatProvider FormatProviderResolved 
		{ 
			get 
			{
				// A null provider on the control falls back to the current thread culture.
				if (this.control != null && this.control.FormatProvider != null)
				{
					return this.control.FormatProvider;
				}

				return CultureInfo.CurrentCulture;
			} 
		}	// End FormatProviderResolved

		internal DateTimeFormatInfo DateTimeFormatResolved
		{
			get
			{
				// This can return null if the provider supplies no DateTimeFormatInfo;
				// VerifyMinMaxDate checks for that.
				return FormatProviderResolved.GetFormat(typeof(DateTimeFormatInfo)) as DateTimeFormatInfo;
			}
		}

		/// <summary>
		/// Clamps whichever bounds are set to the range the resolved calendar supports, and leaves
		/// null bounds null. For example, a MinDate before the calendar's MinSupportedDateTime
		/// becomes MinSupportedDateTime.
		/// </summary>
		internal void VerifyMinMaxDate(ref Nullable<DateTime> min, ref Nullable<DateTime> max)
		{
			// With neither bound set there is nothing to clamp, so the format lookup is skipped.
			if (min.HasValue == false && max.HasValue == false)
			{
				return;
			}

			DateTimeFormatInfo dtfi = this.DateTimeFormatResolved;
			Calendar calendar = null == dtfi ? null : dtfi.Calendar;

			// With no format info or no calendar, the bounds are returned unchanged.
			if (null == calendar)
			{
				return;
			}

			if (min.HasValue && min.Value < calendar.MinSupportedDateTime)
			{
				// In order to not throw an ArgumentOutOfRange exception we need to initial the "MinDate" or "MaxDate" to
				// the values defined by the "Calendar" being used.
				min = new Nullable<DateTime>(calendar.MinSupportedDateTime);
			}
			if (max.HasValue && max.Value > calendar.MaxSupportedDateTime)
			{
				// In order to not throw an ArgumentOutOfRange exception we need to initial the "MinDate" or "MaxDate" to
				// the values defined by the "Calendar" being used.
				max = new Nullable<DateTime>(calendar.MaxSupportedDateTime);
			}
		}	// End VerifyMinMaxDate()

		#endregion // Private helpers for the Min and Max Dates

		#region MustSelectFromList

		public override bool MustSelectFromList(object ownerContext)
		{
			// In list style the value can only be picked from the list and cannot be typed.
			return this.control.DropDownStyle == DropDownStyle.DropDownList;
		}

		#endregion MustSelectFromList
	}
}
