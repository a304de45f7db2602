using System.ComponentModel;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Provides protection information for the worksheet and the workbook objects.
    /// </summary>
    public abstract class SheetProtection : IChangeInfoContext, IWorkbookProvider, ISheetProvider, INotifyPropertyChanged, IRaisePropChangeEvent
    {
        /// <summary>
        /// The sheet that owns this protection; every notification and provider lookup goes through
        /// it.
        /// </summary>
        private Sheet _sheet;
        #region PasswordInfo

        internal readonly WorkbookPasswordInfo PasswordInfo;

        #endregion
        #region Constructor

        /// <summary>
        /// The password state reports each protect and unprotect change through
        /// OnIsProtectedChanged, so the callback is wired once here for the life of the instance.
        /// </summary>
        internal SheetProtection(Sheet sheet)
        {
            _sheet = sheet;
            PasswordInfo = new WorkbookPasswordInfo(OnIsProtectedChanged);
        }

        #endregion

        #region Sheet

        internal Sheet Sheet
        {
            get { return _sheet; }
        }

        #endregion
        #region OnIsProtectedChanged

        /// <summary>
        /// Virtual so a derived protection can refresh its own state before the owning sheet is
        /// told. The base class only forwards to the sheet.
        /// </summary>
        internal virtual void OnIsProtectedChanged()
        {
            _sheet.OnIsProtectedChanged();
        }

        #endregion //OnIsProtectedChanged

        #region RaisePropertyChanged
        internal void RaisePropertyChanged(string propname)
        {
            // The event is raised only when at least one handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propname));
            }
        }

        #endregion //RaisePropertyChanged

        #region IChangeInfoContext Members

        Workbook IWorkbookProvider.Workbook
        {
            get { return _sheet.Workbook; }
        }

        Sheet ISheetProvider.Sheet
        {
            get { return _sheet; }
        }

        object IChangeInfoContext.Source
        {
            get { return this; }
        }

        #endregion // IChangeInfoContext Members

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes. 
        /// Use this event to detect when a property value has changed. The event handler receives an argument of type PropertyChangedEventArgs containing data related to this event.
        /// The PropertyName property returns the name of the changed property. The PropertyChangedEventArgs properties and constructors provide more information.
        ///</summary>
        public event PropertyChangedEventHandler PropertyChanged;
        void IRaisePropChangeEvent.RaisePropertyChanged(string property)
        {
            this.RaisePropertyChanged(property);
        }

        #endregion

    }
}
