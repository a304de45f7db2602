using System;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary> 
	/// Represents a condition value provided either as a numeric value, formula or one of special values in <see cref="FormatConditionValueType"/> enumeration.
	/// </summary>
	#region ConditionValue
    public sealed class ConditionValue : ISupportFormulaShifts,  IChangeInfoContext, IWorkbookProvider, ISheetProvider,
		System.ComponentModel.INotifyPropertyChanged, IRaisePropChangeEvent
	{
		#region Member Variables

		private System.Action<ConditionValue, string> _propChangeCallback;
		private System.Action<ConditionValue, double, FormatConditionValueType> _valueTypeValidationCallback;
		private ThresholdConditionBase _owner;
		private SingleTargetFormula _formula;
		/// <summary>
		/// NaN marks "not computed yet"; ClearCache and every property change put it back to NaN.
		/// </summary>
		private double _computedValue = double.NaN;

		/// <summary>
		/// A new value starts as the number 0, which ShouldSerializeValue treats as nothing to
		/// write.
		/// </summary>
		private ConditionValueInfo _valueInfo = new ConditionValueInfo(0, FormatConditionValueType.Number);

        internal const string FormulaPropertyName = "Formula";
        internal const string ValuePropertyName = "Value";
        internal const string ValueTypePropertyName = "ValueType";

        private const int ValueInfoID = 0;
        private const int NextID = 1;

        /// <summary>
        /// Index 0 holds the undoable change entry for ValueInternal, so setting that property goes
        /// through undo and permission handling.
        /// </summary>
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		#endregion Member Variables

		#region Constructor

		internal ConditionValue(ThresholdConditionBase owner,
			System.Action<ConditionValue, string> propChangeCallback,
			System.Action<ConditionValue, double, FormatConditionValueType> valueTypeValidationCallback)
		{
			_propChangeCallback = propChangeCallback;
			_valueTypeValidationCallback = valueTypeValidationCallback;
			_owner = owner;
		}

		#endregion //Constructor

		#region Properties

		internal double ComputedValue 
		{
			get 
			{ 
				return _computedValue; 
			}
			set 
			{ 
				_computedValue = value; 
			} 
		}

		/// <summary> 
		/// Gets the formula set for this value
		/// </summary>
		public Formula Formula
		{
			get { return _formula; }
		}
		/// <summary> 
		/// Gets the value
		/// </summary>
		public double Value
		{
			get { return _valueInfo._value; }
        }

        internal ConditionValueInfo ValueInternal
        {
            get { return _valueInfo; }
            set
            {
                // Equal infos are skipped so no undo entry or notification is produced for a no-op
                // set; two NaN values never compare equal, so NaN-to-NaN sets still go through.
                if (value != _valueInfo)
                {
                    _ChangeInfos[0].UpdateField(this, ref _valueInfo, value, false);
                }
            }
        }

		/// <summary> 
		/// Type of value
		/// </summary>
		public FormatConditionValueType ValueType { get { return _valueInfo._valueType; } }

		#endregion //Properties

        #region Methods

        internal void ClearCache()
        {
            _computedValue = double.NaN;
        }
        

		/// <summary>
		/// The formula is cloned so the copy can be shifted or reparsed without touching the
		/// source, and the value info struct is copied by value. The cached computed value is not
		/// carried over and starts as NaN again.
		/// </summary>
		internal ConditionValue Clone(ThresholdConditionBase owner,
			System.Action<ConditionValue, string> propChangeCallback,
			System.Action<ConditionValue, double, FormatConditionValueType> valueTypeValidationCallback)
		{
			ConditionValue newValue = new ConditionValue(owner,propChangeCallback, valueTypeValidationCallback);

			if (_formula != null)
				newValue._formula = this._formula.Clone() as SingleTargetFormula;

			newValue._valueInfo = _valueInfo;

			return newValue;
		}
        
        #region CreateChangeInfo

        private static ChangeInfo CreateChangeInfo<TValue>(string name,
            System.Func<ConditionValue, TValue> getter, 
            System.Action<ConditionValue, TValue> setter, 
            System.Action<ConditionValue, TValue> setterCore = null, 
            bool isUndoable = true,
            WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells)
        {
            return new ChangeInfo<ConditionValue, TValue>(name, ExcelChangeAction.ConditionalFormat, getter, setter, setterCore, isUndoable, permissionsRequired);
        }

        #endregion //CreateChangeInfo	

        #region CreateChangeInfos

        private static ChangeInfo[] CreateChangeInfos()
        {
            ChangeInfo[] changeInfos = new ChangeInfo[1];

            // The getter and setter both go through ValueInternal, so undo and redo reuse the same
            // equality check and change path.
            ChangeInfo.PopulateArray(changeInfos, 0, ConditionValue.CreateChangeInfo<ConditionValueInfo>("ValueInternal", d => d.ValueInternal, (d, v) => d.ValueInternal = v, null, true, WorksheetPermissions.FormatCells));

            return changeInfos;
        }

        #endregion //CreateChangeInfos			

        internal void InitializeValue(FormatConditionValueType valueType)
        {
            // NaN is the only value the non-numeric types accept; passing a numeric type here
            // throws in SetValueHelper.
            this.InitializeValue(double.NaN, valueType);
        }

        internal void InitializeValue(double value, FormatConditionValueType valueType)
        {
            // Initialisation writes the field directly, bypassing undo tracking and change
            // notification.
            SetValueHelper(value, valueType, true);
        }

        /// <summary>
        /// Any change makes the cached computed value stale, so it is cleared before the owner's
        /// callback runs.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
		{
            _computedValue = double.NaN;
			if (_propChangeCallback != null)
			{
				_propChangeCallback(this, propertyName);
			}
		}

        internal void RaisePropertyChangedNotification(string propname)
        {
            this.OnPropertyChanged(propname);
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propname));
            }
        }
		/// <summary> 
		/// Determines whether the Value should be serialized.
		/// </summary>
		/// <returns>True if the Value should be serialized, false otherwise.</returns>
		internal bool ShouldSerializeValue()
		{
            // A value of 0 is not written; a NaN value is, since NaN != 0 is true.
            return this._valueInfo._value != 0;
		}

		/// <summary> 
		/// Determines whether the Formula should be serialized.
		/// </summary>
		/// <returns>True if the Formula should be serialized, false otherwise.</returns>
		internal bool ShouldSerializeFormula()
		{
			return this._formula != null;
		}

		/// <summary> 
		/// Determines whether the ValueType should be serialized.
		/// </summary>
		/// <returns>True if the ValueType should be serialized, false otherwise.</returns>
		internal bool ShouldSerializeValueType()
		{
			// Always true, so ShouldSerialize is always true no matter what the formula and value
			// hold.
			return true;
		}
        internal bool ShouldSerialize()
        {
            return (this.ShouldSerializeFormula() || 
                this.ShouldSerializeValue() ||
                this.ShouldSerializeValueType());
        }
		/// <summary> 
		/// Sets the value by formula.
		/// </summary>
		/// <param name="formula">A string value representing the Excel style formula. May include an equal character at the beginning.</param>
		/// <param name="cellReferenceMode">The mode which is used to interpret references in the formula.</param>
		/// <param name="valueType">The type of value this formula represents.</param>
		public void SetFormula(string formula, CellReferenceMode? cellReferenceMode = null, FormatConditionValueType valueType = FormatConditionValueType.Formula)
		{
			// The owner must be set; this dereferences it with no null check.
			Workbook workbook = this._owner.Workbook;

			_formula = ConditionBase.ParseSingleTargetFormula(formula, workbook,
				cellReferenceMode);

			// The owner's check runs before the new info is stored, so a rejected value type
			// leaves the value info unchanged, although the parsed formula has already replaced
			// the old one.
			if (this._valueTypeValidationCallback != null)
				this._valueTypeValidationCallback(this, double.NaN, valueType);

			// A formula-backed value keeps NaN as its stored number. Both the undoable set and the
			// explicit Formula notification run, so listeners may hear two changes.
			this.ValueInternal = new ConditionValueInfo(double.NaN, valueType);
			OnPropertyChanged(FormulaPropertyName);
		}

		/// <summary>
		/// Sets the formula and type without validation or the explicit Formula notification; the
		/// value info still goes through the undoable setter.
		/// </summary>
		internal void SetFormulaInternal(SingleTargetFormula value, FormatConditionValueType valueType = FormatConditionValueType.Formula)
		{
			this._formula = value;
			this.ValueInternal = new ConditionValueInfo(double.NaN, valueType);
		}


		/// <summary>
		/// Sets the value for the condition.
		/// </summary>
		/// <param name="value">The value to set.</param>
		/// <param name="valueType">The type of value to set.</param>
		/// <exception cref="ArgumentException">If valueType is one of the numeric values (Number, Percent or Percentile) then the Value should not be NaN and not Infinity, otherwise an exception is thrown. If valueType is one of the non numeric values (LowestValue, HightestValue, AutomaticMinimum, AutomaticMaximum) then the Value should be set to NaN otherwise an exception is thrown.</exception>
		/// <exception cref="ArgumentOutOfRangeException">The valueType is Percentage or Percentile and the Value is less than 0 or more then 100</exception>
		public void SetValue(double value, FormatConditionValueType valueType)
		{
			this.SetValueHelper(value, valueType, false);
		}

		/// <summary>
		/// Sets the value for the condition.
		/// </summary>
		/// <param name="valueType">The type of value to set.</param>
		public void SetValue(FormatConditionValueType valueType)
		{
			this.SetValueHelper(double.NaN, valueType, false);
		}

		/// <summary>
		/// Order matters: the owner's check runs first, then the type rules, then the store, so
		/// nothing is stored when either check throws. Initialisation stores straight into the
		/// field; public calls use the undoable setter.
		/// </summary>
		private void SetValueHelper(double value, FormatConditionValueType valueType, bool calledFromInitialize = false)
		{
			if (this._valueTypeValidationCallback != null)
				this._valueTypeValidationCallback(this, value, valueType);

			switch (valueType)
			{
				case FormatConditionValueType.Number:
				case FormatConditionValueType.Percentage:
				case FormatConditionValueType.Percentile:
					// The numeric types need a finite number, for example 50 with Percentage; NaN
					// or infinity is rejected.
					if (double.IsNaN(value) || double.IsInfinity(value))
						throw new ArgumentException(Utilities.GetString("LE_SetValue_Numeric", valueType));
					if (valueType == FormatConditionValueType.Percentage ||
						valueType == FormatConditionValueType.Percentile)
					{
						// The range check applies to Percentage and Percentile only; a Number may
						// be any finite value, including a negative one.
						if (!ConditionBase.IsPercentageOrPercentileValueInRange(value))
						{
							string res = valueType == FormatConditionValueType.Percentage ?
								"LE_PercentageValueOutOfRange" : "LE_PercentileValueOutOfRange";
							throw new ArgumentOutOfRangeException(Utilities.GetString(res, value));
						}
					}
                    if(calledFromInitialize)
					    this._valueInfo = new ConditionValueInfo(value, valueType);
                    else
                        this.ValueInternal = new ConditionValueInfo(value, valueType);
					break;
				// Formula values can only be set through SetFormula, because a formula text is
				// needed.
				case FormatConditionValueType.Formula:
					throw new ArgumentException(Utilities.GetString("LE_SetValue_Formula", valueType));
				case FormatConditionValueType.LowestValue:
				case FormatConditionValueType.HighestValue:
				case FormatConditionValueType.AutomaticMinimum:
				case FormatConditionValueType.AutomaticMaximum:
					// The special bounds carry no number, so any value other than NaN is rejected
					// and NaN is stored.
					if (!double.IsNaN(value))
						throw new ArgumentException(Utilities.GetString("LE_SetValue_NonNumeric", valueType));
                    if(calledFromInitialize)
					    this._valueInfo = new ConditionValueInfo(double.NaN, valueType);
                    else
                        this.ValueInternal = new ConditionValueInfo(double.NaN, valueType);
					break;
			}
		}

		#endregion //Methods

        #region Overrides

        /// <summary>
        /// Returns <see cref="string"/> representing the condition value.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            switch (this._valueInfo._valueType)
            {
                case FormatConditionValueType.Number:
                case FormatConditionValueType.Percentage:
                case FormatConditionValueType.Percentile:
                    return string.Format("{0} ({1})", this._valueInfo._valueType, this.Value);
                case FormatConditionValueType.Formula:
                    return this.Formula == null ? FormatConditionValueType.Formula.ToString() : this.Formula.ToString();
                default:
                    return this._valueInfo._valueType.ToString();
            }
        }
        #endregion //Overrides

        #region Static methods

        /// <summary>
        /// An integer parse is tried first, so "5" fills intValue and "5.5" fills doubleValue. At
        /// most one output is set, and both are null when false is returned.
        /// </summary>
        internal static bool TryParseNumericValue(string value, out int? intValue, out double? doubleValue)
        {
            intValue = null;
            doubleValue = null;
            int intVal = 0;
            if (TryParseInt(value, out intVal))
            {
                intValue = intVal;
                return true;
            }

            double doubleVal = 0d;
            if (TryParseDouble(value, out doubleVal))
            {
                doubleValue = doubleVal;
                return true;
            }

            return false;
        }

        /// <summary>Parses an int value from a string.</summary>
        /// <param name="value">The string value to parse</param>
        /// <param name="intValue">The parsed int value.</param>
        /// <returns>True if the value is an int.</returns>
        private static bool TryParseInt(string value, out int intValue)
        {
            intValue = 0;
            return int.TryParse(value, out intValue);
        }
        /// <summary>Parses a double value from a string.</summary>
        /// <param name="value">The string value to parse</param>
        /// <param name="doubleValue">The parsed double value.</param>
        /// <returns>True if the value is a double.</returns>
        private static bool TryParseDouble(string value, out double doubleValue)
        {
            doubleValue = 0;
            if (value == null)
                return false;

            // Uses the current thread culture, so the decimal separator depends on the machine
            // settings.
            return double.TryParse(value, out doubleValue);
        }
        #endregion //Static methods

        #region ISupportFormulaShifts Members

        void ISupportFormulaShifts.ShiftFormulas(
            System.Action<ISupportFormulaShifts, object, string> callback, 
            CellShiftOperation shiftOperation,
            ICellShiftOperationOverride operationOverride)
        {
            if (_formula != null)
            {
                //Remove the target reference since we don't want this to cause the formula to be tokenized.
                //If it's currently pointing to missing indicies we don't want the formula to be tokenized in this case.
                Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase targetReference = _formula.TargetReference;
                // The target reference is detached while shifting so that a reference to missing
                // indices does not force the formula to be tokenized; it is put back afterwards
                // whether or not the formula changed.
                if (targetReference != null)
                    _formula.SetTargetReference(null, this._owner.Workbook, false);
                
                // The A1 text from before the shift is handed to the callback so the shift can be
                // undone later through UndoFormulaShift.
                string originalFormula = _formula.ToString(CellReferenceMode.A1, this._owner.Workbook.CultureResolved);

                if (_formula.OnCellsShifted(_owner.Worksheet, shiftOperation, ReferenceShiftType.MaintainReference))
                    callback(this, null, originalFormula);

                //Now put back the target reference.
                if (targetReference != null)
                    _formula.SetTargetReference(targetReference, this._owner.Workbook, false);
            }
        }

        /// <summary>
        /// Reparses the saved A1 text and returns the current text, so a later redo can apply it
        /// again. The reparsed formula has no target reference attached.
        /// </summary>
        string ISupportFormulaShifts.UndoFormulaShift(object context, string originalFormula)
        {
            Workbook workbook = ((IWorkbookProvider)this).Workbook;

            string updatedFormula = _formula == null ? null : _formula.ToString(CellReferenceMode.A1, workbook.CultureResolved);

            _formula = ConditionBase.ParseSingleTargetFormula(originalFormula, workbook, CellReferenceMode.A1);

            return updatedFormula;
        }

        #endregion //ISupportFormulaShifts Members

        #region IChangeInfoContext Members

        object IChangeInfoContext.Source 
        {
            get { return this; }
        }

        #endregion //IChangeInfoContext Members        

        #region IWorkbookProvider Members

        Workbook IWorkbookProvider.Workbook
        {
            get { return this._owner.Workbook; }
        }

        #endregion IWorkbookProvider Members

        #region ISheetProvider interface Members

        Sheet ISheetProvider.Sheet
        {
            get { return this._owner.Worksheet; }
        }

        #endregion // ISheetProvider interface Members
        
        #region IRaisePropChangeEvent interface Members

        /// <summary>
        /// Property changed event declaration for INotifyPropertyChanged interface. 
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="property">The property that has changed.</param>
        void IRaisePropChangeEvent.RaisePropertyChanged(string property)
        {
            this.RaisePropertyChangedNotification(property);
        }

        #endregion //IRaisePropChangeEvent interface Members
    }
    #endregion //ConditionValue
    #region ConditionValueInfo
    /// <summary>
    /// Immutable pair of threshold and type, compared by value. Because NaN != NaN, two infos
    /// holding NaN never compare equal.
    /// </summary>
    internal struct ConditionValueInfo : IEquatable<ConditionValueInfo>
    {
		#region Member Variables

		internal readonly double _value;

		internal readonly FormatConditionValueType _valueType;

		#endregion Member Variables
        #region Constructor
        internal ConditionValueInfo(double value, FormatConditionValueType valueType)
		{
			_value = value;
			_valueType = valueType;
        }

        #endregion Constructor

        #region Base Class Overrides

        #region Equals
        /// <summary>
        /// Returns a boolean indicating whether the specified object is a value info with the same value and value type.
        /// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns>A boolean indicating whether the specified object is a value info with the same value and value type.</returns>
        public override bool Equals(object obj)
        {
			if (obj is ConditionValueInfo)
			{
				ConditionValueInfo wrapper = (ConditionValueInfo)obj;
				if (wrapper._value != this._value)
					return false;
				if (wrapper._valueType != this._valueType)
					return false;
				return true;
			}
			return false;
        }

        #endregion	//Equals

        #region GetHashCode 

        /// <summary> 
        /// Returns an integer value containing the hashed representation of the various underlying properties.
        /// </summary>
        /// <returns>An integer value containing the hashed representation of the various underlying properties.</returns>
        public override int GetHashCode()
        {
            // NaN always hashes the same even though it never compares equal, so the hash stays
            // consistent with Equals for every value that does compare equal.
            return _value.GetHashCode() ^ _valueType.GetHashCode();
        }

        #endregion	//GetHashCode

		#region ToString

		/// <summary>
		/// Returns a string containing value and type information.
		/// </summary>
		/// <returns>A string containing value and type information.</returns>
		public override string ToString()
		{
			return String.Format("Value: {0}, ValueType: {1}", _value, _valueType);
		}

		#endregion ToString

		#region ==, !=

		/// <summary> 
		/// Operator to indicate value equality. 
		/// </summary>
		/// <param name="d1">The 1st operand of ==.</param>
		/// <param name="d2">The 2nd operand of ==.</param>
		/// <returns>A boolean value indicating the result of the equality check.</returns>
		public static bool operator ==(ConditionValueInfo d1, ConditionValueInfo d2)
		{
			return d1.Equals(d2);
		}

		/// <summary> 
		/// Operator to indicate value inequality. 
		/// </summary>
		/// <param name="d1">The 1st operand of !=.</param>
		/// <param name="d2">The 2nd operand of !=.</param>
		/// <returns>A boolean value indicating the result of the !=.</returns>
		public static bool operator !=(ConditionValueInfo d1, ConditionValueInfo d2)
		{
			return !(d1 == d2);
		}
		#endregion //==, !=
		#endregion

		#region IEquatable<ConditionValueInfo> Members

        bool IEquatable<ConditionValueInfo>.Equals(ConditionValueInfo other)
        {
            return this._value == other._value && this._valueType == other._valueType;
        }

        #endregion
	}
	#endregion //ConditionValueInfo
}
