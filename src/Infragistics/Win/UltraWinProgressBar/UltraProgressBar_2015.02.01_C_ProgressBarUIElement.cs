/*
 * Draws a progress bar from an IProgressBarInfo that is supplied at construction or through
 * Initialize and must never be null. Percent turns the info's Value, Minimum and Maximum into a
 * whole-number percentage. InitAppearance resolves the appearance through the info, formats the
 * label text and copies alignment and orientation onto a text child. PositionChildElements places
 * that text child and a fill child over the same area inside the borders. The fill child reads
 * Percent and Text back from this element to size and label the filled part.
 */
using System;
using System.Text;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
	#region ProgressBarUIElement Class
	/// <summary>
	/// ProgressBar UIElement
	/// </summary>
	public class ProgressBarUIElement : UIElement
	{
		#region Member Variables

		/// <summary>
		/// Replaced by Initialize; read by every layout, appearance and drawing member below.
		/// </summary>
		private IProgressBarInfo progressInfo;

		private TextUIElement textElement;

		private ProgressBarFillUIElement fillElement;

		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="info">progress bar info object</param>
		public ProgressBarUIElement(UIElement parent, IProgressBarInfo info)
			: base(parent)
		{
			if (info == null)
				throw new ArgumentNullException();

			this.progressInfo = info;
		}

		#endregion //Constructors

		#region Properties

		internal protected IProgressBarInfo ProgressInfo
		{
			get{ return this.progressInfo; }
		}

		#region Text

		/// <summary>
		/// The text associated with the ProgressBar UIElement.
		/// </summary>
		public string Text { get { return this.TextElement.Text; } }

		#endregion // Text

		#region Percent
		/// <summary>
		/// Calculates the 'percentage'.
		/// </summary>
		public int Percent
		{
			get
			{
				IProgressBarInfo progInfo = this.ProgressInfo;
				if (progInfo == null)
					return 0;

				// The result is truncated, not rounded, and is not clamped to the range. For
				// example, Minimum 0, Maximum 3 and Value 2 give 0.666… and so 66. Value 250 with
				// a range of 0 to 200 gives 125.
				decimal maxMinDiff = progInfo.Maximum - progInfo.Minimum;

				// An empty range (Maximum equal to Minimum) gives 0 rather than dividing by zero.
				decimal percent = maxMinDiff == decimal.Zero
					? 0 
					: Convert.ToDecimal(progInfo.Value - progInfo.Minimum) / maxMinDiff;

				int percentVal = (int)(percent * 100);

				return percentVal;
			}
		}
		#endregion //Percent

		private TextUIElement TextElement
		{
			get
			{
				// Created once and reused, so each layout pass re-adds the same instance after the
				// child list is cleared.
				if (this.textElement == null)
				{
					this.textElement = new TextUIElement(this, string.Empty);
				}
				return this.textElement;
			}
		}

		private ProgressBarFillUIElement FillElement
		{
			get
			{
				// Created once, like the text element, so its state carries over between layout
				// passes.
				if (this.fillElement == null)
				{
					this.fillElement = new ProgressBarFillUIElement(this);
				}
				return this.fillElement;
			}
		}

		private Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
				{
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChange);
				}
				return this.subObjectPropChangeHandler;
			}
		}

        /// <summary>
        /// Role which the style provider uses to resolve the appearance.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                return this.ProgressInfo == null
                    ? null
                    : this.ProgressInfo.UIRole;
            }
        }


		#endregion //Properties

		#region Methods

		public void Initialize(IProgressBarInfo progressInfo)
		{
			// Null is rejected here as it is in the constructor, so ProgressInfo stays non-null.
			if (progressInfo == null)
				throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_147"));

			this.progressInfo = progressInfo;
		}

		#region OnSubObjectPropChange

		/// <summary>
		/// Any property change reported to this handler marks the child elements dirty, so they are
		/// laid out again on the next pass.
		/// </summary>
		private void OnSubObjectPropChange(Infragistics.Shared.PropChangeInfo propChangeInfo)
		{
			this.DirtyChildElements();
		}

		#endregion // OnSubObjectPropChange

		#region InitializeText
		private void InitializeText()
		{
			// The text is assigned only when the culture-aware, case-sensitive comparison finds a
			// difference. This leaves the element untouched when the formatted label has not
			// changed.
			string text = UltraProgressBar.FormatText(this.ProgressInfo, null);

			if (string.Compare(text, this.TextElement.Text, false, CultureInfo.CurrentCulture) != 0)
				this.TextElement.Text = text;
		}
		#endregion //InitializeText

		#region InitAppearance

		/// <summary>
		/// Initializes Appearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The flags are read before ResolveAppearance runs, because that call takes
			// requestedProps by reference and may change it.
			bool resolveTextHAlign = (requestedProps & AppearancePropFlags.TextHAlign) != 0;
			bool resolveTextVAlign = (requestedProps & AppearancePropFlags.TextVAlign) != 0;

			if (this.ProgressInfo != null)
				this.ProgressInfo.ResolveAppearance(ref appearance, ref requestedProps);

			if (resolveTextHAlign)
				this.TextElement.TextHAlign = appearance.TextHAlign;

			if (resolveTextVAlign)
				this.TextElement.TextVAlign = appearance.TextVAlign;

			// Initialize the text
			this.InitializeText();
			// On a vertical bar the label is both vertical and rotated. Each property is set only
			// when it differs from its current value.
			bool isVerticalProgress = (this.ProgressInfo.Orientation == Orientation.Vertical);
			if (this.TextElement.Vertical != isVerticalProgress)
				this.TextElement.Vertical = isVerticalProgress;
			if (this.TextElement.Rotated != isVerticalProgress)
				this.TextElement.Rotated = isVerticalProgress;
		}

		#endregion // InitAppearance

		#region PositionChildElements

		/// <summary>
		/// PositionChildElements
		/// </summary>
		protected override void PositionChildElements()
		{
			// Both children get the same rectangle. The fill element clips itself to the filled
			// portion, and its own text copy is clipped with it.
			Rectangle rect = this.RectInsideBorders;

			this.ChildElements.Clear();

			// Add the TextElement

			// adjust the progress bar element area to accomodate the title
			this.TextElement.Rect = rect;

			// The text child is added first and the fill child second.
			this.ChildElements.Add(this.TextElement);

			// Add the FillElement
			this.FillElement.Rect = rect;

			this.ChildElements.Add(this.FillElement);
		}

		#endregion // PositionChildElements

		#region Theme Drawing

		/// <summary>
		/// DrawTheme
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// Only the border comes from the theme here. The fill element draws the themed fill
			// itself using Percent.
			return XPThemes.ProgressBar.DrawProgressBarBorder(this.ProgressInfo.Orientation, ref drawParams, this.Rect, drawParams.InvalidRect);
		}

		#endregion // Theme Drawing

		#endregion // Methods

		#region Overridden Property Implementations

		#region BorderStyle
		/// <summary>
		/// Border style of the the ProgressBar element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// The border style comes entirely from the info object.
				return this.ProgressInfo.BorderStyle;
			}
		}
		#endregion BorderStyle

		#endregion //Overridden Property Implementations

		/// <summary>
		/// Overridden. Draws the element's background.
		/// </summary>
		/// <param name="drawParams">An UIElementDrawParams structure contains the information required to render this element.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			base.DrawBackColor(ref drawParams);
		}


	}
	#endregion // ProgressBarUIElement Class
}
