/*
 * Provides the calendar that drops down under a DateTimeEditor. DoDropDown styles and positions
 * the calendar, then picks a starting selection from the editor's value, bounded by the min/max
 * dates, and hands the control to DropDownManager. Mouse and key handlers decide when to close.
 * OnDateChanged writes the chosen date back into the editor's EditorWithMaskValue, and DoCloseUp
 * ends the session and passes this instance to editor.CacheForDisposal. Some fields carry state
 * between drop-down, clicks and close-up: valueWasInvalidOnDropDown, originalSelectedDate,
 * dateWasSelectedByUser and lastAutomaticallySelectedDate. The field currentView mirrors the
 * native calendar's view.
 */
namespace Infragistics.Win
{

	
	/// <summary>
	/// Keeps the control out of the designer toolbox.
	/// </summary>
	[System.ComponentModel.ToolboxItemAttribute(false)]
	public class MonthDropDown : System.Windows.Forms.MonthCalendar
	{
		/// <summary>
		/// CurrentView casts the raw currentView integer to this enum, so 0 is Month, 1 Year, 2
		/// Decade and 3 Century.
		/// </summary>
		internal enum MonthCalendarView
		{
			Undefined = -1,
			Month,
			Year,
			Decade,
			Century
		}

		/// <summary>
		/// Set by the constructor and replaced on each DoDropDown by the editor of the element
		/// being dropped.
		/// </summary>
		private DateTimeEditor editor;

		/// <summary>
		/// Created only when the edited element has a drop-down button descendant, and disposed on
		/// its first tick.
		/// </summary>
		internal System.Windows.Forms.Timer dropdownButtonTimer;

		/// <summary>
		/// Set when the editor's value could not supply a date at drop-down, so the calendar opened
		/// on today or a clamped bound.
		/// </summary>
		internal bool valueWasInvalidOnDropDown;

		/// <summary>
		/// The SelectionStart captured just before showing; comparing against it detects that the
		/// user picked the date that was already shown.
		/// </summary>
		private System.DateTime originalSelectedDate = System.DateTime.Now;

		/// <summary>
		/// A date reported while the calendar was in a Year, Decade or Century view, held until a
		/// date click in Month view commits it.
		/// </summary>
		private System.Nullable<System.DateTime> lastAutomaticallySelectedDate;

		/// <summary>
		/// Captured in DoDropDown; DoCloseUp falls back to it when the editor no longer has an
		/// element being edited.
		/// </summary>
		protected System.Windows.Forms.Control ownerControl;

		/// <summary>
		/// Read at close-up together with valueWasInvalidOnDropDown to decide whether an unchanged
		/// selection still has to be committed.
		/// </summary>
		internal bool dateWasSelectedByUser;

		internal bool isInOnDateChanged;

		/// <summary>
		/// Hit area of the previous mouse-down; OnMouseUp skips its date handling when this was
		/// TitleYear.
		/// </summary>
		private System.Windows.Forms.MonthCalendar.HitArea lastMouseDownHitArea;

		/// <summary>
		/// Raw view value as returned by VerifyCurrentView, or set to 1 (Year) by OnMouseDown.
		/// </summary>
		private int currentView;

		public MonthDropDown(DateTimeEditor editor)
		{
			this.editor = editor;
			// Only one day can be selected, so SelectionStart and SelectionEnd always name the
			// same date.
			this.MaxSelectionCount = 1;
			// Reading Handle forces the native window to be created now, so handle-dependent calls
			// such as VerifyCurrentView work before the control is shown.
			System.IntPtr handle = base.Handle;
		}

		/// <summary>
		/// Shows the calendar for the given element, after styling it, positioning it and choosing
		/// the first selection.
		/// </summary>
		internal void DoDropDown(EmbeddableUIElementBase element)
		{
			// From here on every method uses this editor, not the one passed to the constructor.
			this.editor = (element.Editor as DateTimeEditor);
			this.ownerControl = element.Owner.GetControl(element.OwnerContext);
			AppearanceData appData = default(AppearanceData);
			AppearancePropFlags requestedProps = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.FontName | AppearancePropFlags.FontBold | AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize | AppearancePropFlags.Cursor;
			EmbeddableEditorOwnerBase ownerBase = this.editor.ElementBeingEdited.Owner;
			object context = this.editor.ElementBeingEdited.OwnerContext;
			Infragistics.Win.AppStyling.ResolutionOrderInfo roleResolutionOrder;
			Infragistics.Win.AppStyling.UIRole role = Infragistics.Win.AppStyling.StyleUtilities.GetRole(ownerBase, context, "DotNetMonthDropDown", out roleResolutionOrder);
			// Resolution order: the role's first pass, then the owner's DropDown-area appearance
			// when the role order uses control info, then the role's second pass. The owner's
			// general appearance is added only if the DropDown-area call returned false.
			Infragistics.Win.AppStyling.StyleUtilities.ResolveAppearance(true, roleResolutionOrder, role, ref appData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
			bool alreadyResolved = false;
			if (roleResolutionOrder.UseControlInfo)
			{
				alreadyResolved = ownerBase.ResolveAppearance(this.editor.ElementBeingEdited.OwnerContext, ref appData, ref requestedProps, EmbeddableEditorArea.DropDown);
			}
			Infragistics.Win.AppStyling.StyleUtilities.ResolveAppearance(false, roleResolutionOrder, role, ref appData, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
			if (!alreadyResolved)
			{
				ownerBase.ResolveAppearance(this.editor.ElementBeingEdited.OwnerContext, ref appData, ref requestedProps);
			}
			EmbeddableElementDisplayStyle displayStyle = ownerBase.GetDisplayStyle(this.editor.ElementBeingEdited.OwnerContext);
			EmbeddableEditorBase.MergeDisplayStyleAppearance(displayStyle, ref appData, ref requestedProps, this.editor.ElementBeingEdited);
			// Colors are forced opaque unless the control supports transparent back colors.
			appData.BackColor = this.VerifyColorOpacity(appData.BackColor);
			appData.ForeColor = this.VerifyColorOpacity(appData.ForeColor);
			// Only properties that resolution actually set are applied; the rest keep the
			// MonthCalendar defaults.
			if (appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				base.BackColor = appData.BackColor;
			}
			if (appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				base.ForeColor = appData.ForeColor;
			}
			if (appData.HasPropertyBeenSet(AppearancePropFlags.Cursor))
			{
				base.Cursor = appData.Cursor;
			}
			// The title colors come from a separate role, resolved from style passes alone with no
			// owner step.
			Infragistics.Win.AppStyling.UIRole titleRole = Infragistics.Win.AppStyling.StyleUtilities.GetRole(ownerBase, context, "DotNetMonthDropDownTitle", out roleResolutionOrder);
			AppearanceData titleAppData = default(AppearanceData);
			AppearancePropFlags titleRequestedProps = AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor;
			Infragistics.Win.AppStyling.StyleUtilities.ResolveAppearance(true, roleResolutionOrder, titleRole, ref titleAppData, ref titleRequestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
			Infragistics.Win.AppStyling.StyleUtilities.ResolveAppearance(false, roleResolutionOrder, titleRole, ref titleAppData, ref titleRequestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
			if (titleAppData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				base.TitleBackColor = titleAppData.BackColor;
			}
			if (titleAppData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				base.TitleForeColor = titleAppData.ForeColor;
			}
			// The font starts from the owner control's font; a clone of the font derived from it
			// is assigned and the derived one disposed, so the control holds its own instance.
			base.Font = ((this.ownerControl != null) ? this.ownerControl.Font : this.Font);
			System.Drawing.Font font = appData.FontData.CreateFont(this.Font);
			if (font != null)
			{
				base.Font = (font.Clone() as System.Drawing.Font);
			}
			if (font != null)
			{
				font.Dispose();
			}
			bool rtl = element.RightToLeftResolved;
			// A resolved right-to-left element both flips the text direction and mirrors the
			// layout.
			base.RightToLeft = ((!rtl) ? System.Windows.Forms.RightToLeft.Inherit : System.Windows.Forms.RightToLeft.Yes);
			base.RightToLeftLayout = rtl;
			// The size is captured before dates and bounds change and is passed unchanged to
			// DropDownManager.
			System.Drawing.Size monthDropDownSize = base.Size;
			System.Drawing.Rectangle drawingRectangle = element.DrawingRect;
			// The default anchor is the bottom-left of the element, in screen coordinates, shifted
			// by the owner's drop-down offset.
			System.Drawing.Point p = new System.Drawing.Point(drawingRectangle.Left, drawingRectangle.Bottom);
			p = element.Owner.GetControl(element.OwnerContext).PointToScreen(p);
			System.Drawing.Size offset = element.Owner.GetDropDownListOffset(element.OwnerContext);
			p.X += offset.Width;
			p.Y += offset.Height;
			if (this.editor.DropDownListAlignment == Infragistics.Win.DropDownListAlignment.Right)
			{
				// Right alignment lines up the right edges: with a month width of 220 and an
				// element width of 150, the calendar moves 70 pixels left.
				int xDistance = base.SingleMonthSize.Width - drawingRectangle.Width;
				p.X -= xDistance;
			}
			else
			{
				if (this.editor.DropDownListAlignment == Infragistics.Win.DropDownListAlignment.Center)
				{
					// Center alignment puts the element's center over the month's center.
					p.X += drawingRectangle.Width / 2;
					p.X -= base.SingleMonthSize.Width / 2;
				}
			}
			System.DateTime today = System.DateTime.Today;
			this.valueWasInvalidOnDropDown = false;
			bool canParseMaskValue = false;
			object maskValue = null;
			// Only a valid, non-null, non-DBNull value is used; anything else leaves today and
			// marks the value invalid.
			if (this.editor.IsValid)
			{
				maskValue = this.editor.EditorWithMaskValue;
				if (maskValue != null && maskValue != System.DBNull.Value)
				{
					canParseMaskValue = true;
				}
			}
			if (canParseMaskValue)
			{
				// A string value is parsed with the owner's format provider; when the owner
				// reports mask literal characters, the editor's text in the owner's literal mode
				// replaces it first.
				string str = maskValue as string;
				if (str != null)
				{
					string tempStr = null;
					System.IFormatProvider tempFormatProvider = null;
					this.editor.ElementBeingEdited.Owner.GetFormatInfo(this.editor.ElementBeingEdited.OwnerContext, out tempStr, out tempFormatProvider);
					try
					{
						if (this.editor.ElementBeingEdited != null)
						{
							string maskLiteralsChars = null;
							Infragistics.Win.UltraWinMaskedEdit.MaskMode maskLiteralModeOut;
							Infragistics.Win.UltraWinMaskedEdit.MaskMode displayModeOut;
							Infragistics.Win.UltraWinMaskedEdit.MaskMode editAsModeOut;
							this.editor.ElementBeingEdited.Owner.GetMaskInfo(this.editor.ElementBeingEdited.OwnerContext, out maskLiteralsChars, out maskLiteralModeOut, out displayModeOut, out editAsModeOut);
							if (maskLiteralsChars != null)
							{
								string strText2 = this.editor.GetText(maskLiteralModeOut);
								if (strText2 != null)
								{
									str = strText2;
								}
							}
						}
						today = System.DateTime.Parse(str, tempFormatProvider);
					}
					catch
					{
						today = System.DateTime.Today;
						this.valueWasInvalidOnDropDown = true;
					}
				}
				else
				{
					try
					{
						// A non-string value must unbox to DateTime; any other type falls back to
						// today.
						today = (System.DateTime)maskValue;
					}
					catch
					{
						today = System.DateTime.Today;
						this.valueWasInvalidOnDropDown = true;
					}
				}
			}
			else
			{
				this.valueWasInvalidOnDropDown = true;
			}
			// The bounds come from EditInfo when it returns DateTime values, otherwise from the
			// editor's MinDate and MaxDate.
			object minObj = this.editor.EditInfo.CalculateTrueMinValue();
			object maxObj = this.editor.EditInfo.CalculateTrueMaxValue();
			System.DateTime effectiveMinDate = (minObj is System.DateTime) ? ((System.DateTime)minObj) : this.editor.MinDate;
			System.DateTime effectiveMaxDate = (maxObj is System.DateTime) ? ((System.DateTime)maxObj) : this.editor.MaxDate;
			// MonthCalendar rejects bounds outside its supported range; failures are ignored, so
			// the calendar's own MinDate and MaxDate may differ from the effective ones.
			try
			{
				this.MinDate = effectiveMinDate;
			}
			catch
			{
			}
			try
			{
				this.MaxDate = effectiveMaxDate;
			}
			catch
			{
			}
			System.DateTime tempDateTime;
			// The start date is selected only when it fits both the effective bounds and the
			// calendar's bounds.
			if (today >= effectiveMinDate && today <= effectiveMaxDate && today >= this.MinDate && today <= this.MaxDate)
			{
				System.DateTime newSelection = today;
				tempDateTime = newSelection;
				this.SelectionStart = newSelection;
				this.SelectionEnd = tempDateTime;
			}
			else
			{
				// Below the range, the later of the calendar's MinDate and the editor's MinDate is
				// selected.
				if (today < effectiveMinDate || today < this.MinDate)
				{
					if (this.MinDate > this.editor.MinDate)
					{
						System.DateTime newSelection = this.MinDate;
						tempDateTime = newSelection;
						this.SelectionEnd = newSelection;
						this.SelectionStart = tempDateTime;
					}
					else
					{
						System.DateTime newSelection = this.editor.MinDate;
						tempDateTime = newSelection;
						this.SelectionEnd = newSelection;
						this.SelectionStart = tempDateTime;
					}
				}
				else
				{
					// Above the range, the effective maximum is selected.
					System.DateTime newSelection = effectiveMaxDate;
					tempDateTime = newSelection;
					this.SelectionEnd = newSelection;
					this.SelectionStart = tempDateTime;
				}
			}
			System.Drawing.Rectangle wb = element.Control.RectangleToScreen(drawingRectangle);
			// The flags are reset and the shown date recorded before the drop-down opens, so
			// close-up compares against this session only.
			this.dateWasSelectedByUser = false;
			this.originalSelectedDate = this.SelectionStart;
			// OnDropDownManagerCloseUp is registered as the close-up callback for this drop-down.
			DropDownManager.DropDown(element.Owner.GetControl(element.OwnerContext), this, null, new System.EventHandler(this.OnDropDownManagerCloseUp), wb, monthDropDownSize, p, false);
			DropDownManager.ShowNoActivate(this);
			DateTimeEditorDropDownButtonUIElement element2 = element.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;
			if (element2 != null)
			{
				// A one-shot 150 ms timer later repaints the drop-down button in its MouseOver
				// state.
				this.dropdownButtonTimer = Infragistics.Win.Utilities.CreateTimer();
				this.dropdownButtonTimer.Tick += new System.EventHandler(this.OnDropDownButtonTimerTick);
				this.dropdownButtonTimer.Interval = 150;
				this.dropdownButtonTimer.Enabled = true;
			}
		}

		/// <summary>
		/// Runs at most once per timer: it updates the button if still present, then unhooks,
		/// disposes and clears the timer.
		/// </summary>
		internal void OnDropDownButtonTimerTick(object sender, System.EventArgs e)
		{
			if (this.editor.ElementBeingEdited != null)
			{
				DateTimeEditorDropDownButtonUIElement element = this.editor.ElementBeingEdited.GetDescendant(typeof(DateTimeEditorDropDownButtonUIElement)) as DateTimeEditorDropDownButtonUIElement;
				if (element != null)
				{
					element.ButtonState = Infragistics.Win.UIElementButtonState.MouseOver;
					element.Invalidate();
				}
			}
			this.dropdownButtonTimer.Tick -= new System.EventHandler(this.OnDropDownButtonTimerTick);
			this.dropdownButtonTimer.Dispose();
			this.dropdownButtonTimer = null;
		}

		/// <summary>
		/// Called when DropDownManager closes the drop-down. Reselecting the date already shown
		/// changes nothing, so when the value was invalid and the user picked that same date,
		/// OnDateChanged is raised here to commit it.
		/// </summary>
		internal void OnDropDownManagerCloseUp(object sender, System.EventArgs e)
		{
			if (this.valueWasInvalidOnDropDown && this.SelectionStart == this.originalSelectedDate.Date && this.dateWasSelectedByUser)
			{
				this.OnDateChanged(new System.Windows.Forms.DateRangeEventArgs(this.SelectionStart, this.SelectionEnd));
			}
			// The manager is already closing, so only the editor's close-up runs.
			this.DoCloseUp(false, true);
		}

		/// <summary>
		/// closeDropDownManager is true when this control starts the close, such as from a key or
		/// click, and false when the manager's callback is already closing it. Afterwards the
		/// instance is always handed to editor.CacheForDisposal.
		/// </summary>
		internal void DoCloseUp(bool closeDropDownManager, bool callEditorCloseUp)
		{
			System.Windows.Forms.Control control = (this.editor.ElementBeingEdited != null) ? this.editor.ElementBeingEdited.Owner.GetControl(this.editor.ElementBeingEdited.OwnerContext) : this.ownerControl;
			if (closeDropDownManager)
			{
				DropDownManager.CloseDropDown(control);
			}
			if (callEditorCloseUp && this.editor != null)
			{
				this.editor.CloseUp();
			}
			this.editor.CacheForDisposal(this);
		}

		/// <summary>
		/// Key-downs go to the editor's KeyDown event first; a handled key stops here.
		/// </summary>
		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			if (this.editor.ElementBeingEdited != null)
			{
				this.editor.ElementBeingEdited.Editor.RaiseKeyDownEvent(e);
			}
			if (!e.Handled)
			{
				// Outside edit mode any unhandled key closes the drop-down.
				if (this.editor.ElementBeingEdited == null || !this.editor.ElementBeingEdited.Editor.IsInEditMode)
				{
					this.DoCloseUp(true, true);
					e.Handled = true;
				}
				else
				{
					// Alt with Down or Up, or F4, closes the drop-down.
					if ((System.Windows.Forms.Keys.Alt & e.KeyData) == System.Windows.Forms.Keys.Alt && ((System.Windows.Forms.Keys.Down & e.KeyData) == System.Windows.Forms.Keys.Down || (System.Windows.Forms.Keys.Up & e.KeyData) == System.Windows.Forms.Keys.Up) || e.KeyData == System.Windows.Forms.Keys.F4)
					{
						this.DoCloseUp(true, true);
						e.Handled = true;
					}
					else
					{
						bool doCloseUp = false;
						MonthDropDown.MonthCalendarView currentView = this.CurrentView;
						// Undefined counts as Month view, so without the view tracking of
						// Utilities.IsVista Return always closes.
						bool isNonMonthView = currentView != MonthDropDown.MonthCalendarView.Month && currentView != MonthDropDown.MonthCalendarView.Undefined;
						switch (e.KeyData)
						{
							case System.Windows.Forms.Keys.Return:
								// In Year, Decade or Century view Return goes to the base calendar
								// instead of closing; Escape always closes.
								doCloseUp = !isNonMonthView;
								break;
							case System.Windows.Forms.Keys.Escape:
								doCloseUp = true;
								break;
						}
						if (doCloseUp)
						{
							this.DoCloseUp(true, true);
							e.Handled = true;
						}
						// The base handler still runs, even after a close.
						base.OnKeyDown(e);
					}
				}
			}
		}

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			if (this.editor.ElementBeingEdited != null)
			{
				this.editor.ElementBeingEdited.Editor.RaiseKeyUpEvent(e);
			}
			if (!e.Handled)
			{
				// Keys other than the four arrows re-read the native view, so currentView follows
				// view changes made from the keyboard.
				bool plus = e.KeyData == System.Windows.Forms.Keys.Up || e.KeyData == System.Windows.Forms.Keys.Down || e.KeyData == System.Windows.Forms.Keys.Left || e.KeyData == System.Windows.Forms.Keys.Right;
				if (!plus)
				{
					this.VerifyCurrentView();
				}
				base.OnKeyUp(e);
			}
		}

		/// <summary>
		/// Key presses go to the editor's KeyPress event; the calendar sees only unhandled ones.
		/// </summary>
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			if (this.editor.ElementBeingEdited != null)
			{
				this.editor.ElementBeingEdited.Editor.RaiseKeyPressEvent(e);
			}
			if (!e.Handled)
			{
				base.OnKeyPress(e);
			}
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			System.Windows.Forms.MonthCalendar.HitTestInfo info = base.HitTest(e.X, e.Y);
			if (info != null)
			{
				System.Windows.Forms.MonthCalendar.HitArea hitArea = info.HitArea;
				// Under IsVista, a title-background press following a press on Nowhere sets the
				// view to Year (1).
				if (this.lastMouseDownHitArea == System.Windows.Forms.MonthCalendar.HitArea.Nowhere && hitArea == System.Windows.Forms.MonthCalendar.HitArea.TitleBackground && Infragistics.Win.Utilities.IsVista)
				{
					this.currentView = 1;
				}
				// Recorded for OnMouseUp.
				this.lastMouseDownHitArea = hitArea;
			}
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			if (this.lastMouseDownHitArea != System.Windows.Forms.MonthCalendar.HitArea.TitleYear)
			{
				System.Windows.Forms.MonthCalendar.HitTestInfo info = base.HitTest(e.X, e.Y);
				// Only clicks on a day, an adjacent month's day, or the today link while today is
				// within bounds can commit and close.
				if (info.HitArea == System.Windows.Forms.MonthCalendar.HitArea.Date || info.HitArea == System.Windows.Forms.MonthCalendar.HitArea.NextMonthDate || info.HitArea == System.Windows.Forms.MonthCalendar.HitArea.PrevMonthDate || (info.HitArea == System.Windows.Forms.MonthCalendar.HitArea.TodayLink && this.TodayDate <= this.MaxDate && this.TodayDate >= this.MinDate))
				{
					// Flags that the user picked the originally shown date while the value was
					// invalid, so close-up still commits it.
					if (this.valueWasInvalidOnDropDown && (info.HitArea == System.Windows.Forms.MonthCalendar.HitArea.Date || info.HitArea == System.Windows.Forms.MonthCalendar.HitArea.TodayLink && Infragistics.Win.Utilities.IsVista) && this.SelectionStart == this.originalSelectedDate.Date)
					{
						this.dateWasSelectedByUser = true;
					}
					// A date held back from a non-Month view is committed once a day is clicked in
					// Month view, and then cleared.
					if (info.HitArea == System.Windows.Forms.MonthCalendar.HitArea.Date && this.CurrentView == MonthDropDown.MonthCalendarView.Month && this.lastAutomaticallySelectedDate.HasValue)
					{
						System.Windows.Forms.DateRangeEventArgs eventArgs = new System.Windows.Forms.DateRangeEventArgs(this.lastAutomaticallySelectedDate.Value, this.lastAutomaticallySelectedDate.Value);
						this.OnDateChanged(eventArgs);
						this.lastAutomaticallySelectedDate = default(System.Nullable<System.DateTime>);
					}
					// Closes only while currentView is 0, the Month value; clicks in other views
					// just navigate.
					bool viewChangingDateClicked = this.currentView != 0;
					if (!viewChangingDateClicked)
					{
						this.DoCloseUp(true, true);
					}
				}
			}
			base.OnMouseUp(e);
			// Under IsVista the view is re-read after the base calendar has handled the click.
			if (Infragistics.Win.Utilities.IsVista)
			{
				this.VerifyCurrentView();
			}
		}

		protected override void OnDateSelected(System.Windows.Forms.DateRangeEventArgs drevent)
		{
			base.OnDateSelected(drevent);
			// A DateChanged is forced when the editor value is invalid. It is also forced when the
			// raw text is empty and the single selected date equals SelectionStart, since the
			// selection did not change.
			if (!this.editor.IsValid || (string.IsNullOrEmpty(this.editor.GetText(Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw)) && drevent.Start == drevent.End && drevent.Start == this.SelectionStart))
			{
				this.OnDateChanged(new System.Windows.Forms.DateRangeEventArgs(drevent.Start, drevent.End));
			}
		}

		protected override void OnDateChanged(System.Windows.Forms.DateRangeEventArgs e)
		{
			System.DateTime start = e.Start;
			// The start is clamped to the calendar's bounds and becomes SelectionEnd.
			if (start > this.MaxDate)
			{
				start = this.MaxDate;
			}
			else
			{
				if (start < this.MinDate)
				{
					start = this.MinDate;
				}
			}
			this.SelectionEnd = start;
			// Committing happens only when a held date exists or this is not the editor's
			// lastMonthDropDown; otherwise only SelectionEnd moves and no DateChanged is raised.
			if (this.lastAutomaticallySelectedDate.HasValue || (this != this.editor.lastMonthDropDown))
			{
				this.lastAutomaticallySelectedDate = default(System.Nullable<System.DateTime>);
				switch (this.CurrentView)
				{
					// In Year, Decade or Century view the date is only held, without committing or
					// calling the base handler.
					case MonthDropDown.MonthCalendarView.Year:
					case MonthDropDown.MonthCalendarView.Decade:
					case MonthDropDown.MonthCalendarView.Century:
						this.lastAutomaticallySelectedDate = new System.Nullable<System.DateTime>(e.Start);
						return;
				}
				try
				{
					this.isInOnDateChanged = true;
					// Closing on deactivate is suspended while the editor is updated; finally
					// always resumes it and raises the base event.
					DropDownManager.SuspendCloseOnDeactivate();
					this.dateWasSelectedByUser = true;
					if (this.editor.ElementBeingEdited != null)
					{
						if (this.editor.IsDroppedDown)
						{
							this.editor.RaiseSelectionChangedEvent();
						}
						System.DateTime selectedDate = e.Start;
						try
						{
							object maskValue = this.editor.EditorWithMaskValue;
							if (maskValue != System.DBNull.Value)
							{
								System.DateTime currentDateValue = (System.DateTime)maskValue;
								// A time of day on the current value is kept: a current value of 5
								// March 10:30:00 and a picked 8 March give 8 March 10:30:00. Cast
								// failures are ignored and leave only the date.
								if (currentDateValue.Hour != 0 || currentDateValue.Minute != 0 || currentDateValue.Second != 0)
								{
									selectedDate = new System.DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, currentDateValue.Hour, currentDateValue.Minute, currentDateValue.Second);
								}
							}
						}
						catch
						{
						}
						// The result is clamped to the editor's MinDate and MaxDate, not the
						// calendar's.
						System.DateTime minDate = this.editor.MinDate;
						if (selectedDate < minDate)
						{
							selectedDate = minDate;
						}
						else
						{
							System.DateTime maxDate = this.editor.MaxDate;
							if (selectedDate > maxDate)
							{
								selectedDate = maxDate;
							}
						}
						this.editor.EditorWithMaskValue = selectedDate;
						if (this.editor.ElementBeingEdited != null)
						{
							// Child elements are dirtied so the edited element redraws with the
							// new value.
							this.editor.ElementBeingEdited.DirtyChildElements();
						}
					}
				}
				finally
				{
					base.OnDateChanged(e);
					this.isInOnDateChanged = false;
					DropDownManager.ResumeCloseOnDeactivate();
				}
			}
		}

		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			bool result;
			// Outside edit mode no key is an input key. Otherwise a key counts as input if the
			// base calendar, the owner's key mapping or the editor accepts it.
			if (this.editor == null || !this.editor.IsInEditMode)
			{
				result = false;
			}
			else
			{
				if (base.IsInputKey(keyData))
				{
					result = true;
				}
				else
				{
					if (this.editor.ElementBeingEdited.Owner.IsKeyMapped(keyData, this.editor.ElementBeingEdited))
					{
						result = true;
					}
					else
					{
						if (this.editor.IsInputKey(keyData))
						{
							result = true;
						}
						else
						{
							result = false;
						}
					}
				}
			}
			return result;
		}

		internal System.Drawing.Color VerifyColorOpacity(System.Drawing.Color color)
		{
			System.Drawing.Color result;
			if (base.GetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor))
			{
				result = color;
			}
			else
			{
				// Keeps the RGB and sets alpha to 255; a color with alpha 128 becomes fully
				// opaque.
				result = System.Drawing.Color.FromArgb(255, color);
			}
			return result;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		internal MonthDropDown.MonthCalendarView CurrentView
		{
			get
			{
				// Reports Undefined unless Utilities.IsVista, so callers treat that case like
				// Month view.
				return Infragistics.Win.Utilities.IsVista ? ((MonthDropDown.MonthCalendarView)this.currentView) : MonthDropDown.MonthCalendarView.Undefined;
			}
		}

		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// When the modifier tested by this mask is held, BeginInvoke posts VerifyCurrentView
			// so it runs after the wheel message has been processed.
			bool controlKeyPressed = 131072 == ((int)System.Windows.Forms.Control.ModifierKeys & 131072);
			if (controlKeyPressed)
			{
				base.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.VerifyCurrentView));
			}
		}

		private void VerifyCurrentView()
		{
			// Without a handle the stored view is left unchanged; otherwise the native control's
			// reply is stored as the raw view value.
			if (base.IsHandleCreated)
			{
				System.IntPtr res = NativeWindowMethods.SendMessage(base.Handle, 4118, System.IntPtr.Zero, System.IntPtr.Zero);
				this.currentView = res.ToInt32();
			}
		}
	}
}
