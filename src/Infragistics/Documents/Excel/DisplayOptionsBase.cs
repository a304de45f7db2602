/*
 * Holds display options common to sheet option types, currently the visibility, and routes changes
 * through ChangeInfo descriptors held in a static table. Reset snapshots the current state with
 * Clone, calls the overridable ResetCore, and reports the old and new snapshots through the Reset
 * descriptor. That descriptor's setter is UndoReset, which copies a snapshot back through
 * InitializeFrom. Subclasses supply CreateInstance and IsSheetOptions, and the base code forwards
 * visibility changes to the owning sheet only when IsSheetOptions is true.
 */
namespace Infragistics.Documents.Excel
{
    using System;
    using System.ComponentModel;
    using System.Reflection;

    public abstract class DisplayOptionsBase : IChangeInfoContext, IWorkbookProvider, ISheetProvider, INotifyPropertyChanged, IRaisePropChangeEvent
    {
        /// <summary>
        /// ResetID and VisibilityID match the slots filled in CreateChangeInfos, and NextID equals
        /// the number of those slots.
        /// </summary>
        private const int ResetID = 0;
        private const int VisibilityID = 1;
        private const int NextID = 2;
        private Sheet sheet;
        private WorksheetVisibility visibility;
        private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

        public event PropertyChangedEventHandler PropertyChanged;

        internal DisplayOptionsBase(Sheet sheet)
        {
            this.sheet = sheet;
        }

        private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<DisplayOptionsBase, TValue> getter, Action<DisplayOptionsBase, TValue> setter, Action<DisplayOptionsBase, TValue> setterCore = null, bool isUndoable = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
        {
            // Every descriptor made here is tagged with the DisplayOptions change action.
            return new ChangeInfo<DisplayOptionsBase, TValue>(name, ExcelChangeAction.DisplayOptions, getter, setter, setterCore, isUndoable, permissionsRequired, false, null, null);
        }

        private static ChangeInfo[] CreateChangeInfos()
        {
            ChangeInfo[] array = new ChangeInfo[2];
            // The Reset getter returns the options object itself, so the tracked value is a whole
            // snapshot rather than a single field.
            ChangeInfo.PopulateArray(array, 0, CreateChangeInfo<DisplayOptionsBase>("Reset", d => d, (d, v) => d.UndoReset(v), null, true, WorksheetPermissions.None));
            ChangeInfo.PopulateArray(array, 1, CreateChangeInfo<WorksheetVisibility>("Visibility", d => d.Visibility, (d, v) => d.Visibility = v, null, false, WorksheetPermissions.None));
            return array;
        }

        internal abstract DisplayOptionsBase CreateInstance();
        internal Infragistics.Documents.Excel.DisplayOptionsBase Clone()
        {
            Infragistics.Documents.Excel.DisplayOptionsBase target = this.CreateInstance();
            target.InitializeFrom(this);
            return target;
        }

        public void Reset()
        {
            // The clone must be taken before ResetCore runs, because OnChange needs the state as
            // it was before the reset.
            DisplayOptionsBase oldOptions = this.Clone();
            ChangeInfo<DisplayOptionsBase, DisplayOptionsBase> info = (ChangeInfo<DisplayOptionsBase, DisplayOptionsBase>) _ChangeInfos[0];
            object state = info.OnBeforeChange(this.sheet.Workbook, this.sheet, info.Name);
            this.ResetCore();
            info.OnChange(this, oldOptions, this);
            // OnAfterChange runs only when OnBeforeChange returned a non-null state.
            if (state != null)
            {
                info.OnAfterChange(this.sheet.Workbook, state);
            }
        }

        protected virtual void ResetCore()
        {
            // This assigns the field directly rather than going through the Visibility setter, so
            // no separate visibility change is recorded and the reset is reported as one change.
            this.visibility = WorksheetVisibility.Visible;
            if (this.IsSheetOptions)
            {
                this.Sheet.TabColorInfo = null;
            }
        }

        internal virtual void InitializeFrom(DisplayOptionsBase displayOptionsInternal)
        {
            // The sheet is notified only when the copied visibility differs. For example, Hidden
            // to Visible triggers OnVisibilityChanged, but Visible to Visible does not.
            WorksheetVisibility visibility = this.visibility;
            this.visibility = displayOptionsInternal.Visibility;
            if (visibility != this.Visibility)
            {
                this.OnVisibilityChanged(visibility, this.Visibility);
            }
        }

        internal virtual void OnCurrentFormatChanged()
        {
        }

        internal virtual void OnVisibilityChanged(WorksheetVisibility oldValue, WorksheetVisibility newValue)
        {
            // Options with no sheet are skipped, so a detached instance can change visibility
            // without side effects.
            if ((this.sheet != null) && this.IsSheetOptions)
            {
                this.sheet.OnVisibilityChanged(oldValue, newValue);
            }
        }

        private void RaisePropertyChanged(string propname)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propname));
            }
        }

        void IRaisePropChangeEvent.RaisePropertyChanged(string property)
        {
            this.RaisePropertyChanged(property);
        }

        internal void UndoReset(DisplayOptionsBase oldOptions)
        {
            // The current state is captured before the restore so that OnChange receives the
            // replaced state as its old value.
            DisplayOptionsBase target = this.Clone();
            this.InitializeFrom(oldOptions);
            ((ChangeInfo<DisplayOptionsBase, DisplayOptionsBase>) _ChangeInfos[0]).OnChange(this, target, this);
        }

        public WorksheetVisibility Visibility
        {
            get
            {
                return this.visibility;
            }
            set
            {
                if (this.visibility != value)
                {
                    // An undefined enum value throws. Assigning the current value returns before
                    // this check is reached.
                    if (!Enum.IsDefined(typeof(WorksheetVisibility), value))
                    {
                        throw new InvalidEnumArgumentException("value", (int) value, typeof(WorksheetVisibility));
                    }
                    WorksheetVisibility oldValue = this.visibility;
                    // UpdateField writes the field through the ref argument; the sheet is notified
                    // afterwards with the captured old value.
                    _ChangeInfos[1].UpdateField<DisplayOptionsBase, WorksheetVisibility>(this, ref this.visibility, value, false);
                    this.OnVisibilityChanged(oldValue, value);
                }
            }
        }

        internal Infragistics.Documents.Excel.Sheet Sheet
        {
            get
            {
                return this.sheet;
            }
        }

        Infragistics.Documents.Excel.Workbook IWorkbookProvider.Workbook
        {
            get
            {
                Infragistics.Documents.Excel.Sheet sheet = this.Sheet;
                // With no owning sheet there is no workbook, so null is returned.
                if (sheet == null)
                {
                    return null;
                }
                return sheet.Workbook;
            }
        }

        Infragistics.Documents.Excel.Sheet ISheetProvider.Sheet
        {
            get
            {
                return this.Sheet;
            }
        }

        object IChangeInfoContext.Source
        {
            get
            {
                return this;
            }
        }

        internal abstract bool IsSheetOptions { get; }
    }
}
