using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The owner of a toggle control's editor (UltraCheckEditor, UltraRadioButton): the control's check
	/// state is the value, and the control gives the editor its appearance, button style and state.
	/// </summary>
	public abstract class UltraToggleEditorOwnerInfoBase : EmbeddableEditorOwnerBase
	{
		private UltraToggleEditorBase toggleEditorBaseControl;

		/// <summary>
		/// Creates the owner of the control's editor.
		/// </summary>
		protected UltraToggleEditorOwnerInfoBase(UltraToggleEditorBase toggleEditorBaseControl)
		{
			this.toggleEditorBaseControl = toggleEditorBaseControl;
		}

		/// <summary>The control the owner serves.</summary>
		internal UltraToggleEditorBase ToggleEditorBaseControl
		{
			get { return this.toggleEditorBaseControl; }
		}

		/// <summary>True while the control is in design mode.</summary>
		public override bool DesignMode
		{
			get { return this.toggleEditorBaseControl.IsDesignMode; }
		}

		/// <summary>The control.</summary>
		public override Control GetControl(object ownerContext)
		{
			return this.toggleEditorBaseControl;
		}

		/// <summary>The control's check state.</summary>
		public override object GetValue(object ownerContext)
		{
			return this.toggleEditorBaseControl.CheckState;
		}

		/// <summary>The value is a CheckState.</summary>
		public override Type GetDataType(object ownerContext)
		{
			return typeof(CheckState);
		}

		/// <summary>The control's editor.</summary>
		public override EmbeddableEditorBase GetEditor(object ownerContext)
		{
			return this.toggleEditorBaseControl.ToggleEditor;
		}

		/// <summary>The editor's element under the control's element, or null before the control has one.</summary>
		public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
		{
			UIElement mainElement = this.toggleEditorBaseControl.UIElement;
			if (mainElement == null)
				return null;

			return mainElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
		}

		/// <summary>True while the control is enabled.</summary>
		public override bool IsEnabled(object ownerContext)
		{
			return this.toggleEditorBaseControl.Enabled;
		}

		/// <summary>The control's resolved button style.</summary>
		public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
		{
			buttonStyle = this.toggleEditorBaseControl.ButtonStyleResolved;
			return true;
		}

		/// <summary>The control's resolved image transparent colour.</summary>
		public override Color GetImageTransparentColor(object ownerContext)
		{
			return this.toggleEditorBaseControl.ImageTransparentColorResolved;
		}

		/// <summary>
		/// The control's resolved glyph info for the glyph of its kind (a check box for the check editor, a radio
		/// button for the radio button); the base owner's for others.
		/// </summary>
		public override bool GetGlyphInfo(GlyphType glyphType, object ownerContext, out GlyphInfoBase glyphInfo)
		{
			GlyphType controlGlyph = this.toggleEditorBaseControl is UltraRadioButton ? GlyphType.RadioButton : GlyphType.CheckBox;

			if (glyphType == controlGlyph)
			{
				glyphInfo = this.toggleEditorBaseControl.GlyphInfoResolved;
				return glyphInfo != null;
			}

			return base.GetGlyphInfo(glyphType, ownerContext, out glyphInfo);
		}

		/// <summary>True while the control has the focus.</summary>
		public override bool ShouldDrawFocus(object ownerContext)
		{
			return this.toggleEditorBaseControl.Focused;
		}

		/// <summary>True if the control's text shows mnemonics.</summary>
		public override bool ShowHotkeyPrefix(object ownerContext)
		{
			return this.toggleEditorBaseControl.UseMnemonics;
		}

		/// <summary>True if the control shows keyboard cues.</summary>
		public override bool ShowKeyboardCues(object ownerContext)
		{
			return this.toggleEditorBaseControl.ShouldShowKeyboardCues;
		}

		/// <summary>The control's appearance (merged with its hot tracking appearance while hot tracked).</summary>
		public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			if (hotTracking && this.toggleEditorBaseControl.HasHotTrackingAppearance)
				this.toggleEditorBaseControl.HotTrackingAppearance.MergeData(ref appearance, ref requestedProps);

			this.toggleEditorBaseControl.ResolveAppearance(ref appearance, ref requestedProps);
			return true;
		}
	}
}
