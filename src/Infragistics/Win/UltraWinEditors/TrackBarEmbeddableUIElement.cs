using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The element a <see cref="TrackBarEditor"/> draws in: the track area with its track, the thumb at the value,
	/// the tickmarks and the minimum, decrement, increment and maximum buttons. A horizontal track bar grows from left
	/// to right, a vertical one from bottom to top; the value range comes from the owner's minimum and maximum.
	/// </summary>
	public class TrackBarEmbeddableUIElement : EmbeddableUIElementBase
	{
		#region Member Variables

		private bool isThumbDragging;
		private Rectangle trackRect;
		private Rectangle effectiveTrackArea;
		private int additionalTrackExtentMin;
		private int additionalTrackExtentMax;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the element of a track bar editor for an owner's context.
		/// </summary>
		public TrackBarEmbeddableUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The editor the element draws.</summary>
		public TrackBarEditor TrackBarEditor
		{
			get { return (TrackBarEditor)this.Editor; }
		}

		/// <summary>True while the thumb is dragged with the mouse.</summary>
		public bool IsThumbDragging
		{
			get { return this.isThumbDragging; }
			set
			{
				if (value == this.isThumbDragging)
					return;

				this.isThumbDragging = value;
				this.Invalidate();
			}
		}

		/// <summary>The lowest value: the owner's minimum, else 0.</summary>
		public int MinValue
		{
			get { return ToInt(this.Owner.GetMinValue(this.OwnerContext), TrackBarEditor.DefaultMinValue); }
		}

		/// <summary>The highest value: the owner's maximum, else 10.</summary>
		public int MaxValue
		{
			get { return Math.Max(this.MinValue, ToInt(this.Owner.GetMaxValue(this.OwnerContext), TrackBarEditor.DefaultMaxValue)); }
		}

		private static int ToInt(object value, int defaultValue)
		{
			if (null == value || value is DBNull)
				return defaultValue;

			try
			{
				return Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				return defaultValue;
			}
			catch (InvalidCastException)
			{
				return defaultValue;
			}
		}

		/// <summary>The track: the whole length of the track area, the editor's track thickness across it.</summary>
		public Rectangle TrackRect
		{
			get
			{
				this.VerifyChildElements();
				return this.trackRect;
			}
		}

		/// <summary>The part of the track the thumb's centre moves along: the track less half a thumb at each end.</summary>
		public Rectangle EffectiveTrackArea
		{
			get
			{
				this.VerifyChildElements();
				return this.effectiveTrackArea;
			}
		}

		/// <summary>The length of track before the effective area at the minimum's end (half a thumb).</summary>
		public int AdditionalTrackExtentMin
		{
			get
			{
				this.VerifyChildElements();
				return this.additionalTrackExtentMin;
			}
		}

		/// <summary>The length of track after the effective area at the maximum's end (half a thumb).</summary>
		public int AdditionalTrackExtentMax
		{
			get
			{
				this.VerifyChildElements();
				return this.additionalTrackExtentMax;
			}
		}

		/// <summary>How far the thumb's grip stands from its centre along the track; the thumb is gripped at its centre.</summary>
		public int LogicalThumbOffset
		{
			get { return 0; }
		}

		private bool Horizontal
		{
			get { return this.TrackBarEditor.Orientation == Orientation.Horizontal; }
		}

		#endregion // Properties

		#region Value and position

		private int CurrentValue
		{
			get
			{
				object value = this.TrackBarEditor.IsInEditMode && this.TrackBarEditor.ElementBeingEdited == this
					? this.TrackBarEditor.Value
					: this.Owner.GetValue(this.OwnerContext);

				int minValue = this.MinValue;
				return Math.Max(minValue, Math.Min(this.MaxValue, ToInt(value, minValue)));
			}
		}

		/// <summary>
		/// The position of a value along the effective track area: from its start, or with <paramref name="absolute"/> in the
		/// element's coordinates.
		/// </summary>
		internal int GetPointFromValueInternal(int value, bool absolute)
		{
			Rectangle area = this.EffectiveTrackArea;
			int minValue = this.MinValue;
			int range = this.MaxValue - minValue;
			int length = Math.Max(0, (this.Horizontal ? area.Width : area.Height) - 1);

			int offset = range <= 0 ? 0 : (int)Math.Round((double)(value - minValue) * length / range);

			// A vertical track bar has its minimum at the bottom.
			if (!this.Horizontal)
				offset = length - offset;

			if (absolute)
				offset += this.Horizontal ? area.X : area.Y;

			return offset;
		}

		/// <summary>
		/// The value at a point: the point's distance from <paramref name="offset"/> along the track, as a share of the
		/// effective track area.
		/// </summary>
		internal int GetValueFromPoint(Point point, int offset)
		{
			Rectangle area = this.EffectiveTrackArea;
			int minValue = this.MinValue;
			int range = this.MaxValue - minValue;
			int length = Math.Max(1, (this.Horizontal ? area.Width : area.Height) - 1);
			int position = (this.Horizontal ? point.X : point.Y) - offset;

			if (!this.Horizontal)
				position = length - position;

			return minValue + (int)Math.Round((double)position * range / length);
		}

		/// <summary>
		/// A press on the track moves the value toward the point by the small or large change, or sets the value at the
		/// point, as the editor's track click action says.
		/// </summary>
		internal bool OnTrackMouseDown(Point point)
		{
			TrackBarEditor editor = this.TrackBarEditor;

			if (!editor.IsInEditMode || editor.ElementBeingEdited != this)
				return false;

			Rectangle area = this.EffectiveTrackArea;
			int clickedValue = this.GetValueFromPoint(point, this.Horizontal ? area.X : area.Y);
			clickedValue = Math.Max(this.MinValue, Math.Min(this.MaxValue, clickedValue));
			int currentValue = this.CurrentValue;

			if (clickedValue == currentValue)
				return false;

			switch (editor.TrackClickActionResolved)
			{
				case TrackClickAction.SetValue:
					editor.SetEditorValueWithEvents(clickedValue, TrackBarActionSource.Manual);
					break;
				case TrackClickAction.UseSmallChange:
					editor.PerformAction(clickedValue > currentValue ? TrackBarAction.SmallIncrement : TrackBarAction.SmallDecrement, TrackBarActionSource.Manual);
					break;
				default:
					editor.PerformAction(clickedValue > currentValue ? TrackBarAction.LargeIncrement : TrackBarAction.LargeDecrement, TrackBarActionSource.Manual);
					break;
			}

			return true;
		}

		#endregion // Value and position

		#region Layout

		/// <summary>
		/// Lays out the buttons at the ends, the track area between them with the track across its middle, the
		/// tickmarks over the track area and the thumb at the value.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			TrackBarEditor editor = this.TrackBarEditor;
			bool horizontal = this.Horizontal;
			Rectangle rect = this.RectInsideBorders;

			// Buttons: at the minimum's end the minimum and decrement buttons, at the maximum's end the increment and
			// maximum buttons (Split); both pairs at one end otherwise.
			if (this.IncludeEditElements && editor.HasButtonSettings)
				rect = this.PositionButtons(rect, horizontal, oldElements);

			TrackAreaUIElement trackArea = (TrackAreaUIElement)ExtractExistingElement(oldElements, typeof(TrackAreaUIElement), true);

			if (null == trackArea)
				trackArea = new TrackAreaUIElement(this);

			trackArea.Rect = rect;

			Size thumbSize = editor.ThumbSizeResolved;
			int thumbLength = horizontal ? thumbSize.Width : thumbSize.Height;
			int thumbThickness = horizontal ? thumbSize.Height : thumbSize.Width;
			int halfThumb = thumbLength / 2;

			this.additionalTrackExtentMin = horizontal ? halfThumb : thumbLength - halfThumb;
			this.additionalTrackExtentMax = horizontal ? thumbLength - halfThumb : halfThumb;

			int trackThickness = Math.Max(1, editor.TrackThicknessResolved);

			if (horizontal)
			{
				int centre = rect.Top + rect.Height / 2;
				this.trackRect = new Rectangle(rect.X, centre - trackThickness / 2, rect.Width, trackThickness);
				this.effectiveTrackArea = new Rectangle(rect.X + this.additionalTrackExtentMin, rect.Y, Math.Max(0, rect.Width - thumbLength), rect.Height);
			}
			else
			{
				int centre = rect.Left + rect.Width / 2;
				this.trackRect = new Rectangle(centre - trackThickness / 2, rect.Y, trackThickness, rect.Height);
				this.effectiveTrackArea = new Rectangle(rect.X, rect.Y + this.additionalTrackExtentMax, rect.Width, Math.Max(0, rect.Height - thumbLength));
			}

			this.ChildElements.Add(trackArea);

			this.AddTickmarkArea(oldElements, TickmarkType.Minor, editor.TickmarkSettingsMinor.VisibleResolved, rect);
			this.AddTickmarkArea(oldElements, TickmarkType.Major, editor.TickmarkSettingsMajor.VisibleResolved, rect);

			if (editor.HasMidpointSettings && editor.MidpointSettings.VisibleResolved && editor.MidpointSettings.Value.HasValue)
			{
				int position = this.GetPointFromValueInternal(editor.MidpointSettings.Value.Value, true);
				Rectangle midpointRect = horizontal
					? new Rectangle(position, rect.Y, 1, rect.Height)
					: new Rectangle(rect.X, position, rect.Width, 1);

				this.AddTickmarkArea(oldElements, TickmarkType.Midpoint, true, midpointRect);
			}

			TrackBarThumbUIElement thumb = (TrackBarThumbUIElement)ExtractExistingElement(oldElements, typeof(TrackBarThumbUIElement), true);

			if (null == thumb)
				thumb = new TrackBarThumbUIElement(this);

			int thumbCentre = this.GetPointFromValueInternal(this.CurrentValue, true);
			Point thumbOffset = editor.ThumbOffset;

			if (horizontal)
			{
				int centre = this.trackRect.Top + this.trackRect.Height / 2;
				thumb.Rect = new Rectangle(thumbCentre - halfThumb, centre - thumbThickness / 2 + thumbOffset.Y, thumbLength, thumbThickness);
			}
			else
			{
				int centre = this.trackRect.Left + this.trackRect.Width / 2;
				thumb.Rect = new Rectangle(centre - thumbThickness / 2 + thumbOffset.X, thumbCentre - halfThumb, thumbThickness, thumbLength);
			}

			this.ChildElements.Add(thumb);
		}

		private void AddTickmarkArea(UIElementsCollection oldElements, TickmarkType type, bool visible, Rectangle rect)
		{
			if (!visible)
				return;

			TickmarkAreaUIElement tickmarks = null;

			if (null != oldElements)
			{
				foreach (UIElement element in oldElements)
				{
					TickmarkAreaUIElement candidate = element as TickmarkAreaUIElement;

					if (null != candidate && candidate.TickmarkType == type)
					{
						tickmarks = candidate;
						break;
					}
				}
			}

			if (null == tickmarks)
				tickmarks = new TickmarkAreaUIElement(this, type);

			tickmarks.Rect = rect;
			this.ChildElements.Add(tickmarks);
		}

		private Rectangle PositionButtons(Rectangle rect, bool horizontal, UIElementsCollection oldElements)
		{
			TrackBarButtonSettings settings = this.TrackBarEditor.ButtonSettings;
			bool minMax = settings.ShowMinMaxButtonsResolved;
			bool increment = settings.ShowIncrementButtonsResolved;

			if (!minMax && !increment)
				return rect;

			TrackBarButtonLocation location = settings.ButtonLocationResolved;
			Size buttonSize = settings.ButtonSizeResolved;
			int buttonLength = horizontal ? buttonSize.Width : buttonSize.Height;
			int spacing = settings.ButtonSpacing;

			// The minimum's end is the left of a horizontal track bar and the bottom of a vertical one.
			TrackBarButtonType[] minEnd = minMax && increment
				? new TrackBarButtonType[] { TrackBarButtonType.Minimum, TrackBarButtonType.Decrement }
				: new TrackBarButtonType[] { minMax ? TrackBarButtonType.Minimum : TrackBarButtonType.Decrement };
			TrackBarButtonType[] maxEnd = minMax && increment
				? new TrackBarButtonType[] { TrackBarButtonType.Maximum, TrackBarButtonType.Increment }
				: new TrackBarButtonType[] { minMax ? TrackBarButtonType.Maximum : TrackBarButtonType.Increment };

			switch (location)
			{
				case TrackBarButtonLocation.TopOrLeft:
					rect = this.PlaceButtons(rect, horizontal, true, Concat(maxEnd, minEnd), buttonLength, spacing, oldElements);
					break;
				case TrackBarButtonLocation.BottomOrRight:
					rect = this.PlaceButtons(rect, horizontal, false, Concat(minEnd, maxEnd), buttonLength, spacing, oldElements);
					break;
				default:
					rect = this.PlaceButtons(rect, horizontal, horizontal, minEnd, buttonLength, spacing, oldElements);
					rect = this.PlaceButtons(rect, horizontal, !horizontal, maxEnd, buttonLength, spacing, oldElements);
					break;
			}

			return rect;
		}

		private static TrackBarButtonType[] Concat(TrackBarButtonType[] first, TrackBarButtonType[] second)
		{
			TrackBarButtonType[] result = new TrackBarButtonType[first.Length + second.Length];
			first.CopyTo(result, 0);
			second.CopyTo(result, first.Length);
			return result;
		}

		/// <summary>Places buttons from the outer edge inward at the start (left or top) or the end of the rectangle; returns what is left.</summary>
		private Rectangle PlaceButtons(Rectangle rect, bool horizontal, bool atStart, TrackBarButtonType[] types, int buttonLength, int spacing, UIElementsCollection oldElements)
		{
			foreach (TrackBarButtonType type in types)
			{
				TrackBarButtonUIElement button = (TrackBarButtonUIElement)ExtractExistingElement(oldElements, typeof(TrackBarButtonUIElement), true, type);

				if (null == button)
					button = new TrackBarButtonUIElement(type, this);

				Rectangle buttonRect;

				if (horizontal)
				{
					buttonRect = new Rectangle(atStart ? rect.X : rect.Right - buttonLength, rect.Y, buttonLength, rect.Height);
					rect.Width = Math.Max(0, rect.Width - buttonLength - spacing);

					if (atStart)
						rect.X += buttonLength + spacing;
				}
				else
				{
					buttonRect = new Rectangle(rect.X, atStart ? rect.Y : rect.Bottom - buttonLength, rect.Width, buttonLength);
					rect.Height = Math.Max(0, rect.Height - buttonLength - spacing);

					if (atStart)
						rect.Y += buttonLength + spacing;
				}

				button.Rect = buttonRect;
				this.ChildElements.Add(button);
			}

			return rect;
		}

		#endregion // Layout

		#region Appearances

		/// <summary>
		/// The thumb's appearance: the editor's pressed or hot track appearance for those states, its thumb appearance,
		/// then the owner's for the "Thumb" area and the role's.
		/// </summary>
		public void ResolveThumbAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState, UIRole role)
		{
			TrackBarEditor editor = this.TrackBarEditor;
			bool pressed = (buttonState & UIElementButtonState.MouseDown) != 0;
			bool hot = (buttonState & UIElementButtonState.MouseOver) != 0;

			if (pressed && editor.HasThumbPressedAppearance)
				editor.ThumbPressedAppearance.MergeData(ref appearance, ref requestedProps);

			if (hot && editor.HasThumbHotTrackAppearance)
				editor.ThumbHotTrackAppearance.MergeData(ref appearance, ref requestedProps);

			if (editor.HasThumbAppearance)
				editor.ThumbAppearance.MergeData(ref appearance, ref requestedProps);

			this.ResolveOwnerAppearance(ref appearance, ref requestedProps, hot, "Thumb");
			ResolveRole(role, ref appearance, ref requestedProps, pressed ? RoleState.Pressed : hot ? RoleState.HotTracked : RoleState.Normal);
			ResolveDefaults(ref appearance, ref requestedProps, SystemColors.Control, SystemColors.ControlText, SystemColors.ControlDark);
		}

		/// <summary>The track's appearance: the editor's track appearance, the owner's for the "Track" area and the role's.</summary>
		public void ResolveTrackAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole role)
		{
			TrackBarEditor editor = this.TrackBarEditor;

			if (editor.HasTrackAppearance)
				editor.TrackAppearance.MergeData(ref appearance, ref requestedProps);

			this.ResolveOwnerAppearance(ref appearance, ref requestedProps, false, "Track");
			ResolveRole(role, ref appearance, ref requestedProps, RoleState.Normal);

			if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
			{
				appearance.BackColor2 = SystemColors.ControlLight;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}

			if ((requestedProps & AppearancePropFlags.BorderColor2) != 0)
			{
				appearance.BorderColor2 = SystemColors.ControlLightLight;
				requestedProps &= ~AppearancePropFlags.BorderColor2;
			}

			ResolveDefaults(ref appearance, ref requestedProps, SystemColors.ControlDark, SystemColors.ControlText, SystemColors.ControlDarkDark);
		}

		/// <summary>The tickmarks' appearance: the tickmark settings' appearance, the owner's for the tickmark's area and the role's.</summary>
		public void ResolveTickmarkAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole role, TickmarkType tickmarkType)
		{
			this.ResolveOwnerAppearance(ref appearance, ref requestedProps, false, tickmarkType.ToString() + "Tickmark");
			ResolveRole(role, ref appearance, ref requestedProps, RoleState.Normal);

			if ((requestedProps & AppearancePropFlags.BackColor2) != 0)
			{
				appearance.BackColor2 = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.BackColor2;
			}

			ResolveDefaults(ref appearance, ref requestedProps, SystemColors.ControlText, SystemColors.ControlText, SystemColors.ControlText);
		}

		/// <summary>
		/// A button's appearance: the button settings' pressed, hot track and normal appearances of the button's type, the
		/// owner's for the button's area and the role's.
		/// </summary>
		public void ResolveButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState, UIRole role, TrackBarButtonType buttonType)
		{
			TrackBarEditor editor = this.TrackBarEditor;
			bool pressed = (buttonState & UIElementButtonState.MouseDown) != 0;
			bool hot = (buttonState & UIElementButtonState.MouseOver) != 0;

			if (editor.HasButtonSettings)
			{
				TrackBarButtonSettings settings = editor.ButtonSettings;

				switch (buttonType)
				{
					case TrackBarButtonType.Decrement:
						if (pressed && settings.HasDecrementButtonPressedAppearance)
							settings.DecrementButtonPressedAppearance.MergeData(ref appearance, ref requestedProps);
						if (hot && settings.HasDecrementButtonHotTrackAppearance)
							settings.DecrementButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
						if (settings.HasDecrementButtonAppearance)
							settings.DecrementButtonAppearance.MergeData(ref appearance, ref requestedProps);
						break;
					case TrackBarButtonType.Increment:
						if (pressed && settings.HasIncrementButtonPressedAppearance)
							settings.IncrementButtonPressedAppearance.MergeData(ref appearance, ref requestedProps);
						if (hot && settings.HasIncrementButtonHotTrackAppearance)
							settings.IncrementButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
						if (settings.HasIncrementButtonAppearance)
							settings.IncrementButtonAppearance.MergeData(ref appearance, ref requestedProps);
						break;
					case TrackBarButtonType.Maximum:
						if (pressed && settings.HasMaxButtonPressedAppearance)
							settings.MaxButtonPressedAppearance.MergeData(ref appearance, ref requestedProps);
						if (hot && settings.HasMaxButtonHotTrackAppearance)
							settings.MaxButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
						if (settings.HasMaxButtonAppearance)
							settings.MaxButtonAppearance.MergeData(ref appearance, ref requestedProps);
						break;
					case TrackBarButtonType.Minimum:
						if (pressed && settings.HasMinButtonPressedAppearance)
							settings.MinButtonPressedAppearance.MergeData(ref appearance, ref requestedProps);
						if (hot && settings.HasMinButtonHotTrackAppearance)
							settings.MinButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
						if (settings.HasMinButtonAppearance)
							settings.MinButtonAppearance.MergeData(ref appearance, ref requestedProps);
						break;
				}
			}

			this.ResolveOwnerAppearance(ref appearance, ref requestedProps, hot, buttonType.ToString() + "Button");
			ResolveRole(role, ref appearance, ref requestedProps, pressed ? RoleState.Pressed : hot ? RoleState.HotTracked : RoleState.Normal);
			ResolveDefaults(ref appearance, ref requestedProps, SystemColors.Control, SystemColors.ControlText, SystemColors.ControlDark);
		}

		/// <summary>The element's own appearance: the owner's.</summary>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.ResolveOwnerAppearance(ref appearance, ref requestedProps, this.IsHotTracking, null);
			base.InitAppearance(ref appearance, ref requestedProps);
		}

		/// <summary>The element draws no image of its own, so no image is one it recolours.</summary>
		internal bool IsDefaultNonThemeImage(Image image)
		{
			return false;
		}

		private void ResolveOwnerAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool hotTracking, string customArea)
		{
			if (null != this.Owner && 0 != requestedProps)
				this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Default, hotTracking, customArea);
		}

		private static void ResolveRole(UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state)
		{
			if (null != role && 0 != requestedProps)
				role.ResolveAppearance(ref appearance, ref requestedProps, state);
		}

		private static void ResolveDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Color backColor, Color foreColor, Color borderColor)
		{
			// The defaults fill what is still requested and unset, as any other appearance merged after the others.
			AppearanceData defaults = new AppearanceData { BackColor = backColor, ForeColor = foreColor, BorderColor = borderColor };
			AppearanceData.Merge(ref appearance, ref defaults, ref requestedProps);
		}

		#endregion // Appearances
	}
}
