using System;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	#region SectionUIElement Class

	/// <summary>
	/// The UI element that displays the characters of a single section of a mask.
	/// </summary>
	public sealed class SectionUIElement : UIElement
	{
		#region Member Variables

		private SectionBase section;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SectionUIElement"/>.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="section">The section displayed by the element.</param>
		public SectionUIElement(UIElement parent, SectionBase section) : base(parent)
		{
			this.Initialize(section);
		}

		internal void Initialize(SectionBase section)
		{
			// A null section is rejected. The section also becomes the element's primary context.
			if (section == null)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_90"));

			this.section = section;
			this.PrimaryContext = section;
		}

		#endregion //Constructor

		#region Properties

		internal EditorWithMaskEmbeddableUIElement MaskedEditEmbeddableElement
		{
			get
			{
				return (EditorWithMaskEmbeddableUIElement)this.GetAncestor(typeof(EditorWithMaskEmbeddableUIElement));
			}
		}

		internal EditorWithMask MaskedEdit
		{
			get
			{
				return (EditorWithMask)this.GetContext(typeof(EditorWithMask), true);
			}
		}

		/// <summary>
		/// Returns the section displayed by the element.
		/// </summary>
		public SectionBase Section
		{
			get
			{
				return this.section;
			}
		}

		/// <summary>
		/// Returns the border style of the element, which is always none.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Returns false so that child elements are not clipped.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return false;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Does not draw a back color.
		/// </summary>
		/// <param name="drawParams">The drawing parameters.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Does not draw a background image.
		/// </summary>
		/// <param name="drawParams">The drawing parameters.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Creates and positions an element for each drawn character of the section.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Without an owning editor nothing is laid out, and the old children stay as they are.
			if (this.MaskedEdit == null)
				return;

			// Clearing the field makes ChildElements start a fresh list, while the old elements
			// stay available for reuse below.
			UIElementsCollection oldElements = this.ChildElements;
			this.childElementsCollection = null;

			Rectangle workRect = this.RectInsideBorders;
			Rectangle[] charRegions = this.Section.CalcCharRegions();
			int regionIndex = 0;

			UIElementsCollection newElements = new UIElementsCollection(1 + this.Section.DisplayChars.Count);

			for (int i = 0, count = this.Section.DisplayChars.Count; i < count; i++)
			{
				DisplayCharBase displayChar = this.Section.DisplayChars[i];
				char drawChar = displayChar.GetDrawChar();

				// A character with no draw char gets no element and uses no region.
				if (drawChar == 0)
					continue;

				// Characters beyond the last computed region are not shown.
				if (regionIndex >= charRegions.Length)
					break;

				Rectangle charRect = charRegions[regionIndex++];

				// A leftover element is reused when one exists instead of creating a new one.
				DisplayCharUIElement charElement = (DisplayCharUIElement)UIElement.ExtractExistingElement(oldElements, typeof(DisplayCharUIElement), true);
				if (charElement == null)
					charElement = new DisplayCharUIElement(this, displayChar);
				else
					charElement.Initialize(displayChar);

				// X is shifted by the work area's left edge and Y is set to its top. For example,
				// char (3, 2, 7, 10) in work (5, 4, 40, 14) becomes (8, 4, 7, 14) with CharHeight
				// 10.
				charRect.Offset(workRect.X, workRect.Y - charRect.Y);

				int charHeight = charRect.Height;
				if (charRect.Height < workRect.Height)
					charRect.Height = workRect.Height;

				charElement.Rect = charRect;
				charElement.CharHeight = charHeight;

				newElements.Add(charElement);
			}

			// Children are added in the reverse order of the characters.
			for (int i = newElements.Count - 1; i >= 0; i--)
			{
				if (newElements[i] != null)
					this.ChildElements.Add(newElements[i]);
			}

			// Old elements that were not reused above are dropped here.
			newElements.Clear();
			oldElements.Clear();
		}

		/// <summary>
		/// Resolves the appearance of the element from its section.
		/// </summary>
		/// <param name="appData">The appearance data being resolved.</param>
		/// <param name="requestedProps">The properties still to be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			this.Section.ResolveAppearance(ref appData, ref requestedProps, this.MaskedEditEmbeddableElement, false);
		}

		#endregion //Methods
	}

	#endregion //SectionUIElement Class
}
