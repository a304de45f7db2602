using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using Infragistics.Shared;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win
{
	/// <summary>
	/// The base of the editors an owner (grid, tree, list, editor control) embeds: the editor turns an
	/// owner's value into elements that draw it, and, while one of its elements is in edit mode, edits
	/// the value and hands it back to the owner.
	/// </summary>
	public abstract partial class EmbeddableEditorBase : SubObjectBase
	{
		#region Private members

		private EmbeddableEditorOwnerBase defaultOwner;
		private EmbeddableUIElementBase elementBeingEdited;
		private IEditorDataFilter dataFilter;
		private bool isInEditMode;
		private bool inEnterEditMode;
		private bool inExitEditMode;

		/// <summary>
		/// The one editor control whose cancelled leave of edit mode takes the focus back; it is
		/// cleared when that control is entered again.
		/// </summary>
		internal static System.Windows.Forms.Control pendingCanceledEditModeControl;

		#endregion //Private members

		#region Constructor

		/// <summary>
		/// Creates an editor without a default owner.
		/// </summary>
		protected EmbeddableEditorBase() : this(null)
		{
		}

		/// <summary>
		/// Creates an editor whose default owner answers for elements of owners that do not.
		/// </summary>
		protected EmbeddableEditorBase(EmbeddableEditorOwnerBase defaultOwner)
		{
			this.defaultOwner = defaultOwner;
		}

		#endregion //Constructor

		#region Events

		/// <summary>Fired before the editor enters edit mode.</summary>
		public event CancelEventHandler BeforeEnterEditMode;
		/// <summary>Fired after the editor entered edit mode.</summary>
		public event EventHandler AfterEnterEditMode;
		/// <summary>Fired before the editor leaves edit mode.</summary>
		public event BeforeExitEditModeEventHandler BeforeExitEditMode;
		/// <summary>Fired after the editor left edit mode.</summary>
		public event EventHandler AfterExitEditMode;
		/// <summary>Fired when the value in edit mode changes.</summary>
		public event EventHandler ValueChanged;
		/// <summary>Fired when the text of the editor changes.</summary>
		public event EventHandler TextChanged;
		/// <summary>Fired when the mouse is pressed on an element of the editor.</summary>
		public event EmbeddableMouseDownEventHandler EmbeddableElementMouseDown;
		/// <summary>Fired when the editor has its drop down shown.</summary>
		public event EventHandler AfterDropDown;
		/// <summary>Fired when the drop down of the editor closed.</summary>
		public event EventHandler AfterCloseUp;
		/// <summary>Fired before the drop down of the editor shows.</summary>
		public event CancelEventHandler BeforeDropDown;

		#endregion //Events

		#region Properties

		/// <summary>The owner that answers for elements whose owner does not.</summary>
		public EmbeddableEditorOwnerBase DefaultOwner
		{
			get { return this.defaultOwner; }
			set { this.defaultOwner = value; }
		}

		/// <summary>The element in edit mode, or null.</summary>
		public EmbeddableUIElementBase ElementBeingEdited
		{
			get { return this.elementBeingEdited; }
		}

		/// <summary>True while an element of this editor is in edit mode.</summary>
		public bool IsInEditMode
		{
			get { return this.isInEditMode; }
		}

		/// <summary>True while the editor enters edit mode.</summary>
		protected internal bool IsEnteringEditMode
		{
			get { return this.inEnterEditMode; }
		}

		/// <summary>True while the editor leaves edit mode.</summary>
		protected internal bool IsExitingEditMode
		{
			get { return this.inExitEditMode; }
		}

		/// <summary>The filter that converts values between owner, editor and display.</summary>
		public IEditorDataFilter DataFilter
		{
			get { return this.dataFilter; }
			set { this.dataFilter = value; }
		}

		/// <summary>The value being edited.</summary>
		public virtual object Value
		{
			get
			{
				if (!this.isInEditMode)
					throw new InvalidOperationException(SR.GetString("LER_EmbeddableEditorBase_NotInEditMode"));
				return this.GetEditorValue();
			}
			set
			{
				if (!this.isInEditMode)
					throw new InvalidOperationException(SR.GetString("LER_EmbeddableEditorBase_NotInEditMode"));
				this.SetEditorValueInternal(value);
			}
		}

		/// <summary>The text being edited.</summary>
		public virtual string CurrentEditText
		{
			get { return this.isInEditMode ? this.DataValueToText(this.GetEditorValue(), this.elementBeingEdited.Owner, this.elementBeingEdited.OwnerContext) : string.Empty; }
		}

		/// <summary>True if the edited value is valid.</summary>
		public virtual bool IsValid
		{
			get { string message; return this.IsValidValue(out message); }
		}

		/// <summary>The type of the edited value; null when it is the owner's data type.</summary>
		public virtual Type ExpectedType
		{
			get { return this.expectedType; }
			set { this.expectedType = value; }
		}

		private Type expectedType;

		/// <summary>True if the editor can take the focus.</summary>
		public virtual bool CanFocus { get { return false; } }

		/// <summary>True if the editor has the focus.</summary>
		public virtual bool Focused { get { return false; } }

		/// <summary>True if the editor has a drop down.</summary>
		public virtual bool SupportsDropDown { get { return false; } }

		/// <summary>True if the drop down of the editor is shown.</summary>
		public virtual bool IsDroppedDown { get { return false; } }

		/// <summary>True if the editor edits text that can be selected.</summary>
		public virtual bool SupportsSelectableText { get { return false; } }

		/// <summary>True if the editor shows a value list.</summary>
		public virtual bool SupportsValueList { get { return false; } }

		/// <summary>True if the editor's element can size itself to its content while editing.</summary>
		public virtual bool SupportsAutoSizeEdit { get { return false; } }

		/// <summary>True if the editor wants the owner's key events.</summary>
		protected virtual bool WantsOwnerKeyEvents { get { return false; } }

		/// <summary>True if all text is selected when the editor gets the focus.</summary>
		protected internal virtual bool ShouldSelectAllTextOnFocus { get { return true; } }

		/// <summary>The value list of the editor.</summary>
		public virtual IValueList ValueList
		{
			get { return null; }
			set { }
		}

		/// <summary>The name the editor's shared objects take in the application style.</summary>
		internal virtual string SharedObjectName { get { return null; } }

		/// <summary>The text the editor selects.</summary>
		protected virtual string SelectedTextInternal { get { return string.Empty; } set { } }

		/// <summary>The start of the selection.</summary>
		protected virtual int SelectionStartInternal { get { return 0; } set { } }

		/// <summary>The length of the selection.</summary>
		protected virtual int SelectionLengthInternal { get { return 0; } set { } }

		/// <summary>The length of the text.</summary>
		protected virtual int TextLengthInternal { get { return 0; } }

		/// <summary>True if the editor supports spell checking.</summary>
		public virtual bool SupportsSpellChecking { get { return false; } }

		#endregion //Properties

		#region Edit mode

		/// <summary>Puts the element in edit mode.</summary>
		public bool EnterEditMode(EmbeddableUIElementBase element)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (this.isInEditMode)
				return this.elementBeingEdited == element;

			bool cancel = false;
			this.inEnterEditMode = true;
			try
			{
				element.OnBeforeEnterEditMode();

				// The editors read the element being edited (its owner and context) in
				// OnBeforeEnterEditMode, so it is set first and taken back when they cancel or fail.
				this.elementBeingEdited = element;
				this.isInEditMode = true;
				this.isInOnBeforeEnterEditMode = true;
				bool entered = false;
				try
				{
					this.OnBeforeEnterEditMode(ref cancel);
					entered = !cancel;
				}
				finally
				{
					this.isInOnBeforeEnterEditMode = false;
					if (!entered)
					{
						this.isInEditMode = false;
						this.elementBeingEdited = null;
					}
				}
				if (cancel)
					return false;

				element.Owner.editorInEditMode = this;
				this.OnAfterEnterEditMode();
			}
			finally
			{
				this.inEnterEditMode = false;
			}
			return true;
		}

		/// <summary>Takes the element being edited out of edit mode.</summary>
		public bool ExitEditMode(bool forceExit, bool applyChanges)
		{
			if (!this.isInEditMode)
				return true;

			bool cancel = false;
			this.inExitEditMode = true;
			try
			{
				this.OnBeforeExitEditMode(ref cancel, forceExit, applyChanges);
				if (cancel && !forceExit)
					return false;

				if (this.elementBeingEdited.Owner.editorInEditMode == this)
					this.elementBeingEdited.Owner.editorInEditMode = null;

				this.isInEditMode = false;
				this.elementBeingEdited = null;
				this.OnAfterExitEditMode();
			}
			finally
			{
				this.inExitEditMode = false;
			}
			return true;
		}

		/// <summary>Called before the editor enters edit mode.</summary>
		protected virtual void OnBeforeEnterEditMode(ref bool cancel)
		{
			if (this.BeforeEnterEditMode != null)
			{
				CancelEventArgs e = new CancelEventArgs(cancel);
				this.BeforeEnterEditMode(this, e);
				cancel = e.Cancel;
			}
		}

		/// <summary>Called after the editor entered edit mode.</summary>
		protected virtual void OnAfterEnterEditMode()
		{
			if (this.AfterEnterEditMode != null)
				this.AfterEnterEditMode(this, EventArgs.Empty);
		}

		/// <summary>Called before the editor leaves edit mode.</summary>
		protected virtual void OnBeforeExitEditMode(ref bool cancel, bool forceExit, bool applyChanges)
		{
			if (this.BeforeExitEditMode != null)
			{
				BeforeExitEditModeEventArgs e = new BeforeExitEditModeEventArgs(applyChanges, forceExit);
				e.Cancel = cancel;
				this.BeforeExitEditMode(this, e);
				cancel = e.Cancel;
			}
		}

		/// <summary>Called after the editor left edit mode.</summary>
		protected virtual void OnAfterExitEditMode()
		{
			if (this.AfterExitEditMode != null)
				this.AfterExitEditMode(this, EventArgs.Empty);
		}

		/// <summary>Raises ValueChanged.</summary>
		protected internal virtual void RaiseValueChangedEvent()
		{
			if (this.ValueChanged != null)
				this.ValueChanged(this, EventArgs.Empty);
		}

		/// <summary>Raises TextChanged.</summary>
		protected virtual void RaiseTextChangedEvent()
		{
			if (this.TextChanged != null)
				this.TextChanged(this, EventArgs.Empty);
		}

		#endregion //Edit mode

		#region Values

		/// <summary>The value the editor holds while in edit mode.</summary>
		protected abstract object GetEditorValue();

		/// <summary>Sets the value the editor holds while in edit mode.</summary>
		public virtual void SetEditorValueInternal(object newVal)
		{
		}

		/// <summary>True if the value being edited is valid.</summary>
		public virtual bool IsValidValue(out string errorMessage)
		{
			errorMessage = null;

			EmbeddableUIElementBase element = this.ElementBeingEdited;

			if (!this.IsInEditMode || element == null || element.Owner == null)
				return true;

			// The edited value must convert to the owner's data type and meet the owner's constraints.
			bool isValidConversion;
			object converted = this.GetDataFilteredDestinationValue(ConversionDirection.EditorToOwner, out isValidConversion, element.Owner, element.OwnerContext);

			if (!isValidConversion)
			{
				errorMessage = string.Format(System.Globalization.CultureInfo.CurrentCulture, "The value is not a valid {0}.", element.Owner.GetDataType(element.OwnerContext).Name);
				return false;
			}

			return this.EditorToOwnerValueSatisfiesConstraints(converted, out errorMessage, element.Owner, element.OwnerContext);
		}

		/// <summary>
		/// True if a value converted for the owner lies within the owner's minimum and maximum; else the message
		/// says which bound it passes.
		/// </summary>
		internal virtual bool EditorToOwnerValueSatisfiesConstraints(object convertedVal, out string errorMsg, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			errorMsg = null;

			IComparable value = convertedVal as IComparable;

			if (value == null || owner == null)
				return true;

			Type type = convertedVal.GetType();
			object min = this.ValueToDataValue(owner.GetMinValue(ownerContext), type, owner, ownerContext);
			object max = this.ValueToDataValue(owner.GetMaxValue(ownerContext), type, owner, ownerContext);

			if (min != null && !(min is DBNull) && value.CompareTo(min) < 0)
			{
				errorMsg = string.Format(System.Globalization.CultureInfo.CurrentCulture, "The value is less than the minimum {0}.", min);
				return false;
			}

			if (max != null && !(max is DBNull) && value.CompareTo(max) > 0)
			{
				errorMsg = string.Format(System.Globalization.CultureInfo.CurrentCulture, "The value is greater than the maximum {0}.", max);
				return false;
			}

			return true;
		}

		/// <summary>True if the editor can edit values of the type.</summary>
		public abstract bool CanEditType(Type type);

		/// <summary>True if the editor can draw values of the type.</summary>
		public abstract bool CanRenderType(Type type);

		/// <summary>The text for a data value, with the owner's format.</summary>
		public virtual string DataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return this.DataValueToText(valueToConvert, owner, ownerContext, true);
		}

		/// <summary>True if the two values are the same value.</summary>
		public static bool AreValuesEqual(object x, object y)
		{
			if (x == null || x is DBNull)
				return y == null || y is DBNull;
			return x.Equals(y);
		}

		/// <summary>
		/// Converts a value in the given direction: the data filter first, when there is one, and the
		/// editor's own conversion when the filter does not handle it.
		/// </summary>
		/// <summary>
		/// The value converted in the direction through the data filter (whatever the conversion's outcome).
		/// </summary>
		public object GetDataFilteredDestinationValue(object sourceVal, ConversionDirection direction, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			bool isValidConversion;

			return this.GetDataFilteredDestinationValue(sourceVal, direction, out isValidConversion, owner, ownerContext);
		}

		/// <summary>
		/// The owner's or editor's value (as <see cref="GetDataFilteredDestinationValue(ConversionDirection, EmbeddableEditorOwnerBase, object)"/>)
		/// converted in the direction, and whether the conversion succeeded.
		/// </summary>
		public object GetDataFilteredDestinationValue(ConversionDirection direction, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			object sourceVal;

			if ((direction == ConversionDirection.EditorToOwner || direction == ConversionDirection.EditorToDisplay) && this.IsInEditMode)
				sourceVal = this.GetEditorValue();
			else if (direction == ConversionDirection.DisplayToEditor && this.IsInEditMode)
				sourceVal = this.CurrentEditText;
			else
				sourceVal = owner != null ? owner.GetValue(ownerContext) : null;

			return this.GetDataFilteredDestinationValue(sourceVal, direction, out isValidConversion, owner, ownerContext);
		}

		/// <summary>
		/// As the overload, and the converted value checked against the destination: the message says why
		/// a value is refused (null if it is taken).
		/// </summary>
		public object GetDataFilteredDestinationValue(ConversionDirection direction, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext, out string message)
		{
			object converted = this.GetDataFilteredDestinationValue(direction, out isValidConversion, owner, ownerContext);

			message = null;
			if (isValidConversion)
				isValidConversion = this.IsDestinationValueValid(direction, converted, owner, ownerContext, out message);

			return converted;
		}

		/// <summary>
		/// The owner's value (or, in edit mode, the editor's for the editor-side directions) converted in
		/// the direction through the data filter.
		/// </summary>
		public object GetDataFilteredDestinationValue(ConversionDirection direction, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			object sourceVal;

			if ((direction == ConversionDirection.EditorToOwner || direction == ConversionDirection.EditorToDisplay) && this.IsInEditMode)
				sourceVal = this.GetEditorValue();
			else
				sourceVal = owner != null ? owner.GetValue(ownerContext) : null;

			bool isValidConversion;

			return this.GetDataFilteredDestinationValue(sourceVal, direction, out isValidConversion, owner, ownerContext);
		}

		public object GetDataFilteredDestinationValue(object sourceVal, ConversionDirection direction, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			bool dataFilterHandled;
			string message;

			return this.GetDataFilteredDestinationValue(sourceVal, direction, out dataFilterHandled, owner, ownerContext, out message, false, true, out isValidConversion);
		}

		/// <summary>
		/// Converts the value in the direction through the data filter, and says whether the filter handled it. When
		/// it did not, the editor's own conversion runs only with convertWhenNotHandled (else the value comes back
		/// unchanged); with validate the converted value is checked against the destination, the message saying why
		/// a value is refused.
		/// </summary>
		public object GetDataFilteredDestinationValue(object sourceVal, ConversionDirection direction, out bool dataFilterHandled, EmbeddableEditorOwnerBase owner, object ownerContext, out string message, bool validate, bool convertWhenNotHandled, out bool isValidConversion)
		{
			Type destinationType = direction == ConversionDirection.EditorToOwner ? owner.GetDataType(ownerContext) : (direction == ConversionDirection.EditorToDisplay ? typeof(string) : null);
			object converted = sourceVal;
			dataFilterHandled = false;
			isValidConversion = true;
			message = null;
			if (this.dataFilter != null)
			{
				EditorDataFilterConvertArgs args = new EditorDataFilterConvertArgs(this, direction, sourceVal, destinationType, owner, ownerContext);
				object filtered = this.dataFilter.Convert(args);
				this.dfCache.CanHandle[(int)direction] = args.Handled ? DefaultableBoolean.True : DefaultableBoolean.False;
				if (args.Handled)
				{
					dataFilterHandled = true;
					isValidConversion = args.IsValid;
					converted = filtered;
				}
			}
			if (!dataFilterHandled && convertWhenNotHandled)
				converted = this.GetAutoConvertedDestinationValue(direction, sourceVal, destinationType, out isValidConversion, owner, ownerContext);
			if (validate && isValidConversion)
				isValidConversion = this.IsDestinationValueValid(direction, converted, owner, ownerContext, out message);
			return converted;
		}

		/// <summary>
		/// What the data filter answered for each conversion direction the last time it was asked
		/// (Default until then).
		/// </summary>
		internal sealed class DataFilterCache
		{
			internal readonly DefaultableBoolean[] CanHandle = new DefaultableBoolean[4];
		}

		internal readonly DataFilterCache dfCache = new DataFilterCache();

		/// <summary>
		/// Whether the data filter handled the conversion in the direction the last time it was asked (Default until then).
		/// </summary>
		internal DefaultableBoolean CanHandleConversionInternal(ConversionDirection direction)
		{
			return this.dfCache.CanHandle[(int)direction];
		}

		/// <summary>Converts a value to the type of the destination.</summary>
		protected virtual object GetAutoConvertedDestinationValue(ConversionDirection direction, object sourceVal, Type destinationType, out bool isValidConversion, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			isValidConversion = true;
			if (sourceVal == null || destinationType == null || sourceVal is DBNull || destinationType.IsInstanceOfType(sourceVal))
				return sourceVal;
			try
			{
				if (destinationType == typeof(string))
					return sourceVal.ToString();
				return Convert.ChangeType(sourceVal, Nullable.GetUnderlyingType(destinationType) ?? destinationType, System.Globalization.CultureInfo.CurrentCulture);
			}
			catch (Exception)
			{
				isValidConversion = false;
				return null;
			}
		}

		#endregion //Values

		#region Elements

		/// <summary>The type of the element this editor draws with.</summary>
		public abstract Type GetEmbeddableElementType();

		/// <summary>
		/// The element that draws the owner's value: the previous element when it is of this editor's
		/// type, else a new one.
		/// </summary>
		public abstract EmbeddableUIElementBase GetEmbeddableElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip, EmbeddableUIElementBase previousElement);

		/// <summary>A copy of this editor with the given default owner.</summary>
		public abstract EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner);

		/// <summary>Takes over the settings of another editor.</summary>
		protected virtual void InitializeFrom(EmbeddableEditorBase source)
		{
			this.dataFilter = source.dataFilter;
		}

		/// <summary>The size the element needs for the value.</summary>
		protected virtual Size GetSize(ref EditorSizeInfo sizeInfo)
		{
			return Size.Empty;
		}

		/// <summary>
		/// Keeps one graphics object for the text the editor measures until <see cref="EndGdiTextMeasurementCaching"/>,
		/// as when the values of many cells are measured in a row; the calls nest.
		/// </summary>
		public void BeginGdiTextMeasurementCaching()
		{
			DrawUtility.BeginGraphicsCaching();
		}

		/// <summary>Ends what <see cref="BeginGdiTextMeasurementCaching"/> began.</summary>
		public void EndGdiTextMeasurementCaching()
		{
			DrawUtility.EndGraphicsCaching();
		}

		/// <summary>The accessible object of an element of this editor.</summary>
		public virtual AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return new EmbeddableEditorAccessibleObject(parent, this, owner, ownerContext);
		}

		/// <summary>The UI automation provider of an element of this editor.</summary>
		public virtual EmbeddableEditorUIAProviderStub CreateUIAutomationProvider(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return null;
		}

		/// <summary>True if the key is one the editor handles itself.</summary>
		public virtual bool IsInputKey(Keys keyData)
		{
			return false;
		}

		/// <summary>Gives the focus to the editor.</summary>
		public virtual bool Focus()
		{
			return false;
		}

		/// <summary>Shows the drop down of the element being edited.</summary>
		public bool DropDown()
		{
			if (!this.isInEditMode || !this.SupportsDropDown || this.IsDroppedDown)
				return false;
			bool cancel = false;
			this.OnBeforeDropDown(ref cancel);
			if (cancel || !this.DoDropDown())
				return false;
			this.OnAfterDropDown();
			return true;
		}

		/// <summary>Closes the drop down.</summary>
		public void CloseUp()
		{
			if (!this.IsDroppedDown)
				return;
			this.DoCloseUp();
			this.OnAfterCloseUp();
		}

		/// <summary>Shows the drop down; false when there is none to show.</summary>
		protected virtual bool DoDropDown()
		{
			return false;
		}

		/// <summary>Closes the drop down.</summary>
		protected virtual void DoCloseUp()
		{
		}

		/// <summary>Called before the drop down shows.</summary>
		protected virtual void OnBeforeDropDown(ref bool cancel)
		{
			if (this.BeforeDropDown != null)
			{
				CancelEventArgs e = new CancelEventArgs(cancel);
				this.BeforeDropDown(this, e);
				cancel = e.Cancel;
			}
		}

		/// <summary>Called after the drop down showed.</summary>
		protected virtual void OnAfterDropDown()
		{
			if (this.AfterDropDown != null)
				this.AfterDropDown(this, EventArgs.Empty);
		}

		/// <summary>Called after the drop down closed.</summary>
		protected virtual void OnAfterCloseUp()
		{
			if (this.AfterCloseUp != null)
				this.AfterCloseUp(this, EventArgs.Empty);
		}

		/// <summary>Merges the appearance the value calls for (a value list item's, ...); none by default.</summary>
		public virtual void ApplyValueAppearance(ref AppearanceData appData, ref AppearancePropFlags resolveFlags, object dataVal, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
		}

		/// <summary>True if the editor compares the owner's values by value rather than by text.</summary>
		public virtual bool ComparesByValue(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return false;
		}

		/// <summary>
		/// The text for a data value, with or without the owner's format: the value converted for display (the
		/// editors that override the short form call this one, so it converts rather than calls back).
		/// </summary>
		public virtual string DataValueToText(object valueToConvert, EmbeddableEditorOwnerBase owner, object ownerContext, bool applyFormatString)
		{
			// Without a data filter, the owner's format applies to a value that formats itself (numbers, dates).
			if (applyFormatString && null == this.dataFilter && null != owner && valueToConvert is IFormattable)
			{
				string format;
				IFormatProvider provider;
				owner.GetFormatInfo(ownerContext, out format, out provider);

				if (!string.IsNullOrEmpty(format))
					return ((IFormattable)valueToConvert).ToString(format, provider);
			}

			bool isValid;
			object text = this.GetDataFilteredDestinationValue(valueToConvert, ConversionDirection.EditorToDisplay, out isValid, owner, ownerContext);
			return text == null || text is DBNull ? string.Empty : text.ToString();
		}

		/// <summary>The value shown while in edit mode.</summary>
		protected virtual string GetDisplayValue()
		{
			object value = this.isInEditMode ? this.GetEditorValue() : null;
			return value == null || value is DBNull ? string.Empty : value.ToString();
		}

		/// <summary>The object a spell checker checks, or null.</summary>
		public virtual object GetSpellCheckTarget()
		{
			return null;
		}

		/// <summary>True if the converted value is one the destination takes; else the message says why.</summary>
		protected virtual bool IsDestinationValueValid(ConversionDirection direction, object destinationVal, EmbeddableEditorOwnerBase owner, object ownerContext, out string message)
		{
			message = null;
			return true;
		}

		/// <summary>Called when the DPI of the editor's control changed.</summary>
		internal virtual void NotifyDpiChanged()
		{
		}

		/// <summary>True while OnBeforeEnterEditMode runs.</summary>
		internal bool isInOnBeforeEnterEditMode;

		private int lastDpi;

		/// <summary>
		/// Tells the editor of a DPI other than the one it last drew for (its cached images are then
		/// made again).
		/// </summary>
		internal void VerifyDpi(int dpi)
		{
			if (dpi == this.lastDpi)
				return;

			bool changed = this.lastDpi != 0;

			this.lastDpi = dpi;

			if (changed)
				this.NotifyDpiChanged();
		}

		/// <summary>The ink provider of the owner's control (through its control element).</summary>
		protected IInkProvider GetInkProvider(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			Control control = owner != null ? owner.GetControl(ownerContext) : null;

			return control != null ? InkProviderManager.GetInkProvider(control) : null;
		}

		/// <summary>Handles a key message the owner forwards; false when not handled.</summary>
		protected internal virtual bool ProcessForwardedKeyMessage(ref Message m)
		{
			return false;
		}

		/// <summary>Merges the appearance the owner gives the null text; none by default.</summary>
		internal virtual void ResolveOwnerNullTextAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
		}

		/// <summary>True if the editor shows the ink button for the ink provider.</summary>
		public virtual bool ResolveShowInkButton(IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return false;
		}

		/// <summary>Hands the editor a key the owner received while the editor is in edit mode.</summary>
		internal void ProcessOwnerKeyDown(KeyEventArgs e)
		{
			this.OnOwnerKeyDown(e);
		}

		/// <summary>Hands the editor a key release the owner received while the editor is in edit mode.</summary>
		internal void ProcessOwnerKeyUp(KeyEventArgs e)
		{
			this.OnOwnerKeyUp(e);
		}

		/// <summary>Hands the editor a character the owner received while the editor is in edit mode.</summary>
		internal void ProcessOwnerKeyPress(KeyPressEventArgs e)
		{
			this.OnOwnerKeyPress(e);
		}

		/// <summary>Called when the owner gets a key down while the editor is in edit mode.</summary>
		protected virtual void OnOwnerKeyDown(KeyEventArgs e)
		{
		}

		/// <summary>Called when the owner gets a key up while the editor is in edit mode.</summary>
		protected virtual void OnOwnerKeyUp(KeyEventArgs e)
		{
		}

		/// <summary>Called when the owner gets a key press while the editor is in edit mode.</summary>
		protected virtual void OnOwnerKeyPress(KeyPressEventArgs e)
		{
		}

		/// <summary>Called when the object is disposed.</summary>
		protected override void OnDispose()
		{
			if (this.isInEditMode)
				this.ExitEditMode(true, false);
		}

		#endregion //Elements

		#region Nested types

		#region Key events, selection and shared object name

		/// <summary>Raised when a key goes down in the element being edited.</summary>
		public event KeyEventHandler KeyDown;

		/// <summary>Raised when a key goes up in the element being edited.</summary>
		public event KeyEventHandler KeyUp;

		/// <summary>Raised when a character is typed in the element being edited.</summary>
		public event KeyPressEventHandler KeyPress;

		/// <summary>Raised when the selection in the editor's list changes.</summary>
		public event EventHandler SelectionChanged;

		/// <summary>Raises <see cref="SelectionChanged"/>.</summary>
		protected internal virtual void RaiseSelectionChangedEvent()
		{
			EventHandler handler = this.SelectionChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// The value as a data value of the type: converted (typed text parsed) with the owner's format provider;
		/// null when it does not convert.
		/// </summary>
		protected internal object ValueToDataValue(object value, Type destinationType, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			string format = null;
			IFormatProvider provider = null;

			if (owner != null)
				owner.GetFormatInfo(ownerContext, out format, out provider);

			return ValueConstraint.ValueToDataValue(value, destinationType, provider, null);
		}

		/// <summary>
		/// The value as a data value of the owner's data type (see the overload with a type).
		/// </summary>
		protected internal object ValueToDataValue(object value, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return this.ValueToDataValue(value, owner != null ? owner.GetDataType(ownerContext) : null, owner, ownerContext);
		}

		/// <summary>
		/// Adds the borders the owner draws around the element to the size.
		/// </summary>
		protected void AdjustSizeForOwnerBorders(EmbeddableEditorOwnerBase owner, object ownerContext, ref Size size)
		{
			UIElementBorderStyle borderStyle;

			if (owner == null || !owner.GetBorderStyle(ownerContext, out borderStyle))
				return;

			UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths(borderStyle);

			size.Width += widths.Left + widths.Right;
			size.Height += widths.Top + widths.Bottom;
		}

		/// <summary>
		/// Throws when the editor is not in edit mode (the value can only be set while editing).
		/// </summary>
		protected void EnsureInEditMode()
		{
			if (!this.IsInEditMode || this.ElementBeingEdited == null)
				throw new InvalidOperationException(Infragistics.Shared.SR.GetString("LE_InvalidOperationException_NotInEditMode"));
		}

		/// <summary>Raises <see cref="EmbeddableElementMouseDown"/>.</summary>
		internal void RaiseEmbeddableElementMouseDown(EmbeddableMouseDownEventArgs e)
		{
			EmbeddableMouseDownEventHandler handler = this.EmbeddableElementMouseDown;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>Raises <see cref="KeyDown"/>.</summary>
		protected internal virtual void RaiseKeyDownEvent(KeyEventArgs e)
		{
			KeyEventHandler handler = this.KeyDown;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>Raises <see cref="KeyUp"/>.</summary>
		protected internal virtual void RaiseKeyUpEvent(KeyEventArgs e)
		{
			KeyEventHandler handler = this.KeyUp;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>Raises <see cref="KeyPress"/>.</summary>
		protected internal virtual void RaiseKeyPressEvent(KeyPressEventArgs e)
		{
			KeyPressEventHandler handler = this.KeyPress;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>The start of the selected text while editing (0 for editors without text).</summary>
		public virtual int SelectionStart
		{
			get { return this.SelectionStartInternal; }
			set { this.SelectionStartInternal = value; }
		}

		/// <summary>The length of the selected text while editing (0 for editors without text).</summary>
		public virtual int SelectionLength
		{
			get { return this.SelectionLengthInternal; }
			set { this.SelectionLengthInternal = value; }
		}

		/// <summary>The selected text while editing; setting it replaces the selection.</summary>
		public string SelectedText
		{
			get { return this.SelectedTextInternal; }
			set { this.SelectedTextInternal = value; }
		}

		/// <summary>The length of the text while editing.</summary>
		public int TextLength
		{
			get { return this.TextLengthInternal; }
		}

		/// <summary>Selects all the text while editing.</summary>
		public void SelectAll()
		{
			this.SelectionStart = 0;
			this.SelectionLength = this.TextLengthInternal;
		}

		private string editorSharedObjectName;

		/// <summary>
		/// The name of the editor's shared object in a style set (e.g. "DateTimeEditor"), which styles
		/// the editor's own properties.
		/// </summary>
		protected internal string EditorSharedObjectName
		{
			get { return this.editorSharedObjectName; }
			set { this.editorSharedObjectName = value; }
		}

		/// <summary>
		/// Tells the editor that its control's touch metrics were turned on or off: the element being edited lays
		/// its parts out again at the new sizes.
		/// </summary>
		internal virtual void OnTouchMetricsChanged(bool touchMetricsEnabled)
		{
			EmbeddableUIElementBase element = this.ElementBeingEdited;

			if (null != element)
				element.DirtyChildElements();
		}

		/// <summary>
		/// True when the owner's control (or its container) has a touch provider in touch mode, which
		/// enlarges the editor's buttons.
		/// </summary>
		protected internal bool AreTouchMetricsEnabled(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			Control control = owner != null ? owner.GetControl(ownerContext) : null;

			return control != null && Infragistics.Win.Touch.TouchProviderManager.AreTouchMetricsEnabled(control);
		}

		#endregion // Key events, selection and shared object name

		#region Appearance helpers of the elements

		/// <summary>
		/// The appearance of an element shown as a tool tip: the tool tip colours for what is not set.
		/// </summary>
		internal static void ApplyToolTipAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, EmbeddableUIElementBase element)
		{
			if ((requestedPropFlags & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = SystemColors.Info;
				requestedPropFlags &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedPropFlags & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = SystemColors.InfoText;
				requestedPropFlags &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// The colours the element's display style gives its edit area (the Office and Vista styles'
		/// editor colours from their colour tables) for what is not set.
		/// </summary>
		internal static void MergeDisplayStyleAppearance(EmbeddableElementDisplayStyle displayStyle, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags, EmbeddableUIElementBase element)
		{
			MicrosoftColorTable colors = null;

			switch (displayStyle)
			{
				case EmbeddableElementDisplayStyle.Office2003:
					colors = Office2003ColorTable.Colors;
					break;
				case EmbeddableElementDisplayStyle.VisualStudio2005:
					colors = VisualStudio2005ColorTable.Colors;
					break;
				case EmbeddableElementDisplayStyle.Office2007:
					colors = Office2007ColorTable.Colors;
					break;
				case EmbeddableElementDisplayStyle.WindowsVista:
					colors = WindowsVistaColorTable.Colors;
					break;
				case EmbeddableElementDisplayStyle.ScenicRibbon:
					colors = ScenicRibbonColorTable.Colors;
					break;
				case EmbeddableElementDisplayStyle.Office2010:
					colors = Office2010ColorTable.Colors;
					break;
				case EmbeddableElementDisplayStyle.Office2013:
					colors = Office2013ColorTable.Colors;
					break;
			}

			if (colors == null)
				return;

			bool enabled = element == null || element.Enabled;

			if ((requestedPropFlags & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = enabled ? colors.EditorBackColor : colors.EditorBackColorDisabled;
				requestedPropFlags &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedPropFlags & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = enabled ? colors.EditorForeColor : colors.EditorForeColorDisabled;
				requestedPropFlags &= ~AppearancePropFlags.ForeColor;
			}

			if ((requestedPropFlags & AppearancePropFlags.BorderColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
			{
				appearance.BorderColor = colors.EditorBorder;
				requestedPropFlags &= ~AppearancePropFlags.BorderColor;
			}
		}

		/// <summary>
		/// The window colours a themed edit area draws with, for what is not set (themes are used only
		/// where the system supports them).
		/// </summary>
		internal static void MergeThemedEditAreaAppearance(EmbeddableUIElementBase element, ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			if (!XPThemes.ThemesSupported || !XPThemes.IsAppThemed)
				return;

			bool enabled = element == null || element.Enabled;

			if ((requestedPropFlags & AppearancePropFlags.BackColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
			{
				appearance.BackColor = enabled ? SystemColors.Window : SystemColors.Control;
				requestedPropFlags &= ~AppearancePropFlags.BackColor;
			}
		}

		#endregion // Appearance helpers of the elements

		/// <summary>What the owner asks the size of an element for.</summary>
		public struct EditorSizeInfo
		{
			/// <summary>The owner of the element.</summary>
			public EmbeddableEditorOwnerBase Owner;
			/// <summary>The owner's context of the element.</summary>
			public object OwnerContext;
			/// <summary>The value to size.</summary>
			public object Value;
			/// <summary>True to reserve space for the edit elements.</summary>
			public bool ReserveSpaceForEditElements;
			/// <summary>The widest the element may be.</summary>
			public int MaxWidth;
			/// <summary>The graphics to measure with.</summary>
			public Graphics Graphics;
			/// <summary>True to size the value alone, without the edit elements.</summary>
			public bool ValueOnly;
			/// <summary>True for the full size (the whole text, not only what fits).</summary>
			public bool Full;
			/// <summary>True to include the borders.</summary>
			public bool IncludeBorders;
			/// <summary>The widest the text may be.</summary>
			public int MaxTextWidth;
			/// <summary>The tallest the element may be.</summary>
			public int MaxHeight;
			/// <summary>True when the size is for a tool tip.</summary>
			public bool IsToolTip;
		}

		/// <summary>The accessible object of an element of an editor.</summary>
		public class EmbeddableEditorAccessibleObject : AccessibleObjectWrapper
		{
			private AccessibleObject parent;
			private EmbeddableEditorBase editor;
			private EmbeddableEditorOwnerBase owner;
			private object ownerContext;

			/// <summary>Creates the accessible object.</summary>
			public EmbeddableEditorAccessibleObject(AccessibleObject parent, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext)
			{
				this.parent = parent;
				this.editor = editor;
				this.owner = owner;
				this.ownerContext = ownerContext;
			}

			/// <summary>The editor.</summary>
			public EmbeddableEditorBase Editor { get { return this.editor; } }
			/// <summary>The owner.</summary>
			public EmbeddableEditorOwnerBase Owner { get { return this.owner; } }
			/// <summary>The owner's context.</summary>
			public object OwnerContext { get { return this.ownerContext; } }
			/// <summary>The parent.</summary>
			public override AccessibleObject Parent { get { return this.parent; } }

			/// <summary>The element of the editor for the owner's context, or null.</summary>
			public EmbeddableUIElementBase UIElement
			{
				get
				{
					if (this.cachedUIElement != null)
						return this.cachedUIElement;

					return this.owner != null ? this.owner.GetEditorElement(this.ownerContext) : null;
				}
			}

			private EmbeddableUIElementBase cachedUIElement;

			/// <summary>Keeps the owner's element for the calls that follow (until released).</summary>
			protected void CacheUIElement()
			{
				this.cachedUIElement = this.owner != null ? this.owner.GetEditorElement(this.ownerContext) : null;
			}

			/// <summary>Lets go of the element kept by <see cref="CacheUIElement"/>.</summary>
			protected void ReleaseCachedUIElement()
			{
				this.cachedUIElement = null;
			}

			/// <summary>True while the editor edits this object's owner context.</summary>
			public bool IsInEditMode
			{
				get { return this.editor.IsInEditMode && this.editor.ElementBeingEdited != null && this.editor.ElementBeingEdited.OwnerContext == this.ownerContext; }
			}

			/// <summary>Puts the owner's element in edit mode.</summary>
			public bool EnterEditMode()
			{
				if (this.IsInEditMode)
					return true;

				EmbeddableUIElementBase element = this.UIElement;

				return element != null && this.editor.EnterEditMode(element);
			}

			/// <summary>True when the focused item can be in this object: its element is being edited.</summary>
			protected bool CanContainFocusedItem()
			{
				return this.IsInEditMode;
			}

			/// <summary>The control that shows the element.</summary>
			protected override Control GetMarshallingControl()
			{
				return this.owner != null ? this.owner.GetControl(this.ownerContext) : null;
			}

			/// <summary>The screen bounds of the element.</summary>
			public override Rectangle Bounds
			{
				get { return this.GetScreenRect(this.UIElement); }
			}

			/// <summary>The value list the element shows, or null.</summary>
			protected virtual IValueList ValueList
			{
				get { return this.owner != null ? this.owner.GetValueList(this.ownerContext) : null; }
			}

			/// <summary>The index of a child accessible object among the children, or -1.</summary>
			protected virtual int IndexOf(AccessibleObjectWrapper child)
			{
				int count = this.GetChildCount();
				for (int i = 0; i < count; i++)
				{
					if (this.GetChild(i) == child)
						return i;
				}
				return -1;
			}

			/// <summary>The child next to a child in the direction, or null.</summary>
			protected internal virtual AccessibleObject PerformChildNavigation(AccessibleObjectWrapper child, AccessibleNavigation direction)
			{
				int index = this.IndexOf(child);
				if (index < 0)
					return null;
				switch (direction)
				{
					case AccessibleNavigation.Next:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Down:
						return index + 1 < this.GetChildCount() ? this.GetChild(index + 1) : null;
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Up:
						return index > 0 ? this.GetChild(index - 1) : null;
				}
				return null;
			}

			/// <summary>The screen rectangle of an element of the owner's control.</summary>
			internal Rectangle GetScreenRect(UIElement element)
			{
				Control control = this.GetMarshallingControl();
				if (element == null || control == null || control.IsDisposed)
					return Rectangle.Empty;
				return control.RectangleToScreen(element.Rect);
			}

			/// <summary>The accessible object of a part of an editor's element (a button, an item, ...).</summary>
			public abstract class EditorChildAccessibleObject : AccessibleObjectWrapper
			{
				private EmbeddableEditorAccessibleObject parent;

				/// <summary>Creates the accessible object of a part.</summary>
				protected EditorChildAccessibleObject(EmbeddableEditorAccessibleObject parent)
				{
					this.parent = parent;
				}

				/// <summary>The accessible object of the editor's element.</summary>
				public override AccessibleObject Parent { get { return this.parent; } }

				/// <summary>The accessible object of the editor's element.</summary>
				protected EmbeddableEditorAccessibleObject EditorAccessibleObject { get { return this.parent; } }

				/// <summary>The editor's accessible object this child belongs to.</summary>
				protected internal EmbeddableEditorAccessibleObject InternalParent { get { return this.parent; } }

				/// <summary>The control that shows the editor's element.</summary>
				protected override Control GetMarshallingControl()
				{
					return this.parent.GetMarshallingControl();
				}

				/// <summary>The screen bounds of the part's element.</summary>
				public override Rectangle Bounds
				{
					get { return this.parent.GetScreenRect(this.parent.GetChildUIElement(this)); }
				}

				/// <summary>The element of the part, as the editor's accessible object finds it, or null.</summary>
				protected internal UIElement UIElement
				{
					get { return this.parent.GetChildUIElement(this); }
				}
			}

			/// <summary>The accessible object of the drop down button of an editor.</summary>
			public class DropDownButtonAccessibleObject : EditorChildAccessibleObject
			{
				/// <summary>Creates the accessible object.</summary>
				public DropDownButtonAccessibleObject(EmbeddableEditorAccessibleObject parent) : base(parent)
				{
				}

				/// <summary>A push button.</summary>
				public override AccessibleRole Role { get { return AccessibleRole.PushButton; } }

				/// <summary>Press.</summary>
				public override string DefaultAction
				{
					get { return SR.GetString("DefaultAction_Press"); }
				}

				/// <summary>Shows or closes the drop down.</summary>
				public override void DoDefaultAction()
				{
					EmbeddableEditorBase editor = this.EditorAccessibleObject.Editor;
					if (editor.IsDroppedDown)
						editor.CloseUp();
					else
					{
						EmbeddableUIElementBase element = this.EditorAccessibleObject.UIElement;
						if (element != null && !editor.IsInEditMode)
							editor.EnterEditMode(element);
						editor.DropDown();
					}
				}
			}

			/// <summary>The accessible object of the value list of an editor.</summary>
			public class ValueListAccessibleObject : EditorChildAccessibleObject
			{
				/// <summary>Creates the accessible object.</summary>
				public ValueListAccessibleObject(EmbeddableEditorAccessibleObject parent) : base(parent)
				{
				}

				/// <summary>A list.</summary>
				public override AccessibleRole Role { get { return AccessibleRole.List; } }

				/// <summary>The number of items.</summary>
				public override int GetChildCount()
				{
					IValueList list = this.EditorAccessibleObject.ValueList;
					return list != null ? list.ItemCount : 0;
				}
			}

			/// <summary>The accessible object of the ink button of an editor.</summary>
			public class InkPopupButtonAccessibleObject : EditorChildAccessibleObject
			{
				/// <summary>Creates the accessible object.</summary>
				public InkPopupButtonAccessibleObject(EmbeddableEditorAccessibleObject parent) : base(parent)
				{
				}

				/// <summary>A push button.</summary>
				public override AccessibleRole Role { get { return AccessibleRole.PushButton; } }
			}
		}

		/// <summary>The UI automation provider of an element of an editor.</summary>
		public abstract class EmbeddableEditorUIAProviderStub : FragmentUIAProviderStub, IValueProvider
		{
			private FragmentUIAProviderStub parent;
			private FragmentRootUIAProviderStub fragmentRoot;
			private EmbeddableEditorBase editor;
			private EmbeddableEditorOwnerBase editorOwner;
			private object editorOwnerContext;

			/// <summary>Creates the provider.</summary>
			protected EmbeddableEditorUIAProviderStub(FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext)
				: base(editorOwnerContext ?? editor)
			{
				this.parent = parent;
				this.fragmentRoot = fragmentRoot;
				this.editor = editor;
				this.editorOwner = editorOwner;
				this.editorOwnerContext = editorOwnerContext;
			}

			/// <summary>The editor.</summary>
			public EmbeddableEditorBase Editor { get { return this.editor; } }
			/// <summary>The owner of the editor.</summary>
			public EmbeddableEditorOwnerBase EditorOwner { get { return this.editorOwner; } }
			/// <summary>The owner's context.</summary>
			public object EditorOwnerContext { get { return this.editorOwnerContext; } }
			/// <summary>The root provider the element stands under.</summary>
			public FragmentRootUIAProviderStub FragmentRootStub { get { return this.fragmentRoot; } }
			/// <summary>The element of the editor for the owner's context.</summary>
			public EmbeddableUIElementBase UIElement { get { return this.editorOwner != null ? this.editorOwner.GetEditorElement(this.editorOwnerContext) : null; } }
			/// <summary>True while the element is in edit mode.</summary>
			public bool IsInEditMode { get { return this.editor.IsInEditMode && this.editor.ElementBeingEdited != null && this.editor.ElementBeingEdited.OwnerContext == this.editorOwnerContext; } }

			/// <summary>Puts the owner's element in edit mode.</summary>
			public bool EnterEditMode()
			{
				if (this.IsInEditMode)
					return true;

				EmbeddableUIElementBase element = this.UIElement;

				return element != null && this.editor.EnterEditMode(element);
			}

			/// <summary>The text the element shows: the edit text in edit mode, else the owner's value as the editor shows it.</summary>
			public virtual string DisplayText
			{
				get { return this.IsInEditMode ? this.editor.CurrentEditText : this.editor.DataValueToText(this.editorOwner != null ? this.editorOwner.GetValue(this.editorOwnerContext) : null, this.editorOwner, this.editorOwnerContext); }
				set { this.SetValue(value); }
			}

			/// <summary>The editor's value (in edit mode) or the owner's.</summary>
			public virtual object Value
			{
				get { return this.IsInEditMode ? this.editor.Value : (this.editorOwner != null ? this.editorOwner.GetValue(this.editorOwnerContext) : null); }
				set
				{
					if (this.EnterEditMode())
						this.editor.Value = value;
				}
			}

			/// <summary>Sets the value from text.</summary>
			protected virtual void SetValue(string value)
			{
			}

			/// <summary>The value as text: the text the element shows.</summary>
			protected virtual string GetValue()
			{
				return this.DisplayText;
			}

			/// <summary>True when the value cannot be set from text.</summary>
			protected virtual bool GetIsReadOnly()
			{
				return true;
			}

			string IValueProvider.Value { get { return this.GetValue(); } }

			bool IValueProvider.IsReadOnly { get { return this.GetIsReadOnly(); } }

			void IValueProvider.SetValue(string value)
			{
				this.SetValue(value);
			}

			/// <summary>The element that shows a child provider, or null.</summary>
			protected internal virtual UIElement GetChildUIElement(FragmentUIAProviderStub child)
			{
				return null;
			}

			/// <summary>The child provider that stands for an element, or null.</summary>
			protected virtual FragmentUIAProviderStub GetChildProviderFromUIElement(UIElement element)
			{
				return null;
			}

			/// <summary>The provider at a point of the control: the child whose element is there, else this one.</summary>
			public virtual IRawElementProviderFragment ElementProviderFromPoint(Point clientPoint)
			{
				EmbeddableUIElementBase element = this.UIElement;
				UIElement hit = element != null ? element.ElementFromPoint(clientPoint) : null;
				FragmentUIAProviderStub child = hit != null ? this.GetChildProviderFromUIElement(hit) : null;
				return child != null ? child.Provider : this.Provider;
			}

			/// <summary>The parent provider.</summary>
			public override IRawElementProviderFragment GetParent() { return this.parent != null ? this.parent.Provider : null; }
			/// <summary>The root provider.</summary>
			public override IRawElementProviderFragmentRoot GetFragmentRoot() { return this.fragmentRoot != null ? this.fragmentRoot.Provider as IRawElementProviderFragmentRoot : null; }
			/// <summary>True if the owner enables the element.</summary>
			protected override bool GetIsEnabled() { return this.editorOwner == null || this.editorOwner.IsEnabled(this.editorOwnerContext); }
			/// <summary>True if the editor can take the focus.</summary>
			protected override bool GetIsKeyboardFocusable() { return this.editor.CanFocus; }
			/// <summary>The control that owns the element.</summary>
			protected override Control GetMarshallingControl() { return this.editorOwner != null ? this.editorOwner.GetControl(this.editorOwnerContext) : null; }
			/// <summary>The screen rectangle of the element.</summary>
			public override Rectangle GetBoundingRectangle()
			{
				return this.GetScreenRect(this.UIElement);
			}

			internal Rectangle GetScreenRect(UIElement element)
			{
				Control control = this.GetMarshallingControl();
				if (element == null || control == null || control.IsDisposed)
					return Rectangle.Empty;
				return control.RectangleToScreen(element.Rect);
			}

			/// <summary>The parts of an editor's element that have providers of their own.</summary>
			public enum EditorChildType
			{
				EditArea,
				ButtonsCollection,
				DropDownButton,
				InkButton,
				ValueList,
				EditorButton,
				SpinButtonItem,
				Other
			}

			/// <summary>A provider of a part of an editor's element.</summary>
			public interface IEditorChild
			{
				/// <summary>Which part the provider stands for.</summary>
				EditorChildType ChildTypeResolved { get; }
			}

			/// <summary>The provider of a part of an editor's element.</summary>
			public abstract class EditorChildUIAProviderStub : FragmentUIAProviderStub, IEditorChild
			{
				private FragmentUIAProviderStub parent;
				private FragmentRootUIAProviderStub fragmentRoot;

				/// <summary>Creates the provider of a part of its parent's element.</summary>
				protected EditorChildUIAProviderStub(object context, FragmentUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot)
					: base(context)
				{
					this.parent = parent;
					this.fragmentRoot = fragmentRoot;
				}

				/// <summary>Creates the provider of a part of an editor's element.</summary>
				protected EditorChildUIAProviderStub(EmbeddableEditorUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot)
					: this(parent, parent, fragmentRoot)
				{
				}

				/// <summary>Which part the provider stands for.</summary>
				protected abstract EditorChildType ChildType { get; }

				EditorChildType IEditorChild.ChildTypeResolved { get { return this.ChildType; } }

				/// <summary>The provider of the editor's element, or null.</summary>
				protected virtual EmbeddableEditorUIAProviderStub EditorStub { get { return this.parent as EmbeddableEditorUIAProviderStub; } }

				/// <summary>The root provider.</summary>
				protected FragmentRootUIAProviderStub FragmentRootStub { get { return this.fragmentRoot; } }

				/// <summary>The parent provider.</summary>
				public override IRawElementProviderFragment GetParent() { return this.parent != null ? this.parent.Provider : null; }
				/// <summary>The root provider.</summary>
				public override IRawElementProviderFragmentRoot GetFragmentRoot() { return this.fragmentRoot != null ? this.fragmentRoot.Provider as IRawElementProviderFragmentRoot : null; }
				/// <summary>Enabled when the editor's element is.</summary>
				protected override bool GetIsEnabled() { EmbeddableEditorUIAProviderStub stub = this.EditorStub; return stub == null || stub.GetIsEnabled(); }
				/// <summary>Parts take no focus of their own.</summary>
				protected override bool GetIsKeyboardFocusable() { return false; }
				/// <summary>The control of the editor's element.</summary>
				protected override Control GetMarshallingControl() { EmbeddableEditorUIAProviderStub stub = this.EditorStub; return stub != null ? stub.GetMarshallingControl() : null; }
				/// <summary>The screen rectangle of the part's element.</summary>
				public override Rectangle GetBoundingRectangle()
				{
					EmbeddableEditorUIAProviderStub stub = this.EditorStub;
					return stub != null ? stub.GetScreenRect(stub.GetChildUIElement(this)) : Rectangle.Empty;
				}

				/// <summary>The element of the part, as the editor's provider finds it, or null.</summary>
				protected internal UIElement UIElement
				{
					get { EmbeddableEditorUIAProviderStub stub = this.EditorStub; return stub != null ? stub.GetChildUIElement(this) : null; }
				}
			}

			/// <summary>The provider of the edit area of an editor's element.</summary>
			public class EditAreaUIAProviderStub : EditorChildUIAProviderStub
			{
				/// <summary>Creates the provider.</summary>
				public EditAreaUIAProviderStub(EmbeddableEditorUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot) : base(parent, fragmentRoot)
				{
				}

				/// <summary>The edit area.</summary>
				protected override EditorChildType ChildType { get { return EditorChildType.EditArea; } }

				/// <summary>An edit.</summary>
				public override ControlType GetControlType() { return ControlType.Edit; }
			}

			/// <summary>The provider of the drop down button of an editor's element.</summary>
			public class DropDownButtonUIAProviderStub : EditorChildUIAProviderStub, IInvokeProvider
			{
				/// <summary>Creates the provider.</summary>
				public DropDownButtonUIAProviderStub(EmbeddableEditorUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot) : base(parent, fragmentRoot)
				{
				}

				/// <summary>The drop down button.</summary>
				protected override EditorChildType ChildType { get { return EditorChildType.DropDownButton; } }

				/// <summary>A button.</summary>
				public override ControlType GetControlType() { return ControlType.Button; }

				void IInvokeProvider.Invoke()
				{
					EmbeddableEditorUIAProviderStub stub = this.EditorStub;
					if (stub == null)
						return;
					EmbeddableEditorBase editor = stub.Editor;
					if (editor.IsDroppedDown)
						editor.CloseUp();
					else
					{
						EmbeddableUIElementBase element = stub.UIElement;
						if (element != null && !editor.IsInEditMode)
							editor.EnterEditMode(element);
						editor.DropDown();
					}
				}
			}

			/// <summary>The provider of the ink (pen input) button of an editor's element.</summary>
			public class InkButtonUIAProviderStub : EditorChildUIAProviderStub, IInvokeProvider
			{
				/// <summary>Creates the provider.</summary>
				public InkButtonUIAProviderStub(EmbeddableEditorUIAProviderStub parent, FragmentRootUIAProviderStub fragmentRoot) : base(parent, fragmentRoot)
				{
				}

				/// <summary>The ink button.</summary>
				protected override EditorChildType ChildType { get { return EditorChildType.InkButton; } }

				/// <summary>A button.</summary>
				public override ControlType GetControlType() { return ControlType.Button; }

				/// <summary>Pops up the pen input panel of the element's ink button.</summary>
				void IInvokeProvider.Invoke()
				{
					EmbeddableEditorUIAProviderStub stub = this.EditorStub;
					EmbeddableUIElementBase element = stub != null ? stub.UIElement : null;
					InkEditorPopupButtonUIElement button = element != null ? element.GetDescendant(typeof(InkEditorPopupButtonUIElement)) as InkEditorPopupButtonUIElement : null;
					IInkProvider provider = element != null && element.ControlElement != null ? element.ControlElement.GetInkProvider() : null;

					if (button != null && provider != null)
						provider.PopupUltraPenInputPanel(button);
				}
			}

			private InkButtonUIAProviderStub inkButton;

			/// <summary>The provider of the element's ink button.</summary>
			protected InkButtonUIAProviderStub InkButton
			{
				get
				{
					if (this.inkButton == null)
						this.inkButton = new InkButtonUIAProviderStub(this, this.FragmentRootStub);
					return this.inkButton;
				}
			}

			/// <summary>True when the element shows its ink button.</summary>
			protected bool ShowInkButtonResolved
			{
				get
				{
					EmbeddableUIElementBase element = this.UIElement;
					IInkProvider provider = element != null && element.ControlElement != null ? element.ControlElement.GetInkProvider() : null;

					return provider != null && this.editor.ResolveShowInkButton(provider, this.editorOwner, this.editorOwnerContext);
				}
			}

			/// <summary>The provider of the value list of an editor's element.</summary>
			public class ValueListUIAProviderStub : Infragistics.Win.ValueList.ValueListBaseUIAProviderStub, IEditorChild
			{
				/// <summary>Creates the provider.</summary>
				public ValueListUIAProviderStub(IValueList valueList, EmbeddableEditorUIAProviderStub parent) : base(valueList, parent)
				{
				}

				EditorChildType IEditorChild.ChildTypeResolved { get { return EditorChildType.ValueList; } }
			}
		}

		#endregion //Nested types
	}
}
