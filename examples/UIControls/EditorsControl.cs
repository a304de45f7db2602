/*
 * Hosts several of the library's embeddable editors in one control, without a separate child
 * control for each editor. Each Add method builds owner settings for its kind of editor. Add wraps
 * them in an EditorOwner that hands the editor the shared appearance, this control and the value,
 * appends it to rows and marks the child elements dirty. EditorsControlUIElement then lays out one
 * editor element for each entry of rows, in list order. OnMouseDown finds the editor element under
 * the pointer and puts it into edit mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Appearance = Infragistics.Win.Appearance;

namespace UIControls
{
	/// <summary>
	/// A control that shows the library's embeddable editors one under the other, each over a value of its own;
	/// a click on an editor puts it in edit mode.
	/// </summary>
	internal class EditorsControl : UltraControlBase
	{
		/// <summary>
		/// Each editor is this tall, and rows are spaced RowHeight + 8 = 32 pixels apart.
		/// </summary>
		private const int RowHeight = 24;

		/// <summary>
		/// The list order is the display order: entry i becomes child element i.
		/// </summary>
		private readonly List<EditorOwner> rows = new List<EditorOwner>();
		/// <summary>
		/// One Appearance object is shared by every owner, so changing it restyles all editors at
		/// once.
		/// </summary>
		private readonly Appearance editorAppearance = new Appearance();
		private EditorsControlUIElement element;

		/// <summary>
		/// The owner of one editor: the settings of the library's default owner, with the control, the value, and the
		/// display style, border and appearance a control gives its editors.
		/// </summary>
		internal class EditorOwner : DefaultEditorOwner
		{
			internal EmbeddableEditorBase Editor;
			internal Appearance Appearance;
			internal Control Control;
			internal object Value;

			internal EditorOwner(DefaultEditorOwnerSettings settings) : base(settings) { }

			public override Control GetControl(object ownerContext) { return this.Control; }

			public override object GetValue(object ownerContext) { return this.Value; }

			public override EmbeddableEditorBase GetEditor(object ownerContext) { return this.Editor; }

			public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
			{
				// Only the default and text areas take the shared colours; for any other area the
				// owner supplies nothing.
				if (area != EmbeddableEditorArea.Default && area != EmbeddableEditorArea.Text)
					return false;

				this.Appearance.MergeData(ref appearance, ref requestedProps);
				return true;
			}

			public override EmbeddableElementDisplayStyle GetDisplayStyle(object ownerContext) { return EmbeddableElementDisplayStyle.Standard; }

			/// <summary>
			/// Every editor is drawn with a solid border, whose colour comes from the shared
			/// appearance's BorderColor.
			/// </summary>
			public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
			{
				borderStyle = UIElementBorderStyle.Solid;
				return true;
			}
		}

		public EditorsControl()
		{
			this.editorAppearance.BackColor = SystemColors.Window;
			this.editorAppearance.ForeColor = SystemColors.WindowText;
			this.editorAppearance.BorderColor = SystemColors.WindowFrame;
		}

		internal void AddCombo(object value, ValueList valueList)
		{
			DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
			// The data type is taken from the value's runtime type, so value must not be null
			// here.
			settings.DataType = value.GetType();
			settings.ValueList = valueList;
			this.Add(new EditorWithCombo(), settings, value);
		}

		internal void AddMasked(object value, string mask)
		{
			DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
			settings.DataType = value.GetType();
			settings.MaskInput = mask;
			// With IncludeLiterals, the literals of a mask such as ###-## are part of the shown
			// text.
			settings.MaskDisplayMode = MaskMode.IncludeLiterals;
			this.Add(new EditorWithMask(), settings, value);
		}

		internal void AddDate(DateTime value)
		{
			DefaultEditorOwnerSettings settings = new DefaultEditorOwnerSettings();
			settings.DataType = typeof(DateTime);
			settings.MaskInput = "{date}";
			settings.MaskDisplayMode = MaskMode.IncludeLiterals;
			this.Add(new DateTimeEditor(), settings, value);
		}

		private void Add(EmbeddableEditorBase editor, DefaultEditorOwnerSettings settings, object value)
		{
			EditorOwner owner = new EditorOwner(settings);
			owner.Editor = editor;
			owner.Appearance = this.editorAppearance;
			owner.Control = this;
			owner.Value = value;
			// Makes this owner the one the editor falls back on when it is used without an
			// explicit owner.
			editor.DefaultOwner = owner;
			this.rows.Add(owner);
			// Marks the child elements dirty so the next layout runs PositionChildElements and the
			// new row appears; the first call also creates the element.
			this.UIElement.DirtyChildElements();
		}

		internal EditorsControlUIElement UIElement
		{
			get
			{
				// Created on first use and then kept, so layout and ControlUIElement always work
				// on the same instance.
				if (this.element == null)
					this.element = new EditorsControlUIElement(this);
				return this.element;
			}
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get { return this.UIElement; }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			UIElement clicked = this.UIElement.ElementFromPoint(e.Location);
			// A click on part of an editor is walked up to its editor element; a click in the gaps
			// between rows finds none.
			EmbeddableUIElementBase editorElement = clicked == null ? null : clicked.GetAncestor(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
			// An editor already in edit mode is left as it is.
			if (editorElement != null && !editorElement.IsInEditMode)
				editorElement.Editor.EnterEditMode(editorElement);
		}

		/// <summary>
		/// The control's element: one editor element a row.
		/// </summary>
		internal class EditorsControlUIElement : ControlUIElementBase
		{
			private readonly EditorsControl control;

			internal EditorsControlUIElement(EditorsControl control) : base(control, control)
			{
				this.control = control;
			}

			protected override void PositionChildElements()
			{
				// The old collection is set aside and the field cleared, so ChildElements starts
				// empty. The old elements are then offered by index to GetEmbeddableElement for
				// reuse.
				UIElementsCollection oldElements = this.childElementsCollection;
				this.childElementsCollection = null;

				Rectangle rect = this.RectInsideBorders;
				for (int i = 0; i < this.control.rows.Count; i++)
				{
					EditorOwner owner = this.control.rows[i];
					EmbeddableUIElementBase previous = null;
					if (oldElements != null && i < oldElements.Count)
						previous = oldElements[i] as EmbeddableUIElementBase;

					EmbeddableUIElementBase editorElement = owner.Editor.GetEmbeddableElement(this, owner, null, true, true, true, false, previous);
					// Row i starts 4 + i × 32 pixels below the inner top, inset 4 pixels on each
					// side. With the inner rectangle at 0,0 and 300 wide, row 2 is at (4, 68), 292
					// × 24.
					editorElement.Rect = new Rectangle(rect.Left + 4, rect.Top + 4 + i * (RowHeight + 8), rect.Width - 8, RowHeight);
					this.ChildElements.Add(editorElement);
				}
			}
		}
	}
}
