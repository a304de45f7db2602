/*
 * Lays out the calculator's face in the Basic style, scaling every size by the ratio of the
 * current inner rectangle to a reference control size. The layout runs top to bottom: a
 * right-aligned text display, then three edit buttons aligned to its right edge, then up to three
 * side-by-side button blocks. Those blocks are the custom buttons (indices 24–31), the memory
 * buttons (0–3) with a memory label above them, and the main grid (4–23). The free width is shared
 * among the blocks that are shown. Each pass moves the old children into a pool and pulls matching
 * elements back out, so elements are reused rather than recreated.
 */
using Infragistics.Win;
using System.Drawing;
using System.Windows.Forms;
namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
	/// <summary>
	/// UIElement for UltraCalculator
	/// </summary>
	public class UltraCalculatorUIElement : ControlUIElementBase
	{
		#region Private Members
		/// <summary>
		/// Created once and kept across layouts, so the display element and its text survive each
		/// re-layout.
		/// </summary>
		CalculatorTextUIElement textElement = null;

		/// <summary>
		/// Pixel sizes at the reference control size from OriginalControlSize; each layout pass
		/// multiplies them by the current scale.
		/// </summary>
		private readonly int defaultTextHeight = 24;
		private readonly int defaultCalcButtonHeight = 28;
		private readonly int defaultCalcButtonWidth = 36;
		private readonly int defaultEditButtonHeight = 29;
		private readonly int defaultEditButtonWidth = 63;
		private readonly int defaultEditButtonTopSpace = 12;
		private readonly int defaultButtonSpacing = 4; //This should be at least 4 as the press effect of button draws outside the rect of button.
		#endregion

		#region constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="ultraCalculator"></param>
		public UltraCalculatorUIElement(UltraCalculator ultraCalculator)
			: base(ultraCalculator, ultraCalculator)
		{
		}
		#endregion

		#region Overridden Methods/properties
		/// <summary>
		/// BorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.UltraCalculator.BorderStyleResolved;
			}
		}

		/// <summary>
		/// InitAppearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The calculator's own appearance settings are resolved before the base element's.
			this.UltraCalculator.ResolveAppearance(ref appearance, ref requestedProps);

			base.InitAppearance(ref appearance, ref requestedProps);
		}


		/// <summary>
		/// UIRole
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				return Infragistics.Win.UltraWinEditors.StyleUtils.GetRole(this.GetComponentRole(),
					Infragistics.Win.UltraWinEditors.StyleUtils.Role.UltraCalculator);
			}
		}

		/// <summary>
		/// Sets the child elements of the layout element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Other styles get no positioning here, so their child elements are left as they are.
			if (this.UltraCalculator.CalculatorStyle == CalculatorStyle.Basic)
				this.PositionBasicLayout();
		}
		#endregion

		#region Private Methods

		private void PositionBasicLayout()
		{
			// The old children are detached so ChildElements starts empty. Elements that are still
			// needed are pulled back out of oldElements by the Get helpers below.
			UIElementsCollection oldElements = this.childElementsCollection;
			if (null != this.childElementsCollection)
				this.childElementsCollection = null;

			#region Widths and heights
			// Scale factors are current inner size over reference size. For example, a reference
			// width of 248 and an inner width of 496 give widthScale 2, so a main button is 72
			// wide and the spacing becomes 8.
			float xScale = 1.0f / OriginalControlSize.Width;
			float widthScale = xScale * this.RectInsideBorders.Width;

			float yScale = 1.0f / OriginalControlSize.Height;
			float heightScale = yScale * this.RectInsideBorders.Height;

			// The display spans the inner width minus 2 and uses the scaled default height.
			SizeF textElementSize = new SizeF(this.RectInsideBorders.Right - 2, defaultTextHeight * heightScale);
			SizeF editButtonSize = new SizeF(defaultEditButtonWidth * widthScale, defaultEditButtonHeight * heightScale);
			SizeF calcButtonSize = new SizeF(defaultCalcButtonWidth * widthScale, defaultCalcButtonHeight * heightScale);

			int xSpace = (int)(defaultButtonSpacing * widthScale);
			int ySpace = (int)(defaultButtonSpacing * heightScale);
			int ySpaceTop = (int)(defaultEditButtonTopSpace * heightScale);
			int yTextSpace = (int)(defaultButtonSpacing*2* heightScale);
			#endregion //Widths and heights

			#region Text Element
			this.TextElement.Rect = new Rectangle(this.RectInsideBorders.Location, textElementSize.ToSize());
			this.ChildElements.Add(this.TextElement);
			#endregion //Text Element

			#region Buttons
			#region Edit buttons
			// The first edit button's right edge meets the display's right edge. Buttons 34, 33
			// and 32 are then placed right to left, each one shifted by its width plus the
			// spacing.
			Rectangle buttonRect = new Rectangle(new Point(TextElement.Rect.Location.X + TextElement.Rect.Size.Width - editButtonSize.ToSize().Width,
				TextElement.Rect.Location.Y + TextElement.Rect.Size.Height + ySpaceTop),
				editButtonSize.ToSize());
			Rectangle bottomButtonRect = buttonRect;

			CalculatorButtonUIElement element = this.GetCalculatorButtonUIElement(oldElements, this.UltraCalculator.Buttons[34]);
			element.Rect = buttonRect;
			this.ChildElements.Add(element);

			buttonRect.Offset(-(buttonRect.Width + xSpace), 0);
			element = this.GetCalculatorButtonUIElement(oldElements, this.UltraCalculator.Buttons[33]);
			element.Rect = buttonRect;
			this.ChildElements.Add(element);

			buttonRect.Offset(-(buttonRect.Width + xSpace), 0);
			element = this.GetCalculatorButtonUIElement(oldElements, this.UltraCalculator.Buttons[32]);
			element.Rect = buttonRect;
			this.ChildElements.Add(element);
			#endregion //Edit buttons

			#region Numeric + Operator + function Buttons
			// All three blocks start at the same top, one double spacing below the edit row, and
			// are four button rows high. Their widths are one column (memory), two columns
			// (custom) and five columns (main grid).
			Rectangle operatorButtonPosition = new Rectangle(new Point(TextElement.Rect.Location.X, bottomButtonRect.Bottom + yTextSpace),
				new Size(calcButtonSize.ToSize().Width, 4 * calcButtonSize.ToSize().Height + 3 * ySpace));
			Rectangle customButtonPosition = new Rectangle(new Point(TextElement.Rect.Location.X, bottomButtonRect.Bottom + yTextSpace),
				new Size(2 * calcButtonSize.ToSize().Width + xSpace, 4 * calcButtonSize.ToSize().Height + 3 * ySpace));
			Rectangle functionButtonPosition = new Rectangle(new Point(TextElement.Rect.Location.X, bottomButtonRect.Bottom + yTextSpace),
				new Size(5 * calcButtonSize.ToSize().Width + 4 * xSpace, 4 * calcButtonSize.ToSize().Height + 3 * ySpace));

			int numericWidth = functionButtonPosition.Width;
			int gap = 0;
			// Each visible side block adds one gap of three spacings between itself and its
			// neighbor.
			int spaceBetweenRectArea = 3 * xSpace;

			//Width Calculation
			if (this.UltraCalculator.ShowCustomButtons && this.UltraCalculator.ShowMemoryButtons)
			{
				numericWidth += customButtonPosition.Width + operatorButtonPosition.Width +
					2 * spaceBetweenRectArea;

				// With both side blocks shown, a third of the leftover width goes to each of them.
				// The main grid receives its share when it is stretched to the display's right
				// edge further down.
				gap = ((this.TextElement.Rect.Width - numericWidth) / 3);
				customButtonPosition.Width += gap;
				operatorButtonPosition.Width += gap;
				operatorButtonPosition.X = customButtonPosition.Right + spaceBetweenRectArea;
				functionButtonPosition.X = operatorButtonPosition.Right + spaceBetweenRectArea;

				// Indices 24–31 fill two columns of four; indices 0–3 fill one column.
				PositionCalcButtonSet(24, 32, 4, customButtonPosition, oldElements);
				PositionCalcButtonSet(0, 4, 4, operatorButtonPosition, oldElements);

				//The memory label is positioned such that it is independent with height of the operator buttons.
				TextUIElement textElement = this.GetTextUIElement(oldElements, this.UltraCalculator.GetMemoryText());
				// The memory label sits above the memory column, one edit-button height tall,
				// placed in the band between the edit buttons and the blocks.
				Rectangle textRect = new Rectangle(operatorButtonPosition.X,
					operatorButtonPosition.Y - ((int)editButtonSize.Height + yTextSpace),
					operatorButtonPosition.Width, (int)editButtonSize.Height);
				textRect.Inflate(-4, -2); //Actual buttons have the press feeling and so inflate the rect so that label size is same as button size
				textElement.Rect = textRect;
				this.ChildElements.Add(textElement);
			}
			else if (this.UltraCalculator.ShowCustomButtons)
			{
				numericWidth += customButtonPosition.Width + spaceBetweenRectArea;

				gap = ((this.TextElement.Rect.Width - numericWidth) / 2);
				customButtonPosition.Width += gap;
				functionButtonPosition.X = customButtonPosition.Right + spaceBetweenRectArea;

				PositionCalcButtonSet(24, 32, 4, customButtonPosition, oldElements);
			}
			else if (this.UltraCalculator.ShowMemoryButtons)
			{
				numericWidth += operatorButtonPosition.Width + spaceBetweenRectArea;

				gap = ((this.TextElement.Rect.Width - numericWidth) / 2);
				operatorButtonPosition.Width += gap;

				functionButtonPosition.X = operatorButtonPosition.Right + spaceBetweenRectArea;

				PositionCalcButtonSet(0, 4, 4, operatorButtonPosition, oldElements);

				//The memory label is positioned such that it is independent with height of the operator buttons.
				TextUIElement textElement = this.GetTextUIElement(oldElements, this.UltraCalculator.GetMemoryText());
				Rectangle textRect = new Rectangle(operatorButtonPosition.X,
					operatorButtonPosition.Y - ((int)editButtonSize.Height + yTextSpace),
					operatorButtonPosition.Width, (int)editButtonSize.Height);
				textRect.Inflate(-4, -2); //Actual buttons have the press feeling and so inflate the rect so that label size is same as button size
				textElement.Rect = textRect;

				this.ChildElements.Add(textElement);
			}
			else
			{
				// With neither side block shown, the main grid takes the display's full width.
				functionButtonPosition.X = TextElement.Rect.Location.X;
				functionButtonPosition.Width = TextElement.Rect.Size.Width;
			}

			int absWidth = functionButtonPosition.Width;
			// Stretches the main grid so its right edge equals the display's right edge, absorbing
			// rounding and any remaining free width. For example, a Right of 300 against a display
			// edge of 304 adds 4.
			functionButtonPosition.Width = absWidth + (TextElement.Rect.Location.X + TextElement.Rect.Size.Width - functionButtonPosition.Right);
			PositionCalcButtonSet(4, 24, 4, functionButtonPosition, oldElements);

			#endregion //numeric buttons

			#endregion //Buttons
		}

		/// <summary>
		/// Fills a block column by column, top to bottom, with rowCount buttons per column. The
		/// column count is the button count over rowCount, rounded up; for example, 20 buttons in
		/// rows of four give five columns.
		/// </summary>
		private void PositionCalcButtonSet(int startIndex, int endIndex, int rowCount, Rectangle rectBound, UIElementsCollection oldElements)
		{
			#region Widths and heights
			float xScale = 1.0f / OriginalControlSize.Width;
			float widthScale = xScale * this.RectInsideBorders.Width;

			float yScale = 1.0f / OriginalControlSize.Height;
			float heightScale = yScale * this.RectInsideBorders.Height;

			SizeF calcButtonSize = new SizeF(defaultCalcButtonWidth * widthScale, defaultCalcButtonHeight * heightScale);

			int xSpace = (int)(defaultButtonSpacing * widthScale);
			int ySpace = (int)(defaultButtonSpacing * heightScale);
			#endregion //Widths and heights

			int columns = (endIndex - startIndex) / rowCount;
			if ((endIndex - startIndex) % rowCount != 0)
				columns++;

			Rectangle buttonRect = new Rectangle(rectBound.Location, calcButtonSize.ToSize());

			//It is quite possible that due to some eror because of calculation of widthScale and heightScale, the buttons cannot cover the whole rect bound area. 
			//so increase the button width of  everyt buttons in each column.
			int extraWidthInButtonAreaDueToPosition = rectBound.Width - (buttonRect.Width * columns + xSpace * (columns - 1));
			int extraWidthInEachButton = extraWidthInButtonAreaDueToPosition / columns;
			int btnIndex = startIndex;
			for (int i = 0; i < columns; i++)
			{
				buttonRect.Y = rectBound.Location.Y;
				for (int j = 0; j < rowCount; j++)
				{
					CalculatorButtonUIElement calcButtonElement = this.GetCalculatorButtonUIElement(oldElements, this.UltraCalculator.Buttons[btnIndex]);
					calcButtonElement.Rect = buttonRect;
					if (i == columns - 1)
					{
						Rectangle itemRect = calcButtonElement.Rect;
						itemRect.Width = itemRect.Width + rectBound.Right - itemRect.Right;
						calcButtonElement.Rect = itemRect;
					}
					else
					{
						Rectangle itemRect = calcButtonElement.Rect;
						itemRect.Width += extraWidthInEachButton;
						calcButtonElement.Rect = itemRect;
					}
					//It is quite possible that due to some eror because of calculation of widthScale and heightScale, the buttons cannot cover the whole rect bound area. 
					//so increase the button height of last row of each column.
					if (j == rowCount - 1)
					{
						Rectangle itemRect = calcButtonElement.Rect;
						// The bottom row in each column extends to one pixel above the inner
						// rectangle's bottom, not to the block's own bottom.
						itemRect.Height += this.RectInsideBorders.Bottom - buttonRect.Bottom - 1;
						calcButtonElement.Rect = itemRect;
					}
					this.ChildElements.Add(calcButtonElement);
					// The next row is placed from the unstretched rectangle, so the width and
					// height stretches do not accumulate down the column.
					buttonRect.Y += buttonRect.Height + ySpace;
					btnIndex++;
				}
				buttonRect.X = buttonRect.Right + xSpace; //next column starts
			}
		}

		internal CalculatorTextUIElement TextElement
		{
			get
			{
				if (null == this.textElement)
				{
					//The initial text label should be "0"+ this.UltraCalculator.DecimalSymbol and not just "0", so set a inital value otherwise when decimal symbol
					//changes for the first time nothing seems to be happening.
					this.textElement = new CalculatorTextUIElement(this, "0" + this.UltraCalculator.DecimalSymbol);
					this.textElement.TextHAlign = HAlign.Right;
				}
				return this.textElement;
			}
		}

		private UltraCalculator UltraCalculator
		{
			get
			{
				return this.Control as UltraCalculator;
			}
		}

		private Size OriginalControlSize
		{
			get
			{
				// The reference size is 248 by 195 with memory buttons and without custom buttons.
				// Hiding memory subtracts 36+4+4=44, giving 204; showing custom buttons adds
				// 40*2+4=84. For example, both shown gives 332.
				int width = this.defaultCalcButtonWidth + this.defaultButtonSpacing;
				int originalControlWidth = 248;
				int originalControlHeight = 195;

				if (!this.UltraCalculator.ShowMemoryButtons)
					originalControlWidth -= (width + this.defaultButtonSpacing);

				if (this.UltraCalculator.ShowCustomButtons)
					originalControlWidth += width * 2 + this.defaultButtonSpacing;

				return new Size(originalControlWidth, originalControlHeight);
			}
		}

		private CalculatorButtonUIElement GetCalculatorButtonUIElement(UIElementsCollection oldElements, CalculatorButton buttonContext)
		{
			// Takes an existing button element of this type out of the pool and re-initializes it
			// for the new button. An element is created only when the pool has none left.
			CalculatorButtonUIElement button =
				(CalculatorButtonUIElement)UIElement.ExtractExistingElement(oldElements, typeof(CalculatorButtonUIElement), true);

			if (null == button)
				button = new CalculatorButtonUIElement(this, buttonContext);
			else
				button.Initialize(buttonContext);

			return button;
		}


		private TextUIElement GetTextUIElement(UIElementsCollection oldElements, string text)
		{
			// Reuses a pooled label when one exists, but always resets its text, border and
			// alignment, so a reused label matches a new one.
			TextUIElement textUIElement =
				(TextUIElement)UIElement.ExtractExistingElement(oldElements, typeof(TextUIElement), true);

			if (null == textUIElement)
			{
				textUIElement = new TextUIElement(this, text);
			}
			else
				textUIElement.Text = text;

			textUIElement.BorderStyle = UIElementBorderStyle.Inset;
			textUIElement.TextHAlign = HAlign.Center;
			textUIElement.TextVAlign = VAlign.Middle;
			return textUIElement;
		}
		#endregion End of Private Methods

        #region Base Class Overrides

        public override RightToLeft RightToLeft
        {
            get
            {
                // Follows the control's setting rather than resolving it from parent elements.
                return this.Control.RightToLeft;
            }
        }

        #endregion // Base Class Overrides
    }
}
