/*
 * Default answers from an editor owner that an embeddable editor queries per owner context for
 * value, formatting, input rules, appearance and mouse, focus and key handling. Most members
 * return a neutral constant; the Get methods with out parameters return false and set their out
 * values to the type's default, meaning the owner decides nothing. A few answers are derived
 * rather than fixed: the data type comes from GetValue, and the image list, component role,
 * context menus and graphics come from whatever GetControl returns. The four shorter
 * ResolveAppearance overloads funnel into the six-argument virtual one. Key events the control
 * raises go to the editor held in editorInEditMode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The owner of an embeddable editor: the grid, tree, list or control an editor draws and edits
	/// the values of. The editor asks its owner, for the owner context of each element, for the
	/// value, its type and format, the appearance and the behaviour to use. Each member answers
	/// with the behaviour of an owner that sets nothing itself: no appearance, no mask, no value
	/// list, an enabled, editable, nullable value; owners override what they decide.
	/// </summary>
	public abstract class EmbeddableEditorOwnerBase
	{
		/// <summary>
		/// Creates an owner.
		/// </summary>
		protected EmbeddableEditorOwnerBase()
		{
		}

		/// <summary>
		/// The areas of an element an owner can let act on a click of their own.
		/// </summary>
		public enum ActionableArea
		{
		}

		/// <summary>
		/// Reports the owner as never being in design mode.
		/// </summary>
		public virtual bool DesignMode
		{
			get { return false; }
		}

		/// <summary>
		/// The base has no control, so every member that derives its answer from GetControl also
		/// yields null here.
		/// </summary>
		public virtual Control GetControl(object ownerContext)
		{
			return null;
		}

		public virtual EmbeddableEditorBase GetEditor(object ownerContext)
		{
			return null;
		}

		public virtual EmbeddableUIElementBase GetEditorElement(object ownerContext)
		{
			return null;
		}

		/// <summary>
		/// GetDataType is built on this value, so an owner that overrides only GetValue still gets
		/// a data type that matches its values.
		/// </summary>
		public virtual object GetValue(object ownerContext)
		{
			return null;
		}


		/// <summary>Resolves the owner's appearance of the element's default area.</summary>
		public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Defaults the area to Default, hot tracking to off and the custom area to null, so an
			// override of the six-argument method serves this call and every other overload.
			return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default, false, null);
		}

		/// <summary>Resolves the owner's appearance of the element's default area, hot tracked or not.</summary>
		public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking)
		{
			return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default, hotTracking, null);
		}

		/// <summary>Resolves the owner's appearance of an area of the element.</summary>
		public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area)
		{
			return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, false, null);
		}

		/// <summary>Resolves the owner's appearance of an area of the element, hot tracked or not.</summary>
		public bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking)
		{
			// Passes a null custom area, like every other short overload, so only direct callers
			// of the six-argument form can name one.
			return this.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, null);
		}
		/// <summary>
		/// Target of every shorter overload. The base resolves nothing and returns false, leaving
		/// appearance and requestedProps as the caller passed them.
		/// </summary>
		public virtual bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			return false;
		}

		public virtual bool IsEnabled(object ownerContext)
		{
			return true;
		}

		/// <summary>
		/// The type follows the current value rather than a fixed declaration, so it can change
		/// when the value changes.
		/// </summary>
		public virtual Type GetDataType(object ownerContext)
		{
			object value = this.GetValue(ownerContext);
			// For a value of 42, GetType gives typeof(int); if the same context later holds null,
			// the answer becomes typeof(object).
			return value != null ? value.GetType() : typeof(object);
		}

		public virtual void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
		{
		}

		public virtual bool EnterEditModeOnClick(object ownerContext)
		{
			return false;
		}

		public virtual Color GetImageTransparentColor(object ownerContext)
		{
			return Color.Empty;
		}

		public virtual bool ShouldDrawFocus(object ownerContext)
		{
			return true;
		}

		/// <summary>
		/// Returns false to mean the owner sets no border style; borderStyle then holds only the
		/// enum's default. The other bool methods with out parameters follow the same pattern.
		/// </summary>
		public virtual bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
		{
			borderStyle = default(UIElementBorderStyle);
			return false;
		}

		public virtual void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
		{
			format = null;
			provider = null;
		}

		public virtual System.Windows.Forms.ImageList GetImageList(object ownerContext)
		{
			// The as cast yields null both when GetControl returns null and when the control does
			// not implement IImageListProvider, so either case gives a null image list.
			IImageListProvider provider = this.GetControl(ownerContext) as IImageListProvider;
			return provider != null ? provider.ImageList : null;
		}

		/// <summary>
		/// With no mask, all three modes are set to Raw and false is returned.
		/// </summary>
		public virtual bool GetMaskInfo(object ownerContext, out string mask, out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode)
		{
			mask = null;
			dataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			displayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			clipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			return false;
		}

		public virtual Infragistics.Win.IValueList GetValueList(object ownerContext)
		{
			return null;
		}

		public virtual bool IsKeyMapped(System.Windows.Forms.Keys keyData, EmbeddableUIElementBase element)
		{
			return false;
		}

		/// <summary>Hands a key the control received to the owner's editor while it is in edit mode without the focus.</summary>
		public virtual void RaiseKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// With no editor in edit mode the key is dropped; nothing else receives it.
			if (this.editorInEditMode != null)
				this.editorInEditMode.ProcessOwnerKeyDown(e);
		}

		/// <summary>Hands a character the control received to the owner's editor while it is in edit mode without the focus.</summary>
		public virtual void RaiseKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			// Same forwarding as RaiseKeyDown, for characters.
			if (this.editorInEditMode != null)
				this.editorInEditMode.ProcessOwnerKeyPress(e);
		}

		/// <summary>Hands a key release the control received to the owner's editor while it is in edit mode without the focus.</summary>
		public virtual void RaiseKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			// Same forwarding as RaiseKeyDown, for key releases.
			if (this.editorInEditMode != null)
				this.editorInEditMode.ProcessOwnerKeyUp(e);
		}

		/// <summary>The editor in edit mode over an element of this owner: the keys the owner hands on go to it.</summary>
		internal EmbeddableEditorBase editorInEditMode;

		public virtual bool IsReadOnly(object ownerContext)
		{
			return false;
		}

		/// <summary>
		/// The base answers true for every editor and element.
		/// </summary>
		protected internal virtual bool OnEditorBeforeEnterEditMode(EmbeddableEditorBase editor, EmbeddableUIElementBase element)
		{
			return true;
		}

		public virtual bool IsMultiLine(object ownerContext)
		{
			return false;
		}

		public virtual bool UseDefaultEditorCursor(object ownerContext)
		{
			return true;
		}

		public virtual Infragistics.Win.UltraWinScrollBar.ScrollBarLook GetScrollBarLook(object ownerContext)
		{
			return null;
		}

		public virtual void AccessibilityNotifyClients(object ownerContext, AccessibleEvents eventId)
		{
		}

		/// <summary>
		/// Values are treated as nullable unless an owner overrides this.
		/// </summary>
		public virtual bool IsNullable(object ownerContext)
		{
			return true;
		}

		public virtual void OnLeaveEditor(EmbeddableEditorBase editor)
		{
		}

		public virtual bool WrapText(object ownerContext)
		{
			return false;
		}

		public virtual ComponentRole GetComponentRole(object ownerContext)
		{
			// Null when there is no control or the control is not an IUltraControl; otherwise the
			// control's own ComponentRole is returned.
			IUltraControl control = this.GetControl(ownerContext) as IUltraControl;
			return control != null ? control.ComponentRole : null;
		}

		public virtual EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext)
		{
			return EmbeddableElementDisplayStyle.Default;
		}

		public virtual bool IsVertical(object ownerContext)
		{
			return false;
		}

		public virtual void OnEditorDoubleClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e)
		{
		}

		public virtual bool ShowHotkeyPrefix(object ownerContext)
		{
			return false;
		}

		/// <summary>
		/// False with a default Size means the owner sets no padding.
		/// </summary>
		public virtual bool GetPadding(object ownerContext, out Size padding)
		{
			padding = default(Size);
			return false;
		}

		public virtual bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
		{
			buttonStyle = default(UIElementButtonStyle);
			return false;
		}

		public virtual DefaultableBoolean DrawAsActive(object ownerContext)
		{
			return DefaultableBoolean.Default;
		}

		public virtual object GetEditorContext(object ownerContext)
		{
			return null;
		}

		/// <summary>
		/// False leaves maxLength at 0 and means the owner sets no length limit.
		/// </summary>
		public virtual bool GetMaxLength(object ownerContext, out int maxLength)
		{
			maxLength = default(int);
			return false;
		}

		public virtual void SetEditorContext(object ownerContext, object editorContext)
		{
		}

		/// <summary>
		/// False with a null nullText means the owner supplies no text for null values.
		/// </summary>
		public virtual bool GetNullText(object ownerContext, out string nullText)
		{
			nullText = null;
			return false;
		}

		/// <summary>
		/// A null bound means the owner sets no maximum; GetMinValue works the same way for the
		/// minimum.
		/// </summary>
		public virtual object GetMaxValue(object ownerContext)
		{
			return null;
		}

		public virtual object GetMinValue(object ownerContext)
		{
			return null;
		}

		public virtual bool AreTouchMetricsEnabled(object ownerContext)
		{
			return false;
		}

		public virtual bool GetSizeOfImages(object ownerContext, out Size sizeOfImages)
		{
			sizeOfImages = default(Size);
			return false;
		}

		public virtual TextRenderingMode GetTextRenderingMode(object ownerContext)
		{
			return TextRenderingMode.Default;
		}

		public virtual bool IsHotTrackingEnabled(object ownerContext)
		{
			return false;
		}

		public virtual bool GetMaxLines(object ownerContext, out int maxLines)
		{
			maxLines = default(int);
			return false;
		}

		public virtual ContextMenu GetContextMenu(object ownerContext)
		{
			Control control = this.GetControl(ownerContext);
			// Uses the ContextMenu property of the owner's control, so any change made to that
			// control's menu shows here.
			return control != null ? control.ContextMenu : null;
		}

		public virtual void OnEditorMouseUp(EmbeddableUIElementBase embeddableElem, EmbeddableMouseEventArgs e)
		{
		}

		/// <summary>
		/// Sets all three out values to off or null: no indicator, no tooltip and no image.
		/// </summary>
		public virtual void ShouldShowOverflowIndicator(object ownerContext, out bool showOverflowIndicator, out bool showToolTip, out System.Drawing.Image indicatorImage)
		{
			showOverflowIndicator = false;
			showToolTip = false;
			indicatorImage = null;
		}

		/// <summary>
		/// Has the same parameters as the six-argument ResolveAppearance and also resolves nothing,
		/// returning false.
		/// </summary>
		public virtual bool ResolveDefaultAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			return false;
		}

		public virtual bool GetAutoEdit(object ownerContext)
		{
			return false;
		}

		public virtual System.Windows.Forms.CharacterCasing GetCharacterCasing(object ownerContext)
		{
			return System.Windows.Forms.CharacterCasing.Normal;
		}

		public virtual bool GetPasswordChar(object ownerContext, out char passwordChar)
		{
			passwordChar = default(char);
			return false;
		}

		public virtual bool GetPromptChar(object ownerContext, out char promptChar)
		{
			promptChar = default(char);
			return false;
		}

		public virtual bool MustSelectFromList(object ownerContext)
		{
			return false;
		}

		public virtual ShowInkButton GetShowInkButton(Object ownerContext)
		{
			return ShowInkButton.Default;
		}

		public virtual object GetExternalContext(object ownerContext)
		{
			return null;
		}

		public virtual void OnEditorLostFocus(EmbeddableEditorBase editor)
		{
		}

		/// <summary>
		/// ignoreTypeConverters is false and the converter is null, so the owner neither supplies a
		/// converter nor disables any.
		/// </summary>
		public virtual System.ComponentModel.TypeConverter GetTypeConverter(object ownerContext, out bool ignoreTypeConverters)
		{
			ignoreTypeConverters = false;
			return null;
		}

		/// <summary>
		/// GlyphType is ignored; every glyph request yields false and a null glyphInfo.
		/// </summary>
		public virtual bool GetGlyphInfo(GlyphType glyphType, object ownerContext, out GlyphInfoBase glyphInfo)
		{
			glyphInfo = null;
			return false;
		}

		public virtual bool ShowKeyboardCues(object ownerContext)
		{
			return true;
		}

		public virtual ScrollBars GetTextBoxScrollBars(object ownerContext)
		{
			return ScrollBars.None;
		}

		public virtual ValueConstraint GetConstraints(object ownerContext)
		{
			return null;
		}

		public virtual bool AlwaysRaiseEditorButtonEvents(object ownerContext)
		{
			return false;
		}

		public virtual void OnEnterEditor(EmbeddableEditorBase editor)
		{
		}

		public virtual System.Windows.Forms.ContextMenuStrip GetContextMenuStrip(object ownerContext)
		{
			Control control = this.GetControl(ownerContext);
			// Like GetContextMenu, but reads the control's ContextMenuStrip property.
			return control != null ? control.ContextMenuStrip : null;
		}

		public virtual System.Drawing.Graphics GetCachedGraphics(object ownerContext)
		{
			Control control = this.GetControl(ownerContext);
			// Despite the method's name, the base creates a new Graphics on every call and keeps
			// none. It returns null when there is no control or the control's handle has not been
			// created yet. Each non-null result must be passed to ReleaseCachedGraphics.
			return control != null && control.IsHandleCreated ? control.CreateGraphics() : null;
		}

		public virtual void ReleaseCachedGraphics(System.Drawing.Graphics gr)
		{
			// Disposes the Graphics that GetCachedGraphics created and ignores null. An owner that
			// overrides GetCachedGraphics to reuse one object must override this method as well,
			// or the shared object gets disposed.
			if (gr != null)
				gr.Dispose();
		}

		public virtual System.Drawing.Size GetDropDownListOffset(object ownerContext)
		{
			return System.Drawing.Size.Empty;
		}

		public virtual bool IsPrinting(object ownerContext)
		{
			return false;
		}

		/// <summary>
		/// Every area is reported as supported, whatever the owner context.
		/// </summary>
		public virtual bool IsActionableAreaSupported(object ownerContext, ActionableArea area)
		{
			return true;
		}

		public virtual bool SuppressEnterLeaveInvalidation(object ownerContext)
		{
			return false;
		}

		/// <summary>
		/// The base adds no extra information: info keeps the value the caller passed and the
		/// result is false.
		/// </summary>
		public virtual bool GetExtendedInfo(object ownerContext, ref object info)
		{
			return false;
		}

		public virtual EditorCheckedListSettings GetCheckedListSettings(object ownerContext)
		{
			return null;
		}

		public virtual Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker GetSpellChecker(object ownerContext)
		{
			return null;
		}

		/// <summary>
		/// Returns false for every click.
		/// </summary>
		public virtual bool OnEditorClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e)
		{
			return false;
		}

		public virtual System.Windows.Forms.ImeMode GetImeMode(object ownerContext)
		{
			return System.Windows.Forms.ImeMode.Inherit;
		}

		public virtual bool MustDisplayFromList(object ownerContext)
		{
			return false;
		}

		/// <summary>
		/// No editor is treated as always in edit mode.
		/// </summary>
		public virtual bool IsEditorAlwaysInEditMode(EmbeddableEditorBase editor)
		{
			return false;
		}

		/// <summary>
		/// With 0 extra width and an empty offset from GetDropDownListOffset, the drop-down list
		/// keeps the size and position the editor itself computes.
		/// </summary>
		public virtual int GetDropDownListAdditionalWidth(object ownerContext)
		{
			return 0;
		}

		public virtual AutoCompleteMode GetAutoCompleteMode(object ownerContext)
		{
			return AutoCompleteMode.Default;
		}

		public virtual void OnEditorGotFocus(EmbeddableEditorBase editor)
		{
		}

		public virtual ValueListsCollection GetValueListsCollection(object ownerContext)
		{
			return null;
		}

		public virtual Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle GetScrollBarViewStyle(object ownerContext)
		{
			return Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Default;
		}

		public virtual bool GetPadChar(object ownerContext, out char padChar)
		{
			padChar = default(char);
			return false;
		}

		public virtual AutoSuggestFilterMode GetAutoSuggestFilterMode(object ownerContext)
		{
			return AutoSuggestFilterMode.Default;
		}

		/// <summary>
		/// All three out values are set to off or an empty size, and false means the owner gives no
		/// auto-size settings.
		/// </summary>
		public virtual bool GetAutoSizeEditInfo(object ownerContext, out bool autoSize, out Size startSize, out Size maxSize)
		{
			autoSize = false;
			startSize = default(Size);
			maxSize = default(Size);
			return false;
		}

		public virtual bool EnsureValueIsInList(object ownerContext)
		{
			return false;
		}

		/// <summary>
		/// Mouse-wheel input may be processed for any context unless an owner overrides this.
		/// </summary>
		public virtual bool CanProcessMouseWheel(object ownerContext)
		{
			return true;
		}
	}
}
