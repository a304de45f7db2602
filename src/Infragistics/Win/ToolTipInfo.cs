using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// What an element's tool tip shows and where: the text and title, colours, font, image and
	/// style, the area it covers and avoids, how it may move to stay on the screen, and, for a tool
	/// tip that shows a value through an editor, the editor with its owner and context. The control
	/// element fills the defaults and the element's tool tip item completes it.
	/// </summary>
	public struct ToolTipInfo
	{
		/// <summary>The text.</summary>
		public string ToolTipText;
		/// <summary>The title shown above the text.</summary>
		public string Title;
		/// <summary>The back colour, or empty for the system's.</summary>
		public Color BackColor;
		/// <summary>The fore colour, or empty for the system's.</summary>
		public Color ForeColor;
		/// <summary>The border colour, or empty.</summary>
		public Color BorderColor;
		/// <summary>The border style.</summary>
		public UIElementBorderStyle BorderStyle;
		/// <summary>The font of the text, or null for the control's.</summary>
		public Font Font;
		/// <summary>The font of the title, or null.</summary>
		public Font TitleFont;
		/// <summary>How the text is read.</summary>
		public ToolTipTextStyle ToolTipTextStyle;
		/// <summary>The display style; Default takes the control's.</summary>
		public ToolTipDisplayStyle DisplayStyle;
		/// <summary>The image beside the title.</summary>
		public ToolTipImage ToolTipImage;
		/// <summary>The image shown with ToolTipImage.Custom.</summary>
		public Image CustomToolTipImage;
		/// <summary>Where the tool tip shows (screen coordinates).</summary>
		public Point Location;
		/// <summary>The size it takes, or empty to size to the text.</summary>
		public Size Size;
		/// <summary>The widest it may be, 0 for no limit.</summary>
		public int MaxWidth;
		/// <summary>The area the tool tip keeps off (screen coordinates).</summary>
		public Rectangle ExclusionRect;
		/// <summary>The space round the text.</summary>
		public Margins Margins;
		/// <summary>Whether it may move left to stay on the screen.</summary>
		public DefaultableBoolean AdjustLeft;
		/// <summary>Whether it may move up to stay on the screen.</summary>
		public DefaultableBoolean AdjustTop;
		/// <summary>Whether it may narrow to stay on the screen.</summary>
		public DefaultableBoolean AdjustWidth;
		/// <summary>Whether it keeps horizontally off the exclusion area.</summary>
		public DefaultableBoolean ExcludeX;
		/// <summary>Whether it keeps vertically off the exclusion area.</summary>
		public DefaultableBoolean ExcludeY;
		/// <summary>Whether the size of an editor tool tip is measured from the editor.</summary>
		public DefaultableBoolean CalculateEmbeddableEditorSize;
		/// <summary>True to align the tool tip's right edge with the location.</summary>
		public bool AlignRight;
		/// <summary>True to wait for the mouse to hover before showing.</summary>
		public bool DelayUntilMouseHover;
		/// <summary>True to show while the owning form is inactive.</summary>
		public bool ShowWhenOwningFormInactive;
		/// <summary>How long the tool tip stays (ms), 0 for the default, -1 for as long as the mouse stays.</summary>
		public int AutoPopDelay;
		/// <summary>The editor that shows the value, or null.</summary>
		public EmbeddableEditorBase Editor;
		/// <summary>The owner of the editor's value.</summary>
		public EmbeddableEditorOwnerBase EditorOwner;
		/// <summary>The owner's context of the value.</summary>
		public object EditorOwnerContext;

		/// <summary>Creates the information of a tool tip shown at the location.</summary>
		public ToolTipInfo(Point location) : this()
		{
			this.Location = location;
		}

		/// <summary>True if there is something to show: a text or an editor's value.</summary>
		public bool HasToolTip
		{
			get { return !string.IsNullOrEmpty(this.ToolTipText) || (this.Editor != null && this.EditorOwner != null); }
		}
	}
}
