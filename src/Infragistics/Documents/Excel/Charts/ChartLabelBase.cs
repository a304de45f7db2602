namespace Infragistics.Documents.Excel.Charts {
    
    
    /// <summary>
    /// Represents the common properties used to format the text in each label on the chart.
    /// </summary>
    public  class ChartLabelBase : Infragistics.Documents.Excel.Charts.ChartTextAreaBase {
        
        private const int NumberFormatID = 15;
        private const int NumberFormatLinkedID = 16;
        /// <summary>
        /// The ID that the next change-able property on this object should use.
        /// </summary>
        internal const int NextChartLabelBaseID = 17;
        private string _numberFormat;
        private bool _numberFormatLinked;
        private static readonly Infragistics.Documents.Excel.ChangeInfo[] _ChangeInfos;
        
        /// <summary>
        /// Initializes a new <see cref="ChartLabelBase"/>
        /// </summary>
        internal ChartLabelBase(Infragistics.Documents.Excel.IChartObject owner) : 
                base(owner) {
        }
        
        /// <summary>
        /// Gets or sets the number format used on the underlying axis values.
        /// </summary>
        public  string NumberFormat {
            get {
                return _numberFormat;
            } 
            set {
                // An actual change in the value of the property
                if ((value != _numberFormat)) {
                    this.SetProperty<Infragistics.Documents.Excel.Charts.ChartLabelBase, string>(this, 15, ref _numberFormat, value);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether to link the number format for the label to the number format for the corresponding cells in the linked worksheet.
        /// </summary>
        public  bool NumberFormatLinked {
            get {
                return _numberFormatLinked;
            } 
            set {
                // An actual change in the value of the property
                if ((value != _numberFormatLinked)) {
                    this.SetProperty<Infragistics.Documents.Excel.Charts.ChartLabelBase, bool>(this, NumberFormatLinkedID, ref _numberFormatLinked, value);
                }
            }
        }
        
        static ChartLabelBase() {
            _ChangeInfos = CreateChangeInfos();
        }

        internal override Infragistics.Documents.Excel.ChangeInfo GetChangeInfo(int index) {
                if (index < NumberFormatID) {
                    return base.GetChangeInfo(index);
                }
                else {
                    return _ChangeInfos[index - NumberFormatID];
                }
            
        }

        private static Infragistics.Documents.Excel.ChangeInfo CreateChangeInfo<TValue>(string name, Infragistics.Documents.Excel.ExcelChangeAction changeType, System.Func<Infragistics.Documents.Excel.Charts.ChartLabelBase, TValue> getter, System.Action<Infragistics.Documents.Excel.Charts.ChartLabelBase, TValue> setter, System.Action<Infragistics.Documents.Excel.Charts.ChartLabelBase, TValue> setterCore = null, bool isUndoable = true, WorksheetPermissions permissionsRequired = WorksheetPermissions.FormatCells) {
                return new Infragistics.Documents.Excel.ChangeInfo<ChartLabelBase, TValue>(name, changeType, getter, setter, setterCore, isUndoable, permissionsRequired);
            
        }

        private static Infragistics.Documents.Excel.ChangeInfo[] CreateChangeInfos() {
                System.Func<Infragistics.Documents.Excel.Charts.ChartLabelBase, string> getterNumberFormat;
                System.Action<Infragistics.Documents.Excel.Charts.ChartLabelBase,string> setterNumberFormat;
                const int startID = NumberFormatID;
                Infragistics.Documents.Excel.ChangeInfo[] result = new Infragistics.Documents.Excel.ChangeInfo[NextChartLabelBaseID - startID];

                // Initialize getter callsite
                getterNumberFormat = delegate (ChartLabelBase d) { return d.NumberFormat; };

                // Initialize setter callsite
                setterNumberFormat = delegate(ChartLabelBase d, string v) { d.NumberFormat = v;};

                Infragistics.Documents.Excel.ChangeInfo.PopulateArray(result, NumberFormatID - startID, CreateChangeInfo<string>("NumberFormat", Infragistics.Documents.Excel.ExcelChangeAction.UpdateLabel, getterNumberFormat, setterNumberFormat));
                System.Func<Infragistics.Documents.Excel.Charts.ChartLabelBase, bool> getterNumberFormatLinked;
                System.Action<Infragistics.Documents.Excel.Charts.ChartLabelBase,bool> setterNumberFormatLinked;

                // Initialize getter callsite
                getterNumberFormatLinked = delegate (ChartLabelBase d) { return d.NumberFormatLinked; };

                // Initialize setter callsite
                setterNumberFormatLinked = delegate(ChartLabelBase d, bool v) { d.NumberFormatLinked = v;};

                Infragistics.Documents.Excel.ChangeInfo.PopulateArray(result, NumberFormatLinkedID - startID, CreateChangeInfo<bool>("NumberFormatLinked", Infragistics.Documents.Excel.ExcelChangeAction.UpdateLabel, getterNumberFormatLinked, setterNumberFormatLinked));
                return result;
            
        }
    }
}
