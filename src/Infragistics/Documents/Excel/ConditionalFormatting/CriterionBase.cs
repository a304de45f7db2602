using System;
using System.Linq;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// The base class for <see cref="Criterion"/> implementations.
	/// </summary>
	#region CriterionBase

    public abstract class CriterionBase : ISupportFormulaShifts, IChangeInfoContext, IWorkbookProvider, ISheetProvider, System.ComponentModel.INotifyPropertyChanged,
		IRaisePropChangeEvent
	{
		#region Member Variables
		/// <summary>
		/// Created lazily on first access, so a criterion that has never been read or set reports
		/// nothing to serialise.
		/// </summary>
		private ConditionValue _value;

        internal const string ValuePropertyName = "Value";
        internal const string FormulaPropertyName = "Formula";
        internal const string ValueTypePropertyName = "ValueType";
		#endregion Member Variables

		#region Properties

		/// <summary>
		/// Subclasses must return a non-null owner before any access that creates the value,
		/// because the owner supplies the workbook and worksheet.
		/// </summary>
		internal abstract ThresholdConditionBase Owner { get; }

		/// <summary>
		/// Value of this criterion
		/// </summary>
		public double Value
		{
			get
			{
				// Reading a property creates the value, so a plain read makes the value exist from
				// then on.
				this.CreateConditionValue();
				return _value.Value;
			}
		}

        internal ConditionValue InternalConditionValue
        {
            get
            {
                this.CreateConditionValue();
                return _value;
            }
        }
		/// <summary>
		/// Type of value
		/// </summary>
		public FormatConditionValueType ValueType
		{
			get
			{
				this.CreateConditionValue();
				return _value.ValueType;
			}
		}

		/// <summary>
		/// The Formula which value was constructed from.
		/// </summary>
		public Formula Formula
		{
			get
			{
				this.CreateConditionValue();
				return _value.Formula;
			}
		}

        #endregion Properties

        #region Constructor

        internal CriterionBase() { }

        #endregion //Constructor

        #region Methods

        #region InitializeFrom
        internal virtual void InitializeFrom(CriterionBase source, bool keepSourceFormatting)
        {
            if (source._value != null)
            {
                // A source without a value leaves this criterion's value as it was. The clone is
                // rewired to this criterion's owner and callbacks, so changes reach this criterion
                // rather than the source.
                _value = source._value.Clone(Owner, OnConditionValuePropertyChanged, ValidateValueType);
            }
        }

        #endregion //InitializeFrom
        #region IterateFormulas

		internal void IterateFormulas(Action<Worksheet, Formula> callback)
		{
			// A worksheet is passed with the formula so the callback can resolve its references.
			if (this._value != null && this._value.Formula != null)
				callback(this.Owner.Worksheet, this._value.Formula);
		}

		#endregion // IterateFormulas

        #region SetFormula

        /// <summary>
        /// Sets the formula that will provide the value for this criterion.
        /// </summary>
        /// <param name="formula">A string that represents a formula in the workbook's A1 or R1C1 notation.</param>
        /// <param name="cellReferenceMode">The reference mode which is used to parse the formula</param>
        /// <param name="valueType">The type of value this formula represents.</param>
        public void SetFormula(string formula, CellReferenceMode? cellReferenceMode = null,
            FormatConditionValueType valueType = FormatConditionValueType.Formula)
        {
            this.CreateConditionValue();
            _value.SetFormula(formula, cellReferenceMode, valueType);
        }
        #endregion //SetFormula
        #region SetValue

        /// <summary>
        /// Sets the threshold value with the Value type as one of the numeric values (Number, Percent or Percentile)
        /// </summary>
        /// <param name="value">Threshold value</param>
        /// <param name="valueType">The value type that qualifies the value such as Number, Percent or Percentile</param>
        /// <exception cref="ArgumentException">If valueType is one of the numeric values (Number, Percent or Percentile) then the Value should not be NaN and not Infinity, otherwise an exception is thrown</exception>
        /// <exception cref="ArgumentOutOfRangeException">The valueType is Percentage or Percentile and the Value is less than 0 or more then 100</exception>
        public void SetValue(double value, FormatConditionValueType valueType)
        {
            this.CreateConditionValue();
            this.InternalConditionValue.SetValue(value, valueType);
        }

        /// <summary>
        /// Sets the threshold value with the Value type as one of the non numeric values (LowestValue, HightestValue, AutomaticMinimum, AutomaticMaximum)
        /// </summary>        
        /// <param name="valueType">The value type that qualifies the value such as LowestValue, HighestValue, AutomaticMinimum, AutomaticMaximum</param>
        /// <exception cref="ArgumentException">If valueType is one of the non numeric values (LowestValue, HightestValue, AutomaticMinimum, AutomaticMaximum) then the Value should be set to NaN otherwise an exception is thrown</exception>
        public void SetValue(FormatConditionValueType valueType)
        {
            this.CreateConditionValue();
            this.InternalConditionValue.SetValue(valueType);
        }
        #endregion //SetValue

        #region ShiftFormulasImpl
        internal virtual void ShiftFormulasImpl(System.Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (_value != null)
                ((ISupportFormulaShifts)_value).ShiftFormulas(callback, shiftOperation, operationOverride);
        }

        #endregion //ShiftFormulasImpl
        #region UndoFormulaShiftImpl
        /// <summary>
        /// Returns null and does not restore the value's formula; subclasses override this to undo
        /// a shift.
        /// </summary>
        internal virtual string UndoFormulaShiftImpl(object context, string originalFormula)
        {
            return null;
        }

        #endregion //UndoFormulaShiftImpl

        #region CreateConditionValue
        private void CreateConditionValue()
        {
            if (_value == null)
                _value = new ConditionValue(this.Owner, this.OnConditionValuePropertyChanged, this.ValidateValueType);
        }
        #endregion //CreateConditionValue


		#region ClearCache

        internal void ClearCache()
		{
			if (_value != null)
				_value.ClearCache();
        }
		#endregion

        #region RaisePropertyChangedNotification
        internal void RaisePropertyChangedNotification(string propname)
        {
            // May pass a null value when it has not been created yet, so overrides must allow for
            // a null sender.
            this.OnConditionValuePropertyChanged(this._value, propname);
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propname));
            }
        }
        #endregion //RaisePropertyChangedNotification

        #region ShouldSerializeValue
		internal bool ShouldSerializeValue()
		{
			if (_value != null)
				return this._value.ShouldSerialize();
        
			return false;
		}
        #endregion //ShouldSerializeValue

        #region ShouldSerialize
		internal virtual bool ShouldSerialize()
		{
			if (this._value != null)
				return this._value.ShouldSerialize();

			return false;
		}
		#endregion //ShouldSerialize

		#endregion //Methods

		#region Abstract members

		/// <summary>
		/// Called for every change to the value, with the value that changed as sender.
		/// </summary>
		internal abstract void OnConditionValuePropertyChanged(ConditionValue sender, string propertyName);
		/// <summary>
		/// Runs before the value is stored and may throw to reject a value and type pair; the value
		/// passed is NaN for formulas and special bounds.
		/// </summary>
		internal abstract void ValidateValueType(ConditionValue sender, double value, FormatConditionValueType valueType);

		#endregion //Abstract members

		#region ISupportFormulaShifts Members

		void ISupportFormulaShifts.ShiftFormulas(
			System.Action<ISupportFormulaShifts, object, string> callback, 
            CellShiftOperation shiftOperation,
            ICellShiftOperationOverride operationOverride)
		{
			this.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
		}

		string ISupportFormulaShifts.UndoFormulaShift(object context, string originalFormula)
		{
			return this.UndoFormulaShiftImpl(context, originalFormula);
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
			get { return this.Owner.Workbook; }
		}

        #endregion IWorkbookProvider Members

        #region ISheetProvider interface Members

		Sheet ISheetProvider.Sheet
		{
			get { return this.Owner.Worksheet; }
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
    #endregion //CriterionBase
}
